using System;
using System.IO.Ports;

namespace Hardware.BrimeRiaSupport.TestConsole
{
    /// <summary>
    /// Prompts the user for commands and constructs a CommandInput
    /// </summary>
    internal interface ICommandManager : IDisposable
    {
        /// <summary>
        /// Blocks on the console until the next command is entered, then returns it.
        /// </summary>
        CommandInput GetNextCommand();
    }
}
