/*
 * Resolves a command name to a new command object through a static, case-insensitive table of
 * constructors. Parse upper-cases switch keys but not values, so a name typed as "print" still
 * finds PRINT through OrdinalIgnoreCase. Seven names, CIRCULATION through FLUSH, all build a
 * Control. Each of them receives the same Arguments, whose "" entry still holds the name.
 */
using CmdCommon;
using CmdCommon.Command;
using System;
using System.Collections.Generic;

namespace GTX300CMD
{
    /// <summary>
    /// Factory class for creating commands based on their names.
    /// </summary>
    public class CommandFactory : ICommandFactory
    {
        /// <summary>
        /// One GTX300Utils instance, created once per process, is shared by every command the table
        /// builds.
        /// </summary>
        private static readonly GTX300Utils utils = new GTX300Utils();
        private static readonly Dictionary<string, Func<Arguments, CommandBase>> CommandMap =
            new Dictionary<string, Func<Arguments, CommandBase>>(StringComparer.OrdinalIgnoreCase)
            {
                { "PRINT",          args => new Print(args, utils) },
                { "SEND",           args => new Send(args, utils) },
                { "EXTRACT",        args => new Extract(args, utils) },
                { "PRINTTIME",      args => new PrintTime(args, utils) },
                { "MERGE",          args => new Merge(args, utils) },
                { "SEPARATE",       args => new Separate(args, utils) },
                { "CIRCULATION",    args => new Control(args, utils) },
                { "AUTOCLEANING",   args => new Control(args, utils) },
                { "PRINTDISABLE",   args => new Control(args, utils) },
                { "PRINTENABLE",    args => new Control(args, utils) },
                { "MENULOCK",       args => new Control(args, utils) },
                { "MENUUNLOCK",     args => new Control(args, utils) },
                { "FLUSH",          args => new Control(args, utils) },
                { "STATUS",         args => new Status(args, utils) },
                { "NUMBER",         args => new Number(args, utils) },
                { "GETLOG",         args => new GetLog(args, utils) },
                { "PICKLOG",        args => new PickLog(args, utils) },
                { "PRINTSTART",     args => new PrintStart(args, utils) }
            };

        /// <summary>
        /// Attempts to create a command based on its name.
        /// </summary>
        /// <param name="name">The command name.</param>
        /// <param name="args">The command arguments.</param>
        /// <param name="command">The created command (if successful).</param>
        /// <returns>True if the command was successfully created; otherwise, false.</returns>
        public bool TryGetCommand(string name, Arguments args, out CommandBase command)
        {
            // name must not be null, since Dictionary.TryGetValue throws ArgumentNullException on
            // a null key.
            if (CommandMap.TryGetValue(name, out var factory))
            {
                // Each successful lookup runs the constructor again, so every call returns a new
                // command.
                command = factory(args);
                return true;
            }

            // An unknown name leaves command null and returns false, which CommandRunner reports
            // as UNKNOWN_COMMAND.
            command = null;
            return false;
        }
    }
}
