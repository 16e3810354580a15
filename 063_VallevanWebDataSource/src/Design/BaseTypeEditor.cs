using System;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace Vallevan.Web.DataSource.Design
{
    /// <summary>
    /// This is and internal class, used as an implementation of the TypeEditor
    /// for Fill Methods and DataAdapters' selection. Uses a ListBox as an Editor.
    /// If this behaviour does not suit your needs, you can override "EditValue" 
    /// on every inheritee or override the whole class.
    /// </summary>
    public abstract class BaseTypeEditor : UITypeEditor {

        /// <summary>
        /// Set on each EditValue call and read by the selection handler to close the drop-down; one
        /// editor instance serves one drop-down at a time.
        /// </summary>
        IWindowsFormsEditorService edSvc = null; // reference to the editor service

        /// <summary>
        /// UITypeEditor's EditValue, Overridden to use a ListBox control as the UI
        /// component.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value) {
            // safety
            if (context == null || provider == null || context.Instance == null) {
                // Without a context, provider or edited instance there is no list to offer, so the
                // base editor's behaviour (returning the value unchanged) is used.
                return base.EditValue(context, provider, value);
            }

            // get the IWindowsFormsEditorService object from the provider
            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            // safty check again!
            if (edSvc == null) {
                return base.EditValue(context, provider, value);
            }

            // now we can start our work!
            using (ListBox listBox = new ListBox()) {
                // first set up all needed properties on the ListBox
                SetUpListBox(context, listBox);

                // sets the currnet object as selected
                listBox.SelectedItem = value;

                // displays the listbox
                edSvc.DropDownControl(listBox);
                
                // stores the new value to corresponding property
                value = listBox.SelectedItem;
            }

            // If the user closes the drop-down without choosing, SelectedItem still holds the
            // preselected value, so the property keeps its old value.
            return value;
        }


        /// <summary>
        /// Returns the values offered in the drop-down list.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public abstract IList<object> GetValueList(ITypeDescriptorContext context);

        /// <summary>
        /// UITypeEditor's GetEditStyle implementation.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) {
            if (context != null && context.Instance != null) {
                return UITypeEditorEditStyle.DropDown;
            }

            return UITypeEditorEditStyle.None;
        }

        /// <summary>
        /// Method for setup the ListBox's properties
        /// </summary>
        /// <param name="context"></param>
        /// <param name="listBox"></param>
        private void SetUpListBox(ITypeDescriptorContext context, ListBox listBox) {
            // Height allows one spare row beyond the item count: 3 items at an ItemHeight of 13
            // give 52 pixels.
            IList<object> typeList = GetValueList(context);

            // fist ajust the height and with
            int height = (typeList.Count + 1) * listBox.ItemHeight;

            // safety
            if (height == 0 || height > 200) {
                // An empty list would give only one row, but a zero height or anything above 200
                // pixels is clamped to 200.
                height = 200;
            }

            // ajust the listbox's size
            listBox.Height = height;

            // Sorting is set before the data source is bound, so the items appear in alphabetical
            // order.
            listBox.Sorted = true;
            // Subscribe the "Change Value" event so the UI get
            // closed, as on a combo UI component.
            listBox.SelectedIndexChanged += new EventHandler(listBox_SelectedIndexChanged);

            // set values based on the previous ajusts
            listBox.DataSource = typeList;
        }

        /// <summary>
        /// Closes the listbox on value changed, just like a normal ComboBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBox_SelectedIndexChanged(object sender, EventArgs e) {
            // Selecting an item closes the drop-down at once, which lets a single click commit the
            // value as a combo box would.
            if (edSvc != null) {
                edSvc.CloseDropDown();
            }
        }

    }
}
