using System.Resources;
using System.Reflection;

namespace Vallevan.Utils
{
    /// <summary>
    /// Locales related methods. We need an instance contructed explicitly to use the right assembly.
    /// </summary>
    public class ResourceManager
    {
        /// <summary>
        /// Resource manager for the messages of this assembly. A new instance is created on each call.
        /// </summary>
        public static System.Resources.ResourceManager Instance
        {
            // Each access builds a new manager over this library's assembly, not the caller's.
            // Callers can keep the instance instead of reading this again.
            get { return new System.Resources.ResourceManager("PriraLin.messages", Assembly.GetExecutingAssembly()); }
        }
    }
}
