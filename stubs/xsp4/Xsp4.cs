// Stand-in for the xsp4 web server of Mono: Debian's mono-xsp4 4.2 does not start on Mono 6.8 (it
// needs Mono.Security.Protocol.Tls, which Mono 6.8's Mono.Security no longer holds). It serves the ASP.NET
// application of a folder over HttpListener, with xsp4's options --root, --address and --port; it runs
// from the bin folder of the site, where ASP.NET's application domain finds it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Xsp4
{
	class Program
	{
		/// <summary>
		/// Serves the site until a line is read from the input.
		/// </summary>
		static int Main(string[] args)
		{
			string root = ".", address = "0.0.0.0", port = "8080";
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--root")
				{
					root = args[++i];
				}
				else if (args[i] == "--address")
				{
					address = args[++i];
				}
				else if (args[i] == "--port")
				{
					port = args[++i];
				}
			}
			root = Path.GetFullPath(root);
			Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);
			host.Start("http://" + address + ":" + port + "/");
			Console.WriteLine("Listening on http://" + address + ":" + port + "/ for " + root + "; press Enter to stop.");
			Console.ReadLine();
			return 0;
		}
	}

	/// <summary>
	/// Lives in the application's domain and hands each request of the listener to ASP.NET.
	/// </summary>
	public class Host : MarshalByRefObject
	{
		HttpListener listener;

		public override object InitializeLifetimeService()
		{
			return null;
		}

		public void Start(string prefix)
		{
			listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			Thread thread = new Thread(delegate ()
			{
				while (true)
				{
					HttpListenerContext context = listener.GetContext();
					ThreadPool.QueueUserWorkItem(delegate { HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context)); });
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}
	}

	/// <summary>
	/// One request of the listener, with its body read in full, and its response.
	/// </summary>
	class ListenerWorkerRequest : SimpleWorkerRequest
	{
		HttpListenerContext context;
		byte[] body;
		string filePath, pathInfo;

		public ListenerWorkerRequest(HttpListenerContext context)
			: base(context.Request.Url.AbsolutePath.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), null)
		{
			this.context = context;
			// The file path ends at the first segment that is a file of the site; the rest is path info.
			string path = context.Request.Url.AbsolutePath;
			filePath = path;
			pathInfo = "";
			for (int slash = path.IndexOf('/', 1); slash > 0; slash = path.IndexOf('/', slash + 1))
			{
				if (File.Exists(MapPath(path.Substring(0, slash))))
				{
					filePath = path.Substring(0, slash);
					pathInfo = path.Substring(slash);
					break;
				}
			}
			using (MemoryStream stream = new MemoryStream())
			{
				context.Request.InputStream.CopyTo(stream);
				body = stream.ToArray();
			}
		}

		public override string GetUriPath()
		{
			return context.Request.Url.AbsolutePath;
		}

		public override string GetFilePath()
		{
			return filePath;
		}

		public override string GetFilePathTranslated()
		{
			return MapPath(filePath);
		}

		public override string GetPathInfo()
		{
			return pathInfo;
		}

		public override string GetHttpVerbName()
		{
			return context.Request.HttpMethod;
		}

		public override string GetRawUrl()
		{
			return context.Request.RawUrl;
		}

		public override string GetKnownRequestHeader(int index)
		{
			return context.Request.Headers[GetKnownRequestHeaderName(index)];
		}

		public override string GetUnknownRequestHeader(string name)
		{
			return context.Request.Headers[name];
		}

		public override string[][] GetUnknownRequestHeaders()
		{
			List<string[]> headers = new List<string[]>();
			foreach (string name in context.Request.Headers.AllKeys)
			{
				if (GetKnownRequestHeaderIndex(name) < 0)
				{
					headers.Add(new string[] { name, context.Request.Headers[name] });
				}
			}
			return headers.ToArray();
		}

		public override byte[] GetPreloadedEntityBody()
		{
			return body;
		}

		public override bool IsEntireEntityBodyIsPreloaded()
		{
			return true;
		}

		public override void SendStatus(int statusCode, string statusDescription)
		{
			context.Response.StatusCode = statusCode;
			context.Response.StatusDescription = statusDescription;
		}

		public override void SendKnownResponseHeader(int index, string value)
		{
			SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
		}

		/// <summary>
		/// The listener sets the length of the response itself.
		/// </summary>
		public override void SendUnknownResponseHeader(string name, string value)
		{
			if (name == "Content-Type")
			{
				context.Response.ContentType = value;
			}
			else if (name != "Content-Length")
			{
				context.Response.AppendHeader(name, value);
			}
		}

		public override void SendResponseFromMemory(byte[] data, int length)
		{
			context.Response.OutputStream.Write(data, 0, length);
		}

		public override void SendResponseFromFile(string filename, long offset, long length)
		{
			using (FileStream file = File.OpenRead(filename))
			{
				file.Seek(offset, SeekOrigin.Begin);
				byte[] data = new byte[length];
				SendResponseFromMemory(data, file.Read(data, 0, data.Length));
			}
		}

		public override void FlushResponse(bool finalFlush)
		{
			context.Response.OutputStream.Flush();
		}

		public override void EndOfRequest()
		{
			context.Response.Close();
		}
	}
}
