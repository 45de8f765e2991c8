/*
 * Maps each ConsoleCommands value to one or more aliases and turns typed text into a command. The
 * constructor registers every alias through AddCommand, which rejects a repeated command or alias.
 * Parse normalizes the input and looks for a matching alias, falling back to None. The first alias
 * given for a command is its primary text, which the menu shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hardware.BrimeRiaSupport.Helpers;

namespace Hardware.BrimeRiaSupport.TestConsole
{
    internal class CommandParser
    {
        /// <summary>
        /// Each list holds a command's trimmed, lower-cased aliases; entry 0 is the primary one.
        /// </summary>
        private Dictionary<ConsoleCommands, List<string>> _commandUserInputs = new Dictionary<ConsoleCommands, List<string>>();

        public CommandParser()
        {
            AddCommand(ConsoleCommands.Exit, "q", "quit", "exit");
            AddCommand(ConsoleCommands.SetSerialPort, "sp");
            AddCommand(ConsoleCommands.RunGetDeviceInfo, "ri");
            AddCommand(ConsoleCommands.RunGetFirmwareVersion, "rj");
            AddCommand(ConsoleCommands.FlashBoard, "rfb");

            AddCommand(ConsoleCommands.RunReadSensors, "re");
            AddCommand(ConsoleCommands.RunFlashLed, "rf", "flash");
            AddCommand(ConsoleCommands.RunReset, "rr", "reset");
            AddCommand(ConsoleCommands.RunBulkConfigureForDefaults, "rb");
            AddCommand(ConsoleCommands.RunSample, "rm");
            AddCommand(ConsoleCommands.RunStream, "rs");
            AddCommand(ConsoleCommands.ReadStream, "rss");
            AddCommand(ConsoleCommands.ReadStreamMine, "rss2");
            AddCommand(ConsoleCommands.RunHaltDataStream, "rh");
            AddCommand(ConsoleCommands.ApplyConfigFile, "rc");
        }

        /// <summary>
        /// "  QUIT " is normalized to "quit" and returns Exit. Null or blank input becomes an empty
        /// string, which matches no alias and gives None.
        /// </summary>
        public ConsoleCommands Parse(string userInput)
        {
            userInput = Normalize(userInput);

            foreach (var command in _commandUserInputs.Keys)
            {
                if (_commandUserInputs[command].Contains(userInput))
                {
                    return command;
                }
            }

            return ConsoleCommands.None;
        }

        public List<ConsoleCommands> SupportedCommands()
        {
            return new List<ConsoleCommands>(_commandUserInputs.Keys);
        }

        /// <summary>
        /// Throws for any command that was never registered, including None.
        /// </summary>
        public string GetPrimaryUserInput(ConsoleCommands command)
        {
            if (!_commandUserInputs.ContainsKey(command))
            {
                throw new ArgumentException($"The command [{command}] does not exist.", nameof(command));
            }

            return _commandUserInputs[command][0];
        }

        public static string Normalize(string userInput)
        {
            if (userInput == null)
            {
                userInput = String.Empty;
            }
            else
            {
                userInput = userInput.Trim().ToLower();
            }

            return userInput;
        }

        /// <summary>
        /// The new texts are compared with the stored aliases as they were passed, and are trimmed
        /// and lower-cased only afterwards.
        /// </summary>
        private void AddCommand(ConsoleCommands command, params string[] userText)
        {
            Throw.IfArgNullOrEmpty(() => userText);

            if (_commandUserInputs.ContainsKey(command))
            {
                throw new ArgumentException("[command] has already been specified.");
            }

            foreach (var name in _commandUserInputs.Keys)
            {
                foreach (var userInput in _commandUserInputs[name])
                {
                    if (userText.Contains(userInput))
                    {
                        throw new ArgumentException($"[{userInput}] is already set as user input for command [{name}].");
                    }
                }
            }

            // Normalizes the params array in place before its values are copied into the stored
            // list.
            for (var i = 0; i < userText.Length; i++)
            {
                userText[i] = Normalize(userText[i]);
            }

            _commandUserInputs.Add(command, new List<string>(userText));
        }
    }
}
