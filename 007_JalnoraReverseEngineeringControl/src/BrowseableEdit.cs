/*
 * A single labelled property editor that shows one of three inputs at a time: a text box, a combo
 * box or a check box. An optional "..." button fills the value from a file or folder dialog.
 * ControlType picks which input is visible, and LabelText and ControlSize lay out the label and
 * input widths. A value written through Text is copied into all three inputs but read back only
 * from the visible one. When the control is built around a CustomProperty, RefreshFromProperty
 * switches it to a combo box if the property's converter offers preset values, and key and focus
 * handlers raise TextChanged, Traversed and OnFocus to the host.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Jalnora.ReverseEngineering.Config;
using Jalnora.ReverseEngineering.Config.Properties;
using Jalnora.ReverseEngineering.Config.Util;
using Jalnora.ReverseEngineering.Core;

namespace Jalnora.ReverseEngineering.Controls
{
    /// <summary>
    /// Summary description for BrowseableEdit.
    /// </summary>
    public class BrowseableEdit : System.Windows.Forms.UserControl, IPropertyControl
    {
        /// <summary>
        /// Cleared only around the programmatic focus in RefreshFromProperty, so control_GotFocus
        /// does not raise OnFocus for a focus change the user did not make.
        /// </summary>
        private bool triggerOnFocus = true;

        CustomProperty associatedProperty;

        ControlSizes controlSize;

        ControlTypes controlType;

        BrowseTypes browseType;

        /// <summary>
        /// Where the input sits when a label is shown: directly right of the 112-pixel-wide label
        /// slot.
        /// </summary>
        Point defaultEditLocation;
        /// <summary>
        /// Widths are 185, 90 and 45 for Large, Medium and Small, all 21 high. currentEditSize
        /// holds whichever one ControlSize last picked and is applied again whenever a non-empty
        /// label is set.
        /// </summary>
        Size largeEditSize, mediumEditSize, smallEditSize, currentEditSize;
        Size defaultLabelSize;

        /// <summary>
        /// Backing value of the Enabled property that hides Control.Enabled; its setter pushes the
        /// value to every child input and to the button.
        /// </summary>
        bool enabled;
        /// <summary>
        /// editable and numericInput are read on every keypress by comboEdit_KeyPress, and
        /// concatenatePaths changes how a chosen file is written into Text.
        /// </summary>
        bool editable;
        bool numericInput;
        bool concatenatePaths;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor editBox;
        private Infragistics.Win.Misc.UltraButton browseButton;
        private System.Windows.Forms.OpenFileDialog openFileDlg;
        private System.Windows.Forms.Label label;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor comboBox;
        private System.Windows.Forms.FolderBrowserDialog openFolderDlg;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBox;
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Defaults to a large text box that browses for files; no label-driven layout is applied
        /// until LabelText is set.
        /// </summary>
        public BrowseableEdit()
        {
            InitializeComponent();

            controlType = ControlTypes.Edit;
            browseType = BrowseTypes.File;

            controlSize = ControlSizes.Large;
            defaultEditLocation = new Point(112,0);
            largeEditSize = new Size(185,21);
            mediumEditSize = new Size(90,21);
            smallEditSize = new Size(45,21);
            currentEditSize = largeEditSize;
            defaultLabelSize = new Size(112,21);

            enabled = true;
            editable = true;
            numericInput = false;
            concatenatePaths = false;

            associatedProperty = null;
        }

        /// <summary>
        /// Runs the default constructor first, then assigns the property before
        /// RefreshFromProperty, which does nothing while associatedProperty is null.
        /// </summary>
        public BrowseableEdit(CustomProperty property)
            : this()
        {
            associatedProperty = property;
            RefreshFromProperty();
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.editBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.browseButton = new Infragistics.Win.Misc.UltraButton();
            this.openFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.label = new System.Windows.Forms.Label();
            this.comboBox = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.openFolderDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.checkBox = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            ((System.ComponentModel.ISupportInitialize)(this.editBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // editBox
            // 
            this.editBox.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.editBox.Location = new System.Drawing.Point(104, 0);
            this.editBox.Name = "editBox";
            this.editBox.Size = new System.Drawing.Size(168, 21);
            this.editBox.TabIndex = 0;
            this.editBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboEdit_KeyPress);
            this.editBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboEdit_KeyDown);
            this.editBox.GotFocus += new System.EventHandler(this.control_GotFocus);
            // 
            // browseButton
            // 
            this.browseButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.browseButton.Location = new System.Drawing.Point(280, 0);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(24, 21);
            this.browseButton.TabIndex = 1;
            this.browseButton.Text = "...";
            this.browseButton.Visible = false;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // label
            // 
            this.label.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label.Location = new System.Drawing.Point(0, 0);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(96, 21);
            this.label.TabIndex = 2;
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label.Click += new System.EventHandler(this.label_Click);
            this.label.GotFocus += new System.EventHandler(this.control_GotFocus);
            // 
            // comboBox
            // 
            this.comboBox.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.comboBox.AutoComplete = true;
            this.comboBox.Location = new System.Drawing.Point(104, 0);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(168, 21);
            this.comboBox.TabIndex = 3;
            this.comboBox.Visible = false;
            this.comboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboEdit_KeyPress);
            this.comboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboEdit_KeyDown);
            this.comboBox.ValueChanged += new System.EventHandler(this.comboBox_ValueChanged);
            this.comboBox.GotFocus += new System.EventHandler(this.control_GotFocus);
            // 
            // checkBox
            // 
            this.checkBox.Location = new System.Drawing.Point(104, 4);
            this.checkBox.Name = "checkBox";
            this.checkBox.Size = new System.Drawing.Size(200, 16);
            this.checkBox.TabIndex = 4;
            this.checkBox.Visible = false;
            this.checkBox.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            this.checkBox.GotFocus += new System.EventHandler(this.control_GotFocus);
            // 
            // BrowseableEdit
            // 
            this.Controls.Add(this.checkBox);
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.label);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.editBox);
            this.Name = "BrowseableEdit";
            this.Size = new System.Drawing.Size(304, 24);
            this.EnabledChanged += new System.EventHandler(this.BrowseableEdit_EnabledChanged);
            ((System.ComponentModel.ISupportInitialize)(this.editBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBox)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        public event TextChangedEventHandler TextChanged;
        /// <summary>
        /// Raised with empty EventArgs, and only when at least one handler is attached; DoTraversed
        /// and DoOnFocus follow the same pattern.
        /// </summary>
        private void DoTextChanged()
        {
            if (TextChanged != null)
                TextChanged(this, new EventArgs());
        }

        public event TraversedEventHandler Traversed;
        private void DoTraversed()
        {
            if (Traversed != null)
                Traversed(this, new EventArgs());
        }

        public event OnFocusEventHandler OnFocus;
        private void DoOnFocus()
        {
            if (OnFocus != null)
                OnFocus(this, new EventArgs());
        }

        /// <summary>
        /// Applies only to the file dialog; folder browsing ignores it.
        /// </summary>
        public string Filter
        {
            set
            {
                openFileDlg.Filter = value;
            }
            get
            {
                return openFileDlg.Filter;
            }
        }

        /// <summary>
        /// Routed by the current BrowseType to either the file dialog title or the folder dialog
        /// description. Set BrowseType first, or the title lands on the dialog that will not be
        /// shown.
        /// </summary>
        public string DialogTitle
        {
            set
            {
                if (browseType == BrowseTypes.File)
                {
                    openFileDlg.Title = value;
                }
                else if (browseType == BrowseTypes.Folder)
                {
                    openFolderDlg.Description = value;
                }
            }
            get
            {
                if (browseType == BrowseTypes.File)
                {
                    return openFileDlg.Title;
                }
                else if (browseType == BrowseTypes.Folder)
                {
                    return openFolderDlg.Description;
                }
                // Reached only for a BrowseType other than File or Folder.
                return "";
            }
        }

        public bool ButtonVisible
        {
            set
            {
                browseButton.Visible = value;
            }
            get
            {
                return browseButton.Visible;
            }
        }

        /// <summary>
        /// comboEdit_KeyPress reads Editable and NumericInput for the text box and the combo box,
        /// not for the check box.
        /// </summary>
        public bool Editable
        {
            get { return editable; }
            set { editable = value; }
        }

        public bool NumericInput
        {
            get { return numericInput; }
            set { numericInput = value; }
        }

        public bool ConcatenatePaths
        {
            set { concatenatePaths = value; }
            get { return concatenatePaths; }
        }

        public CustomProperty AssociatedProperty
        {
            get
            {
                return associatedProperty;
            }
        }

        /// <summary>
        /// In CheckBox mode the caption is on the check box itself, so the text is read from there.
        /// </summary>
        public string LabelText
        {
            get
            {
                if (controlType != ControlTypes.CheckBox)
                    return label.Text;
                else
                    return checkBox.Text;
            }
            set
            {
                if (controlType != ControlTypes.CheckBox)
                {
                    label.Text = value;

                    // With no label text, the label shrinks to 0x0 and the inputs move to its spot
                    // at (0,0), widened by the 112-pixel label slot; for example, a Large input
                    // grows from 185 to 297 pixels.
                    if (label.Text.Equals(""))
                    {
                        editBox.Location = label.Location;
                        comboBox.Location = label.Location;
                        label.Size = new Size(0, 0);
                        editBox.Size = new Size(defaultLabelSize.Width + editBox.Size.Width, defaultLabelSize.Height);
                        comboBox.Size = new Size(defaultLabelSize.Width + comboBox.Size.Width, defaultLabelSize.Height);
                    }
                    else
                    {
                        // "Path" becomes "Path:" while "Path:" is left alone; the inputs then
                        // return to (112,0) at the width chosen by ControlSize.
                        if (!label.Text.EndsWith(":"))
                            label.Text += ":";
                        editBox.Location = defaultEditLocation;
                        comboBox.Location = defaultEditLocation;
                        label.Size = defaultLabelSize;
                        editBox.Size = currentEditSize;
                        comboBox.Size = currentEditSize;
					}
                }
                else
                {
                    // The separate label is blanked so only the check box caption shows, placed
                    // where an input would go.
                    label.Text = "";
                    checkBox.Text = value;
                    checkBox.Location = defaultEditLocation;
                }
            }
        }

        public ControlSizes ControlSize
        {
            get
            {
                return controlSize;
            }
            set
            {
                controlSize = value;
                // Maps Small, Medium and Large to the three stored sizes; any other value keeps
                // the previous currentEditSize.
                if (controlSize == ControlSizes.Small)
                {
                    currentEditSize = smallEditSize;
                }
                else if (controlSize == ControlSizes.Medium)
                {
                    currentEditSize = mediumEditSize;
                }
                else if (controlSize == ControlSizes.Large)
                {
                    currentEditSize = largeEditSize;
                }
                // This overwrites any widening done by an empty LabelText, so the final layout
                // depends on whether ControlSize or LabelText is set last.
                editBox.Size = currentEditSize;
                comboBox.Size = currentEditSize;

            }

        }

        public ControlTypes ControlType
        {
            get
            {
                return controlType;
            }
            set
            {
                // Each of the three types shows only its own input. The Text setter keeps the
                // value in all three, so switching type does not lose it.
                controlType = value;
                editBox.Visible = controlType == ControlTypes.Edit;
                comboBox.Visible = controlType == ControlTypes.ComboBox;
                checkBox.Visible = controlType == ControlTypes.CheckBox;
            }
        }

        public BrowseTypes BrowseType
        {
            get
            {
                return browseType;
            }
            set
            {
                browseType = value;
            }
        }

        /// <summary>
        /// Affects only the text box.
        /// </summary>
        public char PasswordChar
        {
            get
            {
                return editBox.PasswordChar;
            }
            set
            {
                editBox.PasswordChar = value;
            }
        }

        /// <summary>
        /// Hides Control.Enabled instead of overriding it, so code holding this as a plain Control
        /// reaches the base property instead.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
                editBox.Enabled = enabled;
                comboBox.Enabled = enabled;
                checkBox.Enabled = enabled;
                browseButton.Enabled = enabled;
            }
        }

        /// <summary>
        /// Reads false unless the control is in CheckBox mode, while the setter always updates the
        /// hidden check box.
        /// </summary>
        public bool Checked
        {
            get
            {
                if (controlType == ControlTypes.CheckBox)
                    return checkBox.Checked;
                return false;
            }
            set
            {
                checkBox.Checked = value;
            }
        }

        public override string Text
        {
            get
            {
                // In CheckBox mode the value comes from bool.ToString, giving "True" or "False".
                // The setter accepts these back because its comparison ignores case.
                if (controlType == ControlTypes.Edit)
                    return editBox.Text;
                else if (controlType == ControlTypes.ComboBox)
                    return comboBox.Text;
                else if (controlType == ControlTypes.CheckBox)
                    return checkBox.Checked.ToString();
                else
                    return "";
            }
            set
            {
                // The same value goes into all three inputs so it survives a later ControlType
                // change. The box is ticked only for "true" in any letter case, so "1" or "yes"
                // leave it unticked; TextChanged is then raised whichever input is visible.
                editBox.Text = value;
                comboBox.Text = value;
                checkBox.Checked = StringUtil.EqualsIgnoreCase(value, "true");
                DoTextChanged();
            }
        }

        /// <summary>
        /// The combo list is filled only through ClearItems and AddItem, which act on the combo box
        /// whether or not it is visible.
        /// </summary>
        public void ClearItems()
        {
            comboBox.Items.Clear();
        }
        public void AddItem(object item)
        {
            comboBox.Items.Add(item);
        }

        private void browseButton_Click(object sender, System.EventArgs e)
        {
            if (browseType == BrowseTypes.File)
            {
                // The starting folder comes from the text box whatever the ControlType; with empty
                // text the dialog keeps whatever InitialDirectory it already had.
                string initialDir = editBox.Text;

                if (!initialDir.Equals(""))
                {
                    // If the text contains a backslash, everything from the first backslash onward
                    // becomes the start folder; otherwise the DVG path from the files manager is
                    // used.
                    int pos = initialDir.IndexOf("\\");
                    if (pos != -1)
                    {
                        openFileDlg.InitialDirectory = initialDir.Substring(pos);
                    }
                    else
                    {
                        openFileDlg.InitialDirectory = DVGSystemClass.Instance.FilesManager.DVGPath;
                    }
                }

                if (openFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Replaces the value when concatenation is off or the current value is blank,
                    // and appends with a semicolon otherwise, so "a.txt" plus a pick of "b.txt"
                    // gives "a.txt;b.txt". Both branches go through the Text setter and raise
                    // TextChanged.
                    if (!concatenatePaths || Text.Trim().Equals(""))
                        Text = openFileDlg.FileName;
                    else if (concatenatePaths)
                        Text += ";" + openFileDlg.FileName;
                }
            }
            else if (browseType == BrowseTypes.Folder)
            {
                if (openFolderDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // A folder pick always replaces the value; concatenation is not applied here.
                    Text = openFolderDlg.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Whenever the base Enabled changes, pushes the stored flag, read through the hiding
        /// Enabled property, down to the children.
        /// </summary>
        private void BrowseableEdit_EnabledChanged(object sender, System.EventArgs e)
        {
            editBox.Enabled = Enabled;
            comboBox.Enabled = Enabled;
            checkBox.Enabled = Enabled;
            browseButton.Enabled = Enabled;
        }

        /// <summary>
        /// Combo value changes and check box toggles are reported through the same TextChanged
        /// event as programmatic Text writes.
        /// </summary>
        private void comboBox_ValueChanged(object sender, System.EventArgs e)
        {
            DoTextChanged();
        }

        private void comboEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A read-only control swallows every character, backspace included. KeyDown still
            // runs, so Tab still raises Traversed.
            if(!editable)
            {
                e.Handled = true;
                return;
            }

            if(numericInput)
            {
                // Each character is tested alone, so only the digits 0 to 9 pass. '-', '.' and ','
                // are blocked, which rules out signed or decimal input.
                System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("[0-9]");	
		
                // Check to see if it is an allowable keystroke:
                if (!re.IsMatch(e.KeyChar.ToString()))
                {
                    if (!e.KeyChar.ToString().Equals("\b"))	// Backspace
                        e.Handled = true;
                }
            }
        }

        private void comboEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Raised on Tab for the text box and combo box only; the check box has no KeyDown
            // handler here.
            if (e.KeyCode == Keys.Tab)
                DoTraversed();
        }

        /// <summary>
        /// Clicking the label focuses the visible input, as if the label were bound to its field.
        /// </summary>
        private void label_Click(object sender, System.EventArgs e)
        {
            SetFocusSafe();
        }

        private void checkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            DoTextChanged();
        }

        /// <summary>
        /// Hides Control.Invoke(Delegate) with a version that runs the delegate on the UI thread
        /// and waits for it to finish, discarding its return value.
        /// </summary>
        public void Invoke(Delegate method)
        {
            base.Invoke(method);
        }

        public void RefreshFromProperty()
        {
            if (associatedProperty != null)
            {
                // La propiedad puede tener asociado un Converter.
                // Si este Converter tiene Valores prestablecidos, el control asociado se convertira en un Combo.
                bool isComboBox = false;

                if (associatedProperty.Converter != null)
                {
                    // Treats the converter as a CustomStringConverter; an empty values array
                    // leaves the current ControlType unchanged.
                    string[] convertedValues = ((CustomStringConverter)associatedProperty.Converter).GetValuesArray();

                    if (convertedValues.Length > 0)
                    {
                        isComboBox = true;
                        ControlType = ControlTypes.ComboBox;
                    }
                }

                // Runs after any switch to ComboBox, so the control is already in its final mode
                // at this point.
                associatedProperty.RefreshControlProperties();

                if (isComboBox)
                {
                    // Focuses the combo with OnFocus suppressed, then restores the flag so later
                    // user focus changes are reported again.
                    triggerOnFocus = false;
                    comboBox.Focus();
                    triggerOnFocus = true;
                }
            }
        }

        /// <summary>
        /// Focuses whichever input matches ControlType; the label and browse button are never
        /// targets.
        /// </summary>
        public void SetFocusSafe()
        {
            if (controlType == ControlTypes.Edit)
                editBox.Focus();
            else if (controlType == ControlTypes.ComboBox)
                comboBox.Focus();
            else if (controlType == ControlTypes.CheckBox)
                checkBox.Focus();
        }

        /// <summary>
        /// The label, text box, combo box and check box all share this handler, so focus entering
        /// any of them raises a single OnFocus for the whole control.
        /// </summary>
        private void control_GotFocus(object sender, EventArgs e)
        {
            if (triggerOnFocus)
            {
                DoOnFocus();
            }
        }

        public delegate void OnFocusEventHandler(object sender, System.EventArgs e);
        public delegate void PropertyChanged();
        public delegate void TextChangedEventHandler(object sender, System.EventArgs e);
        public delegate void TraversedEventHandler(object sender, System.EventArgs e);

        #region IPropertyControl Members

        /// <summary>
        /// Explicit interface implementation that forwards to Control.Visible, so IPropertyControl
        /// callers can show or hide the whole composite.
        /// </summary>
        bool Jalnora.ReverseEngineering.Config.IPropertyControl.Visible
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }

        #endregion
    }
}
