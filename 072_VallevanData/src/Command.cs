/*
 * Binds values to an IDbCommand's parameters by zero-based position and turns each type's "empty"
 * value into DBNull before the provider sees it. Each setter family has three overloads. The
 * value-only form applies the type's rule. The bool form writes DBNull whenever its indicator is
 * true. The short form treats any nonzero indicator as null and forwards to the bool form. The
 * date-time setters ask the handler for the minimum date and for formatting. Subclasses run the
 * command and set the lock, file-not-found and more-rows flags that the properties expose.
 */
using System;
using System.Data;

namespace Vallevan.Data
{
	public abstract class Command
	{
		/// <summary>
		/// The setters never add parameters, so the parameter at position num must already exist in
		/// this command's collection.
		/// </summary>
		protected IDbCommand dbCommand;
		protected Connection connection;
		protected IDbmsHandler dbmsHandler;
		/// <summary>
		/// Written by subclasses: lockErr and fileNotFound are cleared before error processing, and
		/// moreRows holds the result of the first Read.
		/// </summary>
		protected bool fileNotFound;
		protected bool lockErr;
		protected bool moreRows;
		protected bool external;
		
		protected ErrorMask errMask;

		protected Command(IDbCommand dbCommand, IDbmsHandler db, bool external)
		{
			this.dbCommand = dbCommand;
			this.external = external;
			dbmsHandler = db;			
		}

		public IDbCommand IDbCommand
		{
			get
			{
				return dbCommand;
			}
		}

		public IDbmsHandler Db
		{
			get
			{
				return dbmsHandler;
			}
			set
			{
				dbmsHandler = value;
			}
		}

		public bool Locked
		{
			get
			{
				return lockErr;
			}
		}

		public bool HasMoreRows
		{
			get
			{
				return moreRows;
			}
			set
			{
				moreRows = value;
			}
		}
		
		public ErrorMask ErrorMask
		{
			get
			{
				return errMask;
			}
			set
			{
				errMask = value;
			}
		}

		/// <summary>
		/// A non-null value must be a boxed DateTime, or the cast throws. DateTime.MinValue is
		/// swapped for the handler's own minimum date, so default(DateTime) stores that minimum.
		/// SetParameterDate, by contrast, turns MinValue into DBNull.
		/// </summary>
		public void SetParameterDateObject(int num, object Value)
		{
			if (!Helpers.IsNullOrDBNull(Value))
			{
				DateTime dtValue = (DateTime) Value;
				if (dtValue == System.DateTime.MinValue)
				{
					dtValue = dbmsHandler.MinDateTimeValue();
				}
				((IDataParameter)dbCommand.Parameters[num]).Value = dtValue;
			}
			else
			{
				((IDataParameter)dbCommand.Parameters[num]).Value = System.DBNull.Value;                
			}
		}

		public void SetParameterDateObject(int num,object value,bool nullIndicator)
		{
			if (nullIndicator)            
				((IDataParameter)dbCommand.Parameters[num]).Value = System.DBNull.Value;
			else
				SetParameterDateObject(num, value);
		}

		/// <summary>
		/// Example: an indicator of -1 or 1 writes DBNull whatever the value; 0 falls through to
		/// the value-only setter.
		/// </summary>
		public void SetParameterDateObject(int num, object value, short nullIndicator)
		{
			if (nullIndicator != 0)            
				SetParameterDateObject(num, value, true);
			else
				SetParameterDateObject(num, value, false);
		}

        /// <summary>
        /// Same checks as SetParameterDateObject, but the stored value is whatever the handler's
        /// FormatDateTimeValue returns, so it need not be a DateTime.
        /// </summary>
        public void SetParameterDateTimeObject(int num, object Value)
        {
            if (!Helpers.IsNullOrDBNull(Value))
            {
                DateTime dtValue = (DateTime)Value;
                if (dtValue == System.DateTime.MinValue)
                {
                    dtValue = dbmsHandler.MinDateTimeValue();
                }
                ((IDataParameter)dbCommand.Parameters[num]).Value = dbmsHandler.FormatDateTimeValue(dtValue);
            }
            else
            {
                ((IDataParameter)dbCommand.Parameters[num]).Value = System.DBNull.Value;
            }
        }

        /// <summary>
        /// The non-null branch calls the date-time setter, so the handler's date-time formatting is
        /// applied on this path.
        /// </summary>
        public void SetParameterDateTimeObject(int num, object value, bool nullIndicator)
        {
            if (nullIndicator)
                ((IDataParameter)dbCommand.Parameters[num]).Value = System.DBNull.Value;
            else
                SetParameterDateTimeObject(num, value);
        }

        public void SetParameterDateTimeObject(int num, object value, short nullIndicator)
        {
            if (nullIndicator != 0)
                SetParameterDateTimeObject(num, value, true);
            else
                SetParameterDateTimeObject(num, value, false);
        }

		/// <summary>
		/// Stores the value untouched: a C# null stays null rather than DBNull, and empty strings,
		/// zeros and minimum dates are sent as they are.
		/// </summary>
		public void SetParameter(int num, object value)
		{
			((IDataParameter)dbCommand.Parameters[num]).Value = value;
		}

		public void SetParameter(int num, object value, bool nullIndicator)
		{
			if (nullIndicator)
				((IDataParameter)dbCommand.Parameters[num]).Value = System.DBNull.Value;
			else
				SetParameter(num, value);
		}

