using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Vallevan;
using Vallevan.Data;
using Vallevan.Reorganization;


namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.Reorg
{
	/// <summary>
	/// gxrgzb / Delete Indexes
	/// </summary>
public class gxrgzb
{
        /// <summary>
        /// Event with reorganization messages
        /// </summary>
	public event ReorganizationMessageEventHandler messageHandler;

	
	/// <summary>
	/// Constructor
	/// </summary>
	public gxrgzb (DataStore ds, ReorganizationMessageEventHandler messageHandler)
	{
		// The connection comes from this store, so every task built on the same store shares its
		// transaction.
		dsDefault = ds;
		this.messageHandler = messageHandler;
		connDefault = this.dsDefault.GetReadWriteConnection();
		Initialize();
	}
	/// <summary>
	/// Function to Trigger Events
	/// </summary>
    public void AddMsg (string message)
    {
		// Messages are sent only while a handler is attached; a null handler means a silent run.
		if (messageHandler != null)
            messageHandler (this, new ReorganizationMessageEventArgs(message));
    }
	
	/// <summary>
	/// Execute Flow Overrider
	/// </summary>
    public void execute ()
	{
		executePrivate();
	}


	/// <summary>
	/// Clean manually allocated objects
	/// </summary>
	protected void Cleanup ()
	{
	}

	
	/// <summary>
	/// Initialize the resource managers
	/// </summary>
	public void Initialize()
   	{
		resourceManager = Vallevan.Utils.ResourceManager.Instance;
		// Looked up in the executing assembly, so the resource set must ship inside it.
		resourceManagerTables = (ResourceManager)(new ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly()));
	}
	// PRIVATE IMPLEMENTATION

	/// <summary>
	/// gxrgzb/ Delete Indexes logic
	/// </summary>
	private void executePrivate()
	{
		// Only reports step "4"; no index is dropped by this task.
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("rgzrrpgm"),"4"));

		Cleanup();
	}

	// DEFINITIONS

		protected DataStore dsDefault;
			/// <summary>
			/// Set by Initialize during construction, before execute can use it.
			/// </summary>
			protected ResourceManager resourceManager;
		protected ResourceManager resourceManagerTables;
		protected ReadWriteConnection connDefault;


}
}
