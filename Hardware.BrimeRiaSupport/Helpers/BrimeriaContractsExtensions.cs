using System;
using System.Linq;
using System.Reflection;
using Brimeria.Contracts;
using Brimeria.Contracts.Enums;

namespace Hardware.BrimeRiaSupport.Helpers
{
    public static class BrimeriaContractsExtensions
    {
        public static object GetSetting(this BrimeriaSolution solution, string propertyName)
        {
            // Only single-level names are supported here; a dotted path finds no property and
            // throws.
            var property = solution.GetType().GetProperty(propertyName);

            if (property == null)
                throw new FormatException($"Unable to find property [{propertyName}] from source object type [{solution.GetType().Name}].");

            return property.GetValue(solution, null);
        }

        /// <summary>
        /// Gets the value from the specified <see cref="BrimeriaContractsBase" /> object's member that corresponds to the specified propertyName.
        /// If the object has a member of the same name, its value will be returned.
        /// </summary>
        /// <param name="brimeriaBaseObject"></param>
        /// <param name="propertyName"></param>
        public static object GetSetting(this BrimeriaContractsBase brimeriaBaseObject, string propertyName)
        {
            var brimeriaObject = (object)brimeriaBaseObject;
            //Some properties can be on an object several objects deep. If this is the case, they will be delimited by a '.' between object names.
            if (propertyName.Contains("."))
                NavigateToChildObject(ref brimeriaObject, ref propertyName);

            var property = brimeriaObject.GetType().GetProperty(propertyName);

            if (property == null)
                throw new FormatException($"Unable to find property [{propertyName}] from source object type [{brimeriaBaseObject.GetType().Name}].");

            return property.GetValue(brimeriaObject, null);
        }

        private static void NavigateToChildObject(ref object brimeriaBaseObject, ref string propertyName)
        {
            var navigationProperties = propertyName.Split('.').ToList();
            // Walks every segment except the last; a missing segment, or one whose value is null,
            // throws NullReferenceException.
            foreach (var property in navigationProperties.TakeWhile((element, i) => i < navigationProperties.Count - 1))
            {
                var info = brimeriaBaseObject.GetType().GetProperty(property);
                brimeriaBaseObject = info.GetValue(brimeriaBaseObject, null);
            }

            // On return, the reference holds the innermost object and the name holds only the
            // final segment.
            propertyName = navigationProperties.Last();
        }

        public static bool TryApplySetting(this BrimeriaPlatform platform, string propertyName, object valueToSet)
        {
            try
            {
                var property = platform.GetType().GetProperty(propertyName);

                if (property == null)
                    return false;

                // The result is discarded, so this call has no effect on what is set.
                GetPropertyType(property);

                //If the requested property is assigned the value of string.Empty, do not set the value.
                if (valueToSet is string && string.IsNullOrWhiteSpace(((string)valueToSet)))
                    return true;

                SetPropertyValue(platform, valueToSet, property);
            }
            catch
            {
                return false;
            }

            return true;
        }

        private static void SetPropertyValue(object element, object valueToSet, PropertyInfo property)
        {
            var propType = property.PropertyType;
            var nullType = Nullable.GetUnderlyingType(property.PropertyType);
            var isNullableEnum = false;

            if (nullType != null)
            {
                isNullableEnum = true;
                propType = nullType;
            }

            if (propType.IsEnum)
            {
                // Enum.ToObject accepts only integral values or enums; a string value throws here
                // and the caller reports false.
                var enumValue = Enum.ToObject(propType, valueToSet);
                // An undefined value clears a nullable enum to null, while a non-nullable enum
                // stores it as is.
                if (isNullableEnum && !Enum.IsDefined(propType, enumValue))
                {
                    property.SetValue(element, null, null);
                    return;
                }
                
                property.SetValue(element, enumValue, null);
                return;
            }

            // A null value passes through ChangeType as null, which throws on a non-nullable
            // value-type property.
            property.SetValue(element, Convert.ChangeType(valueToSet, propType), null);
        }

        /// <summary>
        /// Tries to apply the value to the member of the specified <see cref="MeasurementConfiguration" /> object that corresponds to the specified propertyName.
        /// Returns false if no such member exists or the value could not be set.
        /// </summary>
        /// <param name="measurementConfiguration"></param>
        /// <param name="propertyName"></param>
        /// <param name="valueToSet"></param>
        public static bool TryApplySetting(this MeasurementConfiguration measurementConfiguration, string propertyName, object valueToSet)
        {
            try
            {
                var brimeriaObject = (object)measurementConfiguration;

                //Some properties can be on an object several objects deep. If this is the case, they will be delimited by a '.' between object names.
                if (propertyName.Contains("."))
                    NavigateToChildObject(ref brimeriaObject, ref propertyName);

                var property = brimeriaObject.GetType().GetProperty(propertyName);

                if (property == null)
                    return false;

                GetPropertyType(property);

                //If the requested property is assigned the value of string.Empty, do not set the value.
                if (valueToSet is string && string.IsNullOrWhiteSpace(((string)valueToSet)))
                    return true;
                
                SetPropertyValue(brimeriaObject, valueToSet, property);
            }
            catch
            {
                return false;
            }

            return true;
        }

        private static Type GetPropertyType(PropertyInfo property)
        {
            var type = property.PropertyType;
            return IsNullableType(type) ? Nullable.GetUnderlyingType(type) : type;
        }

        private static bool IsNullableType(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
        }
    }
}
