/*
 * Enable setting with Undefined at -1, so Off is 0 and On is 1.
 */
namespace Brimeria.Contracts.Enums
{
    public enum VBiasEnableValues
    {
        Undefined = -1,
        Off,
        On,
    }
}
