/*
 * An ordered, indexable list of FormControl items. It follows System.Collections.IList with
 * FormControl in place of object, and adds lookup, insert and remove to the collection contract.
 */
namespace Vallevan.Metadata.Forms
{
    public interface IFormControlList : IFormControlCollection 
	{
        bool IsFixedSize { get; }

        bool IsReadOnly { get; }

        FormControl this[int index] { get; set; }

        int Add(FormControl value);

        void Clear();

        bool Contains(FormControl value);

        int IndexOf(FormControl value);

        void Insert(int index, FormControl value);

        void Remove(FormControl value);

        void RemoveAt(int index);
    }
}
