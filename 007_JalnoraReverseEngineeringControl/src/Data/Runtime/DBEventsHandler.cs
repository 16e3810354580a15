using System;
using System.Collections;

namespace Jalnora.ReverseEngineering.Data.Runtime
{
	/// <summary>
	/// Hands the progress and errors of database work to every registered IDBListener.
	/// </summary>
	public class DBEventsHandler
	{
		private static DBEventsHandler instance = null;

		private ArrayList listeners = new ArrayList();

		private DBEventsHandler()
		{
		}

		public static DBEventsHandler Instance
		{
			get
			{
				if (instance == null)
					instance = new DBEventsHandler();
				return instance;
			}
		}

		public void AddListener(IDBListener listener)
		{
			listeners.Add(listener);
		}

		public void RemoveListener(IDBListener listener)
		{
			listeners.Remove(listener);
		}

		public void StartActivity()
		{
			foreach (IDBListener listener in listeners)
				listener.StartActivity();
		}

		public void UpdateObjectsQuantity(int objsQty)
		{
			foreach (IDBListener listener in listeners)
				listener.UpdateObjectsQuantity(objsQty);
		}

		public void NotifyAboutObject(string message)
		{
			foreach (IDBListener listener in listeners)
				listener.NotifyAboutObject(message);
		}

		public void StopActivity()
		{
			foreach (IDBListener listener in listeners)
				listener.StopActivity();
		}

		public void SendError(string errorMessage, Exception innerException)
		{
			foreach (IDBListener listener in listeners)
				listener.HandleError(errorMessage, innerException);
		}
	}
}
