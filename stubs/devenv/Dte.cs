// Stand-in for Visual Studio (devenv.exe): the automation root (EnvDTE._DTE) with its solution, windows,
// output window and status bar; only the members this project calls do work, the others throw.
using System;
using System.Collections;
using System.Text;
using EnvDTE;

namespace VisualStudio.StandIn
{
	public class Dte : MarshalByRefObject, _DTE
	{
		private StandInSolution solution;
		private StandInWindows windows;
		private StandInStatusBar statusBar = new StandInStatusBar();
		internal Window activeWindow;

		/// <summary>
		/// An IDE with an empty solution; solutionFile is where the solution would be saved.
		/// </summary>
		public Dte(string solutionFile)
		{
			solution = new StandInSolution(this, solutionFile);
			windows = new StandInWindows(this);
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// Everything written to the output window panes, pane by pane.
		/// </summary>
		public string OutputText
		{
			get { return windows.Output.AllText(); }
		}

		public string StatusText
		{
			get { return statusBar.Text; }
		}

		Solution EnvDTE.DTE.Solution { get { return solution; } }
		Windows EnvDTE.DTE.Windows { get { return windows; } }
		StatusBar EnvDTE.DTE.StatusBar { get { return statusBar; } }
		EnvDTE.DTE EnvDTE.DTE.DTE { get { return this; } }
		/// <summary>
		/// Stays null until some StandInWindow's Activate is called, whereas Visual Studio always
		/// reports a window as active.
		/// </summary>
		Window EnvDTE.DTE.ActiveWindow { get { return activeWindow; } }
		/// <summary>
		/// Always design mode, even while something runs; Visual Studio reports vsIDEModeDebug
		/// while debugging.
		/// </summary>
		vsIDEMode EnvDTE.DTE.Mode { get { return vsIDEMode.vsIDEModeDesign; } }
		string EnvDTE.DTE.Name { get { return "Microsoft Visual Studio"; } }
		string EnvDTE.DTE.FileName { get { throw new NotImplementedException(); } }
		string EnvDTE.DTE.Version { get { throw new NotImplementedException(); } }
		object EnvDTE.DTE.CommandBars { get { throw new NotImplementedException(); } }
		EnvDTE.Events EnvDTE.DTE.Events { get { throw new NotImplementedException(); } }
		EnvDTE.AddIns EnvDTE.DTE.AddIns { get { throw new NotImplementedException(); } }
		EnvDTE.Window EnvDTE.DTE.MainWindow { get { throw new NotImplementedException(); } }
		EnvDTE.vsDisplay EnvDTE.DTE.DisplayMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		EnvDTE.Commands EnvDTE.DTE.Commands { get { throw new NotImplementedException(); } }
		EnvDTE.Properties EnvDTE.DTE.get_Properties(string Category, string Page) { throw new NotImplementedException(); }
		EnvDTE.SelectedItems EnvDTE.DTE.SelectedItems { get { throw new NotImplementedException(); } }
		string EnvDTE.DTE.CommandLineArguments { get { throw new NotImplementedException(); } }
		bool EnvDTE.DTE.get_IsOpenFile(string ViewKind, string FileName) { throw new NotImplementedException(); }
		int EnvDTE.DTE.LocaleID { get { throw new NotImplementedException(); } }
		EnvDTE.WindowConfigurations EnvDTE.DTE.WindowConfigurations { get { throw new NotImplementedException(); } }
		EnvDTE.Documents EnvDTE.DTE.Documents { get { throw new NotImplementedException(); } }
		EnvDTE.Document EnvDTE.DTE.ActiveDocument { get { throw new NotImplementedException(); } }
		EnvDTE.Globals EnvDTE.DTE.Globals { get { throw new NotImplementedException(); } }
		string EnvDTE.DTE.FullName { get { throw new NotImplementedException(); } }
		bool EnvDTE.DTE.UserControl { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		EnvDTE.ObjectExtenders EnvDTE.DTE.ObjectExtenders { get { throw new NotImplementedException(); } }
		EnvDTE.Find EnvDTE.DTE.Find { get { throw new NotImplementedException(); } }
		EnvDTE.ItemOperations EnvDTE.DTE.ItemOperations { get { throw new NotImplementedException(); } }
		EnvDTE.UndoContext EnvDTE.DTE.UndoContext { get { throw new NotImplementedException(); } }
		EnvDTE.Macros EnvDTE.DTE.Macros { get { throw new NotImplementedException(); } }
		object EnvDTE.DTE.ActiveSolutionProjects { get { throw new NotImplementedException(); } }
		EnvDTE.DTE EnvDTE.DTE.MacrosIDE { get { throw new NotImplementedException(); } }
		string EnvDTE.DTE.RegistryRoot { get { throw new NotImplementedException(); } }
		EnvDTE.DTE EnvDTE.DTE.Application { get { throw new NotImplementedException(); } }
		EnvDTE.ContextAttributes EnvDTE.DTE.ContextAttributes { get { throw new NotImplementedException(); } }
		EnvDTE.SourceControl EnvDTE.DTE.SourceControl { get { throw new NotImplementedException(); } }
		bool EnvDTE.DTE.SuppressUI { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		EnvDTE.Debugger EnvDTE.DTE.Debugger { get { throw new NotImplementedException(); } }
		string EnvDTE.DTE.Edition { get { throw new NotImplementedException(); } }
		void EnvDTE.DTE.Quit() { throw new NotImplementedException(); }
		object EnvDTE.DTE.GetObject(string Name) { throw new NotImplementedException(); }
		EnvDTE.Window EnvDTE.DTE.OpenFile(string ViewKind, string FileName) { throw new NotImplementedException(); }
		void EnvDTE.DTE.ExecuteCommand(string CommandName, string CommandArgs) { throw new NotImplementedException(); }
		EnvDTE.wizardResult EnvDTE.DTE.LaunchWizard(string VSZFile, ref object[] ContextParams) { throw new NotImplementedException(); }
		string EnvDTE.DTE.SatelliteDllPath(string Path, string Name) { throw new NotImplementedException(); }
	}

	public class StandInStatusBar : MarshalByRefObject, StatusBar
	{
		private string text = "";

		public string Text
		{
			get { return text; }
		}

		void StatusBar.Progress(bool InProgress, string Label, int AmountCompleted, int Total)
		{
			// Only the text is kept: a call with label "Building", 3 and 10 sets "Building 3/10",
			// and InProgress false empties the text; Visual Studio draws a progress meter beside
			// the label instead of writing the counts into the text.
			text = InProgress ? Label + " " + AmountCompleted + "/" + Total : "";
		}

		void StatusBar.Clear()
		{
			text = "";
		}

		string StatusBar.Text { get { return text; } set { text = value; } }
		EnvDTE.DTE EnvDTE.StatusBar.DTE { get { throw new NotImplementedException(); } }
		EnvDTE.DTE EnvDTE.StatusBar.Parent { get { throw new NotImplementedException(); } }
		void EnvDTE.StatusBar.Animate(bool On, object AnimationType) { throw new NotImplementedException(); }
		void EnvDTE.StatusBar.SetXYWidthHeight(int X, int Y, int Width, int Height) { throw new NotImplementedException(); }
		void EnvDTE.StatusBar.SetLineColumnCharacter(int Line, int Column, int Character) { throw new NotImplementedException(); }
		void EnvDTE.StatusBar.Highlight(bool Highlight) { throw new NotImplementedException(); }
		bool EnvDTE.StatusBar.ShowTextUpdates(bool TextUpdates) { throw new NotImplementedException(); }
	}

	public class StandInWindows : MarshalByRefObject, Windows
	{
		private Hashtable windows = new Hashtable();
		internal StandInOutputWindow Output;

		internal StandInWindows(Dte dte)
		{
			Output = new StandInOutputWindow();
			// Only the Output and Solution Explorer windows exist, keyed by their kind GUID in
			// upper case so lookup ignores case; Item with any other kind, or with a position
			// number, throws ArgumentException, while Visual Studio's Windows.Item also accepts a
			// position.
			windows[Constants.vsWindowKindOutput.ToUpper()] = new StandInWindow(dte, Constants.vsWindowKindOutput, "Output", Output);
			// Its Object is null here, where Visual Studio gives the Solution Explorer's
			// UIHierarchy.
			windows[Constants.vsWindowKindSolutionExplorer.ToUpper()] = new StandInWindow(dte, Constants.vsWindowKindSolutionExplorer, "Solution Explorer", null);
		}

		Window Windows.Item(object index)
		{
			Window window = (Window)windows[index.ToString().ToUpper()];
			if (window == null)
				throw new ArgumentException("No window " + index);
			return window;
		}

		int Windows.Count { get { return windows.Count; } }
		IEnumerator Windows.GetEnumerator() { return windows.Values.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return windows.Values.GetEnumerator(); }
		EnvDTE.DTE EnvDTE.Windows.DTE { get { throw new NotImplementedException(); } }
		EnvDTE.DTE EnvDTE.Windows.Parent { get { throw new NotImplementedException(); } }
		EnvDTE.Window EnvDTE.Windows.CreateToolWindow(EnvDTE.AddIn AddInInst, string ProgID, string Caption, string GuidPosition, ref object DocObj) { throw new NotImplementedException(); }
		EnvDTE.Window EnvDTE.Windows.CreateLinkedWindowFrame(EnvDTE.Window Window1, EnvDTE.Window Window2, EnvDTE.vsLinkedWindowType Link) { throw new NotImplementedException(); }
	}

	public class StandInWindow : MarshalByRefObject, Window
	{
		private Dte dte;
		private string kind;
		private string caption;
		private object content;
		private bool visible;
		internal object selection;

		internal StandInWindow(Dte dte, string kind, string caption, object content)
		{
			this.dte = dte;
			this.kind = kind;
			this.caption = caption;
			this.content = content;
		}

		void Window.Activate()
		{
			visible = true;
			dte.activeWindow = this;
		}

		bool Window.Visible { get { return visible; } set { visible = value; } }
		object Window.Object { get { return content; } }
		string Window.ObjectKind { get { return kind; } }
		string Window.Caption { get { return caption; } set { caption = value; } }
		EnvDTE.Windows EnvDTE.Window.Collection { get { throw new NotImplementedException(); } }
		int EnvDTE.Window.Left { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		int EnvDTE.Window.Top { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		int EnvDTE.Window.Width { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		int EnvDTE.Window.Height { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		EnvDTE.vsWindowState EnvDTE.Window.WindowState { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		EnvDTE.vsWindowType EnvDTE.Window.Type { get { throw new NotImplementedException(); } }
		EnvDTE.LinkedWindows EnvDTE.Window.LinkedWindows { get { throw new NotImplementedException(); } }
		EnvDTE.Window EnvDTE.Window.LinkedWindowFrame { get { throw new NotImplementedException(); } }
		System.IntPtr EnvDTE.Window.HWnd { get { throw new NotImplementedException(); } }
		string EnvDTE.Window.Kind { get { throw new NotImplementedException(); } }
		object EnvDTE.Window.get_DocumentData(string bstrWhichData) { throw new NotImplementedException(); }
		EnvDTE.ProjectItem EnvDTE.Window.ProjectItem { get { throw new NotImplementedException(); } }
		EnvDTE.Project EnvDTE.Window.Project { get { throw new NotImplementedException(); } }
		EnvDTE.DTE EnvDTE.Window.DTE { get { throw new NotImplementedException(); } }
		EnvDTE.Document EnvDTE.Window.Document { get { throw new NotImplementedException(); } }
		/// <summary>
		/// Null until the internal selection field is set; Visual Studio gives the window's current
		/// selection object.
		/// </summary>
		object EnvDTE.Window.Selection { get { return selection; } }
		bool EnvDTE.Window.Linkable { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		bool EnvDTE.Window.IsFloating { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		bool EnvDTE.Window.AutoHides { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		EnvDTE.ContextAttributes EnvDTE.Window.ContextAttributes { get { throw new NotImplementedException(); } }
		void EnvDTE.Window.SetFocus() { throw new NotImplementedException(); }
		void EnvDTE.Window.SetKind(EnvDTE.vsWindowType eKind) { throw new NotImplementedException(); }
		void EnvDTE.Window.Detach() { throw new NotImplementedException(); }
		void EnvDTE.Window.Attach(System.IntPtr lWindowHandle) { throw new NotImplementedException(); }
		void EnvDTE.Window.Close(EnvDTE.vsSaveChanges SaveChanges) { throw new NotImplementedException(); }
		void EnvDTE.Window.SetSelectionContainer(ref object[] Objects) { throw new NotImplementedException(); }
		void EnvDTE.Window.SetTabPicture(object Picture) { throw new NotImplementedException(); }
	}

	public class StandInOutputWindow : MarshalByRefObject, OutputWindow, OutputWindowPanes
	{
		private ArrayList panes = new ArrayList();

		internal string AllText()
		{
			StringBuilder text = new StringBuilder();
			foreach (StandInOutputWindowPane pane in panes)
				text.Append(pane.Text);
			return text.ToString();
		}

		OutputWindowPanes OutputWindow.OutputWindowPanes { get { return this; } }

		OutputWindowPane OutputWindowPanes.Item(object index)
		{
			if (index is int)
				return (OutputWindowPane)panes[(int)index - 1];
			foreach (StandInOutputWindowPane pane in panes)
			{
				if (pane.Name == index.ToString())
					return pane;
			}
			throw new ArgumentException("No output pane " + index);
		}

		OutputWindowPane OutputWindowPanes.Add(string Name)
		{
			StandInOutputWindowPane pane = new StandInOutputWindowPane(Name);
			panes.Add(pane);
			return pane;
		}

		int OutputWindowPanes.Count { get { return panes.Count; } }
		IEnumerator OutputWindowPanes.GetEnumerator() { return panes.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return panes.GetEnumerator(); }
		EnvDTE.DTE EnvDTE.OutputWindow.DTE { get { throw new NotImplementedException(); } }
		EnvDTE.Window EnvDTE.OutputWindow.Parent { get { throw new NotImplementedException(); } }
		EnvDTE.OutputWindowPane EnvDTE.OutputWindow.ActivePane { get { throw new NotImplementedException(); } }
		EnvDTE.DTE EnvDTE.OutputWindowPanes.DTE { get { throw new NotImplementedException(); } }
		EnvDTE.OutputWindow EnvDTE.OutputWindowPanes.Parent { get { throw new NotImplementedException(); } }
	}

	/// <summary>
	/// Keeps what is written to it and echoes it on the console.
	/// </summary>
	public class StandInOutputWindowPane : MarshalByRefObject, OutputWindowPane
	{
		private string name;
		private StringBuilder text = new StringBuilder();

		internal StandInOutputWindowPane(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}

		public string Text
		{
			get { return text.ToString(); }
		}

		void OutputWindowPane.OutputString(string Text)
		{
			// The text only goes into this pane's buffer, which Dte.OutputText reads back; Visual
			// Studio shows it in the pane.
			text.Append(Text);
		}

		void OutputWindowPane.Clear()
		{
			text.Length = 0;
		}

		/// <summary>
		/// Does nothing, whereas Visual Studio brings this pane to the front of the output window.
		/// </summary>
		void OutputWindowPane.Activate()
		{
		}

		string OutputWindowPane.Name { get { return name; } }
		EnvDTE.DTE EnvDTE.OutputWindowPane.DTE { get { throw new NotImplementedException(); } }
		EnvDTE.OutputWindowPanes EnvDTE.OutputWindowPane.Collection { get { throw new NotImplementedException(); } }
		string EnvDTE.OutputWindowPane.Guid { get { throw new NotImplementedException(); } }
		EnvDTE.TextDocument EnvDTE.OutputWindowPane.TextDocument { get { throw new NotImplementedException(); } }
		void EnvDTE.OutputWindowPane.ForceItemsToTaskList() { throw new NotImplementedException(); }
		void EnvDTE.OutputWindowPane.OutputTaskItemString(string Text, EnvDTE.vsTaskPriority Priority, string SubCategory, EnvDTE.vsTaskIcon Icon, string FileName, int Line, string Description, bool Force) { throw new NotImplementedException(); }
	}
}
