/*
 * Declares ActionEditor as an internal partial class with an empty public constructor.
 */
namespace ActionEditorControl
{
    internal partial class ActionEditor
    {
        public ActionEditor() { }
    }
}
