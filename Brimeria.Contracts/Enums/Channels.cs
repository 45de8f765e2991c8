/*
 * Measurement channels; only Analog1 and Analog2 get the filter and buffer-bypass checks.
 */
namespace Brimeria.Contracts.Enums
{
    public enum Channels
    {
        Undefined = -1,
        Analog1,
        Analog2,
        Digital1,
        Digital2,
        Digital3,
        Ch1,
        Ch2,
        Ch3,
        Ch4,
        ChInternal,
    }
}
