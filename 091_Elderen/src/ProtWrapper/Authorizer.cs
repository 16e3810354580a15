/*
 * Wraps the native calls in Elderen.Protect in simpler methods that turn integer status codes into
 * a bool, where 0 means success. For key checks it also produces a readable message.
 * IsValidSiteKey and Authorize share one message lookup: codes inside the local MessageErrors
 * table use its text, and larger codes fall back to the native GetErrorText. Methods that return
 * text allocate a StringBuilder sized by the Protect constants for the native code to fill. The
 * class keeps no instance state, so calls need no particular order.
 */
using System.Text;

namespace ProtWrapper
{	
	public class Authorizer
	{
		public Authorizer()
		{
		}
		/// <summary>
		/// Reads the license record but keeps only copies and a remaining-days figure from its many
		/// outputs. Both out values are assigned even when the native call fails, so check the
		/// returned bool before using them.
		/// </summary>
		public bool GetInfo(int productId, int versionId, out int copies, out int days)
		{			
			
			int StartDateMonth, StartDateDay, StartDateYear, DaysUsed, RunsUsed, LicType, DaysTotal, RunsTotal, RunLevel;
		    int StatusCode;			

			StatusCode = Elderen.Protect.GetLicInfo(productId, versionId, out StartDateDay, out StartDateMonth, out StartDateYear, out DaysUsed, out RunsUsed, out copies, out LicType, out DaysTotal, out RunsTotal, out RunLevel);
			// A RunLevel of 0 is reported as days = -1. Otherwise days is total minus used:
			// DaysTotal 30 and DaysUsed 12 give 18.
			if (RunLevel==0)
				days=-1;
			else
				days = DaysTotal - DaysUsed;
			
			return StatusCode==0;
		
		}
		
		/// <summary>
		/// Indexed directly by native status code, so entry n is the text for code n and the order
		/// must not change. Index 0 doubles as Authorize's success message.
		/// </summary>
		private static string[] MessageErrors = new string[]{
							"Product successfully authorized",					/* wSTATUS_AUTHORIZE_OK */
							"Year out of range",						/* wSTATUS_YEAR_OUT_OF_RANGE */
							"Invalid Authorization Key",					/* wSTATUS_INV_AUTH_KEY */
							"Authorization Code does not match",   				/* wSTATUS_AUTH_CODE_DONT_MATCH */
							"Authorization Key mismatch current limitations", 	/* wSTATUS_RESTRICT_NOT_MATCH */
							"Maximum number of copies reached",				/* wSTATUS_MAX_COPIES_NUMBER */
							"Not enough copies", 						/* wSTATUS_NOT_ENOUGH_COPIES */
							"The date was set back",                                        /* wSTATUS_DATE_SET_BACK */
							"Not authorized",                               		/* wSTATUS_NOT_AUTHORIZED */
							"Product uninstalled",                                          /* wSTATUS_UNINSTALLED */
							"License has expired",                                  /* wSTATUS_TIME_EXPIRED */
							"You hace runout of license runs",                              /* wSTATUS_RUNS_FINISHED */
							"Error reading authorization data",				/* wSTATUS_ERROR_READING_KEYS */
							"This license is for network use",                              /* wSTATUS_NO_LOCAL_LICENSE */
							"This license is for local use",                                /* wSTATUS_NO_NET_LICENSE */
							"SiteKey generator is wrong",					/* wSTATUS_ERROR_IN_KEYGEN */
							"Direct Transfer not work with local license",			/* wSTATUS_TRANST_ON_LOCAL */
							"Can not finish transfer",					/* wSTATUS_FINALIZE_ERROR */
							"Restrictions not match",					/* wSTATUS_DONT_MATCH */
							"Error opening transfer file", 					/* wSTATUS_OPEN_ERROR */
							"Error reading from transfer file", 				/* wSTATUS_READ_ERROR */
							"Error writing to transfer file", 				/* wSTATUS_WRITE_ERROR */															
							"Data in transfer file is wrong",				/* wSTATUS_BAD_DATA */
							"Transfer file has been transfer out before",			/* wSTATUS_ALREADY_TRANSFERED */
							"Product in transfer file not match",				/* wSTATUS_BAD_PRODUCT */
							"Transfer file hasn't been transfer out",			/* wSTATUS_NOT_TRANSFERED */
							"Transfer file wasn't register in this machine",		/* wSTATUS_NOT_REGISTERED */
							"Error connecting to remote machine",				/* wSTATUS_SESSION_ERROR */
							"This operation cannot be made while the protection is being used",	/* wSTATUS_INUSE */
							"Cann't confirm transfer",					/* wSTATUS_CONFIRM_ERROR */	
							"Copies must be greater than 0",				/* wSTATUS_COPIES_ERROR */
							"Unknown failure",						/* wSTATUS_FATAL_ERROR */	
							"Internal error",						/* wSTATUS_UNKNOWN */
							"Protection Server needed to run in Terminal Server session",	/* wSTATUS_WTS_SESSION_NOT_OK */
							"User not authorized",						/* wSTATUS_WTS_NOT_AUTHORIZED_USER */
							"Invalid transfer file version",				/*wSTATUS_TRANSFER_FILE_VERSION_MISMATCH */
							"Too many users",						/* wSTATUS_TOO_MANY_USERS */
							"License already used by this user",				/* wSTATUS_ALREADY_TRANSFERED_FOR_USER */
							"Invalid Destination"};						/* wSTATUS_INV_DEST */
		        							
