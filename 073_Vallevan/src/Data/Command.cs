using System;
using System.Data;

namespace Vallevan.Data{	/// <summary>
	/// Abstract class Command.
	/// </summary>
public abstract class Command{	/// <summary>
		/// Command object.
		/// </summary>
protected IDbCommand dbCommand;
	/// <summary>
	/// Database Connection.
	/// </summary>
protected Connection connection;
	/// <summary>
	/// Dbms handler saves database specific communication settings.
	/// </summary>
protected IDbmsHandler dbmsHandler;
	/// <summary>
	/// True if a file wasn't found.
	/// </summary>
protected bool fileNotFound;
	/// <summary>
	/// True if a record from a table is locked against updates.
	/// </summary>
protected bool lockErr;
	/// <summary>
	/// True if after reading with Fetch-command there are more results.
	/// </summary>
protected bool moreRows;
	/// <summary>
	/// External command (command not created by vallevan)
	/// </summary>
protected bool external;
	/// <summary>
	/// Vallevan "errormask" syntax support.
	/// </summary>
protected ErrorMask errMask;

	/// <summary>
	/// Event args for ReaderOpenedEvent
	/// </summary>
	public class ReaderOpenedEventArgs: System.EventArgs{
private readonly IDataReader reader;

	public ReaderOpenedEventArgs(IDataReader reader){
		this.reader =reader;
}

	/// <summary>
	/// The reader that was created.
	/// </summary>
	public IDataReader Reader{get{return reader;}}}
	/// <summary>
	/// Raised through OnReaderOpened; a Connection can subscribe its readerOpened handler to track
	/// the last reader.
	/// </summary>
	public event ReaderOpenedEventHandler ReaderOpened;
	/// <summary>
	/// Constructor.
	/// </summary>
	protected Command(IDbCommand dbCommand, IDbmsHandler db,bool external){
		this.dbCommand = dbCommand;
		this.external = external;
		this.dbmsHandler = db;
}
	/// <summary>
	/// An opaque reference (unique per each DBMS) to the DBMS command object. 
	/// </summary>
public IDbCommand IDbCommand{get{return dbCommand;}}	/// <summary>
	/// Dbms handler used by this command. 
	/// </summary>
public IDbmsHandler Db	{
		get{
			return dbmsHandler;
		}
		set{
			dbmsHandler = value;
		}
	}	/// <summary>
	/// Returns true see another user has locked a row/record so it can't be changed. 
	/// </summary>
public bool Locked{get{return lockErr;}}
	/// <summary>
	/// True if more records can be fetched with the fetch-method.
	/// </summary>
public bool HasMoreRows	{
		get{
			return moreRows;
		}
		set{
			moreRows = value;
		}
	}
	/// <summary>
	/// Vallevan "errormask" syntax support.
	/// </summary>
public ErrorMask ErrorMask	{
		get{
			return errMask;
		}
		set{
			errMask = value;
		}
	}

