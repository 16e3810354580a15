/*
 * Rebuilds the security schema on an Oracle database in three reported steps: it takes an
 * exclusive lock on each of the eight tables, reports the same eight names, then drops and
 * recreates every table. For the four tables with generated keys (Permission, PermissionType, Role
 * and User) it also drops and recreates an ID sequence and a before-insert trigger. Every
 * statement is built on the one read-write connection taken in the constructor and is held in RGZ
 * while it runs. Progress text is formatted from resource strings and raised through AddMsg.
 * Statements run strictly in source order, so each object a later statement refers to already
 * exists.
 */
using System;
using System.Text;
using System.Resources;
using ResourceManager = System.Resources.ResourceManager;
using System.Reflection;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Reorganization;



namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle.Reorg {
   /// <summary>
   /// Summary description for gxrgza.
   /// </summary>
   public class gxrgza {
      /// <summary>
      /// Raised when a reorganization message is added.
      /// </summary>
      public event ReorganizationMessageEventHandler messageHandler;
   
      /// <summary>
      /// Place holder to append new string for the commands.
      /// </summary>
      protected String cmdBuffer;
      /// <summary>
      /// Datastore passed to the constructor; here it is only used to obtain connDefault.
      /// </summary>
      protected DataStore dsDefault;
      /// <summary>
      /// Source of the format strings for every progress message; it is set in Initialize and read
      /// throughout executePrivate, so Initialize must run before execute.
      /// </summary>
      protected ResourceManager resourceManager;
      /// <summary>
      /// Resource manager over the Vallevan.Tables resources of this assembly, created in
      /// Initialize.
      /// </summary>
      protected ResourceManager resourceManagerTables;


      /// <summary>
      /// Single read-write connection on which every lock, drop and create statement is built, in
      /// the order executePrivate issues them.
      /// </summary>
      protected ReadWriteConnection connDefault;
      /// <summary>
      /// Holds the command currently being run; each statement replaces it with a fresh command
      /// from connDefault, so after execute it refers to the last CREATE TABLE.
      /// </summary>
      protected ReadWriteCommand RGZ;


      #region Constructors

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="ds">The project's datastore.</param>
      /// <param name="messageHandler">The event to be fired when a message needs to be raised</param>
      public gxrgza(DataStore ds, ReorganizationMessageEventHandler messageHandler) {
         // ds must not be null, because the next lines dereference it to get the connection.
         dsDefault = ds;
         // A null handler is accepted; AddMsg then raises nothing and the reorganization still
         // runs.
         this.messageHandler = messageHandler;
         connDefault = dsDefault.GetReadWriteConnection();
         // Runs after the connection is taken so the object is fully set up, with resourceManager
         // ready, before execute can format any message.
         Initialize();
      }

      #endregion

      /// <summary>
      /// Raises messageHandler with the given text, wrapped in ReorganizationMessageEventArgs and
      /// with this object as sender.
      /// </summary>
      public void AddMsg(string message) {
         // Verify the message event handler is not null and fire the event
         if (messageHandler != null) {
            // The handler runs synchronously on the caller's thread, so an exception it throws
            // propagates into executePrivate and the remaining statements are not run.
            messageHandler(this, new ReorganizationMessageEventArgs(message));
         }
      }

      /// <summary>
      /// Execute the reorganization actions.
      /// </summary>
      public void execute() {
         // Public entry point; all the work is done by executePrivate, in one pass with no retry.
         executePrivate();
      }

      /// <summary>
      /// Lock, drop and recreate the tables of the model.
      /// </summary>
      private void executePrivate() {
          // Lock all tables referenced in model.
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgzlcktb"),
                               "1"));
          // Each lock is announced through the rgztbllck format with the table name before its
          // statement is run.
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgztbllck"),
                               "Application"));
          // NOWAIT makes Oracle return an error at once when another session holds a conflicting
          // lock, instead of waiting for it.
          cmdBuffer = " LOCK TABLE Application IN EXCLUSIVE MODE NOWAIT ";
          RGZ= connDefault.GetCommand(cmdBuffer,false);
          // In ADO.NET a CommandTimeout of 0 means no time limit, so a slow statement is never cut
          // off by the client; the same setting is applied to every command below.
          RGZ.IDbCommand.CommandTimeout = 0;
          // The lock statements assign this mask outright, replacing whatever mask GetCommand gave
          // the command, whereas the drops below add a flag to the existing mask.
          RGZ.ErrorMask = ErrorMask.AllExceptNotFound;
          // Nothing in this method catches exceptions, so if a statement throws, the steps after
          // it, including Cleanup, do not run.
          RGZ.ExecuteStmt();
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgztbllck"),
                               "Permission"));
          cmdBuffer = " LOCK TABLE Permission IN EXCLUSIVE MODE NOWAIT ";
          RGZ= connDefault.GetCommand(cmdBuffer,false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = ErrorMask.AllExceptNotFound;
          RGZ.ExecuteStmt();
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgztbllck"),
                               "PermissionType"));
          cmdBuffer = " LOCK TABLE PermissionType IN EXCLUSIVE MODE NOWAIT ";
          RGZ= connDefault.GetCommand(cmdBuffer,false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = ErrorMask.AllExceptNotFound;
          RGZ.ExecuteStmt();
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgztbllck"),
                               "Role"));
          cmdBuffer = " LOCK TABLE Role IN EXCLUSIVE MODE NOWAIT ";
          RGZ= connDefault.GetCommand(cmdBuffer,false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = ErrorMask.AllExceptNotFound;
          RGZ.ExecuteStmt();
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgztbllck"),
                               "RolePermission"));
          cmdBuffer = " LOCK TABLE RolePermission IN EXCLUSIVE MODE NOWAIT ";
          RGZ= connDefault.GetCommand(cmdBuffer,false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = ErrorMask.AllExceptNotFound;
          RGZ.ExecuteStmt();
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgztbllck"),
                               "RoleUser"));
          cmdBuffer = " LOCK TABLE RoleUser IN EXCLUSIVE MODE NOWAIT ";
          RGZ= connDefault.GetCommand(cmdBuffer,false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = ErrorMask.AllExceptNotFound;
          RGZ.ExecuteStmt();
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgztbllck"),
                               "User"));
          // User is quoted because USER is a reserved word in Oracle; the quoted name is
          // case-sensitive and must be written the same way in every statement below.
          cmdBuffer = " LOCK TABLE \"User\" IN EXCLUSIVE MODE NOWAIT ";
          RGZ= connDefault.GetCommand(cmdBuffer,false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = ErrorMask.AllExceptNotFound;
          RGZ.ExecuteStmt();
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgztbllck"),
                               "Version"));
          cmdBuffer = " LOCK TABLE Version IN EXCLUSIVE MODE NOWAIT ";
          RGZ= connDefault.GetCommand(cmdBuffer,false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = ErrorMask.AllExceptNotFound;
          RGZ.ExecuteStmt();
   
         // Report the tables copied to the dictionary.
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgzdic"),
                               "2"));
          // These eight rgzd1c messages only report the table names under step 2; no SQL is issued
          // between the locks and step 3.
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgzd1c"),
                               "Application"));
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgzd1c"),
                               "Permission"));
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgzd1c"),
                               "PermissionType"));
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgzd1c"),
                               "Role"));
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgzd1c"),
                               "RolePermission"));
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgzd1c"),
                               "RoleUser"));
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgzd1c"),
                               "User"));
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgzd1c"),
                               "Version"));
   
          // Step 3 header; from here each table is announced with filecrea and then dropped and
          // recreated.
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("rgzctnt"),
                               "3"));
          // filecrea receives two arguments, the table name and an empty string.
          AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                               resourceManager.GetString("filecrea"),
                               "Application",""));
          // CASCADE CONSTRAINTS also removes referential constraints in other tables that point at
          // this one, so the drop is not refused because of dependent keys.
          cmdBuffer = " DROP TABLE Application CASCADE CONSTRAINTS ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          // TableNotFound is ORed into the mask the new command already has; the CREATE statements
          // below leave the mask exactly as GetCommand returns it.
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          // Application has no sequence or trigger: its key is a text ApplicationId of up to 50
          // characters that the inserting code must supply.
          cmdBuffer = 
           " CREATE TABLE Application " +
            "(ApplicationId VARCHAR2(50) NOT null ," +
            "ApplicationDescription VARCHAR2(128) NOT null ," +
            " " +
            "PRIMARY KEY(ApplicationId) " +
            ") " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();

         AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                              resourceManager.GetString("filecrea"),
                              "Permission",""));
          // For tables with generated keys the sequence is dropped first, so the CREATE SEQUENCE
          // below does not meet an existing object with the same name.
          cmdBuffer = " DROP SEQUENCE PermissionId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          // Dropping the trigger by name before the table; in Oracle dropping a table also drops
          // its triggers.
          cmdBuffer = " DROP TRIGGER AN$15PermissionId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          cmdBuffer = " DROP TRIGGER AN$15PermissionId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          // The table is dropped after its sequence and trigger; the create order below is
          // sequence, then table, then trigger.
          cmdBuffer = " DROP TABLE Permission CASCADE CONSTRAINTS ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          // With MINVALUE 1 and INCREMENT BY 1 an ascending sequence starts at 1, so after the
          // rebuild the first inserted Permission gets PermissionId 1, the next 2, and so on.
          cmdBuffer = 
           " CREATE SEQUENCE PermissionId " +
            "MINVALUE 1 INCREMENT BY 1 " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();
         // PermissionId is NUMERIC(9), so keys up to 999,999,999 fit; VallevanObjectName is the
         // only nullable column, so every insert must give the other five.
         cmdBuffer = 
           " CREATE TABLE Permission " +
            "(PermissionId NUMERIC(9) NOT null ," +
            "PermissionName VARCHAR2(255) NOT null ," +
            "ApplicationId VARCHAR2(50) NOT null ," +
            "PermissionDescription VARCHAR2(128) NOT null ," +
            "PermissionTypeId NUMERIC(5) NOT null ," +
            "VallevanObjectName VARCHAR2(255) ," +
            " " +
            "PRIMARY KEY(PermissionId) " +
            ") " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();
          // The trigger name is dropped again right before CREATE TRIGGER, which fails in Oracle
          // when a trigger of that name already exists.
          cmdBuffer = " DROP TRIGGER AN$15PermissionId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          // The trigger assigns PermissionId from the sequence on every insert, so a value
          // supplied by the inserting code is overwritten; the table and sequence must both exist
          // before this statement runs.
          cmdBuffer = 
           " CREATE TRIGGER AN$15PermissionId " +
            "BEFORE INSERT ON Permission FOR EACH ROW " +
            "BEGIN " +
            "SELECT PermissionId.NEXTVAL INTO :new.PermissionId FROM DUAL; " +
            "END; " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();

         AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                              resourceManager.GetString("filecrea"),
                              "PermissionType",""));
          // Same sequence, trigger and table pattern as for Permission, this time for
          // PermissionType.
          cmdBuffer = " DROP SEQUENCE PermissionTypeId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          cmdBuffer = " DROP TRIGGER AN$13PermissionTypeId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          cmdBuffer = " DROP TRIGGER AN$13PermissionTypeId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          cmdBuffer = " DROP TABLE PermissionType CASCADE CONSTRAINTS ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          // Numbering again starts at 1; because PermissionTypeId is NUMERIC(5), once the sequence
          // passes 99,999 an insert fails.
          cmdBuffer = 
           " CREATE SEQUENCE PermissionTypeId " +
            "MINVALUE 1 INCREMENT BY 1 " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();
         // All three columns are NOT null; PermissionTypeId NUMERIC(5) matches the
         // PermissionTypeId column declared in Permission.
         cmdBuffer = 
           " CREATE TABLE PermissionType " +
            "(PermissionTypeId NUMERIC(5) NOT null ," +
            "PermissionTypeDescription VARCHAR2(50) NOT null ," +
            "PermissionScope NUMERIC(5) NOT null ," +
            " " +
            "PRIMARY KEY(PermissionTypeId) " +
            ") " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();
          cmdBuffer = " DROP TRIGGER AN$13PermissionTypeId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          cmdBuffer = 
           " CREATE TRIGGER AN$13PermissionTypeId " +
            "BEFORE INSERT ON PermissionType FOR EACH ROW " +
            "BEGIN " +
            "SELECT PermissionTypeId.NEXTVAL INTO :new.PermissionTypeId FROM DUAL; " +
            "END; " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();

         AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                              resourceManager.GetString("filecrea"),
                              "Role",""));
          // Same sequence, trigger and table pattern for Role, with the sequence feeding RoleId.
          cmdBuffer = " DROP SEQUENCE RoleId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          cmdBuffer = " DROP TRIGGER AN$22RoleId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          cmdBuffer = " DROP TRIGGER AN$22RoleId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          cmdBuffer = " DROP TABLE Role CASCADE CONSTRAINTS ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          cmdBuffer = 
           " CREATE SEQUENCE RoleId " +
            "MINVALUE 1 INCREMENT BY 1 " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();
         // RoleIsAdministrator is NUMERIC(1), so it holds a single digit; all four columns must be
         // given on insert, with RoleId overwritten by the trigger.
         cmdBuffer = 
           " CREATE TABLE Role " +
            "(RoleId NUMERIC(9) NOT null ," +
            "RoleName VARCHAR2(255) NOT null ," +
            "RoleDescription VARCHAR2(128) NOT null ," +
            "RoleIsAdministrator NUMERIC(1) NOT null ," +
            " " +
            "PRIMARY KEY(RoleId) " +
            ") " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();
          cmdBuffer = " DROP TRIGGER AN$22RoleId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          cmdBuffer = 
           " CREATE TRIGGER AN$22RoleId " +
            "BEFORE INSERT ON Role FOR EACH ROW " +
            "BEGIN " +
            "SELECT RoleId.NEXTVAL INTO :new.RoleId FROM DUAL; " +
            "END; " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();

         AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                              resourceManager.GetString("filecrea"),
                              "RolePermission",""));
          // RolePermission has no sequence or trigger; its rows carry keys taken from Role and
          // Permission.
          cmdBuffer = " DROP TABLE RolePermission CASCADE CONSTRAINTS ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          // The composite key allows (1, 5) and (1, 6) together but rejects a second (1, 5); no
          // foreign keys are declared, so the database does not check that either ID exists in its
          // table.
          cmdBuffer = 
           " CREATE TABLE RolePermission " +
            "(RoleId NUMERIC(9) NOT null ," +
            "PermissionId NUMERIC(9) NOT null ," +
            " " +
            "PRIMARY KEY(RoleId, PermissionId) " +
            ") " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();

         AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                              resourceManager.GetString("filecrea"),
                              "RoleUser",""));
          cmdBuffer = " DROP TABLE RoleUser CASCADE CONSTRAINTS ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          // Same two-column layout as RolePermission, pairing RoleId with UserId; a duplicate pair
          // is rejected by the primary key, and no foreign keys are declared.
          cmdBuffer = 
           " CREATE TABLE RoleUser " +
            "(RoleId NUMERIC(9) NOT null ," +
            "UserId NUMERIC(9) NOT null ," +
            " " +
            "PRIMARY KEY(RoleId, UserId) " +
            ") " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();

         AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                              resourceManager.GetString("filecrea"),
                              "User",""));
          // Same sequence, trigger and table pattern for the User table, with the sequence feeding
          // UserId.
          cmdBuffer = " DROP SEQUENCE UserId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          cmdBuffer = " DROP TRIGGER AN$23UserId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          cmdBuffer = " DROP TRIGGER AN$23UserId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          // The quoted name must match the quoted CREATE TABLE below exactly, or the drop would
          // address a different object.
          cmdBuffer = " DROP TABLE \"User\" CASCADE CONSTRAINTS ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          cmdBuffer = 
           " CREATE SEQUENCE UserId " +
            "MINVALUE 1 INCREMENT BY 1 " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();
         // Password and password answer are BLOB and the comment is CLOB; the five DATE columns
         // are all NOT null, so every insert must supply each date, even one for an event that has
         // not happened yet.
         cmdBuffer = 
           " CREATE TABLE \"User\" " +
            "(UserId NUMERIC(9) NOT null ," +
            "UserName VARCHAR2(255) NOT null ," +
            "UserFullName VARCHAR2(128) ," +
            "UserPassword BLOB NOT null ," +
            "UserCanLogin NUMERIC(1) NOT null ," +
            "UserComment CLOB ," +
            "UserCreationDate DATE NOT null ," +
            "UserEmail VARCHAR2(256) ," +
            "UserIsApproved NUMERIC(1) NOT null ," +
            "UserLastActivityDate DATE NOT null ," +
            "UserLastLockoutDate DATE NOT null ," +
            "UserLastLoginDate DATE NOT null ," +
            "UserPasswordQuestion VARCHAR2(255) ," +
            "UserPasswordAnswer BLOB ," +
            "UserLastPasswordChangedDate DATE NOT null ," +
            " " +
            "PRIMARY KEY(UserId) " +
            ") " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();
          cmdBuffer = " DROP TRIGGER AN$23UserId ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          // The trigger targets the quoted "User" table and fills UserId from the UserId sequence
          // on every insert.
          cmdBuffer = 
           " CREATE TRIGGER AN$23UserId " +
            "BEFORE INSERT ON \"User\" FOR EACH ROW " +
            "BEGIN " +
            "SELECT UserId.NEXTVAL INTO :new.UserId FROM DUAL; " +
            "END; " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();

         AddMsg(String.Format(System.Globalization.CultureInfo.InvariantCulture,
                              resourceManager.GetString("filecrea"),
                              "Version",""));
          // Version is dropped and recreated like the others; it has no sequence or trigger.
          cmdBuffer = " DROP TABLE Version CASCADE CONSTRAINTS ";
          RGZ= connDefault.GetCommand(cmdBuffer, false);
          RGZ.IDbCommand.CommandTimeout = 0;
          RGZ.ErrorMask = RGZ.ErrorMask | ErrorMask.TableNotFound;
          RGZ.ExecuteStmt();
          // The single NUMERIC(5) column is also the primary key, so the same version number
          // cannot be stored twice; values range up to 99,999.
          cmdBuffer = 
           " CREATE TABLE Version " +
            "(VersionNumber NUMERIC(5) NOT null ," +
            " " +
            "PRIMARY KEY(VersionNumber) " +
            ") " ;                                    
         RGZ= connDefault.GetCommand(cmdBuffer, false);
         RGZ.IDbCommand.CommandTimeout = 0;
         RGZ.ExecuteStmt();

         // Clean up
         Cleanup();

      }
    
    
    /// <summary>
    /// Called as the last step of executePrivate; its body is empty, so the call changes no state.
    /// </summary>
    protected void Cleanup() {

      
    }

    public void Initialize () {
      // The shared Vallevan.Utils instance supplies the format strings, so every gxrgza reads the
      // same message resources.
      resourceManager = Vallevan.Utils.ResourceManager.Instance;
      // Resources are read from the assembly that holds this class, under the base name
      // Vallevan.Tables.
      resourceManagerTables = new
            System.Resources.ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
      // Starts the command buffer as an empty string; executePrivate overwrites it before each
      // statement.
      cmdBuffer = "";
    }
   }
}
