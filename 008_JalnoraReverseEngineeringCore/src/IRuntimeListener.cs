/*
 * Callback contract that running processes use to report start and stop, process names, object
 * counts, progress messages, report selections, state refreshes and errors, with or without an
 * inner exception.
 */
using System;

namespace Jalnora.ReverseEngineering.Core
{
	public interface IRuntimeListener
	{
		void Start();

		void Stop();

		void SetProcessName(string processName);

		void SetProcessNoProgress(string processName);

		void SetObjectsQuantity(int objsQty);

		void UpdateObject(string message);

		void ObjectSelectedForReport(string objPreffix, string objName);

		void AttributeSelectedForReport(string attName);

		void UpdateAfterReAnalysis();

		void UpdateSystemState();

		void HandleError(string errorMessage);

		void HandleError(string errorMessage, Exception innerException);
	}
}
