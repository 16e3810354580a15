/*
 * Defines the Vallevan exception hierarchy, rooted in Vallevan.Exception, which derives from
 * ApplicationException. Constraint failures sit under ConstraintException and concurrency failures
 * under ConcurrencyException. The user, unexpected, not-found and empty-not-allowed types derive
 * straight from the root. Every constructor only forwards to its base constructor, and no type
 * adds fields or members. A catch for a base type also catches every type beneath it, so handlers
 * for the more specific types must come before the general ones.
 */
using System;
using System.Runtime.Serialization;

namespace Vallevan
{
    /// <summary>
    /// Exception from Vallevan architecture
    /// </summary>
    public class Exception : ApplicationException
    {
        /// <summary>
        /// This type is named Exception inside namespace Vallevan. Code in Vallevan namespaces that
        /// writes Exception gets this type, which is why the inner parameter spells out
        /// System.Exception. All these types can also be caught as ApplicationException.
        /// </summary>
        public Exception() : base() { }
        /// <summary>
        /// The message becomes the Message property through the base constructor.
        /// </summary>
        public Exception(string message) : base(message) { }
        /// <summary>
        /// ApplicationException stores the wrapped exception as InnerException, so the original
        /// error and its stack trace stay reachable from this one.
        /// </summary>
        public Exception(string message, System.Exception inner) : base(message, inner) { }
        /// <summary>
        /// Protected so that only the runtime's deserialization and derived types' own
        /// serialization constructors reach it; derived types chain their serialization
        /// constructors to this one.
        /// </summary>
        protected Exception(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// An integrity constraint was violated
    /// </summary>
    public class ConstraintException : global::Vallevan.Exception
    {
        /// <summary>
        /// Shares its name with System.Data.ConstraintException. Inside Vallevan namespaces the
        /// unqualified name means this type. Catching it also catches the referential,
        /// duplicate-key and already-exists types below.
        /// </summary>
        public ConstraintException() : base() { }
        public ConstraintException(string message) : base(message) { }
        public ConstraintException(string message, System.Exception inner) : base(message, inner) { }
        protected ConstraintException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// A referential integrity constraint failed
    /// </summary>
    public class ReferentialIntegrityException : global::Vallevan.ConstraintException
    {
        /// <summary>
        /// A catch for ConstraintException or Vallevan.Exception also catches this type, and this
        /// type's own catch clause also takes ForeignKeyNotFoundException and
        /// InvalidDeleteException.
        /// </summary>
        public ReferentialIntegrityException() : base() { }
        public ReferentialIntegrityException(string message) : base(message) { }
        public ReferentialIntegrityException(string message, System.Exception inner) : base(message, inner) { }
        protected ReferentialIntegrityException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// A data concurrency check failed
    /// </summary>
    public class ConcurrencyException : global::Vallevan.Exception
    {
        /// <summary>
        /// Base of DataChangedException, DataDeletedException and DataLockedException, and not
        /// related to the constraint branch, so a ConstraintException handler misses all of them.
        /// </summary>
        public ConcurrencyException() : base() { }
        public ConcurrencyException(string message) : base(message) { }
        public ConcurrencyException(string message, System.Exception inner) : base(message, inner) { }
        protected ConcurrencyException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// A specific expected exception by user action, and that the current transaction must back out
    /// </summary>
    public class UserException : global::Vallevan.Exception
    {
        /// <summary>
        /// Derives directly from the root, so only a catch for this type, Vallevan.Exception,
        /// ApplicationException or System.Exception takes it.
        /// </summary>
        public UserException() : base() { }
        public UserException(string message) : base(message) { }
        public UserException(string message, System.Exception inner) : base(message, inner) { }
        protected UserException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// An unexpected exception
    /// </summary>
    public class UnexpectedErrorException : global::Vallevan.Exception
    {
        /// <summary>
        /// Sits directly under the root with none of the specific types beneath it.
        /// </summary>
        public UnexpectedErrorException() : base() { }
        public UnexpectedErrorException(string message) : base(message) { }
        public UnexpectedErrorException(string message, System.Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// Database specific exceptions
    /// </summary>
    public class ForeignKeyNotFoundException : global::Vallevan.ReferentialIntegrityException
    {
        /// <summary>
        /// Three levels below the root, so catches for ReferentialIntegrityException,
        /// ConstraintException, Vallevan.Exception and ApplicationException all take it.
        /// </summary>
        public ForeignKeyNotFoundException() : base() { }
        public ForeignKeyNotFoundException(string message) : base(message) { }
        public ForeignKeyNotFoundException(string message, System.Exception inner) : base(message, inner) { }
        protected ForeignKeyNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public class InvalidDeleteException : global::Vallevan.ReferentialIntegrityException
    {
        public InvalidDeleteException() : base() { }
        public InvalidDeleteException(string message) : base(message) { }
        public InvalidDeleteException(string message, System.Exception inner) : base(message, inner) { }
        protected InvalidDeleteException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Derives from ConstraintException directly, not from ReferentialIntegrityException, so a
    /// handler for referential failures does not catch duplicate keys.
    /// </summary>
    public class DuplicateKeyException : global::Vallevan.ConstraintException
    {
        public DuplicateKeyException() : base() { }
        public DuplicateKeyException(string message) : base(message) { }
        public DuplicateKeyException(string message, System.Exception inner) : base(message, inner) { }
        protected DuplicateKeyException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public class AlreadyExistsException : global::Vallevan.ConstraintException
    {
        public AlreadyExistsException() : base() { }
        public AlreadyExistsException(string message) : base(message) { }
        public AlreadyExistsException(string message, System.Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// Not derived from AlreadyExistsException, so a catch for AlreadyExistsException misses it and
    /// only a ConstraintException or wider handler takes both.
    /// </summary>
    public class IndexAlreadyExistsException : global::Vallevan.ConstraintException
    {
        public IndexAlreadyExistsException() : base() { }
        public IndexAlreadyExistsException(string message) : base(message) { }
        public IndexAlreadyExistsException(string message, System.Exception inner) : base(message, inner) { }
        protected IndexAlreadyExistsException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public class DataChangedException : global::Vallevan.ConcurrencyException
    {
        public DataChangedException() : base() { }
        public DataChangedException(string message) : base(message) { }
        public DataChangedException(string message, System.Exception inner) : base(message, inner) { }
        protected DataChangedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public class DataDeletedException : global::Vallevan.ConcurrencyException
    {
        public DataDeletedException() : base() { }
        public DataDeletedException(string message) : base(message) { }
        public DataDeletedException(string message, System.Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// A catch for ConcurrencyException takes this type along with the changed and deleted cases.
    /// </summary>
    public class DataLockedException : global::Vallevan.ConcurrencyException
    {
        public DataLockedException() : base() { }
        public DataLockedException(string message) : base(message) { }
        public DataLockedException(string message, System.Exception inner) : base(message, inner) { }
        protected DataLockedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Sits outside both the constraint branch and the concurrency branch, so only its own catch or
    /// the root's takes it.
    /// </summary>
    public class DataNotFoundException : global::Vallevan.Exception
    {
        public DataNotFoundException() : base() { }
        public DataNotFoundException(string message) : base(message) { }
        public DataNotFoundException(string message, System.Exception inner) : base(message, inner) { }
        protected DataNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public class EmptyNotAllowedException : global::Vallevan.Exception
    {
        public EmptyNotAllowedException() : base() { }
        public EmptyNotAllowedException(string message) : base(message) { }
        public EmptyNotAllowedException(string message, System.Exception inner) : base(message, inner) { }
    }
}
