/*
 * Sends one progress message, formatted from the rgzrrpgm resource with the argument "4", and runs
 * no SQL. Like gxrgza, it still opens the DataStore's read-write connection in its constructor.
 */
using Vallevan.Data;
using Vallevan;
using System.Resources;
using System.Globalization;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.SqlServer.Reorg
{
	public class gxrgzb
	{
		public event Vallevan.Reorganization.ReorganizationMessageEventHandler messageHandler;

		protected DataStore dsDefault;
		protected ResourceManager resourceManager;
		protected ResourceManager resourceManagerTables;
		protected ReadWriteConnection connDefault;

		public  gxrgzb (DataStore ds, Vallevan.Reorganization.ReorganizationMessageEventHandler messageHandler)
		{
			dsDefault = ds;
			this.messageHandler = messageHandler;
			connDefault = dsDefault.GetReadWriteConnection();
			Initialize();
		}

		public void AddMsg(string message)
		{
			if (this.messageHandler != null) {
				this.messageHandler( this, new Vallevan.Reorganization.ReorganizationMessageEventArgs(message));
			}
		}

		public void execute()
		{
			executePrivate();
		}

		private void executePrivate()
		{

			// The message is delivered only if a handler was passed to the constructor. After it,
			// Cleanup is called and the method returns.
			AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzrrpgm"),"4"));
			Cleanup();
		}

		protected void Cleanup()
		{
		}

		public void Initialize()
		{
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
		}
	}
}
