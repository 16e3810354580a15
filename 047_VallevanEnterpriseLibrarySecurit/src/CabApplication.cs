/*
 * Starts the security management desktop console on the Composite UI shell. Main stores the
 * command-line arguments on a new instance and then calls Run, and that order matters because
 * AddServices parses those arguments. AddBuilderStrategies adds two initialization strategies.
 * AddServices registers the UI and command services, picks a configuration source from an optional
 * config file argument and builds the permission provider from that source. AfterShellCreated
 * docks two panels, registers the extension sites and replaces command adapters. Unhandled
 * exceptions are shown in a message box and end the process.
 */
using Vallevan.EnterpriseLibrary.Security.Permissions;
using Vallevan.Practices.CompositeUI.Commands;
using Vallevan.Practices.CompositeUI.BuilderStrategies;
using Vallevan.Practices.CompositeUI.NetAdvantage.MenuEntryAdapters;
using Vallevan.Practices.CompositeUI.NetAdvantage.Shell;
using Vallevan.Practices.CompositeUI.NetAdvantage;
using Vallevan.Practices.CompositeUI.Services;
using Vallevan.Utilities;
using Infragistics.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.ObjectBuilder;
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;


namespace Vallevan.EnterpriseLibrary.Security.Administration
{

    public class CabApplication
        : IGFormShellApplication<Microsoft.Practices.CompositeUI.WorkItem, MainShell>
    {
        /// <summary>
        /// Holds the raw arguments from Main. It is only written through CommandLineArguments and
        /// only read when AddServices parses it.
        /// </summary>
        string[] m_CommandLineArguments;

        [STAThread]
        public static void Main(string[] args)
        {
            CabApplication application = new CabApplication();
            // The arguments are stored before Run so that AddServices sees them when it parses the
            // command line.
            application.CommandLineArguments = args;
            application.Run();
        }

        /// <summary>
        /// Appends a space after every argument, so ["a","b"] gives "a b " with a trailing space,
        /// and an empty array gives an empty string.
        /// </summary>
        string GetCommandLineString(string[] args)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            foreach (string s in args)
            {
                builder.Append(s).Append(' ');
            }
            return builder.ToString();
        }

        /// <summary>
        /// The property has only a setter, so the field can be read only inside this class.
        /// </summary>
        string[] CommandLineArguments
        {
            set
            {
                m_CommandLineArguments = value;
            }
        }
        protected override void AddBuilderStrategies(Builder builder)
        {
            // Be sure to call the base implementation which is
            // responsible for adding the default builder strategies.
            base.AddBuilderStrategies(builder);

            // Add the OnBuiltUp custom strategy to builder
            builder.Strategies.AddNew<OnBuiltUpStrategy>(BuilderStage.Initialization);
            // Both custom strategies are added at the Initialization stage after the base
            // defaults, in the order shown.
            builder.Strategies.AddNew<LocalCommandStrategy>(BuilderStage.Initialization);

        }

        protected override void AddServices()
        {
            base.AddServices();

            this.RootWorkItem.Services.AddNew<ModalShellServiceTaskPane, IModalViewService>();
            this.RootWorkItem.Services.AddNew<WorkWithPanelUICommandDefinitionService, IWorkWithUICommandDefinitionService>();
            this.RootWorkItem.Services.AddNew<ToolStripMenuAdapter, IUICommandDefinitionMenuAdapterService>();
            this.RootWorkItem.Services.AddNew<ToolStripToolbarAdapter, IUICommandDefinitionToolbarAdapterService>();
            this.RootWorkItem.Services.AddNew<ToolStripExplorerBarAdapter, IUICommandDefinitionVerticalToolPanelAdapterService>();
            this.RootWorkItem.Services.AddNew<MessageBoxUIMessageService, IUIMessageService>();
            this.RootWorkItem.Services.AddNew<NullAuthorizationService, IAuthorizationService>();
            this.RootWorkItem.Services.AddNew<BatchUpdateService, IBatchUpdateService>();

            // setup the configuration
            DeveloperConsoleCommandLine commandLine = new DeveloperConsoleCommandLine();
            // If no config value appears among the arguments, the config field stays null and the
            // default source is used below.
            commandLine.Parse(m_CommandLineArguments ,false);
            Microsoft.Practices.EnterpriseLibrary.Common.Configuration.IConfigurationSource configurationSource;
            // A config path is used only when it names an existing file. A null, mistyped or
            // missing path falls back to ConfigurationSourceFactory.Create without any message.
            if(commandLine.config != null && new FileInfo(commandLine.config).Exists)
            {
                configurationSource = new FileConfigurationSource(commandLine.config);
            }
            else
            {
                configurationSource = ConfigurationSourceFactory.Create();
            }
            // The chosen source is registered as a service, and the permission provider below is
            // built from that same instance.
            this.RootWorkItem.Services.Add<IConfigurationSource>(configurationSource);
            // The provider is resolved by the name "PermissionProvider" within the chosen
            // configuration source.
            IPermissionProvider permissionProvider = PermissionFactory.GetPermissionProvider("PermissionProvider", configurationSource);
            this.RootWorkItem.Services.Add<IPermissionProvider>(permissionProvider);
        }

