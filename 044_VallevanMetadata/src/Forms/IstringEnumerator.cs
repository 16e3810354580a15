/*
 * A typed enumerator over strings, following the IEnumerator pattern.
 */
namespace Vallevan.Metadata.Forms
{
    public interface IstringEnumerator 
	{
        string Current { get; }

        bool MoveNext();

        void Reset();
    }
}
