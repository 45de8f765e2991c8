/*
 * Filter choice; the preset rates pick Sinc4 only for Hz122 and Sinc3 for the rest.
 */
using Brimeria.Contracts.Enums;

namespace Brimeria.Contracts
{
     public enum FilterTypes
    {
        Undefined = -1,
        Sinc3 = 0,
        Sinc4 = 1
    }
}
