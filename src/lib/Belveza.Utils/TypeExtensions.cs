using System;
using System.Collections;
using System.Collections.Generic;

namespace Belveza.Utils
{
    public static class TypeExtensions
    {
        /// <summary>
        /// The item type of a list type: the element type of an array, or the type argument of a
        /// generic list or collection type (List&lt;T&gt;, Collection&lt;T&gt;, IList&lt;T&gt; ...). With
        /// inherited, the base classes and the implemented IEnumerable&lt;T&gt; are searched too,
        /// so a class derived from List&lt;T&gt; gives T. Null when no item type is found.
        /// </summary>
        public static Type GetGenericListItemType(this Type type, bool inherited)
        {
            if (type == null)
                return null;
            if (type.IsArray)
                return type.GetElementType();

            for (Type current = type; current != null; current = current.BaseType)
            {
                if (current.IsGenericType && typeof(IEnumerable).IsAssignableFrom(current))
                {
                    Type[] arguments = current.GetGenericArguments();
                    if (arguments.Length == 1)
                        return arguments[0];
                }
                if (!inherited)
                    return null;
            }

            foreach (Type implemented in type.GetInterfaces())
            {
                if (implemented.IsGenericType && implemented.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                    return implemented.GetGenericArguments()[0];
            }
            return null;
        }
    }
}
