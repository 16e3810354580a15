/*
 * A typed enumerator over FormControl items, following the IEnumerator pattern.
 */
namespace Vallevan.Metadata.Forms
{
    public interface IFormControlEnumerator 
	{
        FormControl Current { get; }

        bool MoveNext();

        void Reset();
    }
}
