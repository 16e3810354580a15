/*
 * An ordered, indexable list of strings that follows System.Collections.IList with string in place
 * of object.
 */
namespace Vallevan.Metadata.Forms
{
    public interface IstringList : IstringCollection 
	{
        bool IsFixedSize { get; }

        bool IsReadOnly { get; }

        string this[int index] { get; set; }

        int Add(string value);

        void Clear();

        bool Contains(string value);

        int IndexOf(string value);

        void Insert(int index, string value);

        void Remove(string value);

        void RemoveAt(int index);
    }
}
