/*
 * A reorganization step that takes a data store and a message handler at construction, gets the
 * store's read-write connection and loads the resource managers. execute issues no SQL. It only
 * raises one progress message, built from a resource string with the step number "4", and then
 * calls the empty Cleanup.
 */
using Vallevan.Data;
using Vallevan.Reorganization;
using Vallevan.Utils;
using System.Resources;
using System.Globalization;
using System.Reflection;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.DB2.Reorg
{
   /// <summary>
   /// gxrgzb.
   /// </summary>
   public class gxrgzb
   {
     protected DataStore dsDefault;
     protected System.Resources.ResourceManager resourceManager;
     protected System.Resources.ResourceManager resourceManagerTables;
     protected ReadWriteConnection connDefault;
     public event ReorganizationMessageEventHandler messageHandler;

     /// <summary>
     /// The handler goes straight into the event's field, so it receives the step message without a
     /// separate subscription. Initialize must run here because executePrivate reads
     /// resourceManager.
     /// </summary>
     public gxrgzb(DataStore ds, ReorganizationMessageEventHandler messageHandler)
     {
       dsDefault = ds;
       this.messageHandler = messageHandler;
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
			executePrivate();
     }

     private void executePrivate()
     {
       // If no handler is attached, AddMsg drops this message and the step has no visible effect.
       AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzrrpgm"), new object[] {"4" }));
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
