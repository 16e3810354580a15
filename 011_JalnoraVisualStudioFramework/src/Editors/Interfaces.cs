using System.Collections;

namespace Jalnora.VisualStudio.Framework.Editors
{
	/// <summary>
	/// The editor window as its control sees it.
	/// </summary>
	public interface IVsEditor
	{
		/// <summary>
		/// Shows the selected objects in the Properties window.
		/// </summary>
		void OnSelectionChange(ICollection selectableObjects, ICollection selectedObjects);
	}

	/// <summary>
	/// A control that edits a document: it loads the file, tells whether it changed and saves it.
	/// </summary>
	public interface IEditorInitializable
	{
		void SetParent(IVsEditor parent);
		void Initialize(string fileName);
		bool IsDirty { get; }
		void Save(string fileName);
	}
}
