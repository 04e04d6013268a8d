/*
 * Contract for resolving a command name plus arguments into a CommandBase, Try-style.
 */
using CmdCommon.Command;

namespace CmdCommon
{
    public interface ICommandFactory
    {
        bool TryGetCommand(string name, Arguments args, out CommandBase command);
    }
}
