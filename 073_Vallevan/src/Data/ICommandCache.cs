/*
 * Declares the data layer's command contracts and its error mask. ICommandCache and
 * ICommandProvider each return an IDbCommand for a command text and a connection, and the
 * GetProviderCommand delegate returns one from the text alone. ErrorMask is a flags enum of six
 * error bits. Its many other names each equal zero, one bit or a combination of bits, so masks are
 * combined with | and tested with &.
 */
using System;
using System.Data;

namespace Vallevan.Data
{
    /// <summary>
    /// ICommandCache and ICommandProvider declare GetCommand with the same signature, so one class
    /// can satisfy both with a single public method.
    /// </summary>
    public interface ICommandCache
    {
        IDbCommand GetCommand(string command, IDbConnection connection);
        /// <summary>
        /// Dispose is declared here instead of coming from IDisposable, so a using statement over
        /// an ICommandCache-typed variable does not compile and the caller must call Dispose
        /// itself.
        /// </summary>
        void Dispose();
    }

    /// <summary>
    /// Because many names share a value, a switch cannot have case labels for two names of equal
    /// value, since that is a duplicate-label compile error.
    /// </summary>
    [Flags]
    public enum ErrorMask
    {
        /// <summary>
        /// Zero sets no bit, so OR-ing any alias of NoMask into a mask leaves the mask unchanged,
        /// and (mask &amp; NoMask) != 0 is false for every mask.
        /// </summary>
        NoMask = 0,
        Lock = 1,
        ForeignKeyError = 2,
        FileNotFound = 4,
        ObjectNotFound = 8,
        DuplicateKeyError = 16,
        UnknownError = 32,
        LockAndNotFound = 5,
        /// <summary>
        /// The six single bits 1, 2, 4, 8, 16 and 32 sum to 63.
        /// </summary>
        AllErrors = Lock | ForeignKeyError | FileNotFound | ObjectNotFound | DuplicateKeyError | UnknownError,

        // Other names the handlers and the generated adapters use for the same errors.
        Fatal = NoMask, FatalError = NoMask, RaiseError = NoMask, DetailedException = NoMask,
        TreatDuplicatesAsErrors = NoMask, LogErrors = NoMask, databaseError = NoMask, StrictDelete = NoMask,

        /// <summary>
        /// Aliases are equal values, not separate bits, so a mask built with GX_BLOCKED cannot be
        /// told apart from one built with Lock.
        /// </summary>
        ErrLock = Lock, GX_BLOCKED = Lock, GX_MASKLOOPLOCK = Lock, IgnoreRelock = Lock, AutoRowLock = Lock,

        ForeignKey = ForeignKeyError, FrgnKey = ForeignKeyError, FOREIGNKEY = ForeignKeyError,
        ForeignKeyConstraint = ForeignKeyError, ForeignKeyViolation = ForeignKeyError, AllowForeignKey = ForeignKeyError,
        DK_REFERENCES_KEY = ForeignKeyError, DeleteMask = ForeignKeyError, ErrInvalidForeignKey = ForeignKeyError,
        ExecuteStmt_IntegrityError = ForeignKeyError, IntegrityError = ForeignKeyError, INFO_MSG_EXCEPTION = ForeignKeyError,
        RowExists = ForeignKeyError, ERR_DB_FK = ForeignKeyError, ConstraintViolation = ForeignKeyError,
        already_exists = ForeignKeyError,

        TableNotFound = FileNotFound, UndefinedTable = FileNotFound, FilenameNotFound = FileNotFound,
        file_not_found = FileNotFound, ERR_DB_NOT_AVIL = FileNotFound, IgnoreNotFound = FileNotFound,
        ignoreNotFound = FileNotFound, ignoreTableNotFoundError = FileNotFound, NoObject = FileNotFound,
        IndexOnly = FileNotFound, DB_ERR_IF_NOT_EXISTS = FileNotFound, MASK_REORG = FileNotFound,
        IntegrityConstraintViolation = FileNotFound,

