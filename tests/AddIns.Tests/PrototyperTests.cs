using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web.Security;
using System.Windows.Forms;
using FendaVex;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTree;
using Vallevan.Designer;
using Vallevan.Metadata;
using Xunit;


namespace AddIns.Tests
{
	/// <summary>
	/// The Prototyper started as its Main starts it, with the business framework and the
	/// Enterprise Library configuration on the command line; the test configuration enables
	/// permission-based authorization, so the login comes first.
	/// </summary>
	public class PrototyperTests
	{
		private const string User = "proto";
		private const string Password = "pass1";

		private static bool userCreated;

		public PrototyperTests()
		{
			TemplateEngine.Tests.TestEnvironment.Init();
			SecurityDatabase.Create("addins_tests");
			if (!userCreated)
			{
				MembershipCreateStatus status;
				Membership.CreateUser(User, Password, User + "@example.org", null, null, true, out status);
				Assert.Equal(MembershipCreateStatus.Success, status);
				userCreated = true;
			}
		}

		/// <summary>
		/// Starts the Prototyper; each password in turn is typed in the login dialog it opens,
		/// with the message shown after each attempt collected.
		/// </summary>
		private static NewBusinessFrameworkPrototyper Start(List<string> messages, params string[] passwords)
		{
			int attempt = 0;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is Vallevan.WinHelper.Login && form.Visible)
					{
						if (attempt > 0)
							messages.Add(form.Controls["lblError"].Text);
						if (attempt == passwords.Length)
						{
							form.Close();
							return;
						}
						form.Controls["txtUser"].Text = User;
						form.Controls["txtPassword"].Text = passwords[attempt++];
						((Button)form.Controls["btnOk"]).PerformClick();
						return;
					}
				}
			};
			timer.Start();
			try
			{
				return new NewBusinessFrameworkPrototyper(new string[] {
					"/businessFramework:" + ShopBusinessFramework.AssemblyPath,
					"/config:" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "entlib.config") });
			}
			finally
			{
				timer.Stop();
			}
		}

		[Fact]
		public void LoginRefusesAWrongPassword()
		{
			Thread.CurrentPrincipal = null;
			List<string> messages = new List<string>();
			using (Start(messages, "wrong", Password))
			{
				Assert.Equal("Invalid user name or password.", messages[0]);
				Assert.Equal(User, Thread.CurrentPrincipal.Identity.Name);
			}
		}

		[Fact]
		public void ShowsTheComponentsOfTheBusinessFramework()
		{
			using (NewBusinessFrameworkPrototyper prototyper = Start(new List<string>(), Password))
			{
				Assert.True(prototyper.Framework.IsVallevanBusinessFramework);
				UltraTree tree = null;
				foreach (Control control in Vallevan.ActionLogger.Util.GetAllControls(prototyper.Controls))
				{
					if (control is UltraTree)
						tree = (UltraTree)control;
				}
				Assert.Equal(2, tree.Nodes.Count);
				Assert.Equal("Sales", tree.Nodes[0].Text);
				Assert.Equal("Orders", tree.Nodes[0].Nodes[0].Text);
				Assert.Equal("Customers", tree.Nodes[1].Text);
				Assert.Equal("Customer", ((FrameworkObject)tree.Nodes[1].Tag).ObjectName);

				// Customers opened from the tree (Enter) and refilled by its Refresh task: the grid
				// keeps the captions the form gives its columns.
				prototyper.Show();
				tree.SelectedNode = tree.Nodes[1];
				typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new KeyEventArgs(Keys.Enter) });
				FormWorkWithGeneric form = (FormWorkWithGeneric)prototyper.MdiChildren[0];
				form.ultraExplorerBar1_ItemClick(null, new ItemEventArgs(new UltraExplorerBarItem("Refresh", "Refresh")));
				DataGridView grid = Vallevan.ActionLogger.Util.GetAllControls(form.Controls).OfType<DataGridView>().Single(view => view.Dock == DockStyle.Fill);
				Assert.Equal("Customer Id", grid.Columns["CustomerId"].HeaderText);
			}
		}
	}
}
