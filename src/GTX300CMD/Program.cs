using CmdCommon;

namespace GTX300CMD
{
    internal class Program
    {
        static int Main(string[] args)
        {
            int iRc;

            CommandRunner runner = new CommandRunner(new CommandFactory());
            // The result becomes the process exit code, with 0 for success and negative values as
            // error codes.
            iRc = runner.Run(args);

            return iRc;
        }
    }
}
