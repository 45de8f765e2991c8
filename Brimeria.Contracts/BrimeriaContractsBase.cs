/*
 * Base for contract objects that turn their DataAnnotations failures into Brimeria validation
 * elements. Subclasses implement Validate. ValidateDataAnnotations maps each standard validation
 * failure to a PropertyValueError element that names its first member. ValidateObject reuses that
 * list and prepends a prefix to every property name.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Brimeria.Contracts
{
    public abstract class BrimeriaContractsBase
    {
        public abstract BrimeriaValidationResult Validate();

        protected internal List<BrimeriaValidationElement> ValidateDataAnnotations()
        {
            var validationContext = new ValidationContext(this, serviceProvider: null, items: null);
            var results = new List<ValidationResult>();

            // validateAllProperties: true makes Range and similar attributes run, not just
            // Required. The check covers only this object's own properties, not nested objects or
            // list items. The returned bool is ignored because the results list carries the
            // failures.
            Validator.TryValidateObject(this, validationContext, results, validateAllProperties: true);

            var validationElements = new List<BrimeriaValidationElement>();

            foreach (var result in results)
            {
                validationElements.Add(new BrimeriaValidationElement
                {
                    Code = BrimeriaValidationCodes.PropertyValueError,
                    ValidationMessage = result.ErrorMessage,
                    PropertyName = result.MemberNames.FirstOrDefault() 
                });
            }

            return validationElements;
        }

        /// <summary>
        /// Wraps this object's own annotation failures in a result, with the prefix put before each
        /// element's PropertyName.
        /// </summary>
        protected internal BrimeriaValidationResult ValidateObject(string prefix)
        {
            var elements = ValidateDataAnnotations();

            foreach (var element in elements)
            {
                // With prefix "Sensor." and name "Id" this gives "Sensor.Id"; a null name becomes
                // just the prefix, since concatenation treats null as empty.
                element.PropertyName = prefix + element.PropertyName;
            }

            return new BrimeriaValidationResult { Elements = elements };
        }
    }
}