        NotFound = ObjectNotFound, Notfound = ObjectNotFound, DataNotFound = ObjectNotFound, NoRecordFound = ObjectNotFound,
        RecordNotFound = ObjectNotFound, RecordNotFoundWarning = ObjectNotFound, RecordNotFoundOnConnectionObject = ObjectNotFound,
        NotFoundWarning = ObjectNotFound, SuppressNotFound = ObjectNotFound, SuppressDataNotFoundMessage = ObjectNotFound,
        SQL_NO_RECORDS_FOUND = ObjectNotFound, GX_NORECORD = ObjectNotFound, IGNORE_NO_DATA = ObjectNotFound,
        IgnoreNoRows = ObjectNotFound, AllowZeroRows = ObjectNotFound, NoMoreRows = ObjectNotFound, EndOfFile = ObjectNotFound,
        NoBof = ObjectNotFound, WarnNoData = ObjectNotFound, MaskNoDataRetrieved = ObjectNotFound,
        MayReturnNullRecord = ObjectNotFound, IgnoreFetchEndOfDataResourceNotFound = ObjectNotFound,
        RelaxEmptySource = ObjectNotFound, TolerateNotFound = ObjectNotFound, INACTIVATE_NOT_FOUND = ObjectNotFound,
        KeyOk = ObjectNotFound, IgnoreErrorRecord = ObjectNotFound, Warning = ObjectNotFound, ControlErrorRowset = ObjectNotFound,
        CacheIfNull = ObjectNotFound, SetToNull = ObjectNotFound, OmitDbAttribute = ObjectNotFound, External = ObjectNotFound,
        ReservedConnection = ObjectNotFound, NoCount = ObjectNotFound, ComCanContinue = ObjectNotFound,
        IngoreSQLError = ObjectNotFound,

        DupKey = DuplicateKeyError, DUPKEY = DuplicateKeyError, DuplicateKey = DuplicateKeyError, Duplicate = DuplicateKeyError,
        Duplicates = DuplicateKeyError, DuplicateRecord = DuplicateKeyError, DuplicatePK = DuplicateKeyError,
        ErrDup = DuplicateKeyError, ErrDupKey = DuplicateKeyError, ExecuteStmt_DupKey = DuplicateKeyError,
        INACTIVATE_DUP_KEY = DuplicateKeyError, TolerateDupKey = DuplicateKeyError, AllowDuplicateKey = DuplicateKeyError,
        DK_DUPLICATE_KEY = DuplicateKeyError, DUPLICATE_KEY_EXCEPTION = DuplicateKeyError, UniqueIndex = DuplicateKeyError,
        Violation = DuplicateKeyError, WarnDuplicate = DuplicateKeyError, DB_ERR_IGNORE_DUP_KEY = DuplicateKeyError,
        key_not_unique = DuplicateKeyError, ERR_DB_PK = DuplicateKeyError, ErrDuplicateRow = DuplicateKeyError,

        Other = UnknownError, other_exception = UnknownError, CheckFailed = UnknownError, Error = UnknownError,
        ERR_DB_SYSTEM = UnknownError,

        // Masks whose callers read both DupKey and ForeignKeyError after ExecuteStmt.
        NoUpdate = DuplicateKeyError | ForeignKeyError, RetryInsertAfterCreatingTable = DuplicateKeyError | ForeignKeyError,
        /// <summary>
        /// 16 | 2 gives 18, so each of these four names sets both the duplicate-key bit and the
        /// foreign-key bit.
        /// </summary>
        FKError = DuplicateKeyError | ForeignKeyError, GX_NOMASK = DuplicateKeyError | ForeignKeyError,

        SuppressAll = AllErrors,
        /// <summary>
        /// 63 with the 8 bit cleared gives 55, which is every error bit except ObjectNotFound.
        /// </summary>
        AllExceptNotFound = AllErrors & ~ObjectNotFound
    }

    /// <summary>
    /// Unlike ICommandProvider.GetCommand, this delegate is not passed a connection, only the
    /// command text.
    /// </summary>
    public delegate IDbCommand GetProviderCommand(string command);
}

namespace Vallevan.Data.CommandCache
{
    /// <summary>
    /// Builds the provider's command for a command cache.
    /// </summary>
    public interface ICommandProvider
    {
        IDbCommand GetCommand(string command, IDbConnection connection);
    }
}
