/*
 * A single process-wide error dispatcher that forwards error messages to registered listeners. The
 * Instance property creates it on first use. Listeners added with AddListener receive each message
 * that code in this assembly passes to SendError.
 */
using System;

namespace Jalnora.ReverseEngineering.KBase
{
	/// <summary>
	/// Summary description for KBErrorHandler.
	/// </summary>
	public class KBErrorHandler
	{
		/// <summary>
		/// Error handler instance.
		/// </summary>
		static private KBErrorHandler instance = null;

		private KBErrorListenerCollection listeners;

		/// <summary>
		/// Constructor.
		/// </summary>
		private KBErrorHandler()
		{
			listeners = new KBErrorListenerCollection();
		}

		/// <summary>
		/// Returns error handler instance.
		/// </summary>
		static public KBErrorHandler Instance
		{
			get
			{
				// Created on first access, so no handler exists until some caller reads Instance.
				if (instance == null)
				{
					instance = new KBErrorHandler();
				}
				return instance;
			}
		}

		public void AddListener(IKBErrorListener listener)
		{
			listeners.Add(listener);
		}

		public void RemoveListener(IKBErrorListener listener)
		{
			listeners.Remove(listener);
		}

		/// <summary>
		/// Calls each listener in the order it was added. With no listeners registered, the message
		/// goes nowhere.
		/// </summary>
		internal void SendError(string errorMessage)
		{
			foreach (IKBErrorListener listener in listeners)
				listener.HandleError(errorMessage);
		}
		/// <summary>
		/// Works the same as the one-argument overload but also hands the caught exception to each
		/// listener.
		/// </summary>
		internal void SendError(string errorMessage, Exception innerException)
		{
			foreach (IKBErrorListener listener in listeners)
				listener.HandleError(errorMessage, innerException);
		}
	}
}
