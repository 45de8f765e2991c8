// Stand-in for the BrimeRia evaluation board, a device these machines do not have. It is not the
// board's firmware: it opens a pseudo-terminal, links its slave end at a path, and answers the
// framed serial protocol as Hardware.BrimeRiaSupport speaks it, with readings taken from a
// simulated signal. The host may close and reopen the port at any time; the board keeps a slave
// end open itself, so it never sees a hang-up, and drops stream packets that nobody reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Hardware.BrimeRiaSupport.Api.Contracts;
using Hardware.BrimeRiaSupport.Api.Domain;
using Hardware.BrimeRiaSupport.Helpers;

namespace BrimeRiaBoard
{
    /// <summary>
    /// A board on a pseudo-terminal, answering from Start until Stop.
    /// </summary>
    public sealed class SimulatedBoard : IDisposable
    {
        public const string DeviceInfo = "BrimeRia ProSwift,1.2,R3.01";
        public const string ConnectedSensors = "PT100,K-Type,SHT35";

        /// <summary>
        /// The hardware channel ids SampleReading maps: analog 0 and 1, digital 2 and 3, one-wire
        /// 4 and 5, internal 10.
        /// </summary>
        public static readonly byte[] ChannelIds = { 0, 1, 2, 3, 4, 5, 10 };

        private const short PollIn = 1;
        private const int SetFileStatusFlags = 4;
        private const int NonBlocking = 0x800;

        private readonly object writeLock = new object();
        private readonly List<byte> requestPayload = new List<byte>();
        private readonly DateTime startTime = DateTime.UtcNow;
        private readonly Action<string> log;
        private int master = -1;
        private int slave = -1;
        private Thread reader;
        private Thread streamer;
        private volatile bool running;
        private volatile bool streaming;

        /// <param name="linkPath">Where the port appears.</param>
        /// <param name="log">Told of each request packet the board receives.</param>
        public SimulatedBoard(string linkPath, Action<string> log = null)
        {
            this.LinkPath = Path.GetFullPath(linkPath);
            this.log = log;
        }

        /// <summary>
        /// Gets the path at which the port appears.
        /// </summary>
        public string LinkPath { get; }

        /// <summary>
        /// Opens the pseudo-terminal in raw mode, links its slave end at LinkPath and starts
        /// answering.
        /// </summary>
        public string Start()
        {
            var name = Marshal.AllocHGlobal(256);
            string slaveName;
            try
            {
                if (openpty(out this.master, out this.slave, name, IntPtr.Zero, IntPtr.Zero) != 0)
                {
                    throw new IOException("openpty failed with error " + Marshal.GetLastPInvokeError());
                }

                slaveName = Marshal.PtrToStringAnsi(name);
            }
            finally
            {
                Marshal.FreeHGlobal(name);
            }

            var termios = new byte[256];
            tcgetattr(this.slave, termios);
            cfmakeraw(termios);
            tcsetattr(this.slave, 0, termios);
            fcntl(this.master, SetFileStatusFlags, NonBlocking);

            File.Delete(this.LinkPath);
            File.CreateSymbolicLink(this.LinkPath, slaveName);

            this.running = true;
            this.reader = new Thread(this.ReadLoop) { IsBackground = true };
            this.streamer = new Thread(this.StreamLoop) { IsBackground = true };
            this.reader.Start();
            this.streamer.Start();
            return this.LinkPath;
        }

        /// <summary>
        /// Stops answering, removes the link and closes the pseudo-terminal.
        /// </summary>
        public void Stop()
        {
            if (!this.running)
            {
                return;
            }

            this.running = false;
            this.streaming = false;
            this.reader.Join();
            this.streamer.Join();
            File.Delete(this.LinkPath);
            close(this.slave);
            close(this.master);
        }

        public void Dispose()
        {
            this.Stop();
        }

