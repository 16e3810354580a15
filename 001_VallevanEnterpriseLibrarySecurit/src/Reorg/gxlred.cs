/*
 * A reorganization step that opens a read-write connection from the given data store and loads the
 * resource managers, but runs no database statements. execute re-runs Initialize and then the
 * empty Cleanup. AddMsg passes text to subscribers only when at least one handler is attached.
 */
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using Vallevan.Data;
using Vallevan.Reorganization;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access.Reorg
{
    public class gxlred
    {
        private ReorganizationMessageEventHandler m_MessageHandler;
        private short Gx_err;
        private DataStore dsDefault;
        private ResourceManager resourceManager;
        private ResourceManager resourceManagerTables;
        private ReadWriteConnection connDefault;

        public event ReorganizationMessageEventHandler messageHandler
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_MessageHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_MessageHandler -= value; }
        }

        /// <summary>
        /// The ref parameter is only read and kept in a field; the caller's variable is never
        /// reassigned.
        /// </summary>
        public gxlred(ref DataStore ds)
        {
            dsDefault = ds;
            connDefault = dsDefault.GetReadWriteConnection();
            Initialize();
        }

        public void AddMsg(string message)
        {
            if (m_MessageHandler != null)
            {
                m_MessageHandler(this, new ReorganizationMessageEventArgs(message));
            }
        }

        public void execute()
        {
            // Initialize runs a second time here after the constructor call, which resets Gx_err
            // to 0 before each run.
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
            resourceManagerTables = new ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
            Gx_err = 0;
        }
    }
}
