/*
 * A dictionary from string keys to FormControl values that follows IDictionary. Keys and Values
 * come back as typed collections, and Contains and Remove work by key.
 */
namespace Vallevan.Metadata.Forms
{
    public interface IstringFormControlDictionary : IstringFormControlCollection 
	{
        bool IsFixedSize { get; }

        bool IsReadOnly { get; }

        FormControl this[string key] { get; set; }

        IstringCollection Keys { get; }

        IFormControlCollection Values { get; }

        void Add(string key, FormControl value);

        void Clear();

        bool Contains(string key);

        void Remove(string key);
    }
}
