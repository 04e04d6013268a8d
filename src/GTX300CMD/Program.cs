/*
 * Hands the command line to CommandRunner with the GTX300 factory; its result becomes the process
 * exit code.
 */
using CmdCommon;

namespace GTX300CMD
{
    internal class Program
    {
        static int Main(string[] args)
        {
            CommandRunner runner = new CommandRunner(new CommandFactory());
            return runner.Run(args);
        }
    }
}
