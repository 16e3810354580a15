/*
 * Builds a two-column property panel on an owner control, with one right-aligned label and one
 * PropertyEditor per named property of a data object, stacked in rows. Construct must be called
 * once to create and place the controls; it runs LoadControls then InitControls inside a suspended
 * layout. The two dictionaries keyed by property name link each editor to its label, and each
 * label's visibility is set from its editor's. When an editor reports a change, the other editors
 * refresh, hidden rows are closed up by LayoutControls, and the builder raises its own ValueChange
 * event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using Jalnora.Common.Properties;
using Jalnora.Common.Controls.Properties;
using Jalnora.Common.Descriptors;
using PropertyValueChangedEventArgs = Jalnora.Common.Controls.Properties.PropertyValueChangedEventArgs;
using PropertyValueChangedEventHandler = Jalnora.Common.Controls.Properties.PropertyValueChangedEventHandler;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace Jalnora.Common.Controls.Descriptors
{
    public class PropertiesPanelBuilder
    {
        IPageDescriptor m_descriptor;
        private object m_Data;
        private Control m_OwnerControl;
        PanelConfiguration m_Configuration = new PanelConfiguration();
        IEnumerable<string> m_Properties;
        /// <summary>
        /// Keyed by property name, so a name listed twice makes Dictionary.Add throw in
        /// LoadControls.
        /// </summary>
        Dictionary<string, PropertyEditor> m_propertyControls = new Dictionary<string, PropertyEditor>();
        Dictionary<string, Label> m_labelControls = new Dictionary<string, Label>();

        public PanelConfiguration Configuration { get { return m_Configuration; } }

        public PropertiesPanelBuilder(Control control, object data, IEnumerable<string> properties)
        {
            m_Data = data;
            m_OwnerControl = control;
            m_Properties = properties;
        }

        #region public members

        /// <summary>
        /// Refreshes every editor and its label visibility but does not reposition rows, so a row
        /// that is newly hidden or shown keeps its old place until the next value change.
        /// </summary>
        public void Update()
        {            
            m_OwnerControl.SuspendLayout();
            
            foreach (PropertyEditor editor in m_propertyControls.Values)
            {
                editor.UpdateAppearance();
                UpdateLabels(editor);
            }
            m_OwnerControl.ResumeLayout(true);
        }

        void LoadControls()
        {
            m_propertyControls.Clear();
            m_labelControls.Clear();
            foreach (string propertyName in m_Properties)
            {
                PropertyEditor editor = new PropertyEditor(m_Data, propertyName);
                Label l = new Label();
                l.Text = editor.DisplayName;
                string property = propertyName;
                m_labelControls.Add(property, l);
                m_propertyControls.Add(property, editor);
                UpdateLabels(editor);
            }
        }

        void InitControls()
        {
            int top = 0;
            Graphics gr = m_OwnerControl.CreateGraphics();
            // The label column is as wide as the widest measured label, but never narrower than
            // PreferredControlLeft; with labels of 40 and 60 pixels and all margins zero it is 60,
            // so the labels sit at left 20 and 0 and, after a LabelSpacing of 10, the editors at
            // left 70.
            int maxwidth = Configuration.PreferredControlLeft;
            foreach (Label l in m_labelControls.Values)
            {
                l.RightToLeft = RightToLeft.Yes;                
                float size = gr.MeasureString(l.Text, l.Font).Width;
                l.Width = (int)size;
                if (size > maxwidth)
                {
                    maxwidth = (int)size;
                }
            }
            maxwidth += Configuration.LeftMargin;
            foreach (string property in m_Properties)
            {
                Label l = m_labelControls[property];
                l.Left = maxwidth - l.Width;
                // Rows are EditorHeight apart starting at TopMargin, and each label sits 4 pixels
                // lower than its editor; with the defaults, the second visible row's label is at
                // 30 + 10 + 4 = 44.
                l.Top = ((top) * Configuration.EditorHeight) + Configuration.TopMargin + 4;
                m_OwnerControl.Controls.Add(l);
                // Only visible rows advance the counter, so a hidden row shares the next row's
                // position.
                if (l.Visible) top++;
            }
            top = 0;
            maxwidth += Configuration.LabelSpacing;
            foreach (string property in m_Properties)
            {
                PropertyEditor editor = m_propertyControls[property];
                try
                {
                    editor.Width = Configuration.EditorWidth;
                    editor.Top = ((top) * Configuration.EditorHeight) + Configuration.TopMargin;
                    editor.Left = maxwidth;
                    editor.ValueChanged += new PropertyValueChangedEventHandler(editor_ValueChanged);
                    m_OwnerControl.Controls.Add(editor);
                    if (editor.Visible) top++;
                }
                catch
                {
                    // A failure on one property is traced and skipped, so the remaining editors
                    // are still placed.
                    Trace.TraceError("Fail to add " + property + " control");
                }
            }
        }

        void editor_ValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            m_OwnerControl.SuspendLayout();
            PropertyEditor currentEditor = sender as PropertyEditor;
            if (currentEditor != null)
            {
                foreach (PropertyEditor editor in m_propertyControls.Values)
                {
                    // The editor that raised the change is skipped; all the others refresh their
                    // appearance and label visibility.
                    if (editor.PropertyName != currentEditor.PropertyName)
                    {
                        editor.UpdateAppearance();
                        UpdateLabels(editor);
                    }
                }
                LayoutControls();
                m_OwnerControl.ResumeLayout(true);
            }
            OnValueChanged();
        }

        /// <summary>
        /// Recomputes row tops from visible editors only, so hiding an editor closes its gap;
        /// hidden editors and labels keep their previous Top.
        /// </summary>
        void LayoutControls()
        {
            int top = 0;
            foreach (string property in m_Properties)
            {
                PropertyEditor editor = m_propertyControls[property];
                if (editor.Visible)
                {
                    editor.Top = (top * Configuration.EditorHeight) + Configuration.TopMargin;
                    m_labelControls[property].Top = ((top * Configuration.EditorHeight) + Configuration.TopMargin + 4);
                    top++;
                }
            }
        }

        void UpdateLabels(PropertyEditor editor)
        {
            m_labelControls[editor.PropertyName].Visible = editor.Visible;
        }

        void InitializeComponent()
        {
            m_OwnerControl.SuspendLayout();
            LoadControls();
            InitControls();
            m_OwnerControl.ResumeLayout(false);
        }

        event EventHandler m_ValueChange;
        public event EventHandler ValueChange
        {
            add { m_ValueChange += value; }
            remove { m_ValueChange -= value; }
        }

        void OnValueChanged()
        {
            if (m_ValueChange != null)
            {
                m_ValueChange(this, new EventArgs());
            }
        }

        public IPageDescriptor Descriptor
        {
            get { return m_descriptor; }
            set { m_descriptor = value; }
        }


        #endregion

        public void Construct()
        {
            InitializeComponent();
        }
    }
}
