/*
 * Subclasses Process so that each new instance runs its executable directly, without the shell,
 * with standard output and error redirected for the caller to read.
 */
using System.Diagnostics;


namespace Vallevan.BusinessLogic
{
	public class BatchProcess : Process
	{
		public BatchProcess()
		{
			StartInfo.RedirectStandardOutput = true;
			StartInfo.RedirectStandardError = true; 
            StartInfo.UseShellExecute = false;
		}
	}
}
