/*
 * Exception whose Message reports the document state given to its constructor; for example, open
 * gives The XML document is already: open.
 */
using System;

namespace Jalnora.ReverseEngineering.Core.XPZ
{
	public class InvalidDocumentStateException : Exception
	{
		#region Internal variables
		private string documentState;
		#endregion

		#region Constructor
		public InvalidDocumentStateException(string docState)
		{
			documentState = docState;
		}		
		#endregion

		public override string Message
		{
			get { return "The XML document is already: " + documentState; }
		}
	}//end of class
}//end of namespace
