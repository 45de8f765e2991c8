using System;
using Brimeria.Contracts.Enums;

namespace Hardware.BrimeRiaSupport.Api.Domain.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SupportedSettingAttribute : FirmwareIDAttribute
    {
        public SupportedSettingAttribute(string firmwareID = null)
            : base(firmwareID)
        {
        }

        #region Members
        /// <summary>
        /// Both channel bounds default to Undefined until set on the attribute usage.
        /// </summary>
        public Channels FromChannel { get; set; } = Channels.Undefined;
        public Channels ToChannel { get; set; } = Channels.Undefined;
        #endregion Members
    }
}
