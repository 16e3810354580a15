/*
 * A typed, read-only FormControl collection that follows System.Collections.ICollection but
 * returns its own enumerator type.
 */
namespace Vallevan.Metadata.Forms
{
    public interface IFormControlCollection 
	{
        int Count { get; }

        bool IsSynchronized { get; }

        object SyncRoot { get; }

        void CopyTo(FormControl[] array , int arrayIndex);

        IFormControlEnumerator GetEnumerator();
    }
}
