/*
 * RangeAttribute that also carries a GlobalLimit number; the min/max check itself comes wholly
 * from RangeAttribute.
 */
using System.ComponentModel.DataAnnotations;

namespace Brimeria.Contracts.Attributes
{
    public class GloballyLimitedRangeAttribute: RangeAttribute
    {
        public GloballyLimitedRangeAttribute(int minimum, int maximum, int globalLimit) : base(minimum, maximum)
        {
            this.GlobalLimit = globalLimit;
        }

        public int GlobalLimit { get; }
    }
}
