/*
 * Transfer shape for a sensor's catalogue data: settable fields plus a string dictionary of extra
 * properties. IsVBiasEnabled has no field of its own. It reads and writes the "vBias" entry of
 * Properties through UpdatePropertiesDictionary, which stores values as text. IsDigital is derived
 * from Config.
 */
using System;
using System.Collections.Generic;
using Brimeria.Contracts.Enums;

namespace Brimeria.Contracts
{
    public class SensorDataDto
    {
        /// <summary>
        /// A null value removes the key instead of storing null; any other value is kept as its
        /// ToString() text.
        /// </summary>
        protected void UpdatePropertiesDictionary(string key, object value)
        {
            if (value is null)
            {
                Properties.Remove(key);
            }
            else
            {
                Properties[key] = value?.ToString();
            }
        }


        // NOT USED in the Migration from 1.0 to 2.0. Could affect.
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();

        // Temporal compatibility for the Migration
        public MeasurementTypes MeasurementType { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
        public string OutputMin { get; set; }
        public string OutputMax { get; set; }
        public string ManufacturerNumber { get; set; }
        public double MinSettlingTime { get; set; }
        public double MeasurementStepUnit { get; set; }
        public double MinRange { get; set; }
        public double SettlingTime { get; set; }
        public string TypicalAccuracy { get; set; }
        public SensorTypes Type { get; set; }
        public SensorConfigs Config { get; set; }
        public bool SupportedPrimary { get; set; }
        public bool SupportedSecondary { get; set; }
        public bool IsVBiasEnabled
        {
            get
            {
                Properties.TryGetValue("vBias", out var vBiasValue);
                // A missing key leaves vBiasValue null, so the result is false. Upper-casing makes
                // the match case-insensitive, so both "True" and "true" give true.
                return vBiasValue?.ToUpperInvariant() == "TRUE";
            }
            // The bool is boxed and never null, so this always stores "True" or "False" rather
            // than removing the key.
            set => UpdatePropertiesDictionary("vBias", value);
        }
        /// <summary>
        /// True only when Config is I2C or SPI.
        /// </summary>
        public bool IsDigital  => Config != SensorConfigs.Undefined &&
                                  (Config == SensorConfigs.I2C ||
                                   Config == SensorConfigs.SPI);
        public SensorDetails Name { get; set; }
        public int Id { get; set; }
        public string SensorBoardName { get; set; }        
    }
}
