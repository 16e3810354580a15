using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Vallevan.EnterpriseLibrary.Security.Administration;

namespace ManagementConsole.Tests
{
	/// <summary>
	/// Runs the console (CabApplication.Main's work: services, shell, modules of ProfileCatalog.xml)
	/// on a UI thread of its own; the script runs once the shell is up, then the shell closes. The
	/// dialogs that open meanwhile are handed, in order, to the handlers queued with OnDialog.
	/// </summary>
	class ConsoleHost
	{
		readonly Queue<Action<Form>> dialogHandlers = new Queue<Action<Form>>();
		readonly List<string> messages = new List<string>();
		readonly List<Form> handled = new List<Form>();
		Exception failure;

		public CabApplication Application { get; private set; }
		public List<string> Messages { get { return messages; } }

		public WorkItem Root
		{
			get { return Application.RootWorkItem; }
		}

		public static ConsoleHost Run(string[] args, Action<ConsoleHost> script)
		{
			ConsoleHost host = new ConsoleHost();
			Thread thread = new Thread(() => host.RunOnThread(args, script));
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			if (!thread.Join(TimeSpan.FromSeconds(30)))
				throw new TimeoutException("The console did not close; messages: " + string.Join(" | ", host.messages) + (host.failure == null ? "" : "; failure: " + host.failure));
			if (host.failure != null)
				throw new Exception("The console failed: " + host.failure.Message, host.failure);
			return host;
		}

		void RunOnThread(string[] args, Action<ConsoleHost> script)
		{
			try
			{
				Application = new CabApplication();
				typeof(CabApplication).GetField("m_CommandLineArguments", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Application, args);
				System.Windows.Forms.Timer dialogs = new System.Windows.Forms.Timer();
				dialogs.Interval = 50;
				dialogs.Tick += delegate { HandleDialogs(); };
				dialogs.Start();
				EventHandler idle = null;
				idle = delegate
				{
					System.Windows.Forms.Application.Idle -= idle;
					try
					{
						script(this);
					}
					catch (Exception exception)
					{
						failure = failure ?? exception;
					}
					dialogs.Stop();
					Form shell = Application.Shell;
					shell.Close();
				};
				System.Windows.Forms.Application.Idle += idle;
				Application.Run();
			}
			catch (Exception exception)
			{
				failure = failure ?? exception;
			}
		}

		public void OnDialog(Action<Form> handler)
		{
			dialogHandlers.Enqueue(handler);
		}

		/// <summary>
		/// A message box is recorded and closed; another dialog goes to the next handler.
		/// </summary>
		void HandleDialogs()
		{
			foreach (Form form in System.Windows.Forms.Application.OpenForms)
			{
				if (form == Application.Shell || form.IsMdiChild || !form.Visible || handled.Contains(form))
					continue;
				handled.Add(form);
				if (form.GetType().Name.Contains("MessageBox"))
				{
					FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					messages.Add(text == null ? form.Text : (string)text.GetValue(form));
					form.DialogResult = DialogResult.OK;
				}
				else
				{
					Action<Form> handler = dialogHandlers.Count == 0 ? null : dialogHandlers.Dequeue();
					// Run from the message loop, not this tick, so that the dialogs the handler opens
					// are seen too.
					form.BeginInvoke(new Action(() =>
					{
						try
						{
							if (handler == null)
								throw new InvalidOperationException("Unexpected dialog " + form.Text);
							handler(form);
						}
						catch (Exception exception)
						{
							failure = failure ?? exception;
							form.Close();
						}
					}));
				}
				return;
			}
		}

		/// <summary>
		/// Runs a command as a click on its entry does: the command of that name that has an entry
		/// on screen, in whichever work item.
		/// </summary>
		public void Execute(string commandName)
		{
			Microsoft.Practices.CompositeUI.Commands.Command command = FindCommand(Root, commandName);
			if (command == null)
				throw new InvalidOperationException("No command " + commandName + " on screen");
			command.Execute();
		}

		static Microsoft.Practices.CompositeUI.Commands.Command FindCommand(WorkItem workItem, string commandName)
		{
			foreach (WorkItem child in workItem.WorkItems)
			{
				Microsoft.Practices.CompositeUI.Commands.Command found = FindCommand(child, commandName);
				if (found != null)
					return found;
			}
			Microsoft.Practices.CompositeUI.Commands.Command command = workItem.Commands.Get(commandName);
			return command != null && command.Adapters.Count > 0 ? command : null;
		}

		/// <summary>
		/// The first control of the type (and name, when given) under the control.
		/// </summary>
		public static T Find<T>(Control parent, string name = null) where T : Control
		{
			foreach (Control child in parent.Controls)
			{
				if (child is T && (name == null || child.Name == name))
					return (T)child;
				T found = Find<T>(child, name);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Clicks the entry of a command on the dialog's tool strip, as its user does.
		/// </summary>
		public static void Click(Form dialog, string command)
		{
			foreach (ToolStripItem item in Find<ToolStrip>(dialog).Items)
			{
				if (item.Name == command)
				{
					item.PerformClick();
					return;
				}
			}
			throw new InvalidOperationException("No entry " + command + " on " + dialog.Text);
		}
	}
}
