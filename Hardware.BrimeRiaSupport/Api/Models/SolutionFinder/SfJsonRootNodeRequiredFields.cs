/*
 * Three required root-node field names, numbered 0 to 2 in order.
 */
namespace Hardware.BrimeRiaSupport.Api.Models.SolutionFinder
{
    public enum SfJsonRootNodeRequiredFields
    {
        ConfigId,
        Version,
        Platforms
    }
}
