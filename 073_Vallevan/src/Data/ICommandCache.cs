using System;
using System.Data;

namespace Vallevan.Data
{
    public interface ICommandCache
    {
        IDbCommand GetCommand(string command, IDbConnection connection);
        void Dispose();
    }

    /// <summary>
    /// Single-error values are powers of two so they combine. LockAndNotFound 5 is Lock 1 plus
    /// FileNotFound 4, not ObjectNotFound. AllErrors equals 63.
    /// </summary>
    [Flags]
    public enum ErrorMask
    {
        NoMask = 0,
        Lock = 1,
        ForeignKeyError = 2,
        FileNotFound = 4,
        ObjectNotFound = 8,
        DuplicateKeyError = 16,
        UnknownError = 32,
        LockAndNotFound = 5,
        AllErrors = Lock | ForeignKeyError | FileNotFound | ObjectNotFound | DuplicateKeyError | UnknownError
    }

    public delegate IDbCommand GetProviderCommand(string command);
}
