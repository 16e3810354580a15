/*
 * Tests the MSBuild tasks in two ways. Each task's non-public CreateCommand is called directly
 * through reflection, and its command text is compared. Every task is also loaded in a real xbuild
 * run. Task<T> gives each task a fake Engine whose script sits in a temporary folder, so relative
 * paths resolve against that folder. Install.Register has to run before commands are made or
 * xbuild is started, and the child process is pointed at the same registry folder.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Jalnora.Commands;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using ValleVan.Tasks;
using Vallevan.BusinessLogic.Project;
using Xunit;

public class TaskTests
{
	/// <summary>
	/// The eleven task names are used both for the UsingTask declarations and as elements of the
	/// generated target. The xbuild test expects one open error per name.
	/// </summary>
	static readonly string[] Tasks = {
		"VallevanCreateProject", "VallevanBuild", "VallevanRebuild", "VallevanCreateDatabase", "VallevanGenerateDatabase",
		"VallevanGenerateReorganization", "VallevanExecuteReorganization", "VallevanImport", "VallevanExport",
		"VallevanSetProperty", "VallevanUpdateWorkingVersion" };

	/// <summary>
	/// MSBuild's side of a task: the script the task runs from, and its log.
	/// </summary>
	class Engine : IBuildEngine
	{
		/// <summary>
		/// Returned as ProjectFileOfTaskNode; the import case shows that relative files come out
		/// joined to this script's folder.
		/// </summary>
		public string Script;
		/// <summary>
		/// Every log event of the four kinds appends its message here.
		/// </summary>
		public StringBuilder Log = new StringBuilder();
		public bool ContinueOnError { get { return false; } }
		public int LineNumberOfTaskNode { get { return 0; } }
		public int ColumnNumberOfTaskNode { get { return 0; } }
		public string ProjectFileOfTaskNode { get { return Script; } }
		public bool BuildProjectFile(string projectFileName, string[] targetNames, IDictionary globalProperties, IDictionary targetOutputs) { return false; }
		public void LogErrorEvent(BuildErrorEventArgs e) { Log.AppendLine(e.Message); }
		public void LogWarningEvent(BuildWarningEventArgs e) { Log.AppendLine(e.Message); }
		public void LogMessageEvent(BuildMessageEventArgs e) { Log.AppendLine(e.Message); }
		public void LogCustomEvent(CustomBuildEventArgs e) { Log.AppendLine(e.Message); }
	}

	static ICommand CreateCommand(VallevanTask task, VallevanProject kb)
	{
		try
		{
			// The task's own knowledge-base argument is passed; CreateCommand only builds the
			// command and does not run it.
			return (ICommand)typeof(VallevanTask).GetMethod("CreateCommand", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(task, new object[] { kb });
		}
		catch (TargetInvocationException e)
		{
			// The TargetInvocationException is unwrapped so Assert.Throws sees the task's own
			// exception type, such as the ApplicationException for an existing project.
			throw e.InnerException;
		}
	}

	static string Text(ICommand cmd)
	{
		// CommandText is declared on KnowledgeBaseCommand, so the ICommand must be one; otherwise
		// GetValue throws.
		return (string)typeof(KnowledgeBaseCommand).GetProperty("CommandText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cmd, null);
	}

	static T Task<T>(string dir) where T : VallevanTask, new()
	{
		T task = new T();
		// The script lives in the test's folder; that is the folder relative paths such as the
		// import file are resolved against.
		task.BuildEngine = new Engine { Script = Path.Combine(dir, "build.proj") };
		// This is the same relative project path the xbuild project uses.
		task.ProjectFile = "kb/App.dklp";
		return task;
	}

	[Fact]
	public void EachTaskMakesItsCommandFromItsParameters()
	{
		// Registration must precede command creation; it is guarded, so calling it from both tests
		// is harmless.
		Install.Register();
		string dir = Install.NewFolder("kbtasks");
		// The project is never opened: commands that only format text succeed, and those that read
		// models fail at the end.
		VallevanProject kb = new VallevanProject("App");

		VallevanExport export = Task<VallevanExport>(dir);
		export.ExportFile = "out.xpz";
		export.Objects = "trn:Customer";
		// Objects is copied into the text as given, and the export path stays relative, unlike the
		// import path below.
		Assert.Equal("DISTRIBUTE trn:Customer WITH (OutputPath=\"out.xpz\", DistributionFlags=0)", Text(CreateCommand(export, kb)));

		VallevanImport import = Task<VallevanImport>(dir);
		import.File = "in.xpz";
		// The import file is made absolute: "in.xpz" becomes the script folder joined with
		// "in.xpz".
		Assert.Equal("CONSOLIDATE @\"" + Path.Combine(dir, "in.xpz") + "\"", Text(CreateCommand(import, kb)));

		VallevanGenerateReorganization reorg = Task<VallevanGenerateReorganization>(dir);
		reorg.To = 3;
		// From defaults to 1 and To was set to 3, giving FROM 1 TO 3; the database task below
		// keeps both defaults, 1 and 2.
		Assert.Equal("GENERATE REORG FROM 1 TO 3 with (execution=1)", Text(CreateCommand(reorg, kb)));
		Assert.Equal("GENERATE CREATE DB FROM 1 TO 2 with (execution=1)", Text(CreateCommand(Task<VallevanGenerateDatabase>(dir), kb)));
		Assert.Equal("COPY MODEL FROM 1 TO 2", Text(CreateCommand(Task<VallevanUpdateWorkingVersion>(dir), kb)));

		// A taken project folder gets a number.
		Directory.CreateDirectory(Path.Combine(dir, "Sales"));
		VallevanCreateProject create = Task<VallevanCreateProject>(dir);
		create.Folder = dir;
		create.Name = "Sales";
		// A folder "Sales" already exists, so with AutoName left at its default the name becomes
		// "Sales1" in the folder "Sales1".
		Assert.Equal("CREATE KB \"Sales1\" @\"" + Path.Combine(dir, "Sales1") + "\"", Text(CreateCommand(create, kb)));
		// ProjectOutput is the new folder plus name with ".dklp": dir/Sales1/Sales1.dklp.
		Assert.Equal(Path.Combine(Path.Combine(dir, "Sales1"), "Sales1.dklp"), create.ProjectOutput);
		// Without AutoName an existing project file is refused, not overwritten.
		Directory.CreateDirectory(Path.Combine(dir, "Ledger"));
		File.WriteAllText(Path.Combine(Path.Combine(dir, "Ledger"), "Ledger.dklp"), "");
		VallevanCreateProject again = Task<VallevanCreateProject>(dir);
		again.Folder = dir;
		again.Name = "Ledger";
		again.AutoName = false;
		// Here the folder holds Ledger.dklp and AutoName is off, so CreateCommand throws instead
		// of picking "Ledger1".
		Assert.Equal("Project Already Exists", Assert.Throws<ApplicationException>(() => CreateCommand(again, kb)).Message);

		// These commands read the project's models while they are made.
		foreach (VallevanTask task in new VallevanTask[] { Task<VallevanCreateDatabase>(dir), Task<VallevanExecuteReorganization>(dir) })
			Assert.Equal("Knowledge Base is not open.", Assert.ThrowsAny<Exception>(() => CreateCommand(task, kb)).Message);
	}

	[Fact]
	public void TasksLoadInXbuildAndStopWhereTheKnowledgeBaseProviderIsMissing()
	{
		// Register also creates the registry folder that the xbuild process gets through
		// MONO_REGISTRY_PATH below.
		Install.Register();
		string dir = Install.NewFolder("kbxbuild");
		Directory.CreateDirectory(Path.Combine(dir, "kb"));
		File.WriteAllText(Path.Combine(dir, "kb/App.gxw"), "");
		// Empty files make kb/App.dklp exist, so each task gets past the file check and fails at
		// opening the knowledge base.
		File.WriteAllText(Path.Combine(dir, "kb/App.dklp"), "");
		string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ValleVan.Tasks.dll");
		StringBuilder proj = new StringBuilder("<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">");
		foreach (string t in Tasks)
			proj.AppendFormat("<UsingTask TaskName=\"ValleVan.Tasks.{0}\" AssemblyFile=\"{1}\" />", t, dll);
		proj.Append("<Target Name=\"Build\">");
		foreach (string t in Tasks)
			proj.AppendFormat("<{0} ProjectFile=\"kb/App.dklp\" ContinueOnError=\"true\" />", t);
		// A last export without ProjectFile checks that xbuild refuses a missing required
		// parameter before the task runs.
		proj.Append("<VallevanExport ExportFile=\"out.xpz\" ContinueOnError=\"true\" /></Target></Project>");
		File.WriteAllText(Path.Combine(dir, "build.proj"), proj.ToString());

		ProcessStartInfo start = new ProcessStartInfo("xbuild", "/nologo build.proj");
		start.WorkingDirectory = dir;
		start.UseShellExecute = false;
		start.RedirectStandardOutput = true;
		// Mono's OleDbConnection, left behind by the failed open, throws from its finalizer when
		// xbuild exits: that report goes to stderr, kept out of the test log.
		start.RedirectStandardError = true;
		// The child gets the same registry folder, so it sees the registration made in this
		// process.
		start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Install.RegistryPath;
		string output;
		using (Process xbuild = Process.Start(start))
		{
			output = xbuild.StandardOutput.ReadToEnd();
			// Standard error is read to its end and thrown away.
			xbuild.StandardError.ReadToEnd();
			xbuild.WaitForExit();
		}

		// Each task's open failure must appear in xbuild's standard output, in the "Error
		// executing task" form.
		foreach (string t in Tasks)
			Assert.Contains("Error executing task " + t + ": The Knowledge Base cannot be opened.", output);
		Assert.Contains("Error executing task VallevanExport: Required property 'ProjectFile' not set.", output);
	}
}
