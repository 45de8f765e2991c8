/*
 * One validation finding; PropertyName stays null when it concerns no single property, such as a
 * missing sensor.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Brimeria.Contracts
{
    public class BrimeriaValidationElement
    {
        public BrimeriaValidationCodes Code { get; set; }

        public string ValidationMessage { get; set; }
        
        public string PropertyName { get; set; }
    }
}
