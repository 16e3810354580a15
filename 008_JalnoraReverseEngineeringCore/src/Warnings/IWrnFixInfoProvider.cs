/*
 * Contract for filling in the details of a WarningFix, returning a success flag.
 */
namespace Jalnora.ReverseEngineering.Core.Warnings
{
	public interface IWrnFixInfoProvider
	{
		bool SetFixInformation(WarningFix warningFix);
	}
}
