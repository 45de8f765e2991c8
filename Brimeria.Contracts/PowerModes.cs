/*
 * An unset BrimeriaPlatform.PowerMode is Hibernation (0), not Undefined.
 */
using Brimeria.Contracts.Enums;

namespace Brimeria.Contracts
{
    public enum PowerModes
    {
        Undefined = -1,
        Hibernation, 
        Active
    }
}
