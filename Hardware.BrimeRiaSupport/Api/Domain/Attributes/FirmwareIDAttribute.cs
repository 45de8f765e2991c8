/*
 * Attribute that tags a property or field with an optional firmware identifier, left null when
 * omitted; derived attributes add setting and sensor details.
 */
using System;

namespace Hardware.BrimeRiaSupport.Api.Domain.Attributes
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class FirmwareIDAttribute : Attribute
    {
        public FirmwareIDAttribute(string firmwareID = null)
        {
            FirmwareID = firmwareID;
        }

        #region Members
        public string FirmwareID { get; protected set; }
        #endregion Members
    }
}
