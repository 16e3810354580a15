/*
 * Describes one kind of form control by its class name, size, name prefix and two setup flags.
 */
namespace Vallevan.Metadata.Forms
{
	public interface IControlType
	{
		string ClassName
		{
			get;
		}

		Size Size
		{
			get;
		}

		string Prefix
		{
			get;
		}

		bool ShouldSuspendLayout
		{
			get;
		}

		bool ShouldBeginInit
		{
			get;
		}	
	}
}
