/*
 * Setup modes; with Undefined at -1, a zero-initialized value reads as Defined.
 */
namespace Brimeria.Contracts.Enums
{
    public enum SetupTypes
    {
        Undefined = -1,
        Defined,
        Advanced
    }
}
