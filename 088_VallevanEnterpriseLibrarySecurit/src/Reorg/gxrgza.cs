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
	/// gxrgza / Remove Unique Constraints
	/// </summary>
public class gxrgza
{
        /// <summary>
        /// Event with reorganization messages
        /// </summary>
	public event ReorganizationMessageEventHandler messageHandler;

	
	/// <summary>
	/// Constructor
	/// </summary>
	public gxrgza (DataStore ds, ReorganizationMessageEventHandler messageHandler)
	{
		// The store must be assigned before the connection is requested from it; a null store
		// fails here with a null reference.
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
		// Without a subscriber the message is dropped silently instead of raising on a null
		// delegate.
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
		// Resolved against the executing assembly, so the "Vallevan.Tables" resources must be
		// embedded in this assembly for lookups to succeed.
		resourceManagerTables = (ResourceManager)(new ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly()));
	}
	// PRIVATE IMPLEMENTATION

	/// <summary>
	/// gxrgza/ Remove Unique Constraints logic
	/// </summary>
	private void executePrivate()
	{
		// Only reports step "2"; no statement is sent to the server in this task.
		AddMsg(string.Format(CultureInfo.InvariantCulture,resourceManager.GetString("rgzrrpgm"),"2"));

		Cleanup();
	}

	// DEFINITIONS

		public DataStore dsDefault;
			/// <summary>
			/// Filled by Initialize, which the constructor calls last, so it is set before execute
			/// can run.
			/// </summary>
			protected ResourceManager resourceManager;
		protected ResourceManager resourceManagerTables;
		protected ReadWriteConnection connDefault;


}
}
