/*
 * Wraps a data reader so GUID columns, stored as text, are parsed into Guid; other reads are
 * inherited from VallevanDataReader.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Vallevan.Data
{
    public class MySQLDriverDataReader : VallevanDataReader
    {
        #region Constructor
        public MySQLDriverDataReader(IDataReader dataReader):base(dataReader) {}
        #endregion
        #region polymorphic members
        public override Guid GetGuid(int i) { return new Guid(DataReader.GetString(i));}
        #endregion
    }
}
