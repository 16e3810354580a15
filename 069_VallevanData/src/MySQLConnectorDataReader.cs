/*
 * Buffers a whole MySQL result set in an in-memory DataTable when it is constructed, then answers
 * the typed getters of the VallevanDataReader contract from that table. The constructor copies
 * column names and types from the MySqlDataReader, copies every row and closes the wrapped reader,
 * so all later access goes through the table and the currentRow cursor. Read only moves that
 * cursor. Most getters unbox the stored value directly, so asking for a type other than the stored
 * one throws InvalidCastException unless the getter has its own conversion.
 */
namespace Vallevan.Data
{
    using System;
    using System.Data;
    using System.Data.SqlTypes;
    using Vallevan.Utils;
    using MySql.Data.MySqlClient;

    public class MySQLConnectorDataReader : VallevanDataReader
    {
        /// <summary>
        /// Holds every buffered row, with the same column order and types as the wrapped reader's
        /// schema.
        /// </summary>
        DataTable table;
        bool isClosed;
        /// <summary>
        /// Row cursor; -1 means Read has not been called yet, so a getter called before the first
        /// Read indexes Rows[-1] and fails.
        /// </summary>
        int currentRow = -1;
        long recordCount = 0;


        public MySQLConnectorDataReader(IDataReader dataReader)
            : base(dataReader)
        {
            this.table = new DataTable();
            // The cast requires a MySqlDataReader; any other IDataReader throws
            // InvalidCastException here.
            MySqlDataReader dsdataReader = (MySqlDataReader)dataReader;

            //copying schema
            for (int i = 0; i <dsdataReader.FieldCount; i++)
                this.table.Columns.Add(dsdataReader.GetName(i), dsdataReader.GetFieldType(i));

            // The whole result is read before the constructor returns, so memory use grows with
            // the row count.
            while (dataReader.Read())
            {
                if (dsdataReader.IsClosed)
                    throw new Vallevan.Exception("Reader is closed.");
                DataRow row = this.table.NewRow();
                for (int i = 0; i < this.table.Columns.Count; i++)
                {
                    if (i >= dsdataReader.FieldCount)
                    {
                        break;
                    }
                    // Null columns are kept as DBNull so IsDBNull still works on the buffered
                    // copy.
                    if (dsdataReader.GetValue(i) is DBNull)
                    {
                        row[i] = DBNull.Value;
                    }
                    else if (dsdataReader.GetFieldType(i) == typeof(string))
                    {
                        row[i] = dsdataReader.GetString(i).Clone();
                    }
                    else
                    {
                        row[i] = dsdataReader.GetValue(i);
                    }
                }
                this.table.Rows.Add(row);
                recordCount++;
            }
            // After this the wrapped reader is no longer used; every getter reads the table
            // instead.
            dsdataReader.Close();
            // This is set before any caller can reach Close, so Close never calls base.Close on
            // this reader.
            isClosed = true;
        }

        public override object ReadRecord(int i)
        {
            // This reads the buffered table, since the wrapped reader is already closed by this
            // point.
            return this.table.Rows[this.currentRow][i];
        }

        public override object this[String name]
        {
            get
            {
                return this.table.Rows[currentRow][name];
            }
        }

        public override void Close()
        {
            if (!isClosed)
                base.Close();
        }

        /// <summary>
        /// The cursor moves before the check: with 3 rows, the first call makes currentRow 0 and
        /// returns 1 &lt;= 3, true; the fourth makes it 3 and returns 4 &lt;= 3, false.
        /// </summary>
        public override bool Read()
        {
                currentRow++;
                return currentRow+1 <= recordCount;
        }

        public override DateTime GetDateTime(int i)
        {
            return (DateTime)this.table.Rows[this.currentRow][i];
        }

        public override double GetDouble(int i)
        {
            return (double)this.table.Rows[this.currentRow][i];
        }

        public override Guid GetGuid(int i)
        {
            return new Guid((string)this.table.Rows[this.currentRow][i]);
        }

        public override object GetValue(int i)
        {
            return this.table.Rows[this.currentRow][i];
        }

        public override String GetString(int i)
        {
            return this.table.Rows[this.currentRow][i].ToString();
        }

        /// <summary>
        /// A non-bool value is unboxed as sbyte, and any nonzero sbyte reads as true; a value of
        /// another boxed type throws InvalidCastException.
        /// </summary>
        public override bool GetBoolean(int i)
        {
            if (this.table.Rows[this.currentRow][i].GetType() == typeof(bool))
                return (bool)this.table.Rows[this.currentRow][i];
            else
                if ((sbyte)this.table.Rows[this.currentRow][i] == (sbyte)0)
                    return false;
                else
                    return true;
        }

        public override decimal GetDecimal(int i)
        {
            return (decimal)this.table.Rows[this.currentRow][i];
        }

        /// <summary>
        /// If the stored value is not a boxed Int32, for example a long 42, the unbox throws and
        /// the value is parsed from its text "42" instead.
        /// </summary>
        public override Int32 GetInt32(int i)
        {
            try
            {
                return (Int32)this.table.Rows[this.currentRow][i];
            }
            catch (InvalidCastException)
            {
                return Int32.Parse(this.table.Rows[this.currentRow][i].ToString());
            }
        }

        public override Int64 GetInt64(int i)
        {
            return (Int64)this.table.Rows[this.currentRow][i];
        }

        public override Int16 GetInt16(int i)
        {
            return (Int16)this.table.Rows[this.currentRow][i];
        }

        public override float GetFloat(int i)
        {
            return (float)this.table.Rows[this.currentRow][i];
        }
        
        public override Char GetChar(int i)
        {
            return (Char)this.table.Rows[this.currentRow][i];
        }

        /// <summary>
        /// A value counts as null if it is either a null reference or DBNull.
        /// </summary>
        public override bool IsDBNull(int i)
        {
            if ((this.table.Rows[this.currentRow][i] == null) || this.table.Rows[this.currentRow][i] is DBNull)
                return true;
            else
                return false;
        }
    }
}
