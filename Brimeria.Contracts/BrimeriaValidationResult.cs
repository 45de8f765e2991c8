using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Brimeria.Contracts
{
    /// <summary>
    /// IsValid is true for an empty list. Any element whose Code is not Valid, including Undefined,
    /// makes it false.
    /// </summary>
    public class BrimeriaValidationResult
    {
        /// <summary>
        /// Return true if all results are valid.
        /// </summary>
        public bool IsValid => !Elements.Any(p => p.Code != BrimeriaValidationCodes.Valid);

        public List<BrimeriaValidationElement> Elements { get; set; } = new List<BrimeriaValidationElement>();

    }
}
