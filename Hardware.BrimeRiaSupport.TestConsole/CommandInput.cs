/*
 * Holds one parsed command and the words that followed it, starting with an empty list.
 */
using System.Collections.Generic;

namespace Hardware.BrimeRiaSupport.TestConsole
{
    internal class CommandInput
    {
        internal ConsoleCommands Command { get; set; }
        internal List<object> Params { get; set; } = new List<object>();
    }
}
