namespace Jalnora.Common.Helpers.Generics
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    public class TypeInformation
    {
        /// <summary>
        /// Gets the attributes.
        /// </summary>
        /// <typeparam name="AttributeType">The type of the attribute type.</typeparam>
        /// <param name="obj">The obj.</param>
        public static IEnumerable<AttributeType> GetAttributes<AttributeType>(ICustomAttributeProvider obj)
            where AttributeType : Attribute
        {
            // Passing true asks the provider to include inherited attributes.
            var attributes = obj.GetCustomAttributes(typeof(AttributeType), true);
            // This runs lazily, so obj is not touched, and a null obj does not throw, until
            // enumeration starts.
            foreach (AttributeType attr in attributes)
            {
                yield return attr;
            }
        }

        /// <summary>
        /// Gets the attribute.
        /// </summary>
        /// <typeparam name="AttributeType">The type of the attribute type.</typeparam>
        /// <param name="obj">The obj.</param>
        public static AttributeType GetAttribute<AttributeType>(ICustomAttributeProvider obj)
            where AttributeType : Attribute
        {
            // Returns the first match, or null when there is none, since AttributeType is a
            // reference type.
            var items = GetAttributes<AttributeType>(obj);
            foreach (var item in items)
            {
                return item;
            }

            return default(AttributeType);
        }

        /// <summary>
        /// Gets the attributes.
        /// </summary>
        /// <typeparam name="AttributeType">The type of the attribute type.</typeparam>
        /// <param name="type">The type.</param>
        public static IEnumerable<AttributeType> GetAttributes<AttributeType>(MethodInfo type)
            where AttributeType : Attribute
        {
            // A MethodInfo argument binds to this overload as the more specific type. The result
            // matches the provider overload.
            var attributes = type.GetCustomAttributes(typeof(AttributeType), true);
            foreach (AttributeType attr in attributes)
            {
                yield return attr;
            }
        }

        /// <summary>
        /// Gets the attribute.
        /// </summary>
        /// <typeparam name="AttributeType">The type of the attribute type.</typeparam>
        /// <param name="type">The type.</param>
        public static AttributeType GetAttribute<AttributeType>(MethodInfo type)
            where AttributeType : Attribute
        {
            // Returns the first match, or null when there is none.
            var items = GetAttributes<AttributeType>(type);
            foreach (var item in items)
            {
                return item;
            }

            return default(AttributeType);
        }
    }
}
