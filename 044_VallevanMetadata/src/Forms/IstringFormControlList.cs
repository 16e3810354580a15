/*
 * Holds FormControlPair entries in an ordered, indexable list, following IList, so keyed pairs can
 * also be reached by position.
 */
namespace Vallevan.Metadata.Forms
{
    public interface IstringFormControlList : IstringFormControlCollection 
	{
        bool IsFixedSize { get; }

        bool IsReadOnly { get; }

        FormControlPair this[int index] { get; set; }

        int Add(FormControlPair entry);

        void Clear();

        bool Contains(FormControlPair entry);

        int IndexOf(FormControlPair entry);

        void Insert(int index, FormControlPair entry);

        void Remove(FormControlPair entry);

        void RemoveAt(int index);
    }
}
