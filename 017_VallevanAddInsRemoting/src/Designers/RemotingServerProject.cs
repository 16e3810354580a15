using System;
using System.ComponentModel;

namespace Vallevan.AddIns.Remoting.Designers
{
    /// <summary>
    /// The type of project to use as a server
    /// </summary>
    public enum RemotingServerProject
    {
        /// <summary>
        /// Don't generate a server
        /// </summary>
        [Description("No Remoting Server will be created. You can create one manually. (See Help)")]
        None,
        /// <summary>
        /// Make a console application
        /// </summary>
        [Description("Creates a Console Application. WCF Services are hosted in this server")]
        ConsoleApplication,
        /// <summary>
        /// Make a windows service
        /// </summary>
        [Description("Creates a Windows Service. You can use the Service Control Manager (SCM) to manage. WCF Services are hosted in this server")]
        WindowsService,
        /// <summary>
        /// Host the services in IIS
        /// </summary>
        [Description("When using IIS, you don't need to configure a server as a virtual directory is automatically created for you. WCF Services are hosted in this server.\nIf a virtual directory is configured on the original deployment, you can change the Use Virtual Directory property to use it.")]
        IISServer
    }
}
