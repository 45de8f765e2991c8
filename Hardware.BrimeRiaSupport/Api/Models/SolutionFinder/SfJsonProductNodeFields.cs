/*
 * Lists one product-node field name, MeasurementConfigurations, with value zero.
 */
namespace Hardware.BrimeRiaSupport.Api.Models.SolutionFinder
{
    public enum SfJsonProductNodeFields
    {
        MeasurementConfigurations
    }
}
