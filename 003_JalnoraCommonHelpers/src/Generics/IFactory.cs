using System;

namespace Jalnora.Common.Helpers.Generics
{
    public interface IFactory<K, T> where K : IComparable
    {
        void Add<V>(K key) where V : T, new();
        T Create(K key);
    }
}
