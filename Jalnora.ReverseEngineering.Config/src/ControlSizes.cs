/*
 * Declares three size choices, Small, Medium and Large, numbered 0 to 2.
 */
namespace Jalnora.ReverseEngineering.Config
{
	public enum ControlSizes {Small, Medium, Large}
}
