using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Metadata.Tests;
using Microsoft.CSharp;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Vallevan.EnterpriseLibrary.Security;
using Vallevan.EnterpriseLibrary.Security.Permissions;

namespace PermissionLoader.Tests
{
	/// <summary>
	/// The programs as copied beside the tests, their store (permloader_tests on 127.0.0.1, made by
	/// the MySQL reorganization, with the permission types of 048's seed file) and their
	/// input: the metadata tests' Shop framework with permission base ids and authorized attributes.
	/// </summary>
	static class Programs
	{
		static readonly object syncRoot = new object();
		static IPermissionProvider provider;
		static string framework;

		public static string Bin
		{
			get { return AppDomain.CurrentDomain.BaseDirectory; }
		}

		public static string EntlibConfig
		{
			get { return Path.Combine(Bin, "entlib.config"); }
		}

		/// <summary>
		/// The permission provider that entlib.config names, on a fresh store.
		/// </summary>
		public static IPermissionProvider Provider
		{
			get
			{
				lock (syncRoot)
				{
					if (provider == null)
					{
						CreateStore();
						provider = PermissionFactory.GetPermissionProvider("PermissionProvider", new FileConfigurationSource(EntlibConfig));
						XmlDocument types = new XmlDocument();
						types.Load(Path.Combine(FindRoot(), "048_VallevanSecurityDatabaseReorgani", "Data", "PermissionType.xml"));
						// On the fresh table the ids come out as the file numbers them.
						foreach (XmlNode type in types.DocumentElement.ChildNodes)
							provider.AddPermissionType(new PermissionType(0, type["PermissionTypeDescription"].InnerText,
								(PermissionScope)int.Parse(type["PermissionScope"].InnerText)));
					}
					return provider;
				}
			}
		}

		/// <summary>
		/// Customer with base id 1 and CustomerName authorized, Order with base id 2 and Quantity
		/// (of its OrderLine level) authorized; named apart from the metadata tests' Shop.dll, which
		/// the same process loads too.
		/// </summary>
		public static string Framework
		{
			get
			{
				lock (syncRoot)
				{
					if (framework == null)
						framework = Compile(
							ShopFramework.CustomerXsd.Replace("msprop:ObjectType=\"BusinessComponent\"", "msprop:ObjectType=\"BusinessComponent\" msprop:Vallevan.PermissionBaseId=\"1\"")
								.Replace("msprop:Caption=\"Customer Name\"", "msprop:Caption=\"Customer Name\" msprop:Vallevan.EnableAuthorization=\"true\""),
							ShopFramework.OrderXsd.Replace("msprop:ObjectType=\"BusinessComponent\"", "msprop:ObjectType=\"BusinessComponent\" msprop:Vallevan.PermissionBaseId=\"2\"")
								.Replace("msprop:Caption=\"Quantity\"", "msprop:Caption=\"Quantity\" msprop:Vallevan.EnableAuthorization=\"true\""));
					return framework;
				}
			}
		}

		/// <summary>
		/// Starts the program with mono; the user's local application data (where the loader logs)
		/// is the given folder.
		/// </summary>
		public static Process Start(string program, string arguments, string dataHome)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, program) + "\" " + arguments);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			start.EnvironmentVariables["XDG_DATA_HOME"] = dataHome;
			return Process.Start(start);
		}

		public static int Run(string program, string arguments, string dataHome)
		{
			using (Process process = Start(program, arguments, dataHome))
			{
				process.StandardOutput.ReadToEnd();
				process.StandardError.ReadToEnd();
				process.WaitForExit();
				return process.ExitCode;
			}
		}

		public static string NewFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "permloader-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		static string Compile(string customerXsd, string orderXsd)
		{
			string folder = NewFolder();
			CompilerParameters parameters = new CompilerParameters(new string[] { "System.dll", "System.Data.dll", "System.Xml.dll" });
			parameters.OutputAssembly = Path.Combine(folder, "ShopPermissions.dll");
			parameters.EmbeddedResources.Add(Write(folder, "Shop.Framework.xml", "<Framework Name=\"Shop\" />"));
			parameters.EmbeddedResources.Add(Write(folder, "Shop.Customer.xsd", customerXsd));
			parameters.EmbeddedResources.Add(Write(folder, "Shop.Order.xsd", orderXsd));
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, ShopFramework.Source);
			if (results.Errors.HasErrors)
				throw new InvalidOperationException(results.Errors[0].ToString());
			return parameters.OutputAssembly;
		}

		static string Write(string folder, string fileName, string text)
		{
			string file = Path.Combine(folder, fileName);
			File.WriteAllText(file, text);
			return file;
		}

		/// <summary>
		/// The store made by the MySQL reorganization; the programs' own configuration is pointed at it.
		/// </summary>
		static void CreateStore()
		{
			SecurityDatabase.Create("permloader_tests");
			foreach (string program in new string[] { "Vallevan.Security.PermissionLoaderConsole.exe.config", "Vallevan.Security.DeveloperConsole.exe.config" })
			{
				string config = Path.Combine(Bin, program);
				File.WriteAllText(config, File.ReadAllText(config).Replace("Database=security;", "Database=permloader_tests;"));
			}
		}

		static string FindRoot()
		{
			DirectoryInfo dir = new DirectoryInfo(Bin);
			while (!File.Exists(Path.Combine(dir.FullName, "Security.sln")))
				dir = dir.Parent;
			return dir.FullName;
		}
	}
}
