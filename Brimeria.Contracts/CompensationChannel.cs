/*
 * Names the channel and interface used for compensation; thermocouple temperature measurements
 * need both defined.
 */
using System.ComponentModel.DataAnnotations;
using Brimeria.Contracts.Attributes;
using Brimeria.Contracts.Enums;

namespace Brimeria.Contracts
{
    public class CompensationChannel
    {
        public Channels Channel { get; set; }
        public ChannelInterfaces ChannelInterface { get; set; }

        
        /// <summary>
        /// Joins the enum names with no separator, e.g. Ch1 and Differential give
        /// "Ch1Differential".
        /// </summary>
        public override string ToString() => Channel.ToString() + ChannelInterface.ToString();
    }
}
