/*
 * Sends one progress message through the reorganization handler and runs no database statement.
 * The constructor stores the shared DataStore and handler, takes the read-write connection and
 * then calls Initialize. Initialize must run first because the message text is read through
 * resourceManager. execute then formats that message and calls the empty Cleanup.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Globalization;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Reorganization;
using Vallevan.EnterpriseLibrary.Security.Database;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle.Reorg {
    /// <summary>
    /// gxrgzb.
    /// </summary>
    public class gxrgzb {
		/// <summary>
		/// messageHandlerEvent
		/// </summary>
		public event ReorganizationMessageEventHandler messageHandler {
			add {
				this._messageHandlerEvent += value;
			}
			remove {
				this._messageHandlerEvent -= value;
			}
		}  

        /// <summary>
        /// Holds the handler given to the constructor plus any added through messageHandler. It is
        /// null when there is none, which AddMsg checks.
        /// </summary>
        private ReorganizationMessageEventHandler _messageHandlerEvent;

        /// <summary>
        /// dsDefault.
        /// </summary>
        protected Vallevan.Data.DataStore dsDefault;

        /// <summary>
        /// resourceManager.
        /// </summary>
        protected System.Resources.ResourceManager resourceManager;

        /// <summary>
        /// resourceManagerTables.
        /// </summary>
        protected System.Resources.ResourceManager resourceManagerTables;

        /// <summary>
        /// connDefault.
        /// </summary>
        protected Vallevan.Data.ReadWriteConnection connDefault;

		/// <summary>
		/// gxrgzb constructor
		/// </summary>
		/// <param name="ds">ds</param>
		/// <param name="messageHandler">messageHandler</param>
        public gxrgzb(Vallevan.Data.DataStore ds,
                 ReorganizationMessageEventHandler messageHandler) {
            this.dsDefault=ds;
            this._messageHandlerEvent = messageHandler;
            this.connDefault=dsDefault.GetReadWriteConnection();
            // Must follow the assignments above and come before execute, because executePrivate
            // reads resourceManager.
            Initialize();
        }

		/// <summary>
		/// AddMsg.
		/// </summary>
		/// <param name="message">message.</param>
        public void AddMsg(string message){
            // The null check lets a step built without a handler run silently instead of throwing.
            if (_messageHandlerEvent != null)
                _messageHandlerEvent(this, new ReorganizationMessageEventArgs(message));
        }

		/// <summary>
		/// execute.
		/// </summary>
        public void execute() {

            executePrivate();
            
            
        }

        /// <remarks>
        /// executePrivate.
        /// </remarks>
        private void executePrivate() {

// The string array is passed as the format argument array, so {0} in the resource text for key
// rgzrrpgm becomes "4". If that key is missing, GetString returns null and String.Format throws
// ArgumentNullException.
AddMsg(String.Format(CultureInfo.InvariantCulture,resourceManager.GetString("rgzrrpgm"),new string[]{"4"}));



Cleanup();
            
        }

        /// <remarks>
        /// Cleanup.
        /// </remarks>
        protected void Cleanup() {
            
        }

        /// <remarks>
        /// Initialize.
        /// </remarks>
        public void Initialize() {

	// Shared instance from Vallevan.Utils, used for every message text.
	resourceManager = Vallevan.Utils.ResourceManager.Instance;

	            // Built per instance to look up resources named Vallevan.Tables in the executing
	            // assembly.
	            resourceManagerTables = new System.Resources.ResourceManager(
                    "Vallevan.Tables",
                    Assembly.GetExecutingAssembly());
        }

    }
}
