/*
 * Names the supported board types, with None as the default zero value.
 */
namespace Hardware.BrimeRiaSupport.Api.Contracts
{
    public enum BrimeRiaBoards
    {
        None,
        MySwift,
        ProSwift,
        NucleoControllerBoard
    }
}
