/*
 * Marker attribute for a property, allowed once per property, not inherited, with no data of its
 * own.
 */
using System;

namespace Brimeria.Contracts.Attributes
{
    [AttributeUsage(AttributeTargets.Property,Inherited = false, AllowMultiple = false)]
    sealed class AllowUndefinedAttribute : Attribute
    {
        public AllowUndefinedAttribute()
        {
        }
    }
}
