// Starts the raw-calculation stand-in (see RawCalculationListener.cs); it runs until the process is
// stopped.
using System;
using System.Threading;

namespace RawCalculationService
{
    public static class Program
    {
        /// <summary>
        /// The first argument is the prefix to listen on; it defaults to the console's ApiUrl.
        /// </summary>
        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : RawCalculationListener.DefaultPrefix;
            var service = new RawCalculationListener(prefix);
            service.Start();
            Console.WriteLine("Listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