		public void SetParameter(int num, object value, short nullIndicator)
		{
			if (nullIndicator != 0)
				SetParameter(num, value, true);
			else
				SetParameter(num, value, false);
		}        

		/// <summary>
		/// Object.Equals against the string form of Guid.Empty nulls only a string holding that
		/// text. A boxed Guid.Empty passes through unchanged; SetParameterGuid covers that case.
		/// </summary>
		public void SetParameterGuidString(int num, object value)
		{
			if (Helpers.IsNullOrDBNull(value) || value.Equals(System.Guid.Empty.ToString()))            
				((IDataParameter)dbCommand.Parameters[num]).Value = System.DBNull.Value;            
			else
				((IDataParameter)dbCommand.Parameters[num]).Value = value;
		}

		public void SetParameterGuidString(int num, object value, bool nullIndicator)
		{
			if (nullIndicator || Helpers.IsNullOrDBNull(value) || value.Equals(System.Guid.Empty.ToString()))
				((IDataParameter)dbCommand.Parameters[num]).Value = System.DBNull.Value;
			else
				((IDataParameter)dbCommand.Parameters[num]).Value = value;
		}

		public void SetParameterGuidString(int num, object value, short nullIndicator)
		{
			if (nullIndicator != 0)
				SetParameterGuidString(num, value, true);
			else
				SetParameterGuidString(num, value, false);
		}

		/// <summary>
		/// The reverse of the string variant: a boxed Guid.Empty becomes DBNull, while a string
		/// holding the empty-guid text does not match and is stored.
		/// </summary>
		public void SetParameterGuid(int num, object value)
		{
			if (Helpers.IsNullOrDBNull(value) || value.Equals(System.Guid.Empty))
				((IDataParameter)dbCommand.Parameters[num]).Value = System.DBNull.Value;
			else
				((IDataParameter)dbCommand.Parameters[num]).Value = value;
		}

		public void SetParameterGuid(int num, object value, bool nullIndicator)
		{
			if (nullIndicator || Helpers.IsNullOrDBNull(value) || value.Equals(System.Guid.Empty))
				((IDataParameter)dbCommand.Parameters[num]).Value = System.DBNull.Value;
			else
				((IDataParameter)dbCommand.Parameters[num]).Value = value;
		}

		public void SetParameterGuid(int num, object value, short nullIndicator)
		{
			if (nullIndicator != 0)
				SetParameterGuid(num, value, true);
			else
				SetParameterGuid(num, value, false);
		}
				
		/// <summary>
		/// Only the exact empty string is nulled; a string of spaces such as " " is stored as is.
		/// </summary>
		public void SetParameterString(int num, object value)
		{
			if(Helpers.IsNullOrDBNull(value) || value.Equals(""))
				((IDataParameter)dbCommand.Parameters[num]).Value = System.DBNull.Value;
			else
				((IDataParameter)dbCommand.Parameters[num]).Value = value;
		}

		public void SetParameterString(int num, object value, short nullIndicator)
		{
			if (nullIndicator != 0)
				SetParameterString(num, value, true);
			else
				SetParameterString(num, value, false);
		}

		public void SetParameterString(int num, object value, bool nullIndicator)
		{
			if(nullIndicator || Helpers.IsNullOrDBNull(value) || value.Equals(""))
				((IDataParameter)dbCommand.Parameters[num]).Value = System.DBNull.Value;
			else
				((IDataParameter)dbCommand.Parameters[num]).Value = value;
		}

		public void SetParameterNumeric(int num, object value)
		{
			if (Helpers.IsNullOrDBNull(value) || System.Convert.ToDouble(value) == 0)
				((IDataParameter)dbCommand.Parameters[num]).Value = System.DBNull.Value;
			else
				((IDataParameter)dbCommand.Parameters[num]).Value = value;
		}

		public void SetParameterNumeric(int num, object value, short nullIndicator)
		{
			if (nullIndicator != 0)
				SetParameterNumeric(num, value, true);
			else
				SetParameterNumeric(num, value, false);
		}

		public void SetParameterNumeric(int num, object value, bool nullIndicator)
		{
			if (nullIndicator || Helpers.IsNullOrDBNull(value) || System.Convert.ToDouble(value) == 0)
				((IDataParameter)dbCommand.Parameters[num]).Value = System.DBNull.Value;
			else
				((IDataParameter)dbCommand.Parameters[num]).Value = value;
		}

		/// <summary>
		/// MinValue becomes DBNull here, whereas the DateObject setters replace it with the
		/// handler's minimum. A value that is not a DateTime never equals MinValue and is stored
		/// unchanged.
		/// </summary>
		public void SetParameterDate(int num, object value)
		{
			if (Helpers.IsNullOrDBNull(value) || value.Equals(System.DateTime.MinValue))
				((IDataParameter)dbCommand.Parameters[num]).Value = System.DBNull.Value;
			else
				((IDataParameter)dbCommand.Parameters[num]).Value = value;
		}

		public void SetParameterDate(int num, object value, short nullIndicator)
		{
			if (nullIndicator != 0)
				SetParameterDate(num, value, true);
			else
				SetParameterDate(num, value, false);
		}

		public void SetParameterDate(int num, object value, bool nullIndicator)
		{
			if (nullIndicator || Helpers.IsNullOrDBNull(value) || value.Equals(System.DateTime.MinValue))
				((IDataParameter)dbCommand.Parameters[num]).Value = System.DBNull.Value;
			else
				((IDataParameter)dbCommand.Parameters[num]).Value = value;
		}

	}

}
