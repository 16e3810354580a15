/*
 * Builds the layout tree for a data-entry form: each attribute becomes a FieldRow, which pairs a
 * label with an input control. FieldRow places the two in a table grid and chooses which kind of
 * control the field becomes. FormVerticalContainer holds passes that run over the whole tree:
 * fixing label widths, moving columns, handling multi-line rows, and adding Filler panels to tab
 * pages whose height was expanded. Form is the root of the tree and answers queries about which
 * attributes are visible. FormControlPair converts between string-keyed child entries and
 * DictionaryEntry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Vallevan.Metadata.Forms
{
    /// <summary>
    /// A row with one label and one field. Both are stored in ChildControlDictionary under the
    /// string forms of LabelKey and FieldKey, and the Label and Field properties read them back by
    /// those keys.
    /// </summary>
    public class FieldRow : HorizontalContainer
    {
        private const int LabelKey = 1;
        private const int FieldKey = 3;

        public FieldRow (AttributeItem attribute, Container parentGroupColumn, int tabIndex) : base (parentGroupColumn)
        {
            m_Attribute = attribute;

            // Blob attributes get a label built with the extra "Blob" argument; every other type
            // uses the plain label constructor.
            if (m_Attribute.DataType == VallevanType.Blob )
            {
                ChildControlDictionary.Add(LabelKey.ToString(), new Label (attribute, this,"Blob")) ;
            }
            else
            {
                ChildControlDictionary.Add(LabelKey.ToString(), new Label (attribute, this) );
            }

            Field fieldControl = new Field(attribute,this, tabIndex);
            ChildControlDictionary.Add(FieldKey.ToString(), fieldControl) ;
        }   

        public override bool IsVirtual
        {
            get
            {
                return true;
            }
        } 

        public override Insets Insets
        {
            get
            {
                return UISettings.FieldRowInsets;
            }
        }

        public override Orientation Orientation 
        {
            get
            {
                return Orientation.Horizontal ;
            }
        }

        public override string Name
        {
            get
            {
                return m_Attribute.Name ;
            }
        }

        /// <summary>
        /// The order of these checks sets the result. The first match wins, so a read-only Boolean
        /// still becomes a check box, and a combo-box Date becomes a combo box, not a date picker.
        /// </summary>
        public override IControlType ControlType 
        {
            get
            {
                if (m_Attribute.DataType == VallevanType.Boolean)
                {
                    return ControlTypeFactory.GetCheckBox(this.Field);	
                }

                if (this.Field.IsComboBox)
                {
                    return ControlTypeFactory.GetComboBox(this.Field);
                }  

                // Si es de tipo Date, se presenta un Date picker
                if (m_Attribute.DataType == VallevanType.Date) 
                {
                    return ControlTypeFactory.GetDatePicker(this.Field);  
                }


                if (m_Attribute.DataType == VallevanType.DateTime)
                {
                    return ControlTypeFactory.GetDateTimePicker(this.Field);
                }

                // This test comes before the Blob rule below, so a Blob that is an image is shown
                // as an image rather than as a label.
                if (m_Attribute.IsBlobImage)
                {
                    return ControlTypeFactory.GetViewImage(this.Field);  
                }

                // A read-only attribute, or a Blob that is not a password, is shown as a plain
                // label for the whole row instead of an editable control.
                if (m_Attribute.IsReadOnly || (m_Attribute.DataType == VallevanType.Blob && !m_Attribute.IsPassword))
                {
                    return ControlTypeFactory.GetLabel(this);
                }

                // A link-label prompt needs all three conditions: a selection list, a description
                // item on the prompt's business component, and the UISettingBCInForm setting
                // turned on. Otherwise the field falls through to a text field.
                if(this.Field.HasSelectionList && this.AttributeItem.FindManyToOnePromptUniqueVisible.BusinessComponentObject.DescriptionItem != null && this.UISettings.UISettingBCInForm)
                {
                    return ControlTypeFactory.GetLinkLabelPromptField (this.Field);  
                }
                return ControlTypeFactory.GetTextField(this.Field);
            }
        }

        public Label Label 
        {
            get
            {
                return (Label) ChildControlDictionary.GetByKey (LabelKey.ToString());
            }
        }

        public Field Field
        {
            get
            {
                return (Field) ChildControlDictionary.GetByKey(FieldKey.ToString());
            } 
        }

        public AttributeItem AttributeItem
        {
            get
            {
                return m_Attribute ;
            }
            set
            {
                m_Attribute = value;
            }
        }

        public override string ControlTypeName 
        {
            get
            {
                // This property always throws InvalidOperationException for a row.
                throw new System.InvalidOperationException("FieldRow's ControlTypeName should not be called");
            }
        } 

        /// <summary>
        /// Sets the pixel position and table cell of the label and field, centring each one
        /// vertically in the height of the tallest child. The table position is used only if the
        /// parent is a Column.
        /// </summary>
        public override void CalculateLocations ()
        { 
            int iTop, iLeft, x, y;
            Insets ins;
            ins = Insets;

            iTop = ins.Top + Location.XYLocation.Y;
            ins = Insets;
            iLeft = ins.Left + Location.XYLocation.X + LocationAdjustment.XYLocation.X ;
            x = 0;

            if (ParentControl is Column)
            {
                // Each column takes two table columns, one for the label and one for the field.
                // For example, column 3 gives x = 4, so the label sits at cell 4 and the field at
                // cell 5.
                x = (((Column)ParentControl).Number-1) * 2;
            }  

            // Vertical centring offset: with y = 24 and a field 20 high, the field is drawn 2
            // pixels below iTop. Integer division rounds odd gaps down.
            y = MaxControlHeight;

            if (Label == null)
            {
                // With no label, the field starts at iLeft, in table column x + 1. It spans 1 +
                // (SpanX - 1) * 2 cells, so SpanX = 2 covers 3 cells: its own cell plus the label
                // and field cells of the next column.
                Field.Location = new Location (new Point (iLeft , iTop + ((y - this.Field.Size.Height)/2)), new TablePoint (x +1,this.Location.TableLocation.Y, 1 + (SpanX - 1) * 2 , SpanY )); ;
            }
            else
            {
                Label.Location = new Location (new Point (iLeft ,iTop + ((y - this.Label.Size.Height)/2)), new TablePoint (x,this.Location.TableLocation.Y,1,1)) ; 
                // The field starts to the right of the label, after the label's width plus its
                // right inset.
                Field.Location = new Location (new Point (iLeft + Label.Size.Width +  Label.Insets.Right, iTop + ((y - this.Field.Size.Height)/2)), new TablePoint (x +1,this.Location.TableLocation.Y, 1 + (SpanX - 1) * 2 , SpanY ));
            }

            // A field that spans more columns grows its right inset by the label and field insets
            // it covers. Example: label insets 2 and 3, field left inset 4, SpanX = 3 gives an
            // extra (5 + 4) * 2 = 18.
            if (SpanX > 1)
            {
                Field.SetRightInset( Field.Insets.Right + (((Label == null ? 0 : Label.Insets.Left + Label.Insets.Right) + Field.Insets.Left)* (SpanX - 1)));
            }
        }

        /// <summary>
        /// Read from the "Vallevan.SpanX" custom property as a string. A missing property means 1.
        /// A non-numeric value makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public int SpanX
        {
            get
            {
                if (m_Attribute.CustomProperties["Vallevan.SpanX"]== null)
                {
                    return 1 ; 
                }
                return System.Convert.ToInt32 ((string)m_Attribute.CustomProperties["Vallevan.SpanX"]) ;
            }
        }

        /// <summary>
        /// Same rule as SpanX, using "Vallevan.SpanY". The value goes straight into the field's
        /// table span.
        /// </summary>
        public override int SpanY 
        {
            get
            {  
                if (m_Attribute.CustomProperties["Vallevan.SpanY"]== null)
                {
                    return 1; 
                } 

                return System.Convert.ToInt32((string) m_Attribute.CustomProperties["Vallevan.SpanY"]); 

            }
        }


        // Solo si nuestro alto de LabelKey es mayor que el alto del area a ocupar deberiamos medir la diferencia para favorecer
        // la alineacion a izquierda
        private int MaxControlHeight 
        {
            get
            {
                // Starts at 0, so a row with no children reports a height of 0.
                int iMaxHeight = 0,h;

                foreach (FormControl childControl in ChildControlList)
                {
                    h= childControl.Size.Height;
                    if (h > iMaxHeight)
                    {
                        iMaxHeight = h ; 
                    }
                }
                return iMaxHeight ;
            }
        }
 
        public int EmptySpaceAtTop
        {
            get
            {
                return m_EmptySpaceAtTop;
            }
            set
            {
                m_EmptySpaceAtTop = value;
            }
        }

        private AttributeItem m_Attribute;
        private int m_EmptySpaceAtTop ;

        public override bool WasWidthExpanded
        {
            get
            {
                return false;
            }
        }


        public Vallevan.Layouts.AbstractRepresentation.LabelPosition LabelPosition
        {
            get
            {
                return m_LabelPosition;
            }
            set
            {
                m_LabelPosition = value;
            }
        }

        /// <summary>
        /// New rows place the label on the left unless a caller changes this.
        /// </summary>
        private Vallevan.Layouts.AbstractRepresentation.LabelPosition m_LabelPosition = Vallevan.Layouts.AbstractRepresentation.LabelPosition.Left;
    }

    /// <summary>
    /// An expandable panel with zero insets, used to take up extra vertical space in a tab page.
    /// </summary>
    public  class Filler : FormControl
    {  
        static Filler()
        {}

        public Filler (Column parent) : base (parent)
        {  
            // m_LastFillerNumber is static, so numbers keep rising across every Filler created in
            // the process, and nothing here resets them. The first filler gets 0 and is named
            // "filler0".
            m_FillerNumber = m_LastFillerNumber++ ;
        }

        public override bool IsExpandableControl 
        {
            get
            {
                return true;
            }
        } 

        public override IControlType ControlType 
        {
            get
            {
                return ControlTypeFactory.GetPanel();
            }
        }

        public override Insets Insets
        {
            get
            {
                return new Insets(0,0,0,0);
            }
        }

        public override string Name
        {
            get
            {
                return "filler" + m_FillerNumber;
            }
        }

        private static int m_LastFillerNumber ;
        private int m_FillerNumber; 
    }

    public abstract class FormVerticalContainer : VerticalContainer
    {
        protected FormVerticalContainer(Container parent) : base(parent)
        {
        }

       /// <summary>
       /// Order of steps: this container's label width first, then the label width of each vertical
       /// child, then a recursive SetFixedWidths on every child container.
       /// </summary>
       public override  void SetFixedWidths()
        {
            SetMaxLabelWidth();

            foreach (VerticalContainer verticalContainerChild in ChildVerticalContainers)
            {
                verticalContainerChild.SetMaxLabelWidth();
            }

            foreach (Container container in ChildContainers)
            {
                container.SetFixedWidths();
            }

          }

        public void AdjustColumnsPositions()
        { 
            // Only direct horizontal children are called here; each one adjusts its own columns.
            foreach (HorizontalContainer horzContainer in ChildHorizontalContainers)
            {
                horzContainer.AdjustColumnsPositions();
            }


        }

        public void AdjustMultiLineFieldRows()
        {
            // Goes to every Column in the subtree, not only direct children.
            foreach (Column column in GetAllFromType(typeof(Column)))
            {
                 column.AddTextFieldsWithLabelsOnTop();
            }
        }
  
        public override bool WasWidthExpanded
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// For each TabPage whose height was expanded, adds a new Column numbered 1 that holds one
        /// Filler. The filler sits at table X 0, one row below the page's current largest table Y,
        /// with WeightY 2, so it takes up the extra height below the existing rows.
        /// </summary>
        public void AddTabPageFillers()
        { 
            foreach (TabPage theTab in GetAllFromType(typeof(TabPage)))
            {
                if (theTab.HeightWasExpanded)
                {
                    // The column is attached to the tab before the filler is attached to it, and
                    // the filler's table location is set before it is added.
                    Column filler = new Column(1, theTab) ;
                    theTab.AddChild (filler);
                    Filler aControlType = new Filler (filler);
                    aControlType.Location.TableLocation.X = 0;
                    aControlType.Location.TableLocation.Y = theTab.MaxTableLocationY + 1 ;
                    aControlType.Location.TableLocation.WeightY = 2 ;
                    filler.AddChild(aControlType);
                }
            }
        }
    }
     
    public class Form : FormVerticalContainer, IDisposable
    {
        /// <summary>
        /// The parent is null, so a Form is always the root of its tree.
        /// </summary>
        public Form (Level level) : base(null)
        {
            m_Level = level;
        }

        /// <summary>
        /// m_Level stays null with this constructor, so Name, Level and the level-based queries
        /// need the other constructor.
        /// </summary>
        public Form () : base(null)
        {
        }

        public override string ContainerName
		{
			get
			{
				return m_ContainerName;
			}
			set
			{
				m_ContainerName = value;
			}
		}

		/// <summary>
		/// Default container name, used until a caller sets another.
		/// </summary>
		private string m_ContainerName = "form";

        private Level m_Level;

        public override Insets Insets
        {
            get
            {
                return UISettings.FormInsets ;
            }
        }

        public Level Level
        {
            get
            {
                return m_Level;
            }
        }


        /// <summary>
        /// Disposing the form disposes the object that the UISettings property returns.
        /// </summary>
        public void Dispose()
        {
            UISettings.Dispose();
        }

        public override IControlType ControlType 
        {
            get 
            {
                // Each read creates a new WinForm control type.
                return new Standard.WinForm();
            }
        }
        
        public override string Name
        {
            get
            {
                return m_Level.Name;
            }
        }

        /// <summary>
        /// Return a list with the atttributes names to be shown in the grid.
        /// </summary>
        public List<string> LevelItemColumns
        {
            get
            {
                return LoaderLayout.GetGridColumns(this.m_Level);
            }
        }

        /// <summary>
        /// Enables an iteration over the attribute items that will be displayed on this form.
        /// </summary>
        /// <returns>An enumeration of AttributeItems.</returns>
        public IEnumerable AttributeItemsInForm
        {
            // Lazy iterator: every enumeration walks the tree again and yields the attribute of
            // each Field found.
            get
            {
                foreach (Field fieldControl in GetAllFromType(typeof(Field)))
                {
                    yield return fieldControl.AttributeItem;
                }
            }
        }

        public IEnumerable LevelItemsInForm
        {
            get
            {
                // Yields the level of each grid that GetAllGrids returns, again lazily on each
                // enumeration.
                foreach (Grid gridControl in GetAllGrids())
                {
                    yield return gridControl.Level;
                }
            }
        }

        public static List<string> GetLevelItemColumns(Level level)
        {
            return LoaderLayout.GetGridColumns(level);
        }

        /// <summary>Verifies whether the given attribute is visible on the grid for the specified level. </summary>
        /// <param name="level">The level object</param>
        /// <param name="att">The Attribute object that will be verified to have it</param>
        /// <returns>True if the attribute is visible on the grid for the level. </returns>
        public static bool IsVisibleOnGrid(Level level, AttributeItem att)
        {
            // List<string>.Contains uses default string equality, so this match is case-sensitive.
            List<string> lstAllowedAttributesNames = LoaderLayout.GetGridColumns(level);
            if (lstAllowedAttributesNames.Contains(att.Name))
            {
                return true;
            }
            return false;
        }

        /// <summary>Verifies whether the attribute given is visible in the form for the level passed.</summary>
        /// <param name="level">The level object</param>
        /// <param name="att">The Attribute object that will be verified to have it.</param>
        /// <returns>True if the attribute is visible for the form in the level. </returns>
        public static bool IsVisibleOnForm(Level level, AttributeItem att)
        {
            // Also a case-sensitive match, against the names the level lists for its form. The
            // instance overload below instead checks the Field controls actually built.
            List<string> lstAttributesInFormNames = level.AttributeItemsInFormNames;
            if (lstAttributesInFormNames.Contains(att.Name))
            {
                return true;
            }
            return false;
        }

        /// <summary>Verifies whether the given attribute is visible in the form for the level where this form is being made.</summary>
        /// <param name="att">The Attribute object that will be verified to have it.</param>
        /// <returns>True if the attribute is visible for the form in the level where it is being made.</returns>
        public bool IsVisibleOnForm(AttributeItem att)
        {
            foreach (AttributeItem a in this.AttributeItemsInForm)
            {
                // The ignoreCase argument is true, so "Name" matches "NAME" here, while the static
                // overload would not match them.
                if (String.Compare(a.Name, att.Name, true) == 0)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A string-keyed child entry. The constructor and the Key setter reject a null key, but a
    /// default-constructed pair still has a null key.
    /// </summary>
    [Serializable]
    public struct FormControlPair
    {
        // Fields
        private String _key;

        private FormControl _value;

        // Constructors
        public FormControlPair(String key, FormControl value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            this._key = key;
            this._value = value;

            return;
        }


        public String Key
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                this._key = value;
            }

            get
            {
                return this._key;
            }
        }

        public FormControl Value
        {
            set { this._value = value; }
            get { return this._value; }
        }

        // Operators
        public static implicit operator FormControlPair(System.Collections.DictionaryEntry entry)
        {
            FormControlPair FormControlPair = new FormControlPair();
            if (entry.Key != null)
            {
                FormControlPair.Key = (String)entry.Key;
            }
            if (entry.Value != null)
            {
                FormControlPair.Value = (FormControl)entry.Value;
            }
            return FormControlPair;
        }

        public static implicit operator System.Collections.DictionaryEntry(FormControlPair pair)
        {
            // Copies the key and the value reference into a new DictionaryEntry.
            return new System.Collections.DictionaryEntry(pair.Key, pair.Value);
        }
    }
}
