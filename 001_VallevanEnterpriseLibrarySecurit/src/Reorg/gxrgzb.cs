/*
 * Final reorganization step: posts one "rgzrrpgm" progress message with argument "4", then runs
 * the empty Cleanup. It opens a read-write connection in the constructor but issues no statements
 * on it. The handler given to the constructor receives the message, along with any handlers added
 * later through the event.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using Vallevan.Data;
using Vallevan.Reorganization;

namespace Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.Access.Reorg
{
    public class gxrgzb
    {
        private ReorganizationMessageEventHandler m_MessageHandler;
        protected DataStore dsDefault;
        protected ResourceManager resourceManager;
        protected ResourceManager resourceManagerTables;
        protected ReadWriteConnection connDefault;

        public event ReorganizationMessageEventHandler messageHandler
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_MessageHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_MessageHandler -= value; }
        }

        public gxrgzb(DataStore ds, ReorganizationMessageEventHandler messageHandler)
        {
            dsDefault = ds;
            // Assigned before Initialize so the handler is in place before any message can be
            // raised.
            m_MessageHandler = messageHandler;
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
            executePrivate();
        }

        private void executePrivate()
        {
            // Uses the invariant culture, like gxrgza's messages, so the output is the same on
            // every locale.
            AddMsg(string.Format(CultureInfo.InvariantCulture, resourceManager.GetString("rgzrrpgm"), "4"));
            Cleanup();
        }

        protected void Cleanup()
        {
        }

        public void Initialize()
        {
            // Initialize must run before executePrivate, because resourceManager is read there;
            // the constructor guarantees this.
            resourceManager = Vallevan.Utils.ResourceManager.Instance;
            resourceManagerTables = new ResourceManager("Vallevan.Tables", Assembly.GetExecutingAssembly());
        }
    }
}