		/// <summary>
		/// siteKey comes first here, but the native ValidateSiteKey takes siteCode first, so the
		/// arguments swap on the way through.
		/// </summary>
		public bool IsValidSiteKey(string siteKey, string siteCode, out string message)
		{
			int rc;
			rc = Elderen.Protect.ValidateSiteKey(siteCode, siteKey);
			if (rc != 0)
			{
				// A code such as 3 reads MessageErrors[3]. Codes at or past the table's 39 entries
				// get their text from the native library instead.
				if (rc < MessageErrors.Length)
					message = MessageErrors[rc];
				else
					message = GetErrorText(rc);
				return false;
			}
			message = "Valid Site Key";
			return true;
			
		}	
	
		/// <summary>
		/// The native routine writes into a buffer of ERROR_TEXT_BUFLEN characters.
		/// </summary>
		public string GetErrorText(int errCode)
		{		
			StringBuilder buffer = new StringBuilder(Elderen.Protect.ERROR_TEXT_BUFLEN);
			Elderen.Protect.GetErrorText(errCode, buffer);
			return buffer.ToString();
		}

		/// <summary>
		/// The byte parameters widen to the native int arguments, so only IDs 0 to 255 can be
		/// passed. The result is whatever GetSiteCode writes.
		/// </summary>
		public string GetAuthorizationCode(byte productId, byte versionId)
		{					
			StringBuilder buffer = new StringBuilder(Elderen.Protect.SITE_CODE_BUFLEN);
			Elderen.Protect.GetSiteCode(productId, versionId, buffer);
			return buffer.ToString();	
		
		}
		
		/// <summary>
		/// Returns true only when the native UnInstall returns 0. The uninstall code buffer gives
		/// the native call room to write.
		/// </summary>
		public bool Uninstall(int product, int version, int count)
		{
			StringBuilder uninstallCode = new StringBuilder(Elderen.Protect.UNINST_CODE_BUFLEN);
			return (Elderen.Protect.UnInstall(product, version, count, uninstallCode) == 0);
		}

		public bool Authorize(string authorizationCode, string authorizationKey, out string message)
		{
			// Preset to the success text so message is already set when the native call returns 0.
			message = MessageErrors[0];
			int returnValue = Elderen.Protect.Authorize(authorizationCode, authorizationKey);
			if (returnValue != 0)
			{
				// Same lookup as IsValidSiteKey: table text when the code fits, native text
				// otherwise.
				if (returnValue < MessageErrors.Length)
					message = MessageErrors[returnValue];
				else
					message = GetErrorText(returnValue);
				return false;
			}
			return true;
		}
		
	}
}
