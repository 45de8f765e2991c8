/*
 * Sends writer output straight to the console, so the base class's colour changes show on screen.
 */
using System;

namespace Hardware.BrimeRiaSupport.TestConsole
{
    public class ConsoleInfoWriter : BaseInfoWriter
    {
        public override void WriteAction(string message)
        {
            Console.Write(message);
        }

        public override void WriteLineAction(string message)
        {
            Console.WriteLine(message);
        }
    }
}
