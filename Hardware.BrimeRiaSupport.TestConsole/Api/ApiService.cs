/*
 * Turns a solution into a configure request through a remote service. The solution, often read
 * from JSON text by ParseSolution, is posted as indented JSON. The reply is read as a success
 * flag, validation errors and config data in hex text. BuildRequest then turns that text into the
 * request's bytes.
 */
using System;
using System.Linq;
using System.Net;
using Hardware.BrimeRiaSupport.Api.Models.Requests;
using Brimeria.Contracts;
using Newtonsoft.Json;

namespace Hardware.BrimeRiaSupport.TestConsole.Api
{
    public static class ApiService
    {
        public static ConfigureRequest BuildRequest(RawCalculationResult configurationObject)
        {
            // Reads each pair of characters at even offsets as one base-16 byte, so "0AFF" gives
            // 10 and 255; empty text gives no bytes, and an odd length throws on the last pair.
            var rawData = Enumerable.Range(0, configurationObject.RawConfigData.Length)
                .Where(x => x % 2 == 0)
                .Select(x => Convert.ToByte(configurationObject.RawConfigData.Substring(x, 2), 16))
                .ToArray();

            return new ConfigureRequest(rawData);
        }
        
        public static RawCalculationResult GetRawCalculationResultFromService(string apiUrl, BrimeriaSolution brimeriaSolution)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";

                return JsonConvert.DeserializeObject<RawCalculationResult>(client.UploadString(apiUrl, "POST", brimeriaSolution.SerializeToJson(Formatting.Indented)));
            }
        }

        public static BrimeriaSolution ParseSolution(string jsonSolution)
        {
            return BrimeriaSolution.DeserializeFromJson(jsonSolution);
        }
    }

    public class RawCalculationResult
    {
        public bool Succeeded   { get; set; }
        public BrimeriaValidationResult Errors      { get; set; }
        public string  RawConfigData     { get; set; }
    }
}
