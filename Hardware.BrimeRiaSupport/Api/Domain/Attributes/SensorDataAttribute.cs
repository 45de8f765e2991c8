/*
 * Field-only attribute that adds a channel order to the firmware identifier tag; the order is an
 * integer fixed at construction and read-only afterwards.
 */
using System;

namespace Hardware.BrimeRiaSupport.Api.Domain.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SensorDataAttribute : FirmwareIDAttribute
    {
        public SensorDataAttribute(int channelOrder, string firmwareID = null)
            : base(firmwareID)
        {
            ChannelOrder = channelOrder;
        }

        #region Members
        public int ChannelOrder { get; }
        #endregion Members
    }
}
