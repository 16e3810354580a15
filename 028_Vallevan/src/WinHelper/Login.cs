/*
 * Validates the typed user and password against a membership provider chosen by configuration. On
 * success it sets the thread's principal and closes with OK. The OK button has no dialog result of
 * its own, so the form closes only when btnOk_Click sets one, while Cancel closes directly.
 */
using System;
using System.Configuration;
using System.Security.Principal;
using System.Threading;
using System.Web.Security;
using System.Windows.Forms;

namespace Vallevan.WinHelper
{
	/// <summary>
	/// The default login of generated Windows applications: checks the user and password with the
	/// membership provider the "Vallevan.AuthenticationProvider" setting names (the default one
	/// when empty) and makes that user, with the roles of the role provider, the current
	/// principal. A wrong user or password keeps the dialog open.
	/// </summary>
	public class Login : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Label lblError;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		public Login()
		{
			InitializeComponent();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			string providerName = ConfigurationManager.AppSettings["Vallevan.AuthenticationProvider"];
			MembershipProvider provider = String.IsNullOrEmpty(providerName) ? Membership.Provider : Membership.Providers[providerName];
			if (provider.ValidateUser(txtUser.Text, txtPassword.Text))
			{
				// With role management off, the principal gets an empty role list and Roles is not
				// called.
				string[] roles = Roles.Enabled ? Roles.GetRolesForUser(txtUser.Text) : new string[0];
				Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity(txtUser.Text), roles);
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				lblError.Text = "Invalid user name or password.";
				// Only the password is cleared, so the user name stays for another try.
				txtPassword.Text = "";
				txtPassword.Focus();
			}
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblError = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.Text = "User";
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(96, 16);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(192, 20);
			this.txtUser.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 51);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.Text = "Password";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(96, 48);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(192, 20);
			this.txtPassword.TabIndex = 1;
			// 
			// lblError
			// 
			this.lblError.ForeColor = System.Drawing.Color.Red;
			this.lblError.Location = new System.Drawing.Point(8, 80);
			this.lblError.Name = "lblError";
			this.lblError.Size = new System.Drawing.Size(280, 16);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(132, 104);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "&OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(213, 104);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			// 
			// Login
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(296, 136);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lblError);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Login";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Login";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
