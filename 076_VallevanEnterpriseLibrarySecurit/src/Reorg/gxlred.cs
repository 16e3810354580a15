/*
 * A reorganization step that takes a data store, gets its read-write connection and loads the
 * shared resource manager plus a "Vallevan.Tables" resource set. execute runs Initialize again and
 * then only the empty Cleanup, so it does no database work and raises no messages. AddMsg raises
 * messageHandler only when a handler is subscribed.
 */
using Vallevan.Data;
using Vallevan.Reorganization;
using Vallevan.Utils;
using System.Resources;
using System.Reflection;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2.Reorg
{
   /// <summary>
   /// gxlred.
   /// </summary>
   public class gxlred
   {
     short Gx_err;
     private DataStore dsDefault;
     private System.Resources.ResourceManager resourceManager;
     private System.Resources.ResourceManager resourceManagerTables;
     private ReadWriteConnection connDefault;
     public event ReorganizationMessageEventHandler messageHandler;

     /// <summary>
     /// The ref parameter is only read. The field keeps a reference to the same store.
     /// </summary>
     public gxlred(ref DataStore ds)
     {
       dsDefault = ds;
       connDefault = dsDefault.GetReadWriteConnection();
       Initialize();
     }

     public void AddMsg(string message)
     {
       if (messageHandler != null)
        messageHandler(this, new ReorganizationMessageEventArgs(message));
     }
	
    public  void execute()
     {
       // Initialize already ran in the constructor, so this call only reloads the resource
       // managers and zeroes Gx_err.
       Initialize();
			executePrivate();
     }

     private void executePrivate()
     {
			Cleanup();
     }

     protected void Cleanup()
     {
     }

     public void Initialize()
     {
			resourceManager = Vallevan.Utils.ResourceManager.Instance;
			resourceManagerTables = new System.Resources.ResourceManager("Vallevan.Tables", System.Reflection.Assembly.GetExecutingAssembly());
			Gx_err = (short)(0);
     }
  }
}
