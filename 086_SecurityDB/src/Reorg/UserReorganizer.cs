/*
 * Copies the User table into GXA0007 one row at a time. The id, name, full name, password and
 * login flag are carried over, and every other GXA0007 column gets a fixed value. executePrivate
 * turns identity insert on for GXA0007 and reads User through cmC72. For each row it moves the
 * values into the AV fields, runs the parameterized INSERT cmC73, and records a duplicate key in
 * Gx_err and Gx_emsg. Once the reader is closed, identity insert is turned off.
 */
namespace SecurityDB.Reorg
{
	using System;
	using System.Resources;
	using System.Data;
	using Vallevan.Data;
	using Vallevan.Utils;
	using Vallevan.Configuration;

	public class UserReorganizer 
	{
		public event Vallevan.Reorganization.ReorganizationMessageEventHandler messageHandler;
		short Gx_err;
		int m_UserId ;
		int GIGXA0007 ;
		int AV2UserId ;
		string cmdBuffer;
		string scmdbuf;
		string Gx_emsg;
		System.DateTime AV8UserCre ;
		System.DateTime AV11UserLa ;
		System.DateTime AV12UserLa ;
		System.DateTime AV13UserLa ;
		System.DateTime AV16UserLa ;
		/// <summary>
		/// Null flags for each column of the current User row, filled in by the Db getters.
		/// </summary>
		bool m__UserCanLoginIsNull ;
		bool m_UserCanLogin ;
		bool m__UserFullNameIsNull ;
		bool m__UserNameIsNull ;
		bool m__UserIdIsNull ;
		bool m__UserPasswordIsNull ;
		/// <summary>
		/// Each nV flag is passed with the AV value of the same suffix as the third argument to
		/// SetParameter.
		/// </summary>
		bool nV4UserFul ;
		bool AV6UserCan ;
		bool nV7UserCom ;
		bool nV9UserEma ;
		bool AV10UserIs ;
		bool nV14UserPa ;
		bool nV15UserPa ;
		string AV7UserCom ;
		string m_UserFullName ;
		string m_UserName ;
		string AV3UserNam ;
		string AV4UserFul ;
		string AV9UserEma ;
		string AV14UserPa ;
		byte[] m_UserPassword ;
		byte[] AV5UserPas ;
		byte[] AV15UserPa ;
		Vallevan.Data.DataStore dsDefault;
		System.Resources.ResourceManager resourceManager;
		System.Resources.ResourceManager resourceManagerTables;
		Vallevan.Data.ReadWriteConnection connDefault;
		Vallevan.Data.ReadWriteCommand RGZ;
		ReadWriteCommand cmC72;
		System.Data.IDataReader C72;
		ReadWriteCommand cmC73;
		public UserReorganizer(ref Vallevan.Data.DataStore ds ) 
		{
			dsDefault = ds;
			messageHandler = this.messageHandler;
			connDefault = dsDefault.GetReadWriteConnection();
			Initialize( );
		}

		public void AddMsg(String message)
		{
			if ( messageHandler != null )
			{
				messageHandler(this, new Vallevan.Reorganization.ReorganizationMessageEventArgs(message));
			}
		}




		public void execute( )
		{
			Initialize() ;
			executePrivate();
		}


