// Starts the BrimeRia board stand-in (see SimulatedBoard.cs) until Ctrl+C or SIGTERM.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace BrimeRiaBoard
{
    public static class Program
    {
        /// <summary>
        /// The first argument is the path to link the port at; it defaults to /tmp/ttyBrimeRia.
        /// </summary>
        public static void Main(string[] args)
        {
            using (var board = new SimulatedBoard(args.Length > 0 ? args[0] : "/tmp/ttyBrimeRia", Console.WriteLine))
            using (var stop = new ManualResetEventSlim())
            {
                Action<PosixSignalContext> onSignal = context =>
                {
                    context.Cancel = true;
                    stop.Set();
                };
                using (PosixSignalRegistration.Create(PosixSignal.SIGINT, onSignal))
                using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, onSignal))
                {
                    Console.WriteLine(board.Start());
                    stop.Wait();
                }
            }
        }
    }
}
