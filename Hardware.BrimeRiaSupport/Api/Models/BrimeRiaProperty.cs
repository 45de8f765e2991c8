using System;
using System.Reflection;

namespace Hardware.BrimeRiaSupport.Api.Models
{
    /// <summary>
    ///     Represents a public property on an object that has a custom attribute.
    /// </summary>
    /// <typeparam name="T">
    ///         Indicates the valid property attribute absract type.
    ///         <br />
    ///         <strong>NOTE: If multiple custom attributes exist on the property, only the first will be read.</strong>
    /// </typeparam>
    public class BrimeRiaProperty<T> where T : Attribute
    {
        /// <param name="source">
        ///     Represents the <see cref="object" /> that owns the property. Used when getting/setting.
        /// </param>
        /// <param name="property">
        ///     Property info object to test for the custom attribute.
        /// </param>
        /// <param name="attribute">
        ///     Custom property attribute found on the property from the property info object.
        /// </param>
        public BrimeRiaProperty(object source, PropertyInfo property, T attribute)
        {
            // None of the arguments is validated; a null is stored as given. The setters are
            // protected, so only subclasses can change them later.
            Source = source;
            Property = property;
            Attribute = attribute;
        }

        /// <summary>
        ///     Gets the source object that the property was derived from.
        /// </summary>
        public object Source { protected set; get; }

        /// <summary>
        ///     Gets the reflection property information.
        /// </summary>
        public PropertyInfo Property { protected set; get; }

        /// <summary>
        ///     Gets the custom attribute associated with the property.
        /// </summary>
        public T Attribute { protected set; get; }
    }
}
