/*
 * Runs the help generator over the Shop framework with the help compiler and NDoc present only as
 * empty files, so generation gets as far as starting the first tool and stops there. The test then
 * checks what is already written: the copied start page, the HTML Help project, the contents, the
 * index and the NDoc project. The second test builds a one-entry contents file through
 * GenerateTOC's calls in order. It places a contents file shaped like NDoc's beside it and lets
 * CombineTocs merge the two into HelpShop.hhc.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using TemplateEngine.Tests;
using Vallevan.AddIns.HelpGenerator;
using Vallevan.Metadata;
using Xunit;

namespace AddIns.Tests
{
	/// <summary>
	/// The help add-in over the Shop framework, with NDoc and HTML Help Workshop "installed" as
	/// files that are no programs: everything up to starting them is written.
	/// </summary>
	public class HelpGeneratorTests
	{
		[Fact]
		public void WritesTheContentsIndexAndNDocProject()
		{
			TestEnvironment.Init();
			string folder = Path.Combine(Path.GetTempPath(), "addins-help-" + Guid.NewGuid().ToString("N"));
			string workshop = Path.Combine(folder, "HTML Help Workshop");
			string nDoc = Path.Combine(folder, "NDoc");
			string pages = Path.Combine(folder, "pages");
			string help = Path.Combine(folder, "help") + Path.DirectorySeparatorChar;
			foreach (string directory in new string[] { workshop, nDoc, pages, help })
				Directory.CreateDirectory(directory);
			// Empty files: they exist where the generator looks for the tools but cannot be
			// executed, which is why Generate is expected to throw below.
			File.WriteAllText(Path.Combine(workshop, "hhc.exe"), "");
			File.WriteAllText(Path.Combine(nDoc, "ndocconsole.exe"), "");
			File.WriteAllText(Path.Combine(pages, "Default.html"), "<html><body>Shop</body></html>");
			// The default value of this key names the workshop's hhc.exe with icon index 0; the
			// NDoc project's compiler path is later expected to be that same file.
			RegistryKey icon = Registry.ClassesRoot.CreateSubKey(@"hhc.file\DefaultIcon");
			icon.SetValue(null, Path.Combine(workshop, "hhc.exe") + ",0");
			icon.Close();
			BusinessFramework framework = new BusinessFramework(ShopBusinessFramework.AssemblyPath);
			string documentation = Path.Combine(folder, "Shop.xml");

			// The exception may arrive wrapped, so the loop below unwraps to the innermost one,
			// which must be the Win32Exception that starting an empty, unrunnable file raises.
			Exception started = Assert.ThrowsAny<Exception>(() => new HelpGenerator().Generate(pages, framework, null, help, true, nDoc, documentation, "", new StatusBar()));
			while (started.InnerException != null)
				started = started.InnerException;
			Assert.IsType<System.ComponentModel.Win32Exception>(started);

			Assert.True(File.Exists(Path.Combine(help, "Default.html")));
			string project = File.ReadAllText(Path.Combine(help, "HelpShop.hhp"));
			// The project lists the copied start page first under [FILES], with \n line ends, and
			// names contents and index files of the same base name.
			Assert.StartsWith("[FILES]\nDefault.html\n", project);
			Assert.Contains("Contents file=HelpShop.hhc", project);
			Assert.Contains("Index file=HelpShop.hhk", project);

			XmlDocument contents = new XmlDocument();
			contents.Load(Path.Combine(help, "HelpShop.hhc"));
			Assert.Equal("Default.html", contents.SelectSingleNode("/UL/LI/OBJECT/param[@name='Local']/@value").Value);
			Assert.Equal(2, contents.SelectNodes("/UL/UL/LI").Count);
			Assert.NotNull(contents.SelectSingleNode("/UL/UL/LI/OBJECT[param[@value='Orders']]/param[@value='Order.html']"));

			XmlDocument index = new XmlDocument();
			index.Load(Path.Combine(help, "HelpShop.hhk"));
			Assert.NotNull(index.SelectSingleNode("/HTML/BODY/UL/LI/OBJECT[param[@value='Customers']]/param[@value='Customer.html']"));

			XmlDocument nDocProject = new XmlDocument();
			nDocProject.Load(Path.Combine(help, "Documentation.ndoc"));
			XmlElement assembly = (XmlElement)nDocProject.SelectSingleNode("/project/assemblies/assembly");
			Assert.Equal(ShopBusinessFramework.AssemblyPath, assembly.GetAttribute("location"));
			Assert.Equal(documentation, assembly.GetAttribute("documentation"));
			Assert.Equal(Path.Combine(workshop, "hhc.exe"), nDocProject.SelectSingleNode("//property[@name='HtmlHelpCompilerFilename']/@value").Value);
		}

		[Fact]
		public void CombinesTheNDocContentsIntoOneTree()
		{
			string help = Path.Combine(Path.GetTempPath(), "addins-toc-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(help);
			GenerateTOC toc = new GenerateTOC(help, "HelpShop");
			// StartTOC, InsertTOCElement, CloseTOC and CloseProjectHelpFile go in this order to
			// leave a finished HelpShop.hhc whose single entry is Shop opening Default.html.
			toc.StartTOC();
			toc.InsertTOCElement("Shop", "Default.html");
			toc.CloseTOC();
			toc.CloseProjectHelpFile();
			// An HTML Help contents page as NDoc writes it: site properties, then the outer list.
			File.WriteAllText(Path.Combine(help, "Documentation.hhc"), "<HTML><HEAD></HEAD><BODY><OBJECT type=\"text/site properties\"></OBJECT>"
				+ "<UL><LI><OBJECT type=\"text/sitemap\"><param name=\"Name\" value=\"Shop Namespace\" /></OBJECT></LI>"
				+ "<UL><LI><OBJECT type=\"text/sitemap\"><param name=\"Name\" value=\"Order Class\" /></OBJECT></LI></UL></UL></BODY></HTML>");

			// The constructor alone does the merge: the top list then holds the Shop entry and
			// NDoc's namespace entry, two LI in all, with NDoc's nested class list kept below
			// them.
			new CombineTocs(help, "HelpShop", "Documentation");

			XmlDocument contents = new XmlDocument();
			contents.Load(Path.Combine(help, "HelpShop.hhc"));
			Assert.Equal(2, contents.SelectNodes("/UL/LI").Count);
			Assert.NotNull(contents.SelectSingleNode("/UL/LI/OBJECT/param[@value='Shop Namespace']"));
			Assert.NotNull(contents.SelectSingleNode("/UL/UL/LI/OBJECT/param[@value='Order Class']"));
		}
	}
}
