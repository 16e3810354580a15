using System.ComponentModel;

namespace Vallevan.AddIns.Remoting.Designers
{
    /// <summary>
    /// The Channel to use
    /// </summary>
    public enum Channel
    {
        /// <summary>
        /// use the Tcp Channel
        /// </summary>
        [Description("http://msdn.microsoft.com/library/en-us/cpref/html/frlrftcpchannelclasstopic.asp")] Tcp,
        /// <summary>
        /// use the Http channel
        /// </summary>
        [Description("http://msdn.microsoft.com/library/en-us/cpref/html/frlrfhttpchannelclasstopic.asp")] Http
    }
}