		private void executePrivate( )
		{
			// Turns identity insert on so the source UserId values can be written as they are. The
			// timeout of 0 removes the time limit.
			cmdBuffer=" SET IDENTITY_INSERT [GXA0007] ON ";
			RGZ = connDefault.GetCommand(cmdBuffer,false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();
			cmC72 = connDefault.GetCommand("SELECT [UserCanLogin], [UserFullName], [UserName], [UserId], [UserPassword] FROM [User] ",false);
			cmC72.ErrorMask |= ErrorMask.GX_NORECORD;
			C72 = cmC72.FetchData();
			// FetchData supplies the first row, and the Read at the end of the loop body supplies
			// each row after that.
			while ( cmC72.HasMoreRows )
			{
				// The column indexes 0 to 4 follow the order of the SELECT list, so any change to
				// that SELECT must be matched here.
				m_UserCanLogin = dsDefault.Db.GetBoolean( C72 ,0,out m__UserCanLoginIsNull);
				m_UserFullName = dsDefault.Db.GetString( C72 ,1,out m__UserFullNameIsNull);
				m_UserName = dsDefault.Db.GetString( C72 ,2,out m__UserNameIsNull);
				m_UserId = dsDefault.Db.GetInt32( C72 ,3,out m__UserIdIsNull);
				m_UserPassword = dsDefault.Db.GetBinary( C72 ,4,out m__UserPasswordIsNull);
				AV2UserId = m_UserId ;
				AV3UserNam = m_UserName ;
				AV4UserFul = m_UserFullName ;
				// Only the copied full name gets a false flag. The fixed values below for comment,
				// email, password question and password answer get flags set to true.
				nV4UserFul = false ;
				AV5UserPas = m_UserPassword ;
				AV6UserCan = m_UserCanLogin ;
				AV7UserCom = "" ;
				nV7UserCom = true ;
				// Every date column with no source value gets the same fixed date from
				// DateTimeUtil.YMDToD, and UserIsApproved gets false.
				AV8UserCre = DateTimeUtil.YMDToD(1753,1,1) ;
				AV9UserEma = "" ;
				nV9UserEma = true ;
				AV10UserIs = false ;
				AV11UserLa = DateTimeUtil.YMDToD(1753,1,1) ;
				AV12UserLa = DateTimeUtil.YMDToD(1753,1,1) ;
				AV13UserLa = DateTimeUtil.YMDToD(1753,1,1) ;
				AV14UserPa = "" ;
				nV14UserPa = true ;
				AV15UserPa = new byte[0] ;
				nV15UserPa = true ;
				AV16UserLa = DateTimeUtil.YMDToD(1753,1,1) ;
				// GetCommand runs for every row. The Count check adds parameters only when the
				// returned command has none yet.
				cmC73 = connDefault.GetCommand("INSERT INTO [GXA0007] ([UserId], [UserName], [UserFullName], [UserPassword], [UserCanLogin], [UserComment], [UserCreationDate], [UserEmail], [UserIsApproved], [UserLastActivityDate], [UserLastLockoutDate], [UserLastLoginDate], [UserPasswordQuestion], [UserPasswordAnswer], [UserLastPasswordChangedDate]) VALUES (@UserId, @UserName, @UserFullName, @UserPassword, @UserCanLogin, @UserComment, @UserCreationDate, @UserEmail, @UserIsApproved, @UserLastActivityDate, @UserLastLockoutDate, @UserLastLoginDate, @UserPasswordQuestion, @UserPasswordAnswer, @UserLastPasswordChangedDate)",false);
				if ( cmC73.IDbCommand.Parameters.Count == 0 )
				{
					// Parameter order must match the SetParameter indexes 0 to 14 below. The
					// lengths 255, 128 and 256 set the sizes of those ANSI string parameters.
					cmC73.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserId", DbType.Int32 ));
					cmC73.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserName", DbType.AnsiString,255));
					cmC73.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserFullName", DbType.AnsiString,128));
					cmC73.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserPassword", DbType.Binary ));
					cmC73.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserCanLogin", DbType.Boolean ));
					cmC73.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserComment", DbType.AnsiString));
					cmC73.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserCreationDate", DbType.DateTime));
					cmC73.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserEmail", DbType.AnsiString,256));
					cmC73.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserIsApproved", DbType.Boolean ));
					cmC73.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastActivityDate", DbType.DateTime));
					cmC73.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastLockoutDate", DbType.DateTime));
					cmC73.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastLoginDate", DbType.DateTime));
					cmC73.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserPasswordQuestion", DbType.AnsiString,255));
					cmC73.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserPasswordAnswer", DbType.Binary ));
					cmC73.IDbCommand.Parameters.Add(dsDefault.GetDbParameter("@UserLastPasswordChangedDate", DbType.DateTime));
				}
				cmC73.ErrorMask |= ErrorMask.GX_BLOCKED;
				cmC73.SetParameter(0,AV2UserId);
				cmC73.SetParameter(1,AV3UserNam);
				cmC73.SetParameter(2,AV4UserFul,nV4UserFul);
				cmC73.SetParameter(3,AV5UserPas);
				cmC73.SetParameter(4,AV6UserCan);
				cmC73.SetParameter(5,AV7UserCom,nV7UserCom);
				cmC73.SetParameterDateTimeObject(6,AV8UserCre);
				cmC73.SetParameter(7,AV9UserEma,nV9UserEma);
				cmC73.SetParameter(8,AV10UserIs);
				cmC73.SetParameterDateTimeObject(9,AV11UserLa);
				cmC73.SetParameterDateTimeObject(10,AV12UserLa);
				cmC73.SetParameterDateTimeObject(11,AV13UserLa);
				cmC73.SetParameter(12,AV14UserPa,nV14UserPa);
				cmC73.SetParameter(13,AV15UserPa,nV15UserPa);
				cmC73.SetParameterDateTimeObject(14,AV16UserLa);
				cmC73.ExecuteStmt();
				// A duplicate key sets Gx_err to 1 and takes the noupdate resource text; otherwise
				// both are cleared. The loop continues either way, and the next row overwrites
				// them, so afterwards they hold only the last row's outcome.
				if ( cmC73.DupKey )
				{
					Gx_err = 1;
					Gx_emsg = resourceManager.GetString("noupdate");
				}
				else
				{
					Gx_err = 0;
					Gx_emsg = "";
				}
				// A false result ends the loop.
				cmC72.HasMoreRows = C72.Read();
			}
			// The reader is closed before the OFF statement runs on the same connection.
			C72.Close();
			cmdBuffer=" SET IDENTITY_INSERT [GXA0007] OFF ";
			RGZ = connDefault.GetCommand(cmdBuffer,false);
			RGZ.IDbCommand.CommandTimeout = 0;
			RGZ.ExecuteStmt();
			Cleanup();
      }
            

		protected void Cleanup()
		{
		}

		/// <summary>
		/// Resets every working field. Because execute calls this again, no values from the
		/// constructor or an earlier run carry over. Dates are reset to DateTime.MinValue, unlike
		/// the fixed per-row date, but each row overwrites them before its INSERT.
		/// </summary>
		public void Initialize()
		{
			resourceManager =  Vallevan.Utils.ResourceManager.Instance;

			resourceManagerTables =  new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());

			cmdBuffer="";
			scmdbuf="";
			m__UserCanLoginIsNull = false  ;
			m_UserCanLogin = false  ;
			m__UserFullNameIsNull = false  ;
			m_UserFullName = ""  ;
			m__UserNameIsNull = false  ;
			m_UserName = ""  ;
			m__UserIdIsNull = false  ;
			m_UserId = 0  ;
			m__UserPasswordIsNull = false  ;
			m_UserPassword = new byte[0] ;
			GIGXA0007 = 0;
			AV2UserId = 0;
			AV3UserNam = "";
			AV4UserFul = "";
			nV4UserFul = false;
			AV5UserPas = new byte[0];
			AV6UserCan = false;
			AV7UserCom = "";
			nV7UserCom = false;
			AV8UserCre = System.DateTime.MinValue;
			AV9UserEma = "";
			nV9UserEma = false;
			AV10UserIs = false;
			AV11UserLa = System.DateTime.MinValue;
			AV12UserLa = System.DateTime.MinValue;
			AV13UserLa = System.DateTime.MinValue;
			AV14UserPa = "";
			nV14UserPa = false;
			AV15UserPa = new byte[0];
			nV15UserPa = false;
			AV16UserLa = System.DateTime.MinValue;
			Gx_err = 0;
			Gx_emsg = "";
			Gx_err = 0;
		}

	}
}
