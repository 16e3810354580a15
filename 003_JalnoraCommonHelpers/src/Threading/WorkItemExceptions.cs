/*
 * Three distinct sealed exception types for work items, letting a catch block tell cancellation,
 * timeout and result errors apart by type. Each derives from ApplicationException and has four
 * constructors: one with no arguments, one with a message, one with a message and an inner
 * exception, and one taking serialization data.
 */
using System;
using System.Runtime.Serialization;

namespace Jalnora.Common.Helpers.Threading
{
    /// <summary>
    /// [Serializable] lets the exception be serialized, for example when it crosses an application
    /// domain boundary.
    /// </summary>
    [Serializable]
    public sealed class WorkItemCancelException : ApplicationException
    {
        public WorkItemCancelException()
            : base()
        { }

        public WorkItemCancelException(string message)
            : base(message)
        { }

        public WorkItemCancelException(string message, Exception e)
            : base(message, e)
        { }

        /// <summary>
        /// The runtime calls this constructor to rebuild the exception from SerializationInfo on
        /// deserialization.
        /// </summary>
        public WorkItemCancelException(SerializationInfo si, StreamingContext sc)
            : base(si, sc)
        { }
    }

    [Serializable]
    public sealed class WorkItemTimeoutException : ApplicationException
    {
        public WorkItemTimeoutException()
            : base()
        { }

        public WorkItemTimeoutException(string message)
            : base(message)
        { }

        public WorkItemTimeoutException(string message, Exception e)
            : base(message, e)
        { }

        public WorkItemTimeoutException(SerializationInfo si, StreamingContext sc)
            : base(si, sc)
        { }
    }

    [Serializable]
    public sealed class WorkItemResultException : ApplicationException
    {
        public WorkItemResultException()
            : base()
        { }

        public WorkItemResultException(string message)
            : base(message)
        { }

        public WorkItemResultException(string message, Exception e)
            : base(message, e)
        { }

        public WorkItemResultException(SerializationInfo si, StreamingContext sc)
            : base(si, sc)
        { }
    }
}
