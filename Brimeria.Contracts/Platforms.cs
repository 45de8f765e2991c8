/*
 * Platform kinds; Undefined is -1 and the two named values take 0 and 1.
 */
using Brimeria.Contracts.Enums;

namespace Brimeria.Contracts
{
    public  enum Platforms
    {
        Undefined = -1, 
        LTC2983,
        ADISense1000
    }
}
