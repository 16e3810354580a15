/*
 * Typed access to the assembly's icon resources. ResourceManager is created for the
 * "Vallevan.Security.UI.Properties.Resources" base name in this assembly on first use and then
 * reused. Each icon property looks its resource up by name on every call and casts the object to
 * Icon, so a name that is not found gives null.
 */
namespace Vallevan.Security.UI.Properties
{
    /// <summary>
    /// The icons of the module (Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Created once; later calls return the same manager.
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Vallevan.Security.UI.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Icon RoleImage
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("RoleImage"); }
        }

        internal static System.Drawing.Icon security
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("security"); }
        }

        internal static System.Drawing.Icon Unlock
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("Unlock"); }
        }
    }
}