	#region Command Helpers
	/// <summary>
	/// DateTime.MinValue is treated as a real value here and replaced by the handler's minimum
	/// date, not sent as null.
	/// </summary>
	public void SetParameterDateObject (int num, object Value)
	{
		if (!Helpers.IsNullOrDBNull(Value)  )
		{
			DateTime val = (System.DateTime) Value;
			if (val == DateTime.MinValue)
			{
				val = dbmsHandler.MinDateTimeValue();
			}
			((IDbDataParameter)dbCommand.Parameters[num]).Value = val;
		}
		else 
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value = DBNull.Value;
		}	
	}
	public void SetParameterDateObject (int num, object value, bool nullIndicator)
	{
		if (nullIndicator) 
		{
				((IDbDataParameter)dbCommand.Parameters[num]).Value = DBNull.Value;
		}
		else
		{
			SetParameterDateObject(num, value);
		}
	}
	public void SetParameterDateObject (int num, object value, short nullIndicator)
	{
		SetParameterDateObject(num, value, (nullIndicator != 0));
	}
	/// <summary>
	/// Same as SetParameterDateObject, but the value is passed through the handler's
	/// FormatDateTimeValue before assignment.
	/// </summary>
	public void SetParameterDateTimeObject (int num, object Value)
	{
		if (!Helpers.IsNullOrDBNull(Value))
		{
			DateTime val = (System.DateTime) Value;
			if (val == DateTime.MinValue)
			{
				val = dbmsHandler.MinDateTimeValue();
			}
			((IDbDataParameter)dbCommand.Parameters[num]).Value = dbmsHandler.FormatDateTimeValue(val);
		}
		else 
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value = DBNull.Value;
		}	
	}
	public void SetParameterDateTimeObject (int num, object value, bool nullIndicator)
	{
		if (nullIndicator) 
		{
				((IDbDataParameter)dbCommand.Parameters[num]).Value = DBNull.Value;
		}
		else
		{
			// This overload routes to SetParameterDateTimeObject, so the value is passed through
			// FormatDateTimeValue.
			SetParameterDateTimeObject(num, value);
		}
	}
	public void SetParameterDateTimeObject (int num, object value, short nullIndicator)
	{
		// Also routes to the date-time variant.
		SetParameterDateTimeObject(num, value, (nullIndicator != 0));
	}

	/// <summary>
	/// Sends the value as given; no empty-to-null conversion.
	/// </summary>
	public void SetParameter (int num, object value) 
	{
		((IDbDataParameter)dbCommand.Parameters[num]).Value= value;
	}
	public void SetParameter (int num, object value, bool nullIndicator) 
	{
		if (nullIndicator)
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value = DBNull.Value;
		}
		else 
		{
			SetParameter(num, value);
		}
	}	
	/// <summary>
	/// Any non-zero indicator means null.
	/// </summary>
	public void SetParameter (int num, object value, short nullIndicator) 
	{
		if (nullIndicator != 0)
		{
			SetParameter(num, value, true);
		}
		else 
		{
			SetParameter(num, value, false);
		}
	}	

	public void SetParameterGuidString (int num, object value) 
	{
		// Compares against the empty-Guid string form, so a non-string value never matches and is
		// sent as is.
		if (Helpers.IsNullOrDBNull(value) || value.Equals(Guid.Empty.ToString()))
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value = DBNull.Value;
		}
		else 
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value= value;
		}
	}
	public void SetParameterGuidString (int num, object value, bool nullIndicator) 
	{
		if (nullIndicator || Helpers.IsNullOrDBNull(value) || value.Equals(Guid.Empty.ToString()))
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value = DBNull.Value;
		}
		else 
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value= value;
		}
	}	
	public void SetParameterGuidString (int num, object value, short nullIndicator) 
	{
		if (nullIndicator != 0)
		{
			SetParameterGuidString(num, value, true);
		}
		else 
		{
			SetParameterGuidString(num, value, false);
		}
	}	

	public void SetParameterGuid (int num, object value) 
	{
		// Equals against Guid.Empty only matches a boxed Guid; Guid.Empty becomes DBNull.
		if (Helpers.IsNullOrDBNull(value) || value.Equals(Guid.Empty))
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value = DBNull.Value;
		}
		else 
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value= value;
		}
	}
	public void SetParameterGuid (int num, object value, bool nullIndicator) 
	{
		if (nullIndicator || Helpers.IsNullOrDBNull(value) || value.Equals(Guid.Empty))
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value = DBNull.Value;
		}
		else 
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value= value;
		}
	}	
	public void SetParameterGuid (int num, object value, short nullIndicator) 
	{
		if (nullIndicator != 0)
		{
			SetParameterGuid(num, value, true);
		}
		else 
		{
			SetParameterGuid(num, value, false);
		}
	}	

	public void SetParameterString (int num, object value) 
	{
			// Empty string becomes DBNull, so an empty text can never be stored through this
			// helper.
			if (Helpers.IsNullOrDBNull(value) || value.Equals(""))
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value = DBNull.Value;
		}
		else 
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value= value;
		}
	}	
	public void SetParameterString (int num, object value, short nullIndicator) 
	{
		if (nullIndicator != 0)
		{
			SetParameterString(num, value, true);
		}
		else 
		{
			SetParameterString(num, value, false);
		}
	}	
	public void SetParameterString (int num, object value, bool nullIndicator) 
	{
		if (nullIndicator || Helpers.IsNullOrDBNull(value) || value.Equals(""))
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value = DBNull.Value;
		}
		else 
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value= value;
		}
	}	

	public void SetParameterNumeric (int num, object value) 
	{

		if (Helpers.IsNullOrDBNull(value) || Convert.ToDouble(value) == 0)
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value = DBNull.Value;
		}
		else 
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value = value;
		}			
	}	
	public void SetParameterNumeric (int num, object value, short nullIndicator) 
	{
		if (nullIndicator != 0)
		{
			SetParameterNumeric(num, value, true);
		}
		else 
		{
			SetParameterNumeric(num, value, false);
		}
	}	

	public void SetParameterNumeric (int num, object value, bool nullIndicator) 
	{

		if (nullIndicator || Helpers.IsNullOrDBNull(value) || Convert.ToDouble(value) == 0)
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value = DBNull.Value;
		}
		else 
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value = value;
		}			
	}	


	public void SetParameterDate (int num, object value) 
	{
		// Unlike SetParameterDateObject, MinValue here becomes DBNull rather than the handler's
		// minimum date.
		if (Helpers.IsNullOrDBNull(value) || value.Equals(DateTime.MinValue))
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value = DBNull.Value;
		}
		else 
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value= value;
		}	
	}
	public void SetParameterDate (int num, object value, short nullIndicator) 
	{
		if (nullIndicator != 0)
		{
			SetParameterDate(num, value, true);
		}
		else 
		{
			SetParameterDate(num, value, false);
		}
	}	
	public void SetParameterDate (int num, object value, bool nullIndicator) 
	{
		if (nullIndicator || Helpers.IsNullOrDBNull(value) || value.Equals(DateTime.MinValue))
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value = DBNull.Value;
		}
		else 
		{
			((IDbDataParameter)dbCommand.Parameters[num]).Value= value;
		}	
	}
	#endregion //Command Helpers

	#region ReaderOpenedEvent

	/// <summary>
	/// Copy-free null check; handlers are invoked in subscription order.
	/// </summary>
	protected void OnReaderOpened (ReaderOpenedEventArgs e)
	{
		if (ReaderOpened != null)
		{
			ReaderOpened (this, e);
		}
	}


	#endregion //ReaderOpenedEvent



	
}
	/// <summary>
	/// Delegate for the ReaderOpenedEvent; the connections subscribe to it as well as the commands.
	/// </summary>
	public delegate void ReaderOpenedEventHandler(object sender, Command.ReaderOpenedEventArgs e);
}
