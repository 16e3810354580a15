/*
 * Follows the same construction pattern as the other reorganization steps: it stores the DataStore
 * and handler, takes the read-write connection and loads the resource managers. Its executePrivate
 * body is empty, so execute sends no message and runs no statement. UtilsCleanup makes the
 * protected, empty Cleanup callable from outside the class.
 */
using System.Reflection;
using System.Resources;
using Vallevan.Data;
using Vallevan.Utils;
using Vallevan.Reorganization;
using Vallevan.EnterpriseLibrary.Security.Database;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Oracle.Reorg {
    /// <summary>
    /// gxrgzd.
    /// </summary>
    public class gxrgzd {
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
        /// null when none was given.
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
		/// gxrgzd constructor
		/// </summary>
		/// <param name="ds">ds</param>
		/// <param name="messageHandler">messageHandler</param>
        public gxrgzd(Vallevan.Data.DataStore ds,
                 ReorganizationMessageEventHandler messageHandler) {
            // The DataStore is shared with the caller and is not disposed here.
            this.dsDefault=ds;
            this._messageHandlerEvent = messageHandler;
            // Taken from the shared store. Nothing in this class runs a statement on it.
            this.connDefault=dsDefault.GetReadWriteConnection();
            // Runs last so the resource managers are set once construction finishes.
            Initialize();
        }

		/// <summary>
		/// AddMsg.
		/// </summary>
		/// <param name="message">message.</param>
        public void AddMsg(string message){
            // The null check keeps a call without a handler from throwing. No shown member of this
            // class calls AddMsg.
            if (_messageHandlerEvent != null)
                _messageHandlerEvent(this, new ReorganizationMessageEventArgs(message));
        }

		/// <summary>
		/// execute.
		/// </summary>
        public void execute() {

            // Calls the empty executePrivate, so it returns without effects.
            executePrivate();
            
            
        }

        /// <remarks>
        /// executePrivate.
        /// </remarks>
        private void executePrivate() {


            
        }

        /// <summary>
        /// Developer Managed Cleanup. 
        /// </summary>
        public void UtilsCleanup() {
            // Forwards to Cleanup, whose body is empty.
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

	// Shared instance from Vallevan.Utils, the same source the other steps use for message text.
	resourceManager = Vallevan.Utils.ResourceManager.Instance;

	            // Built per instance to look up resources named Vallevan.Tables in the executing
	            // assembly.
	            resourceManagerTables = new System.Resources.ResourceManager(
                    "Vallevan.Tables",
                    Assembly.GetExecutingAssembly());
        }

    }
}
