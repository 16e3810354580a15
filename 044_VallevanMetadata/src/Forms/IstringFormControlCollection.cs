/*
 * A typed, read-only collection of FormControlPair entries that follows ICollection and has its
 * own enumerator type.
 */
namespace Vallevan.Metadata.Forms
{
    public interface IstringFormControlCollection 
	{
        int Count { get; }

        bool IsSynchronized { get; }

        object SyncRoot { get; }

        void CopyTo(FormControlPair[] array , int arrayIndex);

        IstringFormControlEnumerator GetEnumerator();
    }
}
