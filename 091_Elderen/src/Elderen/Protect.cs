/*
 * Declares P/Invoke entry points into the native gxtrp70.dll, each bound to an export whose name
 * ends in 1. It also defines the buffer capacities that callers must give StringBuilder arguments
 * so the native side has room to write its text.
 */
using System.Text; 
using System.Runtime.InteropServices; 

namespace Elderen
{ 
	public class Protect
	{
		/// <summary>
		/// These are capacities for StringBuilder output buffers. Under P/Invoke the builder's
		/// capacity sets the size of the native buffer, so these values bound how much text a
		/// native call can write.
		/// </summary>
		public const int SITE_CODE_BUFLEN    = 30; 
		public const int UNINST_CODE_BUFLEN = 30; 
		public const int ERROR_TEXT_BUFLEN	= 200; 
		[DllImport("gxtrp70.dll", EntryPoint = "GetLicInfo1")] 
		public static extern int GetLicInfo(int ProductID, int VersionID, out int StartDateDay, out int StartDateMonth, out int StartDateYear, out int DaysUsed, out int RunsUsed, out int Copies, out int LicType, out int DaysTotal, out int RunsTotal, out int RunLevel); 
		[DllImport("gxtrp70.dll", EntryPoint = "ValidateSiteKey1")] 
		public static extern int ValidateSiteKey(string SiteCode, string SiteKey); 
		[DllImport("gxtrp70.dll", EntryPoint = "GetSiteCode1")] 
		public static extern void GetSiteCode(int ProductID, int VersionID, StringBuilder SiteCode); 
		[DllImport("gxtrp70.dll", EntryPoint = "UnInstall1")] 
		public static extern int UnInstall(int ProductID, int VersionID, int UninstallCount, StringBuilder UninstallCode); 
		[DllImport("gxtrp70.dll", EntryPoint = "Authorize1")] 
		public static extern int Authorize(string SiteCode, string SiteKey); 
		[DllImport("gxtrp70.dll", EntryPoint = "GetErrorText1")] 
		public static extern void GetErrorText (int ErrorCode, StringBuilder ErrorDescription);
	}
}
