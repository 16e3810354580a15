using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;
using VisualStudio.StandIn;

namespace VisualStudio.Tests
{
	/// <summary>
	/// Does Visual Studio's part for the packages: a shell (stubs/devenv) installed in a folder of
	/// its own that sites each package, opens documents with the editor factories the packages
	/// register, shows tool windows and selects objects; the user's clicks and keys are raised on
	/// the controls. With VS_SHOTS set to a folder, Shot saves a screenshot of the screen there.
	/// </summary>
	public class Example : IDisposable
	{
		public readonly string Folder;
		public readonly StandInShell Shell;

		public Example()
		{
			Folder = Path.Combine(Path.GetTempPath(), "vs-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Folder);
			Shell = new StandInShell(Path.Combine(Folder, "Solution.sln"));
			Shell.InstallRoot = Folder;
		}

		public T Load<T>() where T : IVsPackage, new()
		{
			T package = new T();
			Shell.LoadPackage(package);
			return package;
		}

		/// <summary>
		/// Does the installer's part: copies a folder the package ships beside its assembly (e.g.
		/// 094's snippets, dkt) into the shell's folder, where the package registers it.
		/// </summary>
		public void Install<T>(string folder)
		{
			string shipped = Path.GetDirectoryName(typeof(T).Assembly.Location);
			foreach (string file in Directory.GetFiles(Path.Combine(shipped, folder), "*", SearchOption.AllDirectories))
				Write(file.Substring(shipped.Length + 1), File.ReadAllText(file));
		}

		public string Write(string name, string text)
		{
			string path = Path.Combine(Folder, name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>
		/// Opens a document with that editor and shows its window.
		/// </summary>
		public WindowFrame Open(string moniker, Guid editor, IVsHierarchy hierarchy)
		{
			WindowFrame frame = Shell.OpenDocument(moniker, editor, hierarchy, 0);
			((IVsWindowFrame)frame).Show();
			Pump();
			return frame;
		}

		public static void Pump()
		{
			for (int i = 0; i < 5; i++)
				Application.DoEvents();
		}

		/// <summary>
		/// The first control of that type in the control and its children.
		/// </summary>
		public static T Find<T>(Control control) where T : class
		{
			if (control is T)
				return control as T;
			foreach (Control child in control.Controls)
			{
				T found = Find<T>(child);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Raises a control's event as the mouse or keyboard does, through its On method (e.g.
		/// OnLinkClicked, OnKeyPress).
		/// </summary>
		public static void Raise(Control control, string onEvent, EventArgs e)
		{
			control.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
		}

		/// <summary>
		/// Does the user's part in the next dialog of that type, once it shows (its modal loop is
		/// idle); what the user's part throws, ShowDialog throws.
		/// </summary>
		public static void WhenShown<T>(Action<T> user) where T : Form
		{
			EventHandler idle = null;
			idle = delegate(object sender, EventArgs e)
			{
				T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (dialog == null)
					return;
				Application.Idle -= idle;
				user(dialog);
			};
			Application.Idle += idle;
		}

		public static void Shot(string name)
		{
			string folder = Environment.GetEnvironmentVariable("VS_SHOTS");
			if (string.IsNullOrEmpty(folder))
				return;
			Pump();
			Process.Start("import", "-window root " + Path.Combine(folder, name + ".png")).WaitForExit();
		}

		public void Dispose()
		{
			foreach (WindowFrame frame in new List<WindowFrame>(Shell.Frames))
			{
				if (frame.Form != null)
					frame.Form.Dispose();
			}
			try
			{
				Directory.Delete(Folder, true);
			}
			catch (IOException)
			{
			}
		}
	}
}
