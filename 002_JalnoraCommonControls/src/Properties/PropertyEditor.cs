/*
 * Edits one property of an object through the component model. Given an object and a property
 * name, which may be a dotted path, it resolves the PropertyDescriptor together with its
 * TypeConverter and UITypeEditor. It then builds child controls: a text box, a check box for bool,
 * an editor button and a paint-value preview. Typed text is parsed by the converter and committed
 * through the Value setter, which writes via the descriptor, reads the value back, refreshes the
 * children and raises ValueChanged. Changes to the converter or editor pass through
 * OnConverterOrEditorChanged, which recomputes the button, preview and editability flags before
 * re-layout. StandardValuesListBox draws standard values with the same text and swatch rules.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Jalnora.Common.Properties;
using System.Runtime.CompilerServices;

namespace Jalnora.Common.Controls.Properties
{
	public class PropertyEditor : Control
	{
		/// <summary>
		/// Swatch width in pixels when the preview is not stretched; StandardValuesListBox uses the
		/// same width so list swatches match the control's.
		/// </summary>
		internal const int PAINT_VALUE_WIDTH = 20;

		/// <summary>
		/// When true, AdjustHeight and SetBoundsCore force the height to PreferredHeight.
		/// </summary>
		private bool m_autoSize;
		private Type m_editedType;
		private UITypeEditor m_typeEditor;
		/// <summary>
		/// Cached value, not live: refreshed only by UpdateAppearance and the Value setter.
		/// </summary>
		private object m_currentValue;
		/// <summary>
		/// May be replaced by a custom descriptor's property owner, or by InnerDiscovery with the
		/// nested object a dotted name leads to.
		/// </summary>
		private object m_selectedObject;
		private string m_propertyName;
        private string m_displayName;
		internal TextBox m_textBox;
		private EditorButton m_editorButton;
		private PreviewControl m_previewControl;
		private CheckBox m_checkBox;
        private BorderStyle m_borderStyle = BorderStyle.Fixed3D;

		/// <summary>
		/// True when the UI editor has a non-None edit style or a non-empty standard-value list
		/// exists; controls the editor button and Alt+Down.
		/// </summary>
		private bool m_hasButton;
		private EditorService m_editorService;
		/// <summary>
		/// Internal so StandardValuesListBox can decide whether to paint swatches.
		/// </summary>
		internal bool m_paintValueSupported;
		private bool m_hasStandardValues;
		private bool m_showPreviewOnly;

		/// <summary>
		/// Context handed to every converter and editor call; built in Reload, so it stays null
		/// until a descriptor is found.
		/// </summary>
		private ITypeDescriptorContext m_context;

		private PropertyDescriptorCollection m_PropertyDescriptorCollection;
		PropertyDescriptor m_propDescriptor;

		private TypeConverter m_converter;
		/// <summary>
		/// Created lazily by DropEditor and reused for later drop-downs.
		/// </summary>
		private StandardValuesUIEditor m_standardValuesUIEditor;

        public event PropertyValueChangedEventHandler ValueChanged;
        public event PropertyCauseDependantValidation HasDependant;

        /// <summary>
        /// Exposed through ControlVisible; records Visible right after UpdateAppearance set it from
        /// the Browsable attribute.
        /// </summary>
        private bool m_controlVisible;

        #region constructors

		/// <summary>
		/// SelectedObject's Reload does nothing while the name is still null, so the real build
		/// happens when PropertyName is assigned second.
		/// </summary>
		public PropertyEditor(object data, string propName) : this()
		{
			this.SelectedObject = data;
			this.PropertyName = propName;
		}

        /// <summary>
        /// The SelectedObject setter ignores null, so this creates no children; the control stays
        /// empty until Reload finds a descriptor.
        /// </summary>
        public PropertyEditor()
        {
            this.SelectedObject = null;
        }

		#endregion

        #region reload

        /// <summary>
        /// Looks up the last segment of the name with case-insensitive Find; e.g. "Font.Size"
        /// searches "Size" on the object InnerDiscovery left in m_selectedObject. If no descriptor
        /// matches, nothing is rebuilt. BuildControl must run before UpdateAppearance and
        /// OnConverterOrEditorChanged, because both dereference the child controls.
        /// </summary>
        public void Reload()
        {
            if (this.m_selectedObject != null && m_propertyName != null)
            {
                // Descriptor lookups and SetValue must target the object that really owns the
                // properties, not the custom descriptor wrapper.
                if (this.m_selectedObject is ICustomTypeDescriptor)
                    m_selectedObject = ((ICustomTypeDescriptor)m_selectedObject).GetPropertyOwner(null);
                
                this.m_PropertyDescriptorCollection = TypeDescriptor.GetProperties(m_selectedObject);

                string name = m_propertyName;
                // IndexOf greater than zero means a dot after the first character; a name starting
                // with a dot is left whole.
                if (name.IndexOf(".") > 0)
                    name = name.Substring(name.LastIndexOf(".") + 1);

                m_propDescriptor = this.m_PropertyDescriptorCollection.Find(name, true);

                if (m_propDescriptor != null)
                {
                    this.m_converter = m_propDescriptor.Converter;
                    this.m_context = new TypeDescriptorContext(m_propDescriptor, this.m_selectedObject);
                    // Provisional value; OnConverterOrEditorChanged recomputes it and also
                    // requires the list to be non-empty.
                    this.m_hasStandardValues = m_converter.GetStandardValuesSupported(m_context);
                    this.m_editedType = m_propDescriptor.PropertyType;
                    // Null when the property has no UI editor, leaving the converter alone to
                    // drive editing.
                    this.m_typeEditor = (UITypeEditor)m_propDescriptor.GetEditor(typeof(UITypeEditor));
                    this.m_displayName = m_propDescriptor.DisplayName;
                    this.BuildControl();
                    this.UpdateAppearance();
                    this.OnConverterOrEditorChanged();
                }
            }
        }

        /// <summary>
        /// Pushes the cached value into the children, then re-resolves the descriptor so the
        /// ReadOnly and Browsable attributes are read fresh. The ReadOnly setter has no effect
        /// while the text box is missing.
        /// </summary>
        public void UpdateAppearance()
        {
            if(m_propDescriptor != null)
                this.m_currentValue = m_propDescriptor.GetValue(m_selectedObject);

            this.UpdateControlWithValue();

            m_PropertyDescriptorCollection = TypeDescriptor.GetProperties(m_selectedObject);

            string name = m_propertyName;
            if (name.IndexOf(".") > 0)
                name = name.Substring(name.LastIndexOf(".") + 1);

            m_propDescriptor = this.m_PropertyDescriptorCollection.Find(name, true);

            this.ReadOnly = this.isReadOnly();
            this.Visible = this.isBrowsable();
            m_controlVisible = Visible;
        }

        /// <summary>
        /// Recreates all four children each time Reload succeeds. When a text box already exists,
        /// the old preview, text box, button and check box are disposed, which relies on all four
        /// having been created together. Reload has already stored the property type, so assigning
        /// EditedType here only runs the null and equality checks. The descriptor's own converter
        /// and editor therefore stay in place.
        /// </summary>
        public void BuildControl()
        {
            // Selectable lets the host take focus and pass it on in OnGotFocus; FixedHeight
            // matches AutoSize starting as true.
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.FixedHeight, true);

            this.m_autoSize = true;

            SuspendLayout();

            if (m_textBox != null)
            {
                m_previewControl.Dispose();
                m_textBox.Dispose();
                m_editorButton.Dispose();
                m_checkBox.Dispose();
            }

            m_textBox = new TextBox();
            InitTextBox();

            m_checkBox = new CheckBox();
            InitCheckBox();

            m_editorButton = new EditorButton();
            m_editorButton.Click += new EventHandler(ButtonClicked);

            m_previewControl = new PreviewControl(this);
            m_previewControl.Click += new EventHandler(PreviewControlClicked);

            this.Controls.AddRange(new Control[] {	m_previewControl, 
													m_textBox,
													m_editorButton,
													m_checkBox});

            // Owned by this control; DropEditor passes it to UITypeEditor.EditValue, and
            // ValidateValue, OnValidating and OnLeave close or hide it.
            m_editorService = new EditorService(this);

            this.EditedType = m_editedType;

            ResumeLayout();
        }

        #endregion

        #region dependant fields
        /// <summary>
        /// Relays a dependant notification to HasDependant subscribers when any are attached.
        /// </summary>
        private void PropertyEditor_OnHasDependant(object sender, PropertyValueChangedArgs e)
        {
            if (HasDependant != null)
                HasDependant(sender, e);
        }
        #endregion

        #region is read only/visible
        /// <summary>
        /// A missing descriptor counts as read-only. The first ReadOnlyAttribute found decides. A
        /// value implementing ICollection stays editable even under ReadOnly(true). Without the
        /// attribute the property is editable.
        /// </summary>
        private bool isReadOnly()
        {
            if (m_propDescriptor == null)
                return true;

            foreach (object attrib in m_propDescriptor.Attributes)
            {
                if (attrib is ReadOnlyAttribute)
                {
                    ReadOnlyAttribute roa = attrib as ReadOnlyAttribute;
                    return roa.IsReadOnly && !(m_currentValue is ICollection);
                }
            }

            return false;
        }

        /// <summary>
        /// A missing descriptor hides the control; the first BrowsableAttribute decides, and
        /// without one the control is visible.
        /// </summary>
        private bool isBrowsable()
        {
            if (m_propDescriptor == null)
                return false;

            foreach (object attrib in m_propDescriptor.Attributes)
            {
                if (attrib is BrowsableAttribute)
                {
                    BrowsableAttribute roa = attrib as BrowsableAttribute;
                    return roa.Browsable;
                }
            }

            return true;
        }

        #endregion

        #region checkbox & textbox
        /// <summary>
        /// With CausesValidation false, moving focus onto the check box does not raise Validating
        /// on the control losing focus; each toggle writes straight through Value.
        /// </summary>
        private void InitCheckBox()
        {
            m_checkBox.CausesValidation = false;
            m_checkBox.CheckedChanged += new EventHandler(BoolCheckedChanged);
        }

		/// <summary>
		/// The boxed bool passes Value's type check because the check box is only shown when
		/// EditedType is bool.
		/// </summary>
		private void BoolCheckedChanged(object sender, EventArgs e)
		{
			this.Value = m_checkBox.Checked;
		}


		/// <summary>
		/// The text box is borderless because the host draws the border through CreateParams. Its
		/// key, text, validation and focus events are re-raised as the host's own, so the overrides
		/// and handlers on PropertyEditor see typing in the child.
		/// </summary>
		private void InitTextBox()
		{
			m_textBox.AcceptsReturn = false;
			m_textBox.AcceptsTab = false;
			m_textBox.AutoSize = false;
			m_textBox.CausesValidation = false;
			m_textBox.BorderStyle = BorderStyle.None;

			m_textBox.KeyDown += new KeyEventHandler(TextBoxKeyDown);
			m_textBox.KeyUp += new KeyEventHandler(TextBoxKeyUp);
			m_textBox.KeyPress += new KeyPressEventHandler(TextBoxKeyPress);
			m_textBox.TextChanged += new EventHandler(TextBoxTextChanged);
			m_textBox.Validating += new CancelEventHandler(TextBoxValidating);
			m_textBox.Validated += new EventHandler(TextBoxValidated);
			m_textBox.GotFocus += new EventHandler(TextBoxGotFocus);
			m_textBox.LostFocus += new EventHandler(TextBoxLostFocus);
		}

		/// <summary>
		/// Reset method matched to ForeColor by the designer's naming convention.
		/// </summary>
		private void ResetForeColor()
		{
			ForeColor = SystemColors.WindowText;
		}

		/// <summary>
		/// Reset method matched to BackColor by the designer's naming convention.
		/// </summary>
		private void ResetBackColor()
		{
			BackColor = SystemColors.Window;
		}

		#endregion

		#region apearance

		/// <summary>
		/// Windows draws the border: Fixed3D adds the client-edge extended style, FixedSingle adds
		/// the plain border style, and None adds neither. The BorderStyle setter calls UpdateStyles
		/// so a change is applied.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				const int WS_EX_CLIENTEDGE = 0x00000200;
				const int WS_BORDER = 0x00800000;

				CreateParams createParams = base.CreateParams;

				switch (m_borderStyle)
				{
					case BorderStyle.Fixed3D:
						createParams.ExStyle |= WS_EX_CLIENTEDGE;
						break;
					case BorderStyle.FixedSingle:
						createParams.Style |= WS_BORDER;
						break;
				}

				return createParams;
			}
		}

		#endregion

		#region Properties

        public PropertyDescriptor PropDescriptor
        {
            get { return m_propDescriptor; }
        }

		/// <summary>
		/// Toggling re-applies the height and the FixedHeight style, so the height cannot be
		/// changed while AutoSize is on.
		/// </summary>
		[DefaultValue(true)]
		public override bool AutoSize
		{
			get
			{
				return m_autoSize;
			}
			set
			{
				if (value != m_autoSize)
				{
					m_autoSize = value;
					AdjustHeight();
					SetStyle(ControlStyles.FixedHeight, value);
					OnAutoSizeChanged(EventArgs.Empty);
				}
			}
		}

		#region editor
		/// <summary>
		/// Converter text of the cached value; empty for null.
		/// </summary>
		public string ValueAsText
		{
			get
			{
				return GetValueAsText(Value);
			}
		}
		#endregion

		#region appearance
		/// <summary>
		/// For non-bool types the text box colour stands for the control's; bool uses the host's
		/// own background behind the check box. The setter writes only to the text box, so the
		/// children must exist.
		/// </summary>
		public override Color BackColor
		{
			get
			{
				if(m_textBox != null)
				{
					if(m_editedType != typeof(bool))
						return m_textBox.BackColor;
					return base.BackColor;
				} 
				else 
					return base.BackColor;
			}
			set
			{
				if (BackColor != value)
				{
					m_textBox.BackColor = value;
					Invalidate(true);
					OnBackColorChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Delegates to the text box once it exists; the setter requires it.
		/// </summary>
		[DefaultValue(typeof(Color), "WindowText")]
		public override Color ForeColor
		{
			get
			{
				if(m_textBox != null)
					return m_textBox.ForeColor;
				else
					return base.ForeColor;
			}
			set
			{
				if (ForeColor != value)
				{
					m_textBox.ForeColor = value;
					OnForeColorChanged(EventArgs.Empty);
				}
			}
		}
		#endregion

		#region property name , display name & value
		/// <summary>
		/// A dotted name such as "A.B" first runs InnerDiscovery, which moves m_selectedObject to
		/// the value of A; Reload then looks up B on it. A null name throws from IndexOf.
		/// </summary>
		public string PropertyName
		{
            get { return m_propertyName; }
            set
            {
                m_propertyName = value;
                if (m_propertyName.IndexOf(".") > 0)
                    InnerDiscovery();
                Reload();
            }
		}

        /// <summary>
        /// Filled from the descriptor on each Reload; setting it only changes the stored string.
        /// </summary>
        public string DisplayName
        {
            get { return m_displayName; }
            set { m_displayName = value; }
        }

		/// <summary>
		/// Null and the current instance are ignored, so the editor cannot be cleared here and
		/// reassigning the same object does not reload.
		/// </summary>
		public object SelectedObject
		{
			get { return m_selectedObject; }
			set
			{
                if (value != null && value != m_selectedObject)
                {
                    m_selectedObject = value;
                    this.Reload();
                }
			}
		}

		/// <summary>
		/// Forwarded to the text box, which must exist.
		/// </summary>
		public HorizontalAlignment TextAlign
		{
			get
			{
				return m_textBox.TextAlign;
			}
			set
			{
				m_textBox.TextAlign = value;
			}
		}

		
		/// <summary>
		/// UpdateStyles re-reads CreateParams first; height and layout are recomputed afterwards
		/// because the border changes the text box offset.
		/// </summary>
		public BorderStyle BorderStyle
		{
			get
			{
				return m_borderStyle;
			}

			set
			{
				if (m_borderStyle != value)
				{
					this.m_borderStyle = value;
					UpdateStyles();
					AdjustHeight();
					LayoutSubControls();
					Invalidate(true);
				}
			}
		}

		/// <summary>
		/// Reports read-only until children exist. The setter also disables the preview, button and
		/// check box, so no route can edit the value.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
                if (m_textBox == null)
                    return true;

                return this.m_textBox.ReadOnly;
			}
			set
			{
                if (m_textBox != null)
                {
                    this.m_textBox.ReadOnly = value;
                    this.m_previewControl.Enabled = !value;
                    this.m_editorButton.Enabled = !value;
                    this.m_checkBox.Enabled = !value;
                    this.Invalidate(true);
                }
			}
		}

		/// <summary>
		/// With a value-painting editor, true stretches the preview across the width and collapses
		/// the text box to zero width.
		/// </summary>
		public bool ShowPreviewOnly
		{
			get
			{
				return m_showPreviewOnly;
			}
			set
			{
				this.m_showPreviewOnly = value;
				LayoutSubControls();
				Invalidate(true);
			}
		}

        /// <summary>
        /// A non-null value whose type is not assignable to EditedType throws InvalidCastException;
        /// null passes the check. The value is written through the descriptor and then read back,
        /// so m_currentValue holds whatever the property actually stored. The display and preview
        /// are then refreshed, and ValueChanged receives the old and re-read values. A descriptor
        /// must exist.
        /// </summary>
        public object Value
        {
            get { return m_currentValue; }
            set
            {
                object oldValue = this.m_currentValue;
                if (value != null && !EditedType.IsAssignableFrom(value.GetType()))
                    throw new InvalidCastException("Bad value type.");

                m_propDescriptor.SetValue(m_selectedObject, value);

                m_currentValue = m_propDescriptor.GetValue(m_selectedObject);

                this.UpdateControlWithValue();

                if (m_paintValueSupported)
                    this.Invalidate(true);

                this.OnValueChanged(oldValue, m_currentValue);
            }
        }

		/// <summary>
		/// Forwarded to the text box, which must exist.
		/// </summary>
		public int SelectionStart
		{
			get
			{
				return m_textBox.SelectionStart;
			}
			set
			{
				m_textBox.SelectionStart = value;
			}
		}

		/// <summary>
		/// Forwarded to the text box, which must exist.
		/// </summary>
		public int SelectionLength
		{
			get
			{
				return m_textBox.SelectionLength;
			}
			set
			{
				m_textBox.SelectionLength = value;
			}
		}

		/// <summary>
		/// The getter returns raw, possibly unparsed typing. The setter parses and commits only
		/// when conversion and assignment succeed; otherwise it fails silently and leaves the text
		/// as it was.
		/// </summary>
		public override string Text
		{
			get
			{
				return m_textBox.Text;
			}
			set
			{
				if (Text != value)
					ValidateText(value);
			}
		}
		#endregion

		#region editor
		/// <summary>
		/// Null throws ArgumentNullException. A different type replaces the converter and editor
		/// with the type-level ones from TypeDescriptor, overriding any set from a property
		/// descriptor. The flags and layout are then recomputed.
		/// </summary>
		public Type EditedType
		{
			get
			{
				return m_editedType;
			}

			set
			{
				if (value == null)
					throw new ArgumentNullException("type should not be null");

				if (m_editedType != value)
				{
					m_editedType = value;

					m_converter = TypeDescriptor.GetConverter(m_editedType);
					m_typeEditor = (UITypeEditor) TypeDescriptor.GetEditor(m_editedType, typeof(UITypeEditor));

					OnConverterOrEditorChanged();
				}
			}
		}

        public bool ControlVisible
        {
            get { return m_controlVisible; }
        }

		/// <summary>
		/// Reports the text box's focus, because OnGotFocus hands focus to it.
		/// </summary>
		public override bool Focused
		{
			get
			{
				return m_textBox.Focused;
			}
		}

		#region converter & editor props

		/// <summary>
		/// Setting a different converter recomputes the button, preview and editability flags.
		/// </summary>
		[AmbientValue(null)]
		public TypeConverter Converter
		{
			get
			{
				return m_converter;
			}
			set
			{
				if (m_converter != value)
				{
					m_converter = value;
					OnConverterOrEditorChanged();
				}
			}
		}

		/// <summary>
		/// Setting a different editor recomputes the button, preview and editability flags.
		/// </summary>
		public System.Drawing.Design.UITypeEditor Editor
		{
			get
			{
				return this.m_typeEditor;

			}
			set
			{
				if (this.m_typeEditor != value)
				{
					this.m_typeEditor = value;
					this.OnConverterOrEditorChanged();

				}

			}
		 
		}

		#endregion
		#endregion
		#endregion
		#region events

        /// <summary>
        /// The arguments carry the edited object along with the old and new values.
        /// </summary>
        protected virtual void OnValueChanged(object oldValue, object currentValue)
        {
            if (ValueChanged != null)
                ValueChanged(this, new PropertyValueChangedEventArgs(m_selectedObject, oldValue, currentValue));
        }


		/// <summary>
		/// Designer convention: Converter is persisted only when it is set.
		/// </summary>
		private bool ShouldSerializeConverter()
		{
			return m_converter != null;
		}

		/// <summary>
		/// Designer convention: Editor is persisted only when it is set.
		/// </summary>
		private bool ShouldSerializeEditor()
		{
			return m_typeEditor != null;
		}

		/// <summary>
		/// Derives all UI flags from the converter and editor, and needs the children to exist. For
		/// example, a converter with an exclusive, non-empty standard-value list and no editor sets
		/// m_hasStandardValues and m_hasButton. IsTextEditable then returns false, making the text
		/// box read-only, and the button is not a dialog button.
		/// </summary>
		private void OnConverterOrEditorChanged()
		{
			m_paintValueSupported = m_typeEditor != null && m_typeEditor.GetPaintValueSupported();
			m_hasStandardValues = m_converter != null && m_converter.GetStandardValuesSupported(m_context) && m_converter.GetStandardValues(m_context).Count > 0;
            m_hasButton =
                (m_typeEditor != null && m_typeEditor.GetEditStyle() != UITypeEditorEditStyle.None) ||
                m_hasStandardValues;

			//bug:  selecionar o valor e depois sair do foco esta fazendo perder a propriedade  de background
			Color txtBkColor = m_textBox.BackColor;
			// Changing TextBox.ReadOnly can alter its displayed background, so the colour captured
			// above is written back.
			m_textBox.ReadOnly = !IsTextEditable();
			m_textBox.BackColor = txtBkColor;

			// Only a Modal edit style marks the button as a dialog button.
			m_editorButton.IsDialog = m_typeEditor != null && m_typeEditor.GetEditStyle() == UITypeEditorEditStyle.Modal;

			LayoutSubControls();
			UpdateControlWithValue();
		}

		/// <summary>
		/// Only applies while AutoSize is on.
		/// </summary>
		private void AdjustHeight()
		{
			if (m_autoSize)
				Height = PreferredHeight;
		}

		/// <summary>
		/// Returns null when the converter has no standard values. Callers only run when
		/// m_hasStandardValues is set, which implies support.
		/// </summary>
		internal object[] GetStandardValues()
		{
			object[] standardValues = null;
			TypeConverter converter = Converter;
			if (converter.GetStandardValuesSupported(m_context))
			{
				ICollection tempValues = converter.GetStandardValues(m_context);
				standardValues = new object[tempValues.Count];
				tempValues.CopyTo(standardValues, 0);
			}
			return standardValues;
		}

		/// <summary>
		/// Checked in order: read-only, then preview-only with painting, then an exclusive
		/// standard-value list, then a modal editor. Any of these blocks typing. With no converter,
		/// typing is also refused.
		/// </summary>
		internal bool IsTextEditable()
		{
            if (this.ReadOnly)
                return false;

            if (m_showPreviewOnly && m_paintValueSupported)
                return false;

            TypeConverter converter = Converter;
            if (converter != null)
            {
                if (converter.GetStandardValuesSupported(m_context) && converter.GetStandardValuesExclusive(m_context))
                  return false;
                else if (Editor != null && Editor.GetEditStyle() == UITypeEditorEditStyle.Modal)
                  return false;
                else  return true;
            }

			return false;
		}

		/// <summary>
		/// Leaves the caret at position 0 with nothing highlighted.
		/// </summary>
		internal void SelectTextBox()
		{
			m_textBox.SelectAll();
			m_textBox.SelectionStart = 0;
			m_textBox.SelectionLength = 0;
		}

		/// <summary>
		/// On failure the text box is reset to the cached value, discarding the invalid typing.
		/// </summary>
		protected virtual bool ValidateText()
		{
			if (!ValidateText(m_textBox.Text))
			{
				UpdateControlWithValue();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Parses with the current culture, so "1,5" becomes 1.5 for a decimal under a culture
		/// whose decimal separator is a comma. A converter that cannot read strings, a thrown
		/// conversion or a null result all count as failure. A parsed value is committed through
		/// ValidateValue.
		/// </summary>
		private bool ValidateText(string text)
		{
			object validValue = null;

			try
			{
                if (m_converter != null && m_converter.CanConvertFrom(m_context, typeof(string)))
                    validValue = m_converter.ConvertFromString(null, CultureInfo.CurrentCulture, text);
			}
			catch (Exception e) 
			{
                e.ToString();
                // eu imagino que fazer um catch geral seja ruim, porem o problema eh que sao muitas e varias exceptions
                // todas devem ser tratadas e invalidar o valor, com ja estava antes entao deixei assim para nao dar problema
			}

            if (validValue != null)
            {
                return ValidateValue(validValue);
            }
            else
                return false;
		}

		#region textbox events
		/// <summary>
		/// Re-raising Validating through OnValidating makes the host's override run whenever the
		/// text box validates.
		/// </summary>
		private void TextBoxValidating(object sender, CancelEventArgs e)
		{
			this.OnValidating(e);
		}

		private void TextBoxValidated(object sender, EventArgs e)
		{
			OnValidated(e);
		}

		private void TextBoxTextChanged(object sender, EventArgs e)
		{
			OnTextChanged(e);
		}

		private void TextBoxKeyPress(object sender, KeyPressEventArgs ke)
		{
			OnKeyPress(ke);
		}

		private void TextBoxKeyDown(object sender, KeyEventArgs ke)
		{
			OnKeyDown(ke);
        }

		private void TextBoxKeyUp(object sender, KeyEventArgs ke)
		{
			OnKeyUp(ke);
		}

		/// <summary>
		/// Repaints so focus-dependent drawing of the preview and border updates.
		/// </summary>
		private void TextBoxLostFocus(object sender, EventArgs e)
		{
			Invalidate(true);
		}

		private void TextBoxGotFocus(object sender, EventArgs e)
		{
			Invalidate(true);
		}
		#endregion

		/// <summary>
		/// Because the text box forwards its own KeyPressEventArgs, Handled here decides whether
		/// the character reaches it. When text isn't editable, a key jumps to a matching standard
		/// value and is swallowed. Enter and Escape are swallowed; Return is committed in
		/// OnKeyDown. Digits, '.', ',', '-', 'x' and backspace pass. Other characters are dropped
		/// for numeric types, so 'a' into an Int32 is dropped. Enums are excluded because their
		/// TypeCode is the underlying integer's.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs ke)
		{
            if (!IsTextEditable())
            {
                if (m_hasStandardValues)
                    SelectStandardValue(ke.KeyChar);

                ke.Handled = true;
            }
            else if (ke.KeyChar == '\r' || ke.KeyChar == 0x1b)
            {
                ke.Handled = true;
            }
            
            else if (ke.KeyChar >= '0' && ke.KeyChar <= '9')
            {
                ke.Handled = false;
            }
            
            else if (ke.KeyChar == '.' || ke.KeyChar == ',')
            {
                ke.Handled = false;               
            }

            else if (ke.KeyChar == '-')
            {
                ke.Handled = false;
            }

            else if (ke.KeyChar == 'x')
            {
                ke.Handled = false;
            }

            else if (ke.KeyChar == 0x08)
            {
                ke.Handled = false;
            } 

            else if (!EditedType.IsEnum && Type.GetTypeCode(EditedType) >= TypeCode.SByte && Type.GetTypeCode(EditedType) <= TypeCode.Decimal)
            {
                ke.Handled = true;
            }

            else
            {
                ke.Handled = false;
            }
            base.OnKeyPress(ke);            
		}

		#region valid value
		/// <summary>
		/// Type-ahead matching is case-insensitive. The scan looks for the first value after
		/// lastSelected whose text starts with the key. If none is found, lastSelected resets to -1
		/// and the scan runs once more from the start, so repeated presses cycle and wrap. With
		/// Red, Green, Rose, pressing 'r' three times gives Red (0), Rose (2), then Red again. If
		/// nothing matches at all, the value is unchanged.
		/// </summary>
		private void SelectStandardValue(char ke)
		{
            if (!m_hasStandardValues)
                return;

            int selectedIndex = -1;
            bool found = false;
            string keyTyped = ke.ToString().ToLower();

            object[] currentStandardValues = this.GetStandardValues();

            //reset se digitar caractere que n est null
            for (int i=0; i<2 && (!found); i++)
            {
                for (int curStdV = 0; curStdV < currentStandardValues.Length; curStdV++)
                {
                    string sTemp = GetValueAsText(currentStandardValues[curStdV]).ToLower();
                    if (sTemp.StartsWith(keyTyped) && (curStdV > lastSelected))
                    {
                        selectedIndex = curStdV;
                        lastSelected = selectedIndex;
                        found = true;
                        break;
                    }
                }
                if (!found)
                    lastSelected = -1;
            }

            if (found)
                ValidateValue(currentStandardValues[selectedIndex]);

            SelectTextBox();
		}

        /// <summary>
        /// With next true the selection moves one index back, with false one index forward; at the
        /// first or last entry respectively nothing happens. If the current value is not in the
        /// list, true picks the last entry and false the first. With three values and the current
        /// one at index 1, true gives 0 and false gives 2.
        /// </summary>
        private void SelectStandardValue(bool next)
        {
            if (!m_hasStandardValues)
                return;

            object[] currentStandardValues = this.GetStandardValues();

            int selectedIndex;

            if (!next)
                selectedIndex = 0;
            else
                selectedIndex = currentStandardValues.Length - 1;

            for (int i = 0; i < currentStandardValues.Length; i++)
            {
                if (currentStandardValues[i].Equals(m_currentValue))
                {
                    if (next)
                    {
                        if (i == 0)
                            return;
                        else
                        {
                            selectedIndex = i - 1;
                            break;
                        }
                    }
                    else
                    {
                        if (i == currentStandardValues.Length - 1)
                            return;
                        else
                        {
                            selectedIndex = i + 1;
                            break;
                        }
                    }
                }
            }

            ValidateValue(currentStandardValues[selectedIndex]);

            SelectTextBox();
        }

		#endregion

        /// <summary>
        /// Index of the last type-ahead match, kept across key presses so the next press continues
        /// after it.
        /// </summary>
        int lastSelected = -1;

        /// <summary>
        /// A positive Delta (wheel up) passes true, stepping back one entry; this only happens
        /// while the text box has focus, is editable and standard values exist.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (m_textBox.Focused && !ReadOnly && m_hasStandardValues)
                SelectStandardValue((e.Delta > 0));

            base.OnMouseWheel(e);
        }

		/// <summary>
		/// Up, with or without Alt, and Down without Alt step through standard values; Down passes
		/// true, which steps back one index. Alt+Down opens the editor when there is a button, and
		/// Return commits the typed text.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs ke)
		{
			if (!ReadOnly)
			{
				bool alt = ke.Alt;

                if (((!alt) && ke.KeyCode == Keys.Down) || ke.KeyCode == Keys.Up)
                    if (m_hasStandardValues)
                    {
                        SelectStandardValue(ke.KeyCode == Keys.Down);
                        SelectTextBox();
                    }

				if (alt && (ke.KeyCode == Keys.Down) && m_hasButton)
				{
					ke.Handled = true;
					DropEditor();
				}
				else if (ke.KeyCode == Keys.Return)
				{
					ke.Handled = true;
					ValidateText();
				}
			}
			base.OnKeyDown(ke);
		}

		/// <summary>
		/// A missing editor or one with no edit style falls back to the shared
		/// StandardValuesUIEditor when standard values exist. The result is assigned through Value,
		/// and any exception from editing or assigning is caught here so it does not propagate.
		/// </summary>
		protected virtual void DropEditor()
		{
			UITypeEditor dropDownEditor = Editor;
			if (dropDownEditor == null || dropDownEditor.GetEditStyle() == UITypeEditorEditStyle.None)
			{
				if (m_hasStandardValues)
				{
					if (m_standardValuesUIEditor == null)
						m_standardValuesUIEditor = new StandardValuesUIEditor(this);

					dropDownEditor = m_standardValuesUIEditor;
				}
			}

			if (dropDownEditor != null)
			{
				try
				{
                    object valor = dropDownEditor.EditValue(m_context, m_editorService, m_currentValue);
                    Value = valor;
				}
				catch (Exception e)
				{
					string trace = e.StackTrace;
				}
			}
		}

		/// <summary>
		/// Any open drop-down is closed before assigning; any exception from the assignment yields
		/// false.
		/// </summary>
		private bool ValidateValue(object value)
		{
			try
			{
				m_editorService.CloseDropDown();
				this.Value = value;
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// A null cached value leaves the text and check box as they were. Changing Checked here
		/// raises CheckedChanged, which writes the value back through Value.
		/// </summary>
		private void UpdateControlWithValue()
		{
			
			if(m_currentValue != null)
			{

				m_textBox.Text = GetValueAsText(m_currentValue);

				if (m_editedType == typeof(bool))
					m_checkBox.Checked = (bool)m_currentValue;
			}
		}
		#endregion

        #region controls

        /// <summary>
        /// Passes system colour changes on to the editor service.
        /// </summary>
        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);
            if (m_editorService != null)
                m_editorService.SystemColorsChanged();
        }


        protected override Size DefaultSize
        {
            get
            {
                return new Size(100, PreferredHeight);
            }
        }

        /// <summary>
        /// Mirrored because the text box covers most of the surface.
        /// </summary>
        protected override void OnCursorChanged(EventArgs args)
        {
            base.OnCursorChanged(args);
            m_textBox.Cursor = this.Cursor;
        }

        /// <summary>
        /// With AutoSize on, any new height is replaced by PreferredHeight; children are laid out
        /// after every bounds change.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (m_autoSize && height != Height)
                height = PreferredHeight;

            base.SetBoundsCore(x, y, width, height, specified);
            LayoutSubControls();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            AdjustHeight();
        }

        protected override void OnHandleCreated(EventArgs args)
        {
            base.OnHandleCreated(args);
            AdjustHeight();
            LayoutSubControls();
        }

        /// <summary>
        /// Hides the editor form, raises Validating to subscribers through the base call, then
        /// cancels when editable text fails to parse. Canceling keeps focus here, and
        /// ValidateText() restores the last good text.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            m_editorService.HideForm();
            base.OnValidating(e);
            if (IsTextEditable() && !ValidateText())
                e.Cancel = true;
        }

        protected override void OnLeave(EventArgs e)
        {
            m_editorService.HideForm();
            base.OnLeave(e);
        }

        /// <summary>
        /// Focus is handed to the text box so typing goes straight to it.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            m_textBox.Focus();
            Invalidate(true);
        }
        
        /// <summary>
        /// Clicking a control whose text isn't editable, such as an exclusive list, opens the
        /// editor immediately.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (!ReadOnly && !(IsTextEditable()))
                DropEditor();
        }

        protected override void OnEnabledChanged(EventArgs args)
        {
            base.OnEnabledChanged(args);
            m_textBox.Enabled = Enabled;
        }

        /// <summary>
        /// Uses BackColor while enabled and the system Control colour while disabled.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            Brush brush = new SolidBrush(Enabled ? BackColor : SystemColors.Control);
            pevent.Graphics.FillRectangle(brush, ClientRectangle);
            brush.Dispose();
        }

        /// <summary>
        /// Border thickness in pixels: 1 for single, 2 for 3D, 0 otherwise.
        /// </summary>
        private int BorderSize
        {
            get
            {
                switch (m_borderStyle)
                {
                    case BorderStyle.FixedSingle: return 1;
                    case BorderStyle.Fixed3D: return 2;
                    default: return 0;
                }
            }
        }

        /// <summary>
        /// Font height plus four system border heights plus 3; a 13-pixel font with 1-pixel borders
        /// gives 13 + 4 + 3 = 20.
        /// </summary>
        private int PreferredHeight
        {
            get
            {
                int ret = Font.Height;
                Size sz = SystemInformation.BorderSize;
                ret += sz.Height * 4 + 3;
                return ret;
            }
        }

        internal PreviewControl PreviewControl
        {
            get { return m_previewControl; }
        }

        #endregion

        #region handlers

        /// <summary>
        /// Opens the editor from the swatch only when typing is not allowed.
        /// </summary>
        private void PreviewControlClicked(object sender, EventArgs args)
        {
            Focus();
            if (!IsTextEditable())
                DropEditor();
        }

        private void ButtonClicked(object sender, EventArgs args)
        {
            DropEditor();
        }
        #endregion

        #region layout
        /// <summary>
        /// The button gets the vertical scrollbar width at the right edge. The preview sits at the
        /// left with a 1-pixel inset, PAINT_VALUE_WIDTH wide unless space is short, or spans the
        /// rest in preview-only mode. For example, width 200, button 17 and painting on give a
        /// 20-pixel preview at x=1. The text box then sits at x=25 with width 200 - 17 - 25 = 158.
        /// </summary>
        private void LayoutSubControls()
        {
            Rectangle r = ClientRectangle;
            int buttonWidth = m_hasButton ? SystemInformation.VerticalScrollBarWidth : 0;

            m_previewControl.Visible = m_paintValueSupported;
            m_editorButton.Visible = m_hasButton;

            if (m_paintValueSupported)
                m_previewControl.SetBounds(r.X + 1, r.Y + 1,
                    ShowPreviewOnly ? Math.Max(0, r.Width - buttonWidth - 2) : Math.Min(PAINT_VALUE_WIDTH, Math.Max(0, r.Width - buttonWidth - 2)),
                    Math.Max(0, r.Height - 2));

            if (m_hasButton)
                m_editorButton.SetBounds(r.Right - buttonWidth, r.Y, buttonWidth, r.Height);

            //checkbox
            if (m_editedType == typeof(bool))
            {
                // A bool is edited only through the check box, so the text box, preview and button
                // flags are cleared and the border removed; the BorderStyle setter lays out again.
                m_textBox.Visible = false;
                m_paintValueSupported = false;
                m_hasButton = false;
                BorderStyle = BorderStyle.None;
            }
            else
                m_checkBox.Visible = false;

            if (!ShowPreviewOnly || !m_paintValueSupported)
            {
                // 25 leaves room for the 20-pixel swatch and its insets; without a swatch only 1
                // pixel is skipped.
                int previewAdjust = m_paintValueSupported ? 25 : 1;

                int txtBoxAdjust = 0;
                switch (BorderStyle)
                {
                    case BorderStyle.Fixed3D:
                        txtBoxAdjust = 1;
                        break;
                    case BorderStyle.FixedSingle:
                        txtBoxAdjust = 2;
                        break;
                    case BorderStyle.None:
                        txtBoxAdjust = 1;
                        break;
                }

                m_textBox.SetBounds(r.X + previewAdjust, r.Y + txtBoxAdjust, Math.Max(0, r.Width - buttonWidth - previewAdjust), Math.Max(0, r.Height));
                m_checkBox.SetBounds(r.X + previewAdjust, r.Y + txtBoxAdjust, Math.Max(0, r.Width - buttonWidth - previewAdjust), Math.Max(0, r.Height));
            }
            else
                m_textBox.Width = 0;
        }
        #endregion

        #region innerDiscovery
        /// <summary>
        /// Walks every segment except the last, so "A.B.C" moves m_selectedObject to A's value and
        /// then B's, unwrapping custom descriptors at each step. A segment that isn't found leaves
        /// the descriptor null, and GetValue then throws.
        /// </summary>
        private void InnerDiscovery()
        {
            string[] path = m_propertyName.Split(new char[] { '.' });
            for (int i = 0; i < path.Length - 1; i++)
            {
                if (m_selectedObject is ICustomTypeDescriptor)
                    m_selectedObject = ((ICustomTypeDescriptor)m_selectedObject).GetPropertyOwner(null);

                this.m_PropertyDescriptorCollection = TypeDescriptor.GetProperties(m_selectedObject);
                m_propDescriptor = this.m_PropertyDescriptorCollection.Find(path[i], true);
                m_selectedObject = m_propDescriptor.GetValue(m_selectedObject);
            }
        }
        #endregion

        #region get value as text
        /// <summary>
        /// Null gives an empty string. Otherwise the converter's string form is used, with the
        /// context passed for the conversion. If the converter cannot produce strings or throws,
        /// the value's own ToString is used.
        /// </summary>
        internal string GetValueAsText(object value)
        {
            if (value == null)
                return string.Empty;

            try
            {
                if (m_converter != null && m_converter.CanConvertTo(typeof(string)))
                    return m_converter.ConvertToString(m_context, value);
            }
            catch (Exception)
            {
            }

            if (value == null)
                return string.Empty;

            return value.ToString();
        }
        #endregion
    }

    /// <summary>
    /// Carries the edited object and the old and new values; fixed once constructed.
    /// </summary>
    public class PropertyValueChangedEventArgs : EventArgs
    {
        private object m_data;
        private object m_oldValue;
        private object m_newValue;

        public PropertyValueChangedEventArgs(object data, object oldValue, object newValue)
        {
            m_data = data;
            m_oldValue = oldValue;
            m_newValue = newValue;
        }

        public object ChangedObject
        {
            get { return m_data; }
        }

        public object OldValue
        {
            get { return m_oldValue; }
        }

        public object NewValue
        {
            get { return m_newValue; }
        }
    }

    /// <summary>
    /// Owner-drawn list that shows each item as the owning editor's text and, when the editor
    /// paints values, a swatch; it reads the editor's flags, Editor and GetValueAsText.
    /// </summary>
    internal class StandardValuesListBox : ListBox
    {
        private PropertyEditor m_editor;

        public StandardValuesListBox(PropertyEditor control)
        {
            m_editor = control;
            this.BorderStyle = BorderStyle.None;
            this.IntegralHeight = false;
            // OwnerDrawVariable makes OnMeasureItem run for each item; IntegralHeight false allows
            // a partly visible last row.
            this.DrawMode = DrawMode.OwnerDrawVariable;
        }

        /// <summary>
        /// The background is drawn even for an out-of-range index, so empty rows are cleared. In
        /// preview-only mode the swatch spans the item from x+2 minus 5 pixels and no text is
        /// drawn. Otherwise a 20-pixel swatch sits at x+2 and the text is shifted 22 pixels right.
        /// The swatch rectangle is one pixel shorter so its outline stays inside the item.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (e.Index < 0 || e.Index >= this.Items.Count)
                return;

            object value = this.Items[e.Index];
            Rectangle bounds = e.Bounds;

            if (m_editor.m_paintValueSupported)
            {
                Pen pen = new Pen(ForeColor);
                try
                {
                    Rectangle rect = e.Bounds;
                    rect.Height -= 1;
                    if (m_editor.ShowPreviewOnly)
                    {
                        rect.X += 2;
                        rect.Width -= 5;
                    }
                    else
                    {
                        rect.Width = PropertyEditor.PAINT_VALUE_WIDTH;
                        rect.X += 2;
                        bounds.X += PropertyEditor.PAINT_VALUE_WIDTH + 2;
                        bounds.Width -= PropertyEditor.PAINT_VALUE_WIDTH + 2;
                    }

                    m_editor.Editor.PaintValue(value, e.Graphics, rect);
                    e.Graphics.DrawRectangle(pen, rect);
                }
                finally
                {
                    pen.Dispose();
                }
            }

            if (!m_editor.ShowPreviewOnly || !m_editor.m_paintValueSupported)
            {
                Brush brush = new SolidBrush(e.ForeColor);
                StringFormat stringFormat = new StringFormat();
                try
                {
                    e.Graphics.DrawString(m_editor.GetValueAsText(value), this.Font, brush, bounds, stringFormat);
                }
                finally
                {
                    brush.Dispose();
                    stringFormat.Dispose();
                }
            }
        }

        /// <summary>
        /// Adds one pixel to each item's default height.
        /// </summary>
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            e.ItemHeight += 1;
        }
    }
}
