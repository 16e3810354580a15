using System;
using System.IO;
using System.Security.Principal;

namespace AzMan.Tests
{
	/// <summary>
	/// A fresh folder with an XML store whose application "VallevanApplication" has the operations
	/// Customer$Insert (in task Edit), Customer$Update and an old Customer$Delete; role Clerks holds
	/// task Edit and operation Customer$Update and has the current user as member; role Managers
	/// holds Customer$Delete for another user.
	/// </summary>
	sealed class AzManStore : IDisposable
	{
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "azman-tests-" + Guid.NewGuid().ToString("N"));
		public readonly string StorePath;

		public AzManStore()
		{
			Directory.CreateDirectory(Folder);
			StorePath = Path.Combine(Folder, "store.xml");
			File.WriteAllText(StorePath,
				"<AzAdminManager>\n" +
				"  <AzApplication Name=\"VallevanApplication\">\n" +
				"    <AzOperation Name=\"Customer$Insert\" Description=\"Insert\" OperationID=\"1\" />\n" +
				"    <AzOperation Name=\"Customer$Update\" Description=\"Update\" OperationID=\"4\" />\n" +
				"    <AzOperation Name=\"Customer$Delete\" Description=\"Old\" OperationID=\"7\" />\n" +
				"    <AzTask Name=\"Edit\"><OperationLink>Customer$Insert</OperationLink></AzTask>\n" +
				"    <AzRole Name=\"Clerks\"><TaskLink>Edit</TaskLink><OperationLink>Customer$Update</OperationLink><Member>" + CurrentUser.Identity.Name + "</Member></AzRole>\n" +
				"    <AzRole Name=\"Managers\"><OperationLink>Customer$Delete</OperationLink><Member>someone-else</Member></AzRole>\n" +
				"  </AzApplication>\n" +
				"</AzAdminManager>\n");
		}

		public static WindowsPrincipal CurrentUser
		{
			get { return new WindowsPrincipal(WindowsIdentity.GetCurrent()); }
		}

		public string Location
		{
			get { return "msxml://" + StorePath; }
		}

		public void Dispose()
		{
			Directory.Delete(Folder, true);
		}
	}
}
