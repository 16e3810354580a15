/*
 * Rebuilds the User table. After reporting the step, it runs a separate UserReorganizer on the
 * same data store, then removes every foreign key that references User, drops User and creates it
 * again with UserId as an identity primary key. Progress text goes through the message event, and
 * Initialize, called from the constructor, must have loaded resourceManager before execute runs.
 */
using Vallevan;
using Vallevan.Data;
using Vallevan.Reorganization;
using System;
using System.Reflection;
using System.Resources;
using System.Globalization;
using System.Data;
using System.Data.OleDb;
using Vallevan.Utils;

namespace SecurityDB.Reorg
{
	public class UserReorganizer2
	{
		public event Vallevan.Reorganization.ReorganizationMessageEventHandler messageHandler;
		/// <summary>
		/// Scratch values for the current sysreferences row, overwritten on each pass of the loop.
		/// </summary>
		protected int rkeyid;
		protected string stagedCommandBuffer;
		protected string cmdBuffer;
		protected bool nconstid;
		protected bool nfkeyid;
		protected bool nrkeyid;
		protected string constid;
		protected string fkeyid;
		protected DataStore dsDefault;
		protected System.Resources.ResourceManager resourceManager;
		protected System.Resources.ResourceManager resourceManagerTables;
		protected ReadWriteConnection connDefault;
		protected ReadWriteCommand cmsysreferencesSelect3;
		protected IDataReader sysreferencesSelect3;
		protected ReadWriteCommand reorgCommand;

 public UserReorganizer2( DataStore ds, Vallevan.Reorganization.ReorganizationMessageEventHandler messageHandler) : base()
		{
			dsDefault = ds;
			this.messageHandler = messageHandler;
			connDefault = dsDefault.GetReadWriteConnection();
			Initialize();
		}


 public void AddMsg(string message)
		{
			if (messageHandler != null)
			{
				messageHandler(this, new ReorganizationMessageEventArgs(message));
			}
		}
	
 public void execute()
		{
			executePrivate();
		}

 /// <summary>
 /// Bracket-quotes a catalog name and doubles any ']' inside it, e.g. "x]y" becomes "[x]]y]".
 /// </summary>
 private static string QuoteIdentifier(string name)
		{
			return "[" + (name ?? "").Replace("]", "]]") + "]";
		}

 private void executePrivate()
		{
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzrrpgm"), "4"));
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("runpgm"), "C7"));
			// Runs to completion before any constraint or table here is touched, and receives
			// dsDefault by reference.
			new UserReorganizer(ref dsDefault).execute();
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("filecrea"), "User", ""));
			// Lists the foreign keys that point at User, because SQL Server will not drop a table
			// that is still referenced.
			cmsysreferencesSelect3 = connDefault.GetCommand("SELECT OBJECT_NAME(constid), OBJECT_NAME(fkeyid), [rkeyid] FROM [sysreferences] WHERE [rkeyid] = OBJECT_ID('[User]') ",true);
			cmsysreferencesSelect3.ErrorMask = cmsysreferencesSelect3.ErrorMask | ErrorMask.RecordNotFound;
			sysreferencesSelect3 = cmsysreferencesSelect3.FetchData();
			// Each pass reads the current row, drops that constraint on its referencing table,
			// then advances with Read().
			while (cmsysreferencesSelect3.HasMoreRows)
			{
				constid = dsDefault.Db.GetString(sysreferencesSelect3,0, out nconstid);
				fkeyid = dsDefault.Db.GetString(sysreferencesSelect3,1, out nfkeyid);
				rkeyid = dsDefault.Db.GetInt32(sysreferencesSelect3,2, out nrkeyid);
				cmdBuffer = "ALTER TABLE " + QuoteIdentifier(fkeyid) + " DROP CONSTRAINT " + QuoteIdentifier(constid);
						reorgCommand = connDefault.GetCommand(cmdBuffer,false);
						reorgCommand.IDbCommand.CommandTimeout = 0;
						reorgCommand.ExecuteStmt();
				cmsysreferencesSelect3.HasMoreRows = sysreferencesSelect3.Read();
			}
			// The reader is closed before DROP TABLE runs on the same connection.
			sysreferencesSelect3.Close();
			cmdBuffer = @" DROP TABLE [User] ";
			reorgCommand = connDefault.GetCommand(cmdBuffer,false);
			reorgCommand.IDbCommand.CommandTimeout = 0;
			reorgCommand.ErrorMask = reorgCommand.ErrorMask | ErrorMask.IntegrityConstraintViolation;
			reorgCommand.ExecuteStmt();
			// The recreated User table starts empty; UserId is an identity starting at 1 and
			// increasing by 1, and it is also the primary key, which GXA0007 lacks.
			cmdBuffer = @" CREATE TABLE [User] ([UserId] int NOT null  IDENTITY(1,1), [UserName] varchar(255) NOT null , [UserFullName] varchar(128) null , [UserPassword] VARBINARY(MAX) NOT null , [UserCanLogin] BIT NOT null , [UserComment] varchar(MAX) null , [UserCreationDate] datetime NOT null , [UserEmail] varchar(256) null , [UserIsApproved] BIT NOT null , [UserLastActivityDate] datetime NOT null , [UserLastLockoutDate] datetime NOT null , [UserLastLoginDate] datetime NOT null , [UserPasswordQuestion] varchar(255) null , [UserPasswordAnswer] VARBINARY(MAX) null , [UserLastPasswordChangedDate] datetime NOT null , PRIMARY KEY([UserId]))  ";
			reorgCommand = connDefault.GetCommand(cmdBuffer,false);
			reorgCommand.IDbCommand.CommandTimeout = 0;
			reorgCommand.ExecuteStmt();
			Cleanup();
		}

		protected void Cleanup()
		{
		}
 /// <summary>
 /// Must run before executePrivate, since every progress message is read through resourceManager.
 /// </summary>
 public void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables",Assembly.GetExecutingAssembly());
			constid = "";
			fkeyid = "";
			rkeyid = 0;
			stagedCommandBuffer = "";
			nconstid = false;
			nfkeyid = false;
			nrkeyid = false;
			cmdBuffer = "";
		}

	}

}
