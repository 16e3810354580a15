/*
 * Holds only the ImpactStatus enum of possible impact analysis outcomes.
 */
namespace Jalnora.Commands.Results
{
	public class GXImpactResults
	{
		public enum ImpactStatus{Fail, NoChanges, NeedReorganization, UnknownFail};
	}
}
