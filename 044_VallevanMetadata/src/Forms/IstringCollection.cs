/*
 * A typed, read-only string collection that follows ICollection and has its own enumerator type.
 */
namespace Vallevan.Metadata.Forms
{
    public interface IstringCollection 
	{
        int Count { get; }

        bool IsSynchronized { get; }

        object SyncRoot { get; }

        void CopyTo(string[] array , int arrayIndex);

        IstringEnumerator GetEnumerator();
    }
}
