/*
 * Helps a provider's initialization read its NameValueCollection settings. An absent key gives the
 * caller's default, and a malformed value raises ProviderException with the setting's name. It
 * also works out a default application name for both hosted and non-hosted processes.
 */
using System;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Diagnostics;
using System.Web.Hosting;

namespace Vallevan.EnterpriseLibrary.Security
{
	/// <summary>
	/// Reads the settings of a provider's configuration entry.
	/// </summary>
	public class SecUtility
	{
		public static bool GetBooleanValue(NameValueCollection config, string valueName, bool defaultValue)
		{
			string value = config[valueName];
			// Only a missing key gives the default. An empty string is present, so it reaches
			// TryParse and fails.
			if (value == null)
				return defaultValue;
			bool result;
			// bool.TryParse accepts "true" and "false" in any letter case and nothing else, so "1"
			// or "yes" throw.
			if (!bool.TryParse(value, out result))
				throw new ProviderException("The value must be boolean (true or false) for property '" + valueName + "'.");
			return result;
		}

		public static int GetIntValue(NameValueCollection config, string valueName, int defaultValue, bool zeroAllowed, int maxValueAllowed)
		{
			string value = config[valueName];
			if (value == null)
				return defaultValue;
			int result;
			// Rejects text that is not an integer, negatives, and 0 unless zeroAllowed is set. For
			// example, "0" with zeroAllowed false throws with the word "positive".
			if (!int.TryParse(value, out result) || result < 0 || (result == 0 && !zeroAllowed))
				throw new ProviderException("The value must be a " + (zeroAllowed ? "non-negative" : "positive") + " integer for property '" + valueName + "'.");
			// A maxValueAllowed of 0 or less means no upper bound. With a maximum of 10, "12"
			// throws and "10" is returned.
			if (maxValueAllowed > 0 && result > maxValueAllowed)
				throw new ProviderException("The value must not be larger than " + maxValueAllowed + " for property '" + valueName + "'.");
			return result;
		}

		public static string GetDefaultAppName()
		{
			// Under ASP.NET hosting this is the application's virtual path, for example "/app".
			// Outside hosting it is null.
			string appName = HostingEnvironment.ApplicationVirtualPath;
			if (string.IsNullOrEmpty(appName))
			{
				// Without hosting, the executable's name up to its first dot is used, so
				// "Admin.Tool.exe" gives "Admin".
				appName = Process.GetCurrentProcess().MainModule.ModuleName;
				int dot = appName.IndexOf('.');
				if (dot != -1)
					appName = appName.Remove(dot);
			}
			// Falls back to "/" when neither source produced a name.
			return string.IsNullOrEmpty(appName) ? "/" : appName;
		}
	}
}
