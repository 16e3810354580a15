/*
 * Opens an authorization store at a given location and hands out Application wrappers that share
 * the store object. Applications can be created, opened, or opened with creation as a fallback.
 * New applications are submitted at once so they persist.
 */
using Microsoft.Interop.Security.AzRoles;

namespace Vallevan.EnterpriseLibrary.Security.AzMan
{
    public class Store
    {
        private AzAuthorizationStoreClass m_Store;
        private string m_StoreLocation = "msldap://localhost:389/CN=MyStore,CN=Partition1,DC=vallevan,DC=com";

        public Store(string storeLocation)
        {
            m_StoreLocation = storeLocation;
            m_Store = new AzAuthorizationStoreClass();        
            m_Store.Initialize(0, storeLocation, null);
        }

        /// <summary>
        /// Replaces the store object with a freshly initialised one at the same location.
        /// Application wrappers obtained before this call still hold the previous store object, so
        /// callers must fetch applications again, as SavePermissions does.
        /// </summary>
        public void Reopen( string appName)
        {
            m_Store = null;
            m_Store = new AzAuthorizationStoreClass();
            m_Store.Initialize(0, m_StoreLocation, null);
        }

        public void UpdateCache()
        {
            m_Store.UpdateCache(null);
        }
             
        public void Submit()
        {
            m_Store.Submit(0, null);
        }

        private IAzApplication CreateAzApplication(string applicationName)
        {
            IAzApplication app = m_Store.CreateApplication(applicationName, null);
            app.Submit(0, null);
            return app;

        }

        public Application CreateApplication(string applicationName)
        {
            return new Application( m_Store, CreateAzApplication(applicationName));
            
        }

        /// <summary>
        /// Any exception from opening counts as absent, so a failure of any kind leads to an
        /// attempt to create the application.
        /// </summary>
        public Application GetOrCreateApplication(string applicationName)
        {       
            IAzApplication app = null;
            try
            {
                app = m_Store.OpenApplication(applicationName, null);
            }
            catch{}
            if ( app == null )
            {
                app = CreateAzApplication(applicationName);
            }
            return new Application(m_Store, app);
        }

        /// <summary>
        /// Has no fallback: if opening the application fails, the call throws.
        /// </summary>
        public Application GetApplication(string applicationName)
        {
            return new Application(m_Store, m_Store.OpenApplication(applicationName, null));
        }

    }
}
