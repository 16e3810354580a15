/*
 * Exception types for knowledge base failures; KnowledgeBaseOpenException derives from
 * KnowledgeBaseException, so a catch for the latter also catches open failures.
 */
using System;

namespace Jalnora.Exceptions
{
	/// <summary>
	/// Derives from ApplicationException, so catches of that type also see these exceptions.
	/// </summary>
	public class KnowledgeBaseException : System.ApplicationException
	{
		public KnowledgeBaseException(){}
		public KnowledgeBaseException(string message) : base(message){}
		public KnowledgeBaseException(string message, Exception innerException) : base(message, innerException){}
	}

	public class KnowledgeBaseOpenException : KnowledgeBaseException
	{
		public KnowledgeBaseOpenException(){}
		public KnowledgeBaseOpenException(string message) : base(message){}
		public KnowledgeBaseOpenException(string message, Exception innerException) : base(message, innerException){}
	}
}
