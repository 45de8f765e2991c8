namespace Brimeria.Contracts
{
    /// <summary>
    /// BrimeriaSolutionVersion is written into every saved solution through the get-only Version
    /// property.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// BrimeriaSolution is composed by similar elements than SolutionDto to 
        /// save firmware sz and improve performance.
        /// 
        /// </summary>
        public const string BrimeriaSolutionVersion ="2.0";
    }
}
