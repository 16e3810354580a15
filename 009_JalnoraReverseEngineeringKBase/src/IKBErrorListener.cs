/*
 * Callback contract for reporting an error message, optionally with its causing exception.
 */
using System;

namespace Jalnora.ReverseEngineering.KBase
{
	public interface IKBErrorListener
	{
		void HandleError(string errorMessage);
		void HandleError(string errorMessage, Exception innerException);
	}
}