        /// <summary>
        /// Collects bytes up to each frame's closing 0 and handles the frame.
        /// </summary>
        private void ReadLoop()
        {
            var frame = new List<byte>();
            var buffer = new byte[512];
            var pollFd = new PollFd { Fd = this.master, Events = PollIn };
            while (this.running)
            {
                if (poll(ref pollFd, 1, 100) <= 0)
                {
                    continue;
                }

                var count = read(this.master, buffer, buffer.Length);
                for (int i = 0; i < count; i++)
                {
                    frame.Add(buffer[i]);
                    if (buffer[i] == 0)
                    {
                        this.OnFrame(frame.ToArray());
                        frame.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Decodes one request packet; the answer comes after the packet whose index is 0.
        /// </summary>
        private void OnFrame(byte[] encoded)
        {
            var packet = COBEncoder.DecodeCOB(encoded);
            if (packet.Length < 8 || packet[0] != packet.Length)
            {
                return;
            }

            this.log?.Invoke($"received {(char)packet[2]}, index {packet[3]}, {packet.Length - 8} payload bytes");
            this.requestPayload.AddRange(packet.Skip(4).Take(packet.Length - 8));
            if (packet[3] != 0)
            {
                return;
            }

            var payload = this.requestPayload.ToArray();
            this.requestPayload.Clear();
            this.Answer((char)packet[2], payload);
        }

        private void Answer(char code, byte[] payload)
        {
            switch (code)
            {
                case 'i':
                case 'j':
                    this.Send(code, 0, 0, DeviceInfo.ToExtendedAsciiBytes());
                    break;
                case 'e':
                    this.Send(code, 0, 0, ConnectedSensors.ToExtendedAsciiBytes());
                    break;
                case 'f':
                case 'r':
                case 'c':
                    this.Send(code, 0, 0, new byte[0]);
                    break;
                case 'h':
                    this.streaming = false;
                    this.Send(code, 0, 0, new byte[0]);
                    break;
                case 'm':
                    // A configuration flag first, then one packet of readings per sample.
                    var samples = BitConverter.ToInt32(payload, 0);
                    this.Send(code, 0, samples, new byte[] { 1 });
                    for (int left = samples - 1; left >= 0; left--)
                    {
                        this.Send(code, 0, left, this.Readings());
                    }
                    break;
                case 's':
                    this.Send(code, 0, 0, new byte[0]);
                    this.streaming = true;
                    break;
                case 'l':
                case 't':
                case 'p':
                    // While flashing, the board answers with a single raw byte.
                    this.Write(new[] { BrimeriaDataPackageConfiguration.DataTerminationValueForFlash });
                    break;
                default:
                    this.Send(code, (byte)(0x80 | (byte)BrimeRiaStatusCodes.WRONG_COMMAND_ID), 0, new byte[0]);
                    break;
            }
        }

        private void StreamLoop()
        {
            while (this.running)
            {
                if (this.streaming)
                {
                    this.Send('s', 0, 0, this.Readings());
                }

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// One 5-byte reading per channel: its id, then a little-endian float from a signal that
        /// changes with time.
        /// </summary>
        private byte[] Readings()
        {
            var seconds = (DateTime.UtcNow - this.startTime).TotalSeconds;
            var readings = new List<byte>();
            foreach (var id in ChannelIds)
            {
                var value = (float)(20 + id + (5 * Math.Sin((seconds / 2) + id)));
                readings.Add(id);
                readings.AddRange(BitConverter.GetBytes(value));
            }

            return readings.ToArray();
        }

        private void Send(char code, byte status, int packetsLeft, byte[] payload)
        {
            this.Write(Frame(code, status, packetsLeft, payload));
        }

        /// <summary>
        /// Frames [length, status, code, packets left] + payload + checksum + [0, 0], COB-encoded.
        /// </summary>
        public static byte[] Frame(char code, byte status, int packetsLeft, byte[] payload)
        {
            var packet = new byte[payload.Length + 8];
            packet[0] = (byte)packet.Length;
            packet[1] = status;
            packet[2] = (byte)code;
            packet[3] = (byte)packetsLeft;
            payload.CopyTo(packet, 4);
            Crc16Algorithm.ComputeChecksumBytes(packet.Take(packet.Length - 4).ToArray()).CopyTo(packet, packet.Length - 4);
            return COBEncoder.EncodeToCOB(packet);
        }

        /// <summary>
        /// Writes the bytes whole, waiting up to a second for room; what finds none is dropped.
        /// </summary>
        private void Write(byte[] data)
        {
            lock (this.writeLock)
            {
                var offset = 0;
                for (int tries = 0; offset < data.Length && tries < 100 && this.running; tries++)
                {
                    var written = write(this.master, data.Skip(offset).ToArray(), data.Length - offset);
                    if (written > 0)
                    {
                        offset += (int)written;
                    }
                    else
                    {
                        Thread.Sleep(10);
                    }
                }
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int Fd;
            public short Events;
            public short Revents;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int openpty(out int master, out int slave, IntPtr name, IntPtr termp, IntPtr winp);

        [DllImport("libc", SetLastError = true)]
        private static extern int tcgetattr(int fd, byte[] termios);

        [DllImport("libc")]
        private static extern void cfmakeraw(byte[] termios);

        [DllImport("libc", SetLastError = true)]
        private static extern int tcsetattr(int fd, int optionalActions, byte[] termios);

        [DllImport("libc", SetLastError = true)]
        private static extern int fcntl(int fd, int command, int argument);

        [DllImport("libc", SetLastError = true)]
        private static extern int poll(ref PollFd fds, uint count, int timeout);

        [DllImport("libc", SetLastError = true)]
        private static extern nint read(int fd, byte[] buffer, nint count);

        [DllImport("libc", SetLastError = true)]
        private static extern nint write(int fd, byte[] buffer, nint count);

        [DllImport("libc", SetLastError = true)]
        private static extern int close(int fd);
    }
}
