using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Ports;
using System.Threading;
using BrimeRiaBoard;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Models;

namespace BrimeRia.Tests
{
    /// <summary>
    /// The board stand-in, running in-process for a test class, with the request packets it
    /// received.
    /// </summary>
    public sealed class BoardFixture : IDisposable
    {
        public BoardFixture()
        {
            this.Board = new SimulatedBoard(Path.Combine(Path.GetTempPath(), "ttyBrimeRia-" + Guid.NewGuid().ToString("N")), this.Received.Enqueue);
            this.Board.Start();
        }

        public SimulatedBoard Board { get; }

        public ConcurrentQueue<string> Received { get; } = new ConcurrentQueue<string>();

        public void Dispose()
        {
            this.Board.Stop();
        }
    }

    /// <summary>
    /// Standard input that answers each line after a pause, as a user pressing Enter would.
    /// </summary>
    internal sealed class SlowEnter : TextReader
    {
        public override string ReadLine()
        {
            Thread.Sleep(1500);
            return string.Empty;
        }
    }

    /// <summary>
    /// A pipe that hands out the given encoded frames, one per read.
    /// </summary>
    internal sealed class FramePipe : IBrimeRiaPipe
    {
        private readonly ConcurrentQueue<byte[]> frames;
        private int reading;

        public FramePipe(params byte[][] frames)
        {
            this.frames = new ConcurrentQueue<byte[]>(frames);
        }

        /// <summary>
        /// Gets or sets how long each read takes, in milliseconds.
        /// </summary>
        public int ReadDelay { get; set; }

        /// <summary>
        /// Gets whether a request was written while a read was under way.
        /// </summary>
        public bool WroteDuringRead { get; private set; }

        public SerialPort Port { get; } = new SerialPort { ReadTimeout = 100 };

        public BrimeRiaPipeSettings Settings => null;

        public void Write(IBrimeRiaRequest request)
        {
            this.WroteDuringRead |= this.reading > 0;
        }

        public byte[] Read(int count) => throw new NotSupportedException();

        public byte[] ReadTo(byte[] value)
        {
            Interlocked.Increment(ref this.reading);
            Thread.Sleep(this.ReadDelay);
            Interlocked.Decrement(ref this.reading);
            return this.frames.TryDequeue(out var frame) ? frame : throw new TimeoutException();
        }

        public void TryOpen(bool useLongTimeout = false)
        {
        }

        public void TryClose()
        {
        }
    }
}
