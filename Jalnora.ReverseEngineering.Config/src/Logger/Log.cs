/*
 * Forwards debug, warning and error messages to one shared log4net logger named
 * ReverseEngineering, which is fetched once when the class is first used.
 */
using System;
using log4net;

namespace Jalnora.ReverseEngineering.Config.Logger
{
	/// <summary>
	/// The program's log, written through log4net under the logger "ReverseEngineering".
	/// </summary>
	public class Log
	{
		private static readonly ILog log = LogManager.GetLogger("ReverseEngineering");

		/// <summary>
		/// Lets callers skip building expensive debug messages when debug output is off.
		/// </summary>
		public static bool IsDebugEnabled
		{
			get { return log.IsDebugEnabled; }
		}

		public static void Debug(object message)
		{
			log.Debug(message);
		}

		public static void Warn(object message)
		{
			log.Warn(message);
		}

		public static void Error(object message)
		{
			log.Error(message);
		}

		public static void Error(object message, Exception exception)
		{
			log.Error(message, exception);
		}
	}
}
