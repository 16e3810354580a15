/*
 * A composite control that pairs a caption Label with an editor chosen from an attribute's data
 * type. Setting AttributeItem classifies the attribute with GetControlType and replaces any
 * earlier editor with one from CreateEditor. It then sizes the editor from UISettings, takes the
 * caption from the description and calls ArrangeParts. Spacing and LabelPosition call ArrangeParts
 * again to move the editor relative to the label. GetControlType is static, so callers can
 * classify an attribute without a control. The metadata members keep a string in the public
 * Metadata field and report the type "ATTRIBUTECONTROL".
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Vallevan.AbstractRepresentation.BC;
using Vallevan.Editors.Layout.Editor.Toolbox;
using Vallevan.Layouts.AbstractRepresentation;
using Vallevan.LayoutEditor.Controls;
using Vallevan.Patterns;
using Jalnora.Common.Properties;
using Interop.Vallevan;

namespace Vallevan.Editors.Layout.Controls
{
    /// <summary>
    /// A field bound to an attribute: its caption and the editor its data type calls for, the
    /// caption beside it (Horizontal), above it (Vertical) or hidden (None).
    /// </summary>
    public class AttributeControl : UserControl, ILabelControlComponent, ISelectableControl, IVisitable, ISupportMetadata
    {
        private AttributeItem attributeItem;
        private System.Windows.Forms.Label label = new System.Windows.Forms.Label();
        /// <summary>
        /// The editor stays null until AttributeItem is set; ArrangeParts only places the label
        /// while it is null.
        /// </summary>
        private Control control;
        private ControlType controlType;
        /// <summary>
        /// Gap between label and editor; ArrangeParts truncates it to an int, so 3.7 gives 3.
        /// </summary>
        private float spacing = 3;
        private AnchorStyles align = AnchorStyles.Top | AnchorStyles.Left;
        private LabelPosition labelPosition = LabelPosition.Horizontal;

        public string Metadata;

        public AttributeControl()
        {
            // AutoSize lets the control grow to enclose both the label and the editor wherever
            // ArrangeParts puts them.
            AutoSize = true;
            label.AutoSize = true;
            Controls.Add(label);
        }

        public AttributeItem AttributeItem
        {
            get { return attributeItem; }
            set
            {
                attributeItem = value;
                string editorName;
                // The value must not be null, because GetControlType reads its properties straight
                // away.
                controlType = GetControlType(value, out editorName);
                if (control != null)
                    Controls.Remove(control);
                control = CreateEditor(controlType);
                control.Name = editorName;
                Vallevan.Editors.Layout.Settings.UISettings uiSettings = new Vallevan.Editors.Layout.Settings.UISettings();
                control.Size = uiSettings.GetControlSize(value);
                Controls.Add(control);
                label.Text = value.Description;
                ArrangeParts();
            }
        }

        public ILabelControlComponent Component
        {
            get { return this; }
        }

        public System.Windows.Forms.Label Label
        {
            get { return label; }
        }

        public Control Control
        {
            get { return control; }
        }

        public ControlType ControlType
        {
            get { return controlType; }
            // Setting this only stores the value; the editor is replaced only when AttributeItem
            // is set.
            set { controlType = value; }
        }

        public float Spacing
        {
            get { return spacing; }
            set { spacing = value; ArrangeParts(); }
        }

        public AnchorStyles Align
        {
            get { return align; }
            // The value is also applied as Anchor, so the control's placement inside its parent
            // cell follows it.
            set { align = value; Anchor = value; }
        }

        public LabelPosition LabelPosition
        {
            get { return labelPosition; }
            set { labelPosition = value; ArrangeParts(); }
        }

        private void ArrangeParts()
        {
            // With None the label is hidden and the editor goes to the origin, through the final
            // else.
            label.Visible = labelPosition != LabelPosition.None;
            label.Location = new System.Drawing.Point(0, 0);
            if (control == null)
                return;
            // Example: a label with PreferredWidth 40, PreferredHeight 13 and spacing 3 puts the
            // editor at (43, 0) when Horizontal and at (0, 16) when Vertical.
            if (labelPosition == LabelPosition.Vertical)
                control.Location = new System.Drawing.Point(0, label.PreferredHeight + (int)spacing);
            else if (labelPosition == LabelPosition.Horizontal)
                control.Location = new System.Drawing.Point(label.PreferredWidth + (int)spacing, 0);
            else
                control.Location = new System.Drawing.Point(0, 0);
        }

        /// <summary>
        /// Picks the editor for the attribute; editorName is the name of the editor's class.
        /// </summary>
        public static ControlType GetControlType(AttributeItem attribute, out string editorName)
        {
            ControlType type;
            // The checks run in order and the first match wins: a boolean enumeration becomes
            // Check, not Combo, and a date formula becomes DateTimePicker, not Label. For blobs,
            // MimeType is lowercased, so it must not be null.
            if (attribute.DataType == GxDataType.GxBoolean)
                type = ControlType.Check;
            else if (attribute.IsEnumeration)
                type = ControlType.Combo;
            else if (attribute.DataType == GxDataType.GxBlob && attribute.MimeType.ToLower().Contains("image"))
                type = ControlType.Image;
            else if (attribute.DataType == GxDataType.GxDate || attribute.DataType == GxDataType.GxDateTime)
                type = ControlType.DateTimePicker;
            else if (attribute.DataType == GxDataType.GxText)
                type = ControlType.TextArea;
            else if (attribute.Formula)
                type = ControlType.Label;
            else if (attribute.Kind == AttributeKind.ForeignKey)
                type = ControlType.Prompt;
            else
                type = ControlType.TextBox;
            // TextArea and Prompt both fall to the default TextBox in GetEditorType, so editorName
            // is "TextBox" for them.
            editorName = GetEditorType(type).Name;
            return type;
        }

        private static Type GetEditorType(ControlType type)
        {
            switch (type)
            {
                case ControlType.Check:
                    return typeof(CheckBox);
                case ControlType.Combo:
                    return typeof(ComboBox);
                case ControlType.Image:
                    return typeof(PictureBox);
                case ControlType.DateTimePicker:
                    return typeof(DateTimePicker);
                case ControlType.Label:
                    return typeof(System.Windows.Forms.Label);
                default:
                    return typeof(TextBox);
            }
        }

        private static Control CreateEditor(ControlType type)
        {
            // Activator needs a public parameterless constructor, which each of these Windows
            // Forms control classes has.
            Control editor = (Control)Activator.CreateInstance(GetEditorType(type));
            if (type == ControlType.TextArea)
                ((TextBox)editor).Multiline = true;
            return editor;
        }

        public object GetSelection()
        {
            return new PropertyAdapter(this, new string[] { "Name", "LabelPosition", "Align", "ColumnSpan", "RowSpan" });
        }

        public void Accept(IVisitor visitor)
        {
            visitor.Visit(this);
        }

        #region ISupportMetadata Members

        public object GetBuiltInProperties()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public object GetCustomProperties()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string GetMetadata()
        {
            return Metadata;
        }

        public void GetMetadataName(ref string NewName)
        {
            // Reports the control's Windows Forms Name as its metadata name.
            NewName = Name;
        }

        [CLSCompliant(false)]
        public void GetMetadataOwner(ref ISupportMetadata ppParent)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void GetMetadataType(ref string pVal)
        {
            pVal = "ATTRIBUTECONTROL";
        }

        public void SetMetadata(string metadata, int globalInfo, int converting)
        {
            // Only the string is kept; globalInfo and converting are ignored.
            Metadata = metadata;
        }

        #endregion
    }
}
