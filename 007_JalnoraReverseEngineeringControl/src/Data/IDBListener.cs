using System;

namespace Jalnora.ReverseEngineering.Data
{
	/// <summary>
	/// Follows the reading of a database: its progress and its errors.
	/// </summary>
	public interface IDBListener
	{
		void StartActivity();

		void UpdateObjectsQuantity(int objsQty);

		void NotifyAboutObject(string message);

		void StopActivity();

		void HandleError(string errorMessage);

		void HandleError(string errorMessage, Exception innerException);
	}
}
