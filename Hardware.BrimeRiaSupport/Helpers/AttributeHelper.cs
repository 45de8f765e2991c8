using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Hardware.BrimeRiaSupport.Api.Models;

namespace Hardware.BrimeRiaSupport.Helpers
{
    /// <summary>
    /// Utility methods for decoding PropertyInfo with their corresponding Attribute and decorator values. 
    /// </summary>
    public static class AttributeHelper
    {
        /// <summary>
        /// Gets all of the <see cref="PropertyInfo"/> for the specified <see cref="object" /> that are decorated with the attribute.
        /// </summary>
        /// <param name="obj">The object on which to evaluate the <see cref="PropertyInfo"/>. </param>
        public static List<BrimeRiaProperty<TAttribute>> GetProperties<TAttribute>(this object obj) where TAttribute : Attribute
        {
            Throw.IfArgNull(() => obj);

            var properties = new List<BrimeRiaProperty<TAttribute>>();
            var attribute = typeof(TAttribute);

            // Passing a Type reads that type's properties instead of System.RuntimeType's; the
            // object passed is still stored in each result.
            foreach (var property in (obj is Type type ? type : obj.GetType()).GetProperties())
            {
                var attributes = property.GetCustomAttributes(attribute, true);
                if (attributes == null || attributes.Length == 0)
                    continue;

                // Only the first matching attribute is kept when several, inherited ones included,
                // decorate the property.
                properties.Add(new BrimeRiaProperty<TAttribute>(obj, property, (TAttribute)attributes[0]));
            }

            return properties;
        }

        public static List<BrimeRiaProperty<TAttribute>> GetPropertiesWithValues<TAttribute>(this object obj) where TAttribute : Attribute
        {
            // Reads every matched property through its getter, so a getter that throws makes the
            // whole call throw; when obj is a Type, GetValue runs against the Type object.
            return obj.GetProperties<TAttribute>().Where(p => p?.Property?.GetValue(obj, null) != null).ToList();
        }

        /// <summary>
        /// Gets all of the <see cref="Attribute"/> for the specified value.
        /// </summary>
        /// <returns>The collection of <see cref="Attribute"/> with which the specified value is decorated. </returns>
        public static List<TAttribute> GetMemberAttributes<TAttribute, TValue>(this TValue value) where TAttribute : Attribute where TValue : struct
        {
            // A non-enum struct yields an empty list rather than an error.
            var type = value.GetType();
            if (!type.IsEnum)
                return new List<TAttribute>();

            var attributeType = typeof(TAttribute);
            // For a flags combination or an undefined value, ToString gives a name that matches no
            // member, so the result is empty.
            var memInfo = type.GetMember(value.ToString());

            var list = new List<TAttribute>();
            foreach (var info in memInfo)
            {
                var attributes = info.GetCustomAttributes(attributeType, true);
                if (attributes == null || attributes.Length == 0)
                    continue;

                foreach (var attribute in attributes)
                {
                    list.Add((TAttribute)attribute);
                }
            }

            return list;
        }

    }

}
