/*
 * Package that, when the shell initializes it, registers one EditorFactory built with itself;
 * GuidList exposes that factory's GUID, read from its type.
 */
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;

namespace Vallevan.Editors.Layout
{
	/// <summary>
	/// The package of the business component layout editor.
	/// </summary>
	[Guid("71868f35-5f9a-4162-bc2b-774d3e17a607")]
	[DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\9.0")]
	public sealed class LayoutEditor : Package
	{
		protected override void Initialize()
		{
			base.Initialize();
			RegisterEditorFactory(new EditorFactory(this));
		}
	}

	internal class GuidList
	{
		public static readonly System.Guid guidEditorFactory = typeof(EditorFactory).GUID;
	}
}
