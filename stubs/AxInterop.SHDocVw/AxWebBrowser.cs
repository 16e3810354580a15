// Stand-in for the Internet Explorer browser control (AxInterop.SHDocVw): shows the text of the HTML page it is sent to, without running its scripts; only the members this project calls.
using System;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

using Interop.MSHtmMst;

namespace AxSHDocVw
{
	public class AxWebBrowser : Control, ISupportInitialize
	{
		private TextBox view;
		private ContainerControl containingControl;
		private AxHost.State ocxState;
		private HtmlDocumentHost document = new HtmlDocumentHost();

		public AxWebBrowser()
		{
			view = new TextBox();
			view.Multiline = true;
			view.ReadOnly = true;
			view.ScrollBars = ScrollBars.Both;
			view.Dock = DockStyle.Fill;
			Controls.Add(view);
		}

		public ContainerControl ContainingControl
		{
			get { return containingControl; }
			set { containingControl = value; }
		}

		public AxHost.State OcxState
		{
			get { return ocxState; }
			set { ocxState = value; }
		}

		/// <summary>
		/// The page's document; it takes the host's UI handler.
		/// </summary>
		public object Document
		{
			get { return document; }
		}

		/// <summary>
		/// Shows the page at url: "about:blank" or a file.
		/// </summary>
		public void Navigate(string url)
		{
			if (url.Equals("about:blank"))
			{
				view.Text = "";
				return;
			}
			string html = File.ReadAllText(url);
			html = Regex.Replace(html, "<(script|style|title)[^>]*>.*?</\\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			html = Regex.Replace(html, "<(br|/p|/tr|/h[1-6]|/div|/li|/table)[^>]*>", "\r\n", RegexOptions.IgnoreCase);
			html = Regex.Replace(html, "</t[dh]>", "\t", RegexOptions.IgnoreCase);
			string text = HttpUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", ""));
			text = Regex.Replace(text, "[ \t]*\r?\n[ \t\r\n]*", "\r\n");
			view.Text = text.Trim();
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		private class HtmlDocumentHost : ICustomDoc
		{
			private IDocHostUIHandler handler;

			public void SetUIHandler(IDocHostUIHandler pUIHandler)
			{
				handler = pUIHandler;
			}
		}
	}
}
