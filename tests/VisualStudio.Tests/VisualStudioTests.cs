/*
 * Tests each package through the Example harness. Most tests create an Example in a using block so
 * its temporary folder and open windows go away afterwards, write input files there, load a
 * package, then open a document or select an object in the shell. They act through command IDs,
 * raised control events or dialog callbacks, and assert on output text, buffers, metadata or the
 * files saved back. Any handler for a modal dialog must be registered on Application.Idle before
 * the call that shows the dialog, because that call does not return until the dialog closes. The
 * property editor, data source provider and data source designer tests run without an Example.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Interop.Vallevan;
using Jalnora.VisualStudio.Framework.Hierarchy;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using VisualStudio.StandIn;
using Xunit;

namespace VisualStudio.Tests
{
	public class VisualStudioTests
	{
		/// <summary>
		/// Depth-first search on the first column: a node is checked before its children, and its
		/// children before its next sibling, so the first match in that order wins. Returns null
		/// when no node in the whole tree matches.
		/// </summary>
		private static TreeListNode NodeWithText(TreeListNodes nodes, string text)
		{
			foreach (TreeListNode node in nodes)
			{
				if ((string)node.GetValue(0) == text)
					return node;
				TreeListNode found = NodeWithText(node.Nodes, text);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Expects an editor to be open already, as it is right after an add-template or new-item
		/// command. Closing the editor is what lets the later save see the typed value.
		/// </summary>
		private static void Edit(TreeList tree, string text)
		{
			tree.ActiveEditor.EditValue = text;
			tree.CloseEditor();
		}

		/// <summary>
		/// Builds a container whose selectable and selected lists both hold only the given object,
		/// in the form Shell.Select takes.
		/// </summary>
		private static Microsoft.VisualStudio.Shell.SelectionContainer Selection(object selected)
		{
			Microsoft.VisualStudio.Shell.SelectionContainer selection = new Microsoft.VisualStudio.Shell.SelectionContainer();
			selection.SelectedObjects = selection.SelectableObjects = new object[] { selected };
			return selection;
		}

		[Fact]
		public void TemplateEditorCompilesRunsAndCompletes()
		{
			using (Example vs = new Example())
			{
				// The loop body is emitted for i = 0 and 1, which gives Greeting0 and Greeting1.
				string template = vs.Write("Hello.dkt",
					"<%@ Template Language=\"C#\" TargetLanguage=\"C#\" Description=\"Greeting\" %>\r\n" +
					"<%@ Property Name=\"Name\" Type=\"System.String\" %>\r\n" +
					"// Hello <%= Name %>\r\n" +
					"<% for (int i = 0; i < 2; i++) { %>\r\n" +
					"public class Greeting<%= i %> { }\r\n" +
					"<% } %>\r\n");
				vs.Load<ValleVan.TemplateProject.TemplateProject>();
				WindowFrame frame = vs.Open(template, typeof(ValleVan.TemplateProject.EditorFactory).GUID, null);
				TextView view = ((CodeWindow)frame.DocView).View;
				// Command group the template editor answers. The same GUID is sent to the template
				// package itself in the formula window test.
				Guid commands = new Guid("1a088bf5-5c7f-4a89-8449-10e66bd215a5");

				// Compile, then run: the output opens in its own window.
				view.Exec(commands, 0x21a);
				// The compile result is read from the shell's output text, not from any window.
				Assert.Contains("Compile: 0 error(s)", vs.Shell.OutputText);
				view.Exec(commands, 0x21b);
				// Frames with no moniker are skipped before EndsWith is called. The run output is
				// found by the template's name plus ".cs".
				WindowFrame output = vs.Shell.Frames.First(f => f.Moniker != null && f.Moniker.EndsWith("Hello.dkt.cs"));
				string rendered = ((TextBuffer)output.DocData).Text;
				Assert.Contains("public class Greeting0 { }", rendered);
				Assert.Contains("public class Greeting1 { }", rendered);
				Example.Shot("094-template-output");

				// The code the template compiles to.
				view.Exec(commands, 0x23b);
				WindowFrame generated = vs.Shell.Frames.First(f => f.Moniker != null && f.Moniker.EndsWith("Hello.dkt.gen.cs"));
				// The generated code opens in another frame, found by the ".gen.cs" suffix.
				Assert.Contains("class", ((TextBuffer)generated.DocData).Text);

				// Typing a type name and '.' lists its members.
				((IVsTextView)view).SetCaretPos(6, 0);
				view.Type("<% System.IO.Path.");
				Assert.Contains("Combine", view.CompletionEntries);
				Assert.Contains("GetFileName", view.CompletionEntries);
				((IVsWindowFrame)frame).Show();
				Example.Shot("094-template-completion");
			}
		}

		[Fact]
		public void TemplateEditorFoldsEachTemplateBlock()
		{
			using (Example vs = new Example())
			{
				string template = vs.Write("Count.dkt",
					"<%@ Template Language=\"C#\" TargetLanguage=\"C#\" Description=\"Count\" %>\n" +
					"<% int count = 2; %>\n" +
					"public class Counted { }\n" +
					"<% for (int i = 0; i < count; i++) { %>\n" +
					"// <%= i %>\n" +
					"<% } %>\n");
				vs.Load<ValleVan.TemplateProject.TemplateProject>();
				WindowFrame frame = vs.Open(template, typeof(ValleVan.TemplateProject.EditorFactory).GUID, null);
				TextView view = ((CodeWindow)frame.DocView).View;
				// The editor manager is kept in TextView's private field "first", so it is read
				// through reflection.
				ValleVan.TemplateProject.Editors.EditorManager editor = (ValleVan.TemplateProject.Editors.EditorManager)typeof(TextView)
					.GetField("first", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view);

				// A block opened and closed on one line is a region of its own.
				Assert.Equal(new[] { "1,0-1,20", "3,0-3,39", "5,0-5,7" }, editor.CollapseTemplateCode((IVsTextLines)frame.DocData, 1).Cast<NewHiddenRegion>()
					.Select(r => r.tsHiddenText.iStartLine + "," + r.tsHiddenText.iStartIndex + "-" + r.tsHiddenText.iEndLine + "," + r.tsHiddenText.iEndIndex));
			}
		}

		[Fact]
		public void TemplateEditorInsertsItsDirectiveSnippets()
		{
			using (Example vs = new Example())
			{
				// The snippet files must be copied into the shell's folder before the package
				// loads, because the package registers them from there.
				vs.Install<ValleVan.TemplateProject.TemplateProject>("dkt");
				// Two line breaks give three empty lines, 0 to 2, one for each snippet.
				string template = vs.Write("Invoice.dkt", "\r\n\r\n");
				vs.Load<ValleVan.TemplateProject.TemplateProject>();
				WindowFrame frame = vs.Open(template, typeof(ValleVan.TemplateProject.EditorFactory).GUID, null);
				TextView view = ((CodeWindow)frame.DocView).View;
				Guid commands = new Guid("1a088bf5-5c7f-4a89-8449-10e66bd215a5");

				// Define Property, Define Subtemplate on the next line, and "template" typed on the
				// last line with TAB.
				((IVsTextView)view).SetCaretPos(0, 0);
				view.Exec(commands, 0x25a);
				((IVsTextView)view).SetCaretPos(1, 0);
				view.Exec(commands, 0x25c);
				((IVsTextView)view).SetCaretPos(2, 0);
				view.Type("template");
				Example.Raise(view.Control, "OnKeyPress", new KeyPressEventArgs('\t'));
				// The expected text joins the three lines with "\n" and has no trailing line
				// break, although the file was written with "\r\n".
				Assert.Equal("<%@ Property Name=\"Name\" Type=\"System.String\" Category=\"\" Description=\"\" Editor=\"\" %>\n" +
					"<%@ SubTemplate Name=\"SubTemplate\" File=\"SubTemplate.dkt\" UseProperties=\"false\" Indent=\"false\" %>\n" +
					"<%@ Template Language=\"C#\" TargetLanguage=\"C#\" Description=\"\" %>", ((TextBuffer)frame.DocData).Text);
			}
		}

		[Fact]
		public void TemplateEditorOpensTheSubtemplateItCreates()
		{
			using (Example vs = new Example())
			{
				string template = vs.Write("Main.dkt", "<%@ Template Language=\"C#\" TargetLanguage=\"C#\" Description=\"Main\" %>\r\n<%@ SubTemplate Name=\"Part\" %>\r\n");
				vs.Load<ValleVan.TemplateProject.TemplateProject>();
				TextView view = ((CodeWindow)vs.Open(template, typeof(ValleVan.TemplateProject.EditorFactory).GUID, null).DocView).View;
				// Answers Yes to the first message box the command shows, then unhooks itself so
				// later boxes are left alone. It is registered before Exec because the box is
				// modal.
				EventHandler yes = null;
				yes = delegate
				{
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
					if (box != null)
					{
						Application.Idle -= yes;
						box.DialogResult = DialogResult.Yes;
					}
				};
				Application.Idle += yes;

				// Open Subtemplate on a directive with no File: it is created beside the template, then opened.
				((IVsTextView)view).SetCaretPos(1, 0);
				view.Exec(new Guid("1a088bf5-5c7f-4a89-8449-10e66bd215a5"), 0x25b);
				// The new subtemplate is named after the directive's Name and placed in the
				// template's folder.
				Assert.Contains(vs.Shell.Frames, f => f.Moniker == Path.Combine(vs.Folder, "Part.dkt"));
			}
		}

		[Fact]
		public void FormulaWindowShowsAndEditsTheSelectedAttributesFormula()
		{
			using (Example vs = new Example())
			{
				// The knowledge base is built in the test's folder. It is passed to Select below
				// as the hierarchy, with item id 1.
				KnowledgeBaseProject kb = new KnowledgeBaseProject(vs.Folder);
				KnowledgeBaseAttribute total = kb.AddAttribute("Invoice", "InvoiceTotal", GxType.gxtNumber, 10, "Total");
				total.Formula = "sum(LineAmount)";
				ValleVan.TemplateProject.TemplateProject package = vs.Load<ValleVan.TemplateProject.TemplateProject>();
				Guid commands = new Guid("1a088bf5-5c7f-4a89-8449-10e66bd215a5");
				// The formula window is shown through the package's command target before anything
				// is selected. 0 is S_OK.
				Assert.Equal(0, ((IOleCommandTarget)package).Exec(ref commands, 0x101, 0, IntPtr.Zero, IntPtr.Zero));
				vs.Shell.Select(kb, 1, Selection(total));

				// Find returns the first TextBox and the first Label under the tool window.
				TextBox formula = Example.Find<TextBox>(package.m_Tool);
				Assert.Equal("Formula For:InvoiceTotal", Example.Find<Label>(package.m_Tool).Text);
				Assert.Equal("sum(LineAmount)", formula.Text);
				// The caret is moved to the end so the two keys are appended to "sum(LineAmount)",
				// not inserted before it.
				formula.SelectionStart = formula.TextLength;
				Example.Raise(formula, "OnKeyPress", new KeyPressEventArgs('*'));
				Example.Raise(formula, "OnKeyPress", new KeyPressEventArgs('2'));
				// Each key press writes straight back to the attribute's Formula, with no separate
				// save step.
				Assert.Equal("sum(LineAmount)*2", total.Formula);
				Example.Shot("094-formula-window");
			}
		}

		[Fact]
		public void PropertyEditorTakesAColoursLettersAndRefusesThemInANumber()
		{
			Label label = new Label();
			// Both editors get the same letter. Handled = true means the editor swallowed the key.
			KeyPressEventArgs colour = new KeyPressEventArgs('R'), width = new KeyPressEventArgs('R');
			// A colour property accepts letters, since a colour can be typed by name.
			Example.Raise(new Jalnora.Common.Controls.Properties.PropertyEditor(label, "BackColor"), "OnKeyPress", colour);
			// A numeric property refuses the same letter.
			Example.Raise(new Jalnora.Common.Controls.Properties.PropertyEditor(label, "Width"), "OnKeyPress", width);
			Assert.False(colour.Handled);
			Assert.True(width.Handled);
		}

		/// <summary>
		/// A definition with one output project, Business, holding one business component template,
		/// Entity.dkt. The test adds a second template and checks that both are saved.
		/// </summary>
		private const string Definition =
			"<?xml version=\"1.0\"?>\r\n<AddInDefinition xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n" +
			"  <Configuration Name=\"Shop\" Description=\"Shop generator\" />\r\n" +
			"  <OutputProjects>\r\n    <OutputProject Id=\"Business\" Type=\"ClassLibrary\">\r\n" +
			"      <BusinessComponentTemplates>\r\n        <Template TemplateFile=\"Entity.dkt\" OutputFile=\"Entity.cs\" />\r\n      </BusinessComponentTemplates>\r\n" +
			"    </OutputProject>\r\n  </OutputProjects>\r\n</AddInDefinition>\r\n";

		[Fact]
		public void ProjectEditorEditsTheGeneralSettingsAddsATemplateAndSaves()
		{
			using (Example vs = new Example())
			{
				string file = vs.Write("Shop.dktp", Definition);
				vs.Load<Vsip.CalviZo.CalviZo>();
				WindowFrame frame = vs.Open(file, typeof(Vsip.CalviZo.EditorFactory).GUID, null);
				Vsip.CalviZo.EditorPane pane = (Vsip.CalviZo.EditorPane)frame.DocView;

				// The category tree and the property grid are the first of their type inside the
				// designer. Selecting a node changes what the grid shows.
				TreeView categories = Example.Find<TreeView>(pane.Designer);
				categories.SelectedNode = categories.Nodes.Cast<TreeNode>().Single(n => n.Text == "General");
				object general = Example.Find<PropertyGrid>(pane.Designer).SelectedObject;
				PropertyDescriptorCollection settings = TypeDescriptor.GetProperties(general);
				// The General settings expose exactly these five properties, in this order.
				Assert.Equal(new[] { "Name", "Description", "Category", "DefaultLanguage", "CustomDesigner" }, settings.Cast<PropertyDescriptor>().Select(p => p.Name).ToArray());
				// Description is read from the Configuration element's attribute.
				Assert.Equal("Shop generator", settings["Description"].GetValue(general));
				settings["Description"].SetValue(general, "Shop business objects");

				// The first child of "Output Projects" is the Business project.
				categories.SelectedNode = categories.Nodes.Cast<TreeNode>().Single(n => n.Text == "Output Projects").Nodes[0];
				// Pump lets the project editor build its tree before it is searched.
				Example.Pump();
				TreeList tree = Example.Find<TreeList>(Example.Find<Vsip.CalviZo.ProjectEditor>(pane.Designer));
				tree.FocusedNode = NodeWithText(tree.Nodes, "Business Component Templates");
				Guid commands = new Guid("fdc7f79d-1c73-4cf3-a5f7-b911de247e1f");
				// Adds a template under the focused node and leaves a name editor open for Edit.
				Assert.Equal(0, pane.Exec(ref commands, Vsip.CalviZo.PkgCmdIDList.cmdAddTemplate, 0, IntPtr.Zero, IntPtr.Zero));
				Edit(tree, "Invoice");
				Example.Shot("065-project-editor");
				vs.Shell.Save(frame);

				string saved = File.ReadAllText(file);
				Assert.Contains("Description=\"Shop business objects\"", saved);
				Assert.Contains("TemplateFile=\"Entity.dkt\"", saved);
				// The typed name "Invoice" is saved as TemplateFile "Invoice.dkt", next to the
				// original Entity.dkt.
				Assert.Contains("TemplateFile=\"Invoice.dkt\"", saved);
			}
		}

		[Fact]
		public void ActionsEditorAddsAnActionAndSavesTheXml()
		{
			using (Example vs = new Example())
			{
				string file = vs.Write("Actions.xml", "<?xml version=\"1.0\"?>\r\n<Actions>\r\n  <Action Name=\"Print\" UseInSet=\"true\" />\r\n</Actions>\r\n");
				vs.Load<Vsip.CalviZo.CalviZo>();
				WindowFrame frame = vs.Open(file, typeof(Vsip.CalviZo.Actions.ActionEditorFactory).GUID, null);
				ActionEditorControl.ActionsEditor editor = ((Jalnora.VisualStudio.Framework.Editors.EditorWindowPane<ActionEditorControl.ActionsEditor>)frame.DocView).Editor;
				TreeList tree = Example.Find<TreeList>(editor);
				Assert.NotNull(NodeWithText(tree.Nodes, "Print"));

				// The new item is created while the existing "Print" node has focus.
				tree.FocusedNode = tree.Nodes[0];
				Assert.True(editor.ExecuteNewItem());
				Edit(tree, "Approve");
				// The edit marks the document dirty, and the save below clears that mark.
				Assert.True(editor.IsDirty);
				Example.Shot("065-actions-editor");
				vs.Shell.Save(frame);

				string saved = File.ReadAllText(file);
				Assert.Contains("Name=\"Print\"", saved);
				Assert.Contains("Name=\"Approve\"", saved);
				Assert.False(editor.IsDirty);
			}
		}

		/// <summary>
		/// Selects the object in a knowledge base with that add-in and runs command 257 of 075,
		/// which shows the add-in metadata window for the selection.
		/// </summary>
		private static Vallevan.ToolWindows.AddinToolWindowPane ShowAddinWindow(Example vs, string addin, ISupportMetadata selected)
		{
			KnowledgeBaseProject kb = new KnowledgeBaseProject(vs.Folder);
			// The knowledge base lists the add-in file, so its metadata definitions apply to the
			// selection.
			kb.AddAddin(addin);
			Vallevan.ToolWindows.Vallevan_ToolWindows package = vs.Load<Vallevan.ToolWindows.Vallevan_ToolWindows>();
			vs.Shell.Select(kb, 1, Selection(selected));
			Guid commands = new Guid("6fb7a02a-1035-4861-aa86-49c255aeeb6c");
			Assert.Equal(0, ((IOleCommandTarget)package).Exec(ref commands, 257, 0, IntPtr.Zero, IntPtr.Zero));
			// Create is false, so the pane returned is the one the command has already created.
			return (Vallevan.ToolWindows.AddinToolWindowPane)package.FindToolWindow(typeof(Vallevan.ToolWindows.AddinToolWindowPane), 0, false);
		}

		[Fact]
		public void ToolWindowShowsAndSavesAnObjectsAddinMetadata()
		{
			using (Example vs = new Example())
			{
				// The properties apply to objects of kind "BC", which is the kind of the Customer
				// object below.
				string addin = vs.Write("Services.dktp",
					"<?xml version=\"1.0\"?>\r\n<AddInDefinition xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n" +
					"  <Configuration Name=\"Services\" />\r\n  <Metadata>\r\n    <Properties ApplyTo=\"BC\" ApplyIn=\"\">\r\n" +
					"      <Property Name=\"Namespace\" FriendlyName=\"Namespace\" Type=\"System.String\" DefaultValue=\"Shop\" Description=\"Namespace of the service\" />\r\n" +
					"      <Property Name=\"Publish\" FriendlyName=\"Publish\" Type=\"System.Boolean\" DefaultValue=\"False\" />\r\n" +
					"    </Properties>\r\n  </Metadata>\r\n</AddInDefinition>\r\n");
				KnowledgeBaseObject customer = new KnowledgeBaseObject("Customer", "BC", null);
				Vallevan.ToolWindows.AddinToolWindowPane pane = ShowAddinWindow(vs, addin, customer);
				PropertyGrid grid = Example.Find<PropertyGrid>(pane.ToolWindow);
				object shown = grid.SelectedObject;
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(shown);
				// With no value stored yet, the grid shows the definition's DefaultValue.
				Assert.Equal("Shop", properties["Namespace"].GetValue(shown));
				Example.Shot("075-addin-metadata");

				// Setting the value through the grid writes both the property name and the new
				// value into the object's Metadata.
				properties["Namespace"].SetValue(shown, "Shop.Orders");
				Assert.Contains("Shop.Orders", customer.Metadata);
				Assert.Contains("Namespace", customer.Metadata);
			}
		}

		[Fact]
		public void ToolWindowShowsTheModelsUserDefinedPropertiesOfOneKind()
		{
			using (Example vs = new Example())
			{
				// The model defines a numeric property for objects and none for attributes; the
				// properties matched per object class are cached across windows.
				Vallevan.AddIns.Definition.Builders.ObjectMetadataBuilder.ClearCaches();
				KnowledgeBaseProject kb = new KnowledgeBaseProject(vs.Folder);
				kb.AttributeProperties = "";
				// Only objects get a user-defined property: Region, numeric, with default 7.
				kb.ObjectProperties = "<Properties><Property><Name>Region</Name><Default>7</Default><Type>NUMERIC</Type></Property></Properties>";
				Vallevan.ToolWindows.Vallevan_ToolWindows package = vs.Load<Vallevan.ToolWindows.Vallevan_ToolWindows>();
				vs.Shell.Select(kb, 1, Selection(new KnowledgeBaseObject("Orders", "DP", null)));
				Guid commands = new Guid("6fb7a02a-1035-4861-aa86-49c255aeeb6c");
				Assert.Equal(0, ((IOleCommandTarget)package).Exec(ref commands, 257, 0, IntPtr.Zero, IntPtr.Zero));
				Vallevan.ToolWindows.AddinToolWindowPane pane = (Vallevan.ToolWindows.AddinToolWindowPane)package.FindToolWindow(typeof(Vallevan.ToolWindows.AddinToolWindowPane), 0, false);
				object shown = Example.Find<PropertyGrid>(pane.ToolWindow).SelectedObject;
				// The value must be a boxed int 7. A decimal 7 would not be Equal to it.
				Assert.Equal(7, TypeDescriptor.GetProperties(shown)["Region"].GetValue(shown));
			}
		}

		[Fact]
		public void ToolWindowShowsNoErrorForAModelWithoutUserDefinedProperties()
		{
			using (Example vs = new Example())
			{
				KnowledgeBaseProject kb = new KnowledgeBaseProject(vs.Folder);
				// Both property definitions are empty strings.
				kb.AttributeProperties = kb.ObjectProperties = "";
				Vallevan.ToolWindows.Vallevan_ToolWindows package = vs.Load<Vallevan.ToolWindows.Vallevan_ToolWindows>();
				int boxes = 0;
				// Counts and closes every message box while the command runs, so a modal error box
				// cannot block the test. The handler is removed right after.
				EventHandler idle = delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						boxes++;
						box.Close();
					}
				};
				Application.Idle += idle;
				vs.Shell.Select(kb, 1, Selection(new KnowledgeBaseObject("Orders", "DP", null)));
				Guid commands = new Guid("6fb7a02a-1035-4861-aa86-49c255aeeb6c");
				Assert.Equal(0, ((IOleCommandTarget)package).Exec(ref commands, 257, 0, IntPtr.Zero, IntPtr.Zero));
				Application.Idle -= idle;
				Assert.Equal(0, boxes);
			}
		}

		/// <summary>
		/// The assembly name that makes the System.ServiceProcess enum types in the test data
		/// resolvable.
		/// </summary>
		private const string Service = "System.ServiceProcess, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

		/// <summary>
		/// properties: Name=Type:DefaultValue;... of the add-in's own properties (prefix.Name), which
		/// all have the Windows service name ShopService.
		/// </summary>
		[Theory]
		[InlineData("RemotingGenerator", "Vallevan.AddIns.Remoting.Designers.RemotingDesigner, Vallevan.AddIns.Remoting", "RemotingGenerator.",
			"RemotingServerProjectType=Vallevan.AddIns.Remoting.Designers.RemotingServerProject, Vallevan.AddIns.Remoting:ConsoleApplication;" +
			"ServerPort=System.Int32:8085;EnableCaching=System.Boolean:False;EnableCompression=System.Boolean:True")]
		[InlineData("WCFGenerator", "Vallevan.Addins.WCFGenerator.Designers.WCFDesigner, Vallevan.Addins.WCFGenerator.Designers", "WCFGenerator.",
			"ServerProjectType=Vallevan.Addins.WCFGenerator.Designers.WCFServerProject, Vallevan.Addins.WCFGenerator.Designers:ConsoleApplication;" +
			"ServerPort=System.Int32:8086;EnableCaching=System.Boolean:False;WindowsServiceStartupType=System.ServiceProcess.ServiceStartMode, " + Service + ":Manual;" +
			"WindowsServiceLogOnAs=System.ServiceProcess.ServiceAccount, " + Service + ":LocalService")]
		[InlineData("WSEGenerator", "Vallevan.AddIns.WSEDataAdapterFactory.Designers.RemotingDesigner, Vallevan.AddIns.WSEDataAdapterFactory", "RemotingGenerator.",
			"Channel=Vallevan.AddIns.WSEDataAdapterFactory.Designers.Channel, Vallevan.AddIns.WSEDataAdapterFactory:Tcp;" +
			"Formatter=Vallevan.AddIns.WSEDataAdapterFactory.Designers.Formatter, Vallevan.AddIns.WSEDataAdapterFactory:Binary;" +
			"RemotingServerProjectType=Vallevan.AddIns.WSEDataAdapterFactory.Designers.RemotingServerProject, Vallevan.AddIns.WSEDataAdapterFactory:ConsoleApplication;" +
			"WindowsServiceStartupType=System.ServiceProcess.ServiceStartMode, " + Service + ":Manual;WindowsServiceLogOnAs=System.ServiceProcess.ServiceAccount, " + Service + ":LocalService;" +
			"ServerPort=System.Int32:8087;EnableCaching=System.Boolean:False;UseDatasetSurrogate=System.Boolean:True")]
		public void GeneratorDesignerOpensWithTheAddinsValuesAndSavesAnEdit(string name, string designer, string prefix, string properties)
		{
			using (Example vs = new Example())
			{
				StringBuilder definition = new StringBuilder("<AddInDefinition><Configuration Name=\"" + name + "\" CustomDesigner=\"" + designer + "\" /><Metadata><Properties ApplyTo=\"ADDIN\" ApplyIn=\"\">");
				// Every row gets a WindowsServiceName property with default ShopService, which the
				// dialog later shows and changes. Entries are split on ';'.
				foreach (string property in (properties + ";WindowsServiceName=System.String:ShopService").Split(';'))
				{
					// The name ends at the first '=' and the default starts after the last ':'.
					// This keeps the "Version=" inside assembly-qualified types. For
					// "ServerPort=System.Int32:8085", type is 10 and value is 23, which gives name
					// ServerPort, type System.Int32 and default 8085. The stored name gets the
					// row's prefix, e.g. "WCFGenerator.ServerPort".
					int type = property.IndexOf('='), value = property.LastIndexOf(':');
					definition.AppendFormat("<Property Name=\"{0}{1}\" FriendlyName=\"{1}\" Type=\"{2}\" DefaultValue=\"{3}\" />",
						prefix, property.Substring(0, type), property.Substring(type + 1, value - type - 1), property.Substring(value + 1));
				}
				string addin = vs.Write(name + ".dktp", definition + "</Properties></Metadata></AddInDefinition>");
				// Kind "ADDIN" matches the definition's ApplyTo, so the add-in's own properties
				// are shown.
				KnowledgeBaseObject generator = new KnowledgeBaseObject(name, "ADDIN", null);
				Vallevan.ToolWindows.AddinToolWindowPane pane = ShowAddinWindow(vs, addin, generator);

				// The Designer link opens the add-in's designer in 075's dialog: the user renames the
				// service and presses OK.
				string shown = null;
				// Registered before the link is clicked, because the dialog is modal and Raise
				// returns only after it closes.
				Example.WhenShown<Vallevan.AddIns.Dialogs.CustomEditDialog>(dialog =>
				{
					// The service name box is found anywhere in the dialog's control tree.
					TextBox service = (TextBox)dialog.Controls.Find("txtServiceName", true)[0];
					shown = service.Text;
					service.Text = "ShopOrders";
					Example.Shot("075-" + name);
					((Button)dialog.AcceptButton).PerformClick();
				});
				LinkLabel link = Example.Find<LinkLabel>(pane.ToolWindow);
				// Clicking the first link opens the designer dialog. The assertions run after the
				// dialog has been accepted.
				Example.Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
				Assert.Equal("ShopService", shown);
				// Accepting the dialog stores the edited service name in the generator's metadata.
				Assert.Contains("WindowsServiceName\" Value=\"ShopOrders\"", generator.Metadata);
			}
		}

		[Fact]
		public void ExportWindowShowsThroughItsService()
		{
			using (Example vs = new Example())
			{
				vs.Load<Vallevan.ToolWindows.Vallevan_ToolWindows>();
				// The service is obtained through the shell's service provider once the package is
				// loaded, not from the package object.
				Services.IExportWindowService export = (Services.IExportWindowService)new Microsoft.VisualStudio.Shell.ServiceProvider(vs.Shell).GetService(typeof(Services.IExportWindowService));
				export.ShowToolWindow();
				// Exactly one frame must carry this caption.
				WindowFrame frame = vs.Shell.Frames.Single(f => f.Caption == "ValleVan Export");
				Assert.True(frame.Form.Visible);
			}
		}

		/// <summary>
		/// The data designer asks 089's provider (created by its type name, as the provider's
		/// registration names it) for the default schema of a MySQLDriverCS connection: the
		/// provider opens it; its lookup is SQL Server's, so on MariaDB the value is the base one.
		/// </summary>
		[Fact]
		public void DataSourceProviderOpensTheConnectionForTheDefaultSchema()
		{
			// The database is recreated before each run so the connection below finds it.
			TestServer.Recreate("vs_tests");
			using (MySQLDriverCS.MySQLConnection connection = new MySQLDriverCS.MySQLConnection(TestServer.ConnectionString + ";Database=vs_tests"))
			{
				// The type is loaded by its assembly-qualified name, and true allows a non-public
				// parameterless constructor.
				Microsoft.VisualStudio.Data.DataSourceInformation information = (Microsoft.VisualStudio.Data.DataSourceInformation)Activator.CreateInstance(
					Type.GetType("MySQLDriverCS.DDXProvider.MySqlDataSourceInformation, MySQLDriverCS.DDXProvider"), true);
				// The connection is handed over unopened. Its state is checked only after the
				// lookup.
				information.Site = new Microsoft.VisualStudio.Data.DataConnection(connection);
				Assert.True(information.Contains("DefaultSchema"));
				Assert.Null(information["DefaultSchema"]);
				Assert.Equal(ConnectionState.Open, connection.State);
			}
		}

		[Fact]
		public void LayoutEditorOpensAComponentsLayout()
		{
			using (Example vs = new Example())
			{
				KnowledgeBaseProject kb = new KnowledgeBaseProject(vs.Folder);
				// CustomerId is marked as the key. The component's XML marks it as the key too.
				kb.AddAttribute("Customer", "CustomerId", GxType.gxtNumber, 6, "Customer").Key = true;
				kb.AddAttribute("Customer", "CustomerName", GxType.gxtCharacter, 40, "Name");
				kb.AddAttribute("Customer", "CustomerBirth", GxType.gxtDate, 8, "Birth date");
				KnowledgeBaseComponent component = new KnowledgeBaseComponent("Customer",
					"<Level><Name>Customer</Name><Attribute><Name>CustomerId</Name><Key/></Attribute>" +
					"<Attribute><Name>CustomerName</Name></Attribute><Attribute><Name>CustomerBirth</Name></Attribute></Level>", kb);
				vs.Load<Vallevan.Editors.Layout.LayoutEditor>();
				// The component is passed as the hierarchy, and "Customer" as the moniker.
				WindowFrame frame = vs.Open("Customer", typeof(Vallevan.Editors.Layout.EditorFactory).GUID, component);
				Vallevan.Editors.Layout.EditorPane pane = (Vallevan.Editors.Layout.EditorPane)frame.DocView;

				Assert.Equal("Customer", pane.Editor.Level.Name);
				string[] attributes = pane.Editor.Level.Items.Select(i => i.Name).ToArray();
				// The level's items follow the order of the Attribute elements in the component
				// XML.
				Assert.Equal(new[] { "CustomerId", "CustomerName", "CustomerBirth" }, attributes);
				Assert.NotNull(pane.Editor.RootForm);
				Example.Shot("031-layout-editor");
			}
		}

		[Fact]
		public void FacadeAddsGeneratedFilesToTheProjectFile()
		{
			using (Example vs = new Example())
			{
				string projectFile = vs.Write("Shop.csproj",
					"<Project ToolsVersion=\"3.5\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">\r\n" +
					"  <PropertyGroup>\r\n    <OutputType>Library</OutputType>\r\n    <AssemblyName>Shop</AssemblyName>\r\n  </PropertyGroup>\r\n" +
					"  <ItemGroup>\r\n    <Compile Include=\"Program.cs\" />\r\n  </ItemGroup>\r\n</Project>\r\n");
				vs.Write("Program.cs", "class Program { }");
				// Each kind of file is added to the project differently: the .cs file compiles,
				// the .xsd and .xml are embedded, and the Designer.cs is left out.
				string[] files = {
					vs.Write("CustomerDataSet.xsd", "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" />"),
					vs.Write("CustomerDataSet.cs", "partial class CustomerDataSet { }"),
					vs.Write("CustomerDataSet.Designer.cs", "partial class CustomerDataSet { }"),
					vs.Write("Framework.xml", "<Framework />") };
				// The shell is used as the DTE, so the project is loaded through its Solution.
				EnvDTE.Project project = ((EnvDTE.DTE)vs.Shell).Solution.AddFromFile(projectFile, false);

				using (VsProjectFacade facade = new VsProjectFacade(project))
				{
					Assert.True(facade.AddExistingFiles(files));
					Assert.True(facade.IsDocumentInProject(files[1]));
					// files[2] is the Designer.cs, which is not added.
					Assert.False(facade.IsDocumentInProject(files[2]));
				}
				// The project file is read only after the facade has been disposed.
				string saved = File.ReadAllText(projectFile);
				Assert.Contains("<Compile Include=\"CustomerDataSet.cs\"", saved);
				Assert.Contains("<EmbeddedResource Include=\"CustomerDataSet.xsd\"", saved);
				Assert.Contains("<EmbeddedResource Include=\"Framework.xml\"", saved);
				// No project entry names the Designer.cs file.
				Assert.DoesNotContain("Designer.cs", saved);
			}
		}

		/// <summary>
		/// The web forms designer sites a VallevanDataSource and creates its designer (064); Configure
		/// shows the dialog in a designer transaction, where the user picks 039's RoleDataAdapter and
		/// FillByRoleName; the designer gives the data set's views, their schema and sample rows,
		/// refreshes the schema, and its smart tag's "Create parameters" adds the fill method's parameter.
		/// </summary>
		[Fact]
		public void DataSourceDesignerConfiguresTheSourceAndGivesItsViews()
		{
			Vallevan.Web.DataSource.VallevanDataSource source = new Vallevan.Web.DataSource.VallevanDataSource();
			Type adapter = typeof(Vallevan.EnterpriseLibrary.Security.Database.DataAdapters.MySQL.RoleDataAdapter);
			// The host is given the adapter's assembly; the adapter type is later picked from the
			// dialog's component list.
			DesignerHost host = new DesignerHost(adapter.Assembly);
			Vallevan.Web.DataSource.Design.VallevanDataSourceDesigner designer = (Vallevan.Web.DataSource.Design.VallevanDataSourceDesigner)host.Add(source, "RoleSource");
			// Before it is configured, the source has no views.
			Assert.Empty(designer.GetViewNames());
			string changed = null;
			bool? committed = null;
			// These record which component changed and whether the transaction committed.
			// committed stays null if no transaction closes.
			host.ComponentChanged += (sender, e) => changed = ((IComponent)e.Component).Site.Name;
			host.TransactionClosed += (sender, e) => committed = e.TransactionCommitted;

			// Registered before Configure, which shows the modal dialog.
			Example.WhenShown<Vallevan.Web.DataSource.Design.VallevanDataSourceForm>(form =>
			{
				ComboBox methods = (ComboBox)form.Controls.Find("comboFillMethod", true)[0];
				((ComboBox)form.Controls.Find("comboBoxComponent", true)[0]).SelectedItem = adapter;
				// The fill method is chosen by exact name after the component is set.
				methods.SelectedIndex = methods.FindStringExact("FillByRoleName");
				Example.Shot("064-configure-dialog");
				form.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
			});
			designer.Configure();
			Assert.Equal("RoleSource", changed);
			Assert.True(committed);
			Assert.Equal("FillByRoleName", source.FillMethodName);

			Assert.Equal(new[] { "Role" }, designer.GetViewNames());
			// var holds the designer's view for the single "Role" table.
			var view = designer.GetView("Role");
			Assert.Equal(new[] { "RoleId Int32", "RoleName String", "RoleDescription String", "RoleIsAdministrator Boolean" },
				view.Schema.GetFields().Select(f => f.Name + " " + f.DataType.Name).ToArray());
			bool isSampleData;
			// Eight rows are asked for. Rows are sample data, and row 7, the last, holds 7,
			// "Databound", "Databound" and false across the four columns.
			DataView rows = (DataView)view.GetDesignTimeData(8, out isSampleData);
			Assert.True(isSampleData);
			Assert.Equal(new object[] { 7, "Databound", "Databound", false }, rows[7].Row.ItemArray);
			int refreshed = 0;
			designer.SchemaRefreshed += delegate { refreshed++; };
			designer.RefreshSchema(false);
			// One refresh raises SchemaRefreshed exactly once.
			Assert.Equal(1, refreshed);

			Assert.Equal(0, source.Parameters.Count);
			// The smart tag item is found by its display name in the designer's first action list.
			designer.ActionLists[0].GetSortedActionItems().Single(i => i.DisplayName == "Create parameters").Invoke();
			// The single parameter added is named after the fill method's roleName argument.
			Assert.Equal("roleName", source.Parameters.Cast<System.Web.UI.WebControls.Parameter>().Single().Name);
		}
	}
}
