/*
 * Enumerates keyed pairs; Current and Entry both give the pair, and Key and Value give its two
 * parts.
 */
namespace Vallevan.Metadata.Forms
{
    public interface IstringFormControlEnumerator 
	{
        FormControlPair Current { get; }

        FormControlPair Entry { get; }

        string Key { get; }

        FormControl Value { get; }

        bool MoveNext();

        void Reset();
    }
}
