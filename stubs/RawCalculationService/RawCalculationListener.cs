// Stand-in for the maker's raw-calculation service, which turns a solution into the board's raw
// configuration bytes. It is not that service and does not compute the board's registers: it
// answers the console's POST of a BrimeriaSolution with a RawCalculationResult whose RawConfigData
// is, for each platform and each of its enabled measurement configurations, six bytes in this
// order: ChannelAssignment, ChannelInterface, Gain, FilterType, SF, MeasurementsPerCycle (an enum's
// number as one byte, so Undefined is FF; a missing count is 0), as hex, two digits a byte.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Brimeria.Contracts;
using Newtonsoft.Json;

namespace RawCalculationService
{
    /// <summary>
    /// An HTTP listener that answers each POST from Start until Stop.
    /// </summary>
    public sealed class RawCalculationListener : IDisposable
    {
        public const string DefaultPrefix = "http://localhost:5080/";

        private readonly HttpListener listener = new HttpListener();
        private Thread worker;

        public RawCalculationListener(string prefix = DefaultPrefix)
        {
            this.listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            this.listener.Start();
            this.worker = new Thread(this.Serve) { IsBackground = true };
            this.worker.Start();
        }

        public void Stop()
        {
            if (this.listener.IsListening)
            {
                this.listener.Stop();
                this.worker.Join();
            }
        }

        public void Dispose()
        {
            this.Stop();
            this.listener.Close();
        }

        /// <summary>
        /// Computes the result for one posted solution.
        /// </summary>
        private static object Calculate(string body)
        {
            BrimeriaSolution solution;
            try
            {
                solution = BrimeriaSolution.DeserializeFromJson(body);
            }
            catch (JsonException exception)
            {
                return Refuse("The posted solution could not be read: " + exception.Message);
            }

            if (solution == null || solution.Platforms.Count == 0)
            {
                return Refuse("The posted solution has no platform.");
            }

            var bytes = solution.Platforms
                .SelectMany(platform => platform.MeasurementConfigurations.Where(c => c.MeasurementEnabled))
                .SelectMany(c => new[] { (int)c.ChannelAssignment, (int)c.ChannelInterface, (int)c.Gain, (int)c.FilterType, (int)c.SF, c.MeasurementsPerCycle ?? 0 })
                .Select(value => (byte)value)
                .ToArray();
            return new { Succeeded = true, Errors = new BrimeriaValidationResult(), RawConfigData = Convert.ToHexString(bytes) };
        }

        private static object Refuse(string message)
        {
            var errors = new BrimeriaValidationResult();
            errors.Elements.Add(new BrimeriaValidationElement { Code = BrimeriaValidationCodes.CouldntGenerateRawData, ValidationMessage = message });
            return new { Succeeded = false, Errors = errors, RawConfigData = (string)null };
        }

        private void Serve()
        {
            while (this.listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = this.listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                var answer = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Calculate(body)));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }
    }
}
