/*
 * Shows a property's standard values in a drop-down list box through the Windows Forms editor
 * service and returns the item the user picks. The owning PropertyEditor supplies the values,
 * their display text and the bounds used for sizing. The list box and the editor service are
 * obtained on the first edit and reused on later ones, while the items are refilled on every edit.
 * A selection change closes the drop-down, so a single click commits the choice.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing;
using System;

namespace Jalnora.Common.Controls.Properties
{
    class StandardValuesUIEditor : UITypeEditor
    {
        private PropertyEditor m_editor;
        private StandardValuesListBox m_listbox;
        /// <summary>
        /// Taken from the first provider that returns one and kept for later edits.
        /// </summary>
        private IWindowsFormsEditorService m_editorService;

        public StandardValuesUIEditor(PropertyEditor editor)
        {
            m_editor = editor;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Returns the list box selection once the drop-down closes, or the incoming value when no
        /// editor service is available or nothing is selected.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (m_editorService == null)
            {
                m_editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            }
            if (m_editorService != null)
            {
                if (m_listbox == null)
                {
                    m_listbox = new StandardValuesListBox(m_editor);
                    m_listbox.SelectedIndexChanged += new EventHandler(OnListBoxChanged);
                }
                object[] standardValues = m_editor.GetStandardValues();
                m_listbox.Items.Clear();
                int maxwidth = 0;
                Font font = m_listbox.Font;
                Graphics graphics = m_listbox.CreateGraphics();
                foreach (object item in standardValues)
                {
                    // A value already in the list is added only once; Contains compares by the
                    // items' equality.
                    if (!m_listbox.Items.Contains(item))
                    {
                        string value_as_text = m_editor.GetValueAsText(item);
                        // Text width is measured only when ShowPreviewOnly is off; otherwise
                        // maxwidth stays 0 and the editor's bounds width decides the list width.
                        if (!m_editor.ShowPreviewOnly)
                        {
                            maxwidth = (int)Math.Max((float)maxwidth, graphics.MeasureString(value_as_text, font).Width);
                        }
                        m_listbox.Items.Add(item);
                    }
                }
                if (m_editor.m_paintValueSupported)
                {
                    // Widens the measured width by 24 pixels when the editor paints values.
                    maxwidth += 24;
                }
                {
                    Rectangle bounds = m_editor.Bounds;
                    m_listbox.SelectedItem = value;
                    // Preferred height is capped at 200 pixels but kept at least one font row plus
                    // 2; for example, a preferred height of 350 gives 200.
                    m_listbox.Height = Math.Max(font.Height + 2, Math.Min(200, m_listbox.PreferredHeight));

                    m_listbox.Width = Math.Max(maxwidth, bounds.Width);
                    // DropDownControl blocks until the drop-down closes, which OnListBoxChanged
                    // triggers when the selection changes.
                    m_editorService.DropDownControl(m_listbox);
                    if (m_listbox.SelectedItem != null)
                    {
                        return m_listbox.SelectedItem;
                    }
                    return value;
                }
            }
            return value;
        }

        private void OnListBoxChanged(object sender, EventArgs e)
        {
            m_editorService.CloseDropDown();
        }
    }
}
