/*
 * An xUnit collection fixture shared by every test in "Remote servers". The constructor creates
 * the database, takes four loopback ports, copies each server's build output into a temporary work
 * folder and rewrites its configuration. It then starts each server under mono and waits for it to
 * report that it is serving. It finishes by creating a client application domain whose
 * configuration carries the chosen ports. Dispose unloads that domain, asks each server to stop,
 * and deletes the work folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace RemoteProviders.Tests
{
	[CollectionDefinition("Remote servers")]
	public class RemoteServersCollection : ICollectionFixture<RemoteServers>
	{
	}

	/// <summary>
	/// The servers, each a copy of its output folder with its shipped configuration pointed at
	/// remote_tests and at a free port of 127.0.0.1, and the client program: an application domain
	/// whose configuration names the three clients of each provider.
	/// </summary>
	public class RemoteServers : IDisposable
	{
		/// <summary>
		/// Everything copied or written for the servers and client lives here and is removed in
		/// Dispose.
		/// </summary>
		readonly string work = Path.Combine(Path.GetTempPath(), "remote-tests-" + Guid.NewGuid().ToString("N"));
		readonly List<Process> servers = new List<Process>();
		readonly AppDomain clientDomain;

		public ClientJobs Clients { get; private set; }
		public string ExamplesUrl { get; private set; }
		public string SiteUrl { get; private set; }

		public RemoteServers()
		{
			string root = FindRoot();
			SecurityDatabase.Create("remote_tests");
			// All four ports are chosen before any server starts; each one is passed on through a
			// configuration file or a command line.
			int remotingPort = FreePort(), wcfPort = FreePort(), sitePort = FreePort(), examplesPort = FreePort();

			string remoting = Copy(Path.Combine(root, "Vallevan.Security.RemotingServerHost", "bin", "Debug", "net48"), "remoting");
			// Besides the database name, the shipped port 8085 is replaced with the chosen one.
			Configure(Path.Combine(remoting, "Vallevan.Security.RemotingServerHost.exe.config"), "port=\"8085\"", "port=\"" + remotingPort + "\"");
			Start(Path.Combine(remoting, "Vallevan.Security.RemotingServerHost.exe"));

			string wcf = Copy(Path.Combine(root, "Vallevan.Security.WCFServerHost", "bin", "Debug", "net48"), "wcf");
			Configure(Path.Combine(wcf, "Vallevan.Security.WCFServerHost.exe.config"), "127.0.0.1:8086/", "127.0.0.1:" + wcfPort + "/");
			Start(Path.Combine(wcf, "Vallevan.Security.WCFServerHost.exe"));

			foreach (KeyValuePair<string, int> site in new Dictionary<string, int> {
				{ "Vallevan.Security.RemoteProvidersServer.Site", sitePort }, { "Vallevan.Web.Examples", examplesPort } })
			{
				string folder = Copy(Path.Combine(root, site.Key), site.Key);
				// A null search string changes only the database name; the port reaches xsp4 on
				// its command line instead.
				Configure(Path.Combine(folder, "web.config"), null, null);
				Start(Path.Combine(folder, "bin", "xsp4.exe"), "--root", folder, "--address", "127.0.0.1", "--port", site.Value.ToString());
			}
			ExamplesUrl = "http://127.0.0.1:" + examplesPort + "/";
			SiteUrl = "http://127.0.0.1:" + sitePort + "/";

			// Placeholders become loopback URLs on the chosen ports, e.g. $REMOTING becomes a tcp
			// URL on remotingPort.
			string clientConfig = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Client.config"))
				.Replace("$REMOTING", "tcp://127.0.0.1:" + remotingPort)
				.Replace("$WCF", "http://127.0.0.1:" + wcfPort)
				.Replace("$SITE", "http://127.0.0.1:" + sitePort);
			string configFile = Path.Combine(work, "Client.config");
			File.WriteAllText(configFile, clientConfig);
			// Mono's System.Web reads the configuration of a domain other than the first from
			// System.Web.dll.config in its base folder.
			File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "System.Web.dll.config"), clientConfig);
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
			setup.ConfigurationFile = configFile;
			clientDomain = AppDomain.CreateDomain("client", null, setup);
			// ClientJobs derives from MarshalByRefObject, so Clients is a proxy and each call runs
			// inside the client domain under its configuration.
			Clients = (ClientJobs)clientDomain.CreateInstanceAndUnwrap(typeof(ClientJobs).Assembly.FullName, typeof(ClientJobs).FullName);
		}

		static int FreePort()
		{
			// Port 0 lets the system pick a free port; the listener is stopped at once so the port
			// can be handed on.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		string Copy(string from, string name)
		{
			string to = Path.Combine(work, name);
			// Relative paths come from cutting the source prefix; directories are made first so
			// every file's target folder exists.
			foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
				Directory.CreateDirectory(to + dir.Substring(from.Length));
			// This covers a source folder with no subdirectories.
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
				File.Copy(file, to + file.Substring(from.Length));
			return to;
		}

		static void Configure(string file, string from, string to)
		{
			string text = File.ReadAllText(file).Replace("Database=vallevan_security;", "Database=remote_tests;");
			File.WriteAllText(file, from == null ? text : text.Replace(from, to));
		}

		/// <summary>
		/// Starts a server and waits for its first line, which it writes once it serves.
		/// </summary>
		void Start(string program, params string[] args)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + program + "\" " + string.Join(" ", args));
			info.UseShellExecute = false;
			info.RedirectStandardInput = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			Process process = Process.Start(info);
			servers.Add(process);
			// Standard error is drained asynchronously so that it cannot fill up while this waits
			// for the first output line; a null line means output closed before the server ever
			// served.
			Task<string> error = process.StandardError.ReadToEndAsync();
			if (process.StandardOutput.ReadLine() == null)
				throw new InvalidOperationException(program + " stopped: " + error.Result);
		}

		public void Dispose()
		{
			// The client domain is unloaded before any server is stopped.
			AppDomain.Unload(clientDomain);
			foreach (Process process in servers)
			{
				// An empty line on standard input is the stop request; a server that has not
				// exited within 10 seconds is killed.
				process.StandardInput.WriteLine();
				if (!process.WaitForExit(10000))
					process.Kill();
			}
			Directory.Delete(work, true);
		}

		static string FindRoot()
		{
			DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			// Walks up from the test binaries to the folder that holds Security.sln, and throws if
			// it reaches the top without finding it.
			while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Security.sln")))
				dir = dir.Parent;
			if (dir == null)
				throw new InvalidOperationException("Security.sln not found above " + AppDomain.CurrentDomain.BaseDirectory);
			return dir.FullName;
		}
	}
}
