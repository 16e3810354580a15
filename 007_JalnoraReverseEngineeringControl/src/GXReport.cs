/*
 * Shows HTML reports in an embedded web browser. Each report is built by applying an XSLT
 * stylesheet from the application's dvgxml folder to an XML file. The current HTML path, backPages
 * and nextPages act like browser history: showing a new report pushes the current path onto
 * backPages and clears nextPages, while Back and Next move paths between the two stacks. ClearFile
 * resets all of this, and SaveReportToFile copies the current HTML under the object's name.
 */
namespace Jalnora.ReverseEngineering.Controls
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.IO;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Jalnora.ReverseEngineering.Core;
	using Jalnora.ReverseEngineering.Core.Util;
	using global::Interop.MSHtmMst;
	
	/// <summary>
	/// Summary description for GXReport.
	/// </summary>
	public class GXReport : System.Windows.Forms.UserControl
	{
		private AxSHDocVw.AxWebBrowser browser;
		private ReportGenerator reportGenerator;
		/// <summary>
		/// Handed to the document UI handler in the constructor.
		/// </summary>
		private ExternalObjectInt external;

		private ICustomDoc custDoc;
		private string htmlFile;
		private string objectName;
		private SaveFileDialog saveFileDlg;
		private Panel bottomPanel;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// These stacks hold paths of generated HTML files, not URLs; the top of backPages is the
		/// page that Back returns to.
		/// </summary>
		private Stack backPages;
		private Stack nextPages;

		public GXReport()
		{
			InitializeComponent();
			
			backPages = new Stack();
			nextPages = new Stack();

			// ClearFile clears both stacks, so it must run after they are created. It also
			// navigates to about:blank before browser.Document is cast below.
			ClearFile();
			
			external = new ExternalObjectImpl();
			custDoc = (ICustomDoc)browser.Document;
			// Installs a UI handler built around the external object on the browser's document.
			custDoc.SetUIHandler(new ExternalObjectEventHandler(external));
			
			reportGenerator = new ReportGenerator();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GXReport));
			this.browser = new AxSHDocVw.AxWebBrowser();
			this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
			this.bottomPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.browser)).BeginInit();
			this.bottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// browser
			// 
			this.browser.ContainingControl = this;
			this.browser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.browser.Enabled = true;
			this.browser.Location = new System.Drawing.Point(0, 0);
			this.browser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("browser.OcxState")));
			this.browser.Size = new System.Drawing.Size(280, 280);
			this.browser.TabIndex = 0;
			// 
			// saveFileDlg
			// 
			this.saveFileDlg.Filter = "HTML File (*.html)|*.html";
			this.saveFileDlg.RestoreDirectory = true;
			// 
			// bottomPanel
			// 
			this.bottomPanel.Controls.Add(this.browser);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bottomPanel.Location = new System.Drawing.Point(0, 0);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(280, 280);
			this.bottomPanel.TabIndex = 2;
			// 
			// GXReport
			// 
			this.Controls.Add(this.bottomPanel);
			this.Name = "GXReport";
			this.Size = new System.Drawing.Size(280, 280);
			((System.ComponentModel.ISupportInitialize)(this.browser)).EndInit();
			this.bottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public string HtmlFile
		{
			get
			{
				return htmlFile;
			}
		}

		/// <summary>
		/// Suggested as the file name in SaveReportToFile; ClearFile resets it to "".
		/// </summary>
		public string ObjectName
		{
			get
			{
				return objectName;
			}
			set
			{
				objectName = value;
			}
		}
		
		private void EnableDisableControls()
		{
			
		}

		//-----------------------------------------------------
		/// <summary>
		/// Clear the display.
		/// </summary>
		public void ClearFile()
		{
			browser.Navigate("about:blank");
			htmlFile = "";
			objectName = "";
			
			// Clearing the display also drops the navigation history.
			backPages.Clear();
			nextPages.Clear();
			
			EnableDisableControls();
		}

		//-----------------------------------------------------
		/// <summary>
		///  Shows a file.
		/// </summary>
		/// <param name="path">Path the the file.</param>
		public void ShowObjectFile(string path)
		{
			try
			{
				// The current page goes into history only if one is shown; opening a new report
				// always discards the forward history.
				if (!htmlFile.Trim().Equals(""))
				{
					backPages.Push(htmlFile);
					nextPages.Clear();
				}
				
				// The stylesheet path is fixed relative to the executable's folder.
				string xsltChild = Application.StartupPath  + "\\dvgxml\\gxobjects.xslt";
				
				htmlFile = reportGenerator.GenerateReport(xsltChild, path, System.Text.Encoding.UTF8);
				// Each generated HTML file is registered with the files manager for deletion.
				DVGSystemClass.Instance.FilesManager.AddFileToDelete(htmlFile);
				
				// Display the new report
				browser.Navigate(htmlFile);
				
				EnableDisableControls();
				
			}
			catch (Exception e)
			{
				// On any failure the whole display and history are reset before the error is
				// reported.
				ClearFile();
				DVGSystemClass.Instance.HandleError("Error generating report", e);
			}
		}

		//-----------------------------------------------------
		/// <summary>
		///  Shows a file.
		/// </summary>
		/// <param name="path">Path the the file.</param>
		public void ShowAttributeFile(string path)
		{
			// Follows the same steps as ShowObjectFile, but uses the attribute stylesheet.
			try
			{
				if (!htmlFile.Trim().Equals(""))
				{
					backPages.Push(htmlFile);
					nextPages.Clear();
				}
				
				string xsltChild = Application.StartupPath  + "\\dvgxml\\gxattribute.xslt";
				
				htmlFile = reportGenerator.GenerateReport(xsltChild, path, System.Text.Encoding.UTF8);
				DVGSystemClass.Instance.FilesManager.AddFileToDelete(htmlFile);
				
				// Display the new report
				browser.Navigate(htmlFile);
				
				EnableDisableControls();
				
			}
			catch (Exception e)
			{
				ClearFile();
				DVGSystemClass.Instance.HandleError("Error generating report", e);
			}
		}
		
		/// <summary> Copy the generated file into the specified name.
		/// 
		/// </summary>
		public void SaveReportToFile()
		{
			try
			{
				// The dialog opens only when both a report and an object name exist; otherwise the
				// call does nothing.
				if ((!objectName.Trim().Equals(""))&&(!htmlFile.Trim().Equals("")))
				{
					saveFileDlg.FileName = objectName + ".html";
					if (saveFileDlg.ShowDialog() == DialogResult.OK)
					{
						// Overwrites the chosen file if it already exists.
						File.Copy(htmlFile, saveFileDlg.FileName, true);
					}
				}
			}
			catch (Exception e)
			{
				DVGSystemClass.Instance.HandleError("Error saving file", e);
			}
		}

		public void Back()
		{
			try
			{
				// Back and Next both require a report to be shown, so after ClearFile or a failed
				// generation they do nothing.
				if ((backPages.Count != 0)&&(!htmlFile.Trim().Equals("")))
				{
					// The page being left goes onto the forward stack, so Next can return to it.
					nextPages.Push(htmlFile);
					htmlFile = (string)backPages.Pop();
					browser.Navigate(htmlFile);
					EnableDisableControls();
				}
			}
			catch {}
		}

		public void Next()
		{
			try
			{
				if ((nextPages.Count != 0)&&(!htmlFile.Trim().Equals("")))
				{
					// Mirrors Back: the current page is pushed back and the top of nextPages is
					// shown; exceptions are ignored.
					backPages.Push(htmlFile);
					htmlFile = (string)nextPages.Pop();
					browser.Navigate(htmlFile);
					EnableDisableControls();
				}
			}
			catch {}
		}
	}
}
