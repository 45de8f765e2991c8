/*
 * Reads commands interactively: each GetNextCommand call prints a menu of the registered commands
 * with their primary aliases, reads one line and parses it. Output goes through the inherited
 * console writer, and Params stays empty because console input takes no arguments.
 */
using System;

namespace Hardware.BrimeRiaSupport.TestConsole
{
    internal class ConsoleCommandManager : ConsoleInfoWriter, ICommandManager
    {
        private CommandParser _commandParser;

        public ConsoleCommandManager(CommandParser commandParser)
        {
            _commandParser = commandParser;
        }

        public void Dispose()
        {
        }

        public CommandInput GetNextCommand()
        {
            var result = new CommandInput();

            DisplayMenu();

            result.Command = GetUserCommand();

            switch (result.Command)
            {
                case ConsoleCommands.RunConfigure:
                    throw new NotImplementedException("not Implemented in console yet");
            }

            return result;
        }

        internal ConsoleCommands GetUserCommand()
        {
            // A null result at end of input is normalized to an empty string by the parser and
            // gives None.
            var cmd = Console.ReadLine();

            return _commandParser.Parse(cmd);
        }

        private void DisplayMenu()
        {
            var cmdBuilder = new System.Text.StringBuilder();

            cmdBuilder.AppendLine("Menu");
            cmdBuilder.AppendLine("===============================");

            foreach (var cmd in _commandParser.SupportedCommands())
            {
                if (cmd == ConsoleCommands.None)
                {
                    continue;
                }

                var cmdText = _commandParser.GetPrimaryUserInput(cmd);

                // Pads the alias to 10 characters so the command names line up; "sp" is followed
                // by 8 spaces.
                cmdBuilder.AppendLine(string.Format(" {0} - {1}", cmdText.PadRight(10, ' '), cmd));
            }

            cmdBuilder.AppendLine();
            cmdBuilder.Append("Please enter a command: ");

            Write(cmdBuilder.ToString());
        }
    }
}
