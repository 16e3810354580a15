using System.Data.OleDb;
using System.Reflection;
using System.Resources;
using Vallevan;
using Vallevan.Data;
using Vallevan.Reorganization;


namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.Reorg
{
	/// <summary>
	/// gxrgzd / Remove Extra Foreign Key Indexes
	/// </summary>
public class gxrgzd
{
        /// <summary>
        /// Event with reorganization messages
        /// </summary>
	public event ReorganizationMessageEventHandler messageHandler;

	
	/// <summary>
	/// Constructor
	/// </summary>
	public gxrgzd (DataStore ds, ReorganizationMessageEventHandler messageHandler)
	{
		// The store must not be null; the connection is taken from it at once.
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
		// Without a subscriber nothing is raised.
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
		// The resource set is looked up in the executing assembly.
		resourceManagerTables = (ResourceManager)(new ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly()));
	}
	// PRIVATE IMPLEMENTATION

	/// <summary>
	/// gxrgzd/ Remove Extra Foreign Key Indexes logic
	/// </summary>
	private void executePrivate()
	{
	}

	/// <summary>
	/// UtilsCleanup Cleanup 
	/// </summary>
	public void UtilsCleanup ()
	{

		// Cleanup is empty, so this call releases nothing.
		Cleanup();

	}


	// DEFINITIONS

		protected DataStore dsDefault;
			/// <summary>
			/// Assigned by Initialize from the constructor.
			/// </summary>
			protected ResourceManager resourceManager;
		protected ResourceManager resourceManagerTables;
		protected ReadWriteConnection connDefault;


}
}