        protected override void AfterShellCreated()
        {
            base.AfterShellCreated();

            TaskPanel taskPanel = new TaskPanel();
            // Both panels go into the same "Dock" workspace. They are created before the site
            // registrations below because those registrations use the panels' explorer bars.
            this.RootWorkItem.Workspaces["Dock"].Show(taskPanel);

            MenuPanel menuPanel = new MenuPanel();
            this.RootWorkItem.Workspaces["Dock"].Show(menuPanel);

            // Register the shell UI extension sites once the shell has been created
            this.RootWorkItem.UIExtensionSites.RegisterSite("TopMainMenu", Shell.MenuStrip);
            this.RootWorkItem.UIExtensionSites.RegisterSite("MainMenu", menuPanel.ExplorerBar);
            this.RootWorkItem.UIExtensionSites.RegisterSite("MainShellPanel", taskPanel.ExplorerBar);
            this.RootWorkItem.UIExtensionSites.RegisterSite("MainStatus", Shell.StatusStrip);

            // The map links UI element types to the adapter types that bind commands to them, so
            // the changes below affect every later command binding of these element types.
            ICommandAdapterMapService commandAdapterService = RootWorkItem.Services.Get<ICommandAdapterMapService>();

            // Needed to remove the IGFormShellApplication Mapping
            commandAdapterService.UnRegister(typeof(Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem));
            // Both mappings are removed before re-registering the same types, so the base shell
            // adapters do not remain registered alongside the Vallevan ones.
            commandAdapterService.UnRegister(typeof(Infragistics.Win.UltraWinToolbars.ToolBase));
            // Now register Ingistics toolstrip specialisations

            commandAdapterService.Register(typeof(Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem), typeof(VallevanExplorerBarCommandAdapter));
            commandAdapterService.Register(typeof(Infragistics.Win.UltraWinToolbars.ToolBase), typeof(VallevanToolBaseCommandAdapter));
            // Explorer bar groups keep the stock adapter; only items and tool bases get Vallevan
            // specialisations.
            commandAdapterService.Register(typeof(Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup), typeof(Infragistics.Practices.CompositeUI.WinForms.Commands.ExplorerBarGroupCommandAdapter));
            // Sets the window title and opens the shell maximized.
            Shell.Text = "ValleVan Security Management Console";
            (Shell as Form).WindowState = FormWindowState.Maximized;

        }

        public override void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Only Vallevan exceptions get their message, stack trace and inner exception chain
            // shown; any other exception type reports no details.
            Vallevan.Exception ex = (e.ExceptionObject as Vallevan.Exception);
            // Whichever branch runs, the process then exits with code 0 once the message box is
            // closed.
            if (ex != null)
            {
                MessageBox.Show(BuildExceptionString(ex));
            }
            else
            {
                MessageBox.Show("An Exception has occured, unable to get details");
            }
            //shut down the application
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Starts with the outer message and stack trace, then walks the InnerException chain
        /// outward to inward. For example, A wrapping B wrapping C gives A's text, then a block for
        /// B, then a block for C.
        /// </summary>
        string BuildExceptionString(System.Exception exception)
        {
            string exceptionText = string.Empty;
            exceptionText = exceptionText + exception.Message + System.Environment.NewLine + exception.StackTrace;
            while (exception.InnerException != null)
            {
                exceptionText += BuildInnerExceptionString(exception.InnerException);
                exception = exception.InnerException;
            }

            return exceptionText;
        }

        /// <summary>
        /// Formats one inner exception as a block: a newline, an " InnerException " header line,
        /// then its message and stack trace on separate lines.
        /// </summary>
        string BuildInnerExceptionString(System.Exception innerException)
        {
            string exceptionText = string.Empty;
            exceptionText = exceptionText + System.Environment.NewLine + " InnerException " + System.Environment.NewLine + innerException.Message + System.Environment.NewLine + innerException.StackTrace;
            return exceptionText;

        }
    }





    /// <summary>
    /// The public config field is filled by CommandLineParser when AddServices calls Parse. The
    /// attribute marks the argument as optional.
    /// </summary>
    class DeveloperConsoleCommandLine : CommandLineParser
    {

        [ValueUsage("Enterprise Library Configuration File", Optional = true)]
        public string config;
    }

}
