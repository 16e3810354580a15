/*
 * Maps keys to registered concrete types. Add<V> stores an element whose New calls V's
 * parameterless constructor, and Create returns a fresh instance for a key.
 */
using System;
using System.Collections.Generic;

namespace Jalnora.Common.Helpers.Generics
{
    public class Factory<K, T> : IFactory<K, T> where K : IComparable
    {
        /// <summary>
        /// Dictionary.Add throws ArgumentException when the key is already registered.
        /// </summary>
        public void Add<V>(K key) where V : T, new()
        {
            elements.Add(key, new FactoryElement<V>());
        }

        public T Create(K key)
        {
            // An unregistered key throws ArgumentException. The cast below cannot fail because V :
            // T.
            if (elements.ContainsKey(key) == false)
            {
                throw new ArgumentException();
            }

            return (T)elements[key].New();
        }

        private Dictionary<K, IFactoryElement> elements = new Dictionary<K, IFactoryElement>();
    }

    internal class FactoryElement<T>: IFactoryElement where T:new()
    {
        public object New()
        {
            return new T();
        }
    }
}
