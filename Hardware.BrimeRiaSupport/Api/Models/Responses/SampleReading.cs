using System;
using Brimeria.Contracts.Enums;

namespace Hardware.BrimeRiaSupport.Api.Models.Responses
{
    /// <summary>
    ///     Normalized representation of sampled data from the device.
    /// </summary>
    public class SampleReading
    {
        /// <summary>
        ///     Parses the hardware to find the associated channel.
        /// </summary>
        /// <param name="channelInHardware">The reference value from the Sample Request</param>
        /// <param name="reading">The value measured by the sample</param>
        public SampleReading(int channelInHardware, float reading)
        {
            // Throws for an unknown hardware channel, so no reading is built with an unmapped
            // channel.
            ParseChannelInHardware(channelInHardware);
            Reading = reading;
        }

        /// <summary>
        /// Maps the hardware index to a channel and interface. Indices 6 to 9 and anything above 10
        /// are rejected.
        /// </summary>
        private void ParseChannelInHardware(int channelInHardware)
        {
            switch (channelInHardware)
            {
                // Indices 0 and 1 are analog Ch1 and Ch2; 2 and 3 reuse Ch1 and Ch2 as digital, so
                // Channel alone does not identify the sensor.
                case 0:
                    ChannelAssignment = Channels.Ch1;
                    ChannelInterface = ChannelInterfaces.Analog;
                    break;
                case 1:
                    ChannelAssignment = Channels.Ch2;
                    ChannelInterface = ChannelInterfaces.Analog;
                    break;
                case 2:
                    ChannelAssignment = Channels.Ch1;
                    ChannelInterface = ChannelInterfaces.Digital;
                    break;
                case 3:
                    ChannelAssignment = Channels.Ch2;
                    ChannelInterface = ChannelInterfaces.Digital;
                    break;
                case 4:
                    ChannelAssignment = Channels.Ch3;
                    ChannelInterface = ChannelInterfaces.External1Wire;
                    break;
                case 5:
                    ChannelAssignment = Channels.Ch4;
                    ChannelInterface = ChannelInterfaces.External1Wire;
                    break;
                // Example: 10 maps to ChInternal with the Internal interface, so Channel reads
                // "ChInternalInternal".
                case 10:
                    ChannelAssignment = Channels.ChInternal;
                    ChannelInterface = ChannelInterfaces.Internal;
                    break;
                // Example: for index 2, Channel is "Ch1Digital", the channel name followed by the
                // interface name.
                default:
                    throw new Exception(string.Format("Error parsing hardware channel. Found value {0} not supported by the console",
                                                      channelInHardware));
            }
        }

        /// <summary>
        ///     Gets the sensor association with the measurement.
        /// </summary>
        public string Channel => ChannelAssignment + ChannelInterface.ToString();

        /// <summary>
        ///     Gets the channel association with the measurement.
        /// </summary>
        public Channels ChannelAssignment { get; private set; }

        /// <summary>
        ///     Gets the sensor interface (Digital/Analog) association with the measurement.
        /// </summary>
        public ChannelInterfaces ChannelInterface { get; private set; }

        /// <summary>
        ///     Gets the measured value.
        /// </summary>
        public float Reading { get; }
    }
}
