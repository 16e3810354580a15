using System;
using System.Data;

namespace Vallevan.Data
{
    /// <summary>
    /// Event arguments for a Data layer event
    /// </summary>
    public class VallevanDataEventArgs : EventArgs
    {
        /// <summary>
        /// The statement type is fixed at construction. Row, Status and Errors stay writable so
        /// handlers can report back.
        /// </summary>
        private readonly StatementType _statementType;
        private DataRow _dataRow;
        /// <summary>
        /// Until a handler sets it, this is UpdateStatus.Continue, the enum's zero value.
        /// </summary>
        private UpdateStatus _status;
        /// <summary>
        /// Exception here resolves to Vallevan.Exception, not System.Exception. The enclosing
        /// Vallevan namespace is searched before the file's using directives.
        /// </summary>
        private Exception _errors;

        public VallevanDataEventArgs(DataRow row, StatementType statementType)
            : base()
        {
            _statementType = statementType;
            _dataRow = row;
        }

        /// <summary>
        /// The statement type to be executed over the row
        /// </summary>
        public StatementType StatementType
        {
            get { return _statementType; }
        }

        /// <summary>
        /// The status of the row
        /// </summary>
        public UpdateStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// The row to persist
        /// </summary>
        public DataRow Row
        {
            get { return _dataRow; }
            set { _dataRow = value; }
        }

        /// <summary>
        /// Any error or a list of errors that causes the issue
        /// </summary>
        public Exception Errors
        {
            get { return _errors; }
            set { _errors = value; }
        }
    }

    /// <summary>
    /// Separate types let handlers for each event phase be declared apart. The three add no
    /// members.
    /// </summary>
    public class UpdateEventArgs : VallevanDataEventArgs
    {
        public UpdateEventArgs(DataRow row, StatementType statementType)
            : base(row, statementType)
        { }
    }

    public class UpdatedEventArgs : VallevanDataEventArgs
    {
        public UpdatedEventArgs(DataRow row, StatementType statementType)
            : base(row, statementType)
        { }
    }

    public class UpdatingEventArgs : VallevanDataEventArgs
    {
        public UpdatingEventArgs(DataRow row, StatementType statementType)
            : base(row, statementType)
        { }
    }
}
