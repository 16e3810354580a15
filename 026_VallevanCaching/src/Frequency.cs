/*
 * Gives the cache duration in minutes for each data change frequency. Each value is read from
 * appSettings on every access, falling back to 0, 60, 180 or 360 minutes, and int.Parse throws on
 * text that is not a number.
 */
using System.Configuration;

namespace Vallevan.Caching
{
	/// <summary>
	/// Cache durations in minutes for the data change frequencies.
	/// </summary>
	public class Frequency
	{
		public static int PrettyOften 
		{
			get {
				string prettyOftenTime = ConfigurationManager.AppSettings["VallevanCachePrettyOftenMinutes"];
				// The default of 0 makes Cache.Add skip caching, since it only stores entries when
				// time is positive.
				return (prettyOftenTime == null) ? 0 : int.Parse(prettyOftenTime);
			}
		}

		public static int TimeToTime 
		{
			get {
				string timeToTimeTime = ConfigurationManager.AppSettings["VallevanCacheTimeToTimeMinutes"];
				return (timeToTimeTime == null) ? 60 : int.Parse(timeToTimeTime);
			}
		}
		public static int HardlyEver 
		{
			get {
				string hardlyEverTime = ConfigurationManager.AppSettings["VallevanCacheHardlyEverMinutes"];
				return (hardlyEverTime == null) ? 180 : int.Parse(hardlyEverTime);
			}
		}

		public static int AlmostNever 
		{
			get {
				string almostNeverTime = ConfigurationManager.AppSettings["VallevanCacheAlmostNeverMinutes"];
				return (almostNeverTime == null) ? 360 : int.Parse(almostNeverTime);
			}
		}
	}
}
