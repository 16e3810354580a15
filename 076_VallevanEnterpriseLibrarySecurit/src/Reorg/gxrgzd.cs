/*
 * Built the same way as gxrgzc over a shared DataStore and message handler, but executePrivate and
 * Cleanup are empty, so execute and UtilsCleanup change nothing in the database and send no
 * messages.
 */
using System.Resources;
using ResourceManager = System.Resources.ResourceManager;




using Vallevan.Utils;

using Vallevan.Data;



namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2.Reorg

{
	public class gxrgzd 

	{



		public event Vallevan.Reorganization.ReorganizationMessageEventHandler 			messageHandler;



		protected DataStore dsDefault;



		protected ResourceManager resourceManager;

		protected ResourceManager resourceManagerTables;

		protected ReadWriteConnection connDefault;



		/// <summary>
		/// Fetches the read-write connection at once, so ds must not be null.
		/// </summary>
		public gxrgzd(DataStore ds,  Vallevan.Reorganization.ReorganizationMessageEventHandler messageHandler)

		{

			dsDefault = ds;

			this.messageHandler = messageHandler;

			connDefault = dsDefault.GetReadWriteConnection();

			Initialize();

		}



		public void AddMsg(string message)

		{

			if (this.messageHandler != null)

			{

				this.messageHandler(this, new Vallevan.Reorganization.ReorganizationMessageEventArgs(message));

			}

		}



		public void execute()

		{

			executePrivate();

		}



		private void executePrivate()

		{

		}



		/// <summary>
		/// Public entry to the protected Cleanup; the constructor does not call it.
		/// </summary>
		public void UtilsCleanup()

		{

			Cleanup();

		}



		protected void Cleanup()

		{

		}



		public void Initialize()

		{

			resourceManager 						= Vallevan.Utils.ResourceManager.Instance;

			resourceManagerTables 					= new ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());

		}



	}



}
