/*
 * Models one vertical column of field rows inside a horizontal container such as a Group. Its size
 * comes from VerticalContainer.Size, its number identifies it among the parent's columns, and its
 * insets depend on whether the parent is virtual. AddTextFieldsWithLabelsOnTop rewrites the table
 * positions of rows flagged to show their label above the field, and pushes every later row down.
 */
using System;
using System.Collections;


namespace Vallevan.Metadata.Forms
{
    public class Column : VerticalContainer
    {
        /// <summary>
        /// Position among the parent's columns; it feeds Name, and AddFillerColumn numbers a new
        /// filler column one past it.
        /// </summary>
        private int m_Number;

        public Column(int number, Container parentControl) : base(parentControl)
        {
            m_Number = number;
        }

        /// <summary>
        /// Returns the widest label RealSize width among the child rows, skipping rows without a
        /// label, and 0 for an empty column; every child is cast to FieldRow, so any other child
        /// type makes the cast throw.
        /// </summary>
        public int GetMaxLabelWidth()
        {
            int maxLabelWidth = 0;
            FieldRow fieldRow;

            foreach (FormControl formControl in ChildControlList)
            {
                fieldRow = (FieldRow)formControl;
                if (fieldRow.Label != null)
                    maxLabelWidth = Math.Max(maxLabelWidth, fieldRow.Label.RealSize.Width);
            }
            return maxLabelWidth;
        }

        public override Size RealSize
        {
            get	{ return base.Size; }
        }

        public override bool IsVirtual
        {
            get	{ return true; }
        }

        public override bool NeedsLayoutManager
        {
            get { return true; }
        }

        public int NumberOfColumnsInParent
        {
            get { return ParentControl.ChildColumnList.Count; }
        }

        public bool AnySpanXInGroup
        {
            get 
            {
                return ParentControl is HorizontalContainer && 
                    ((HorizontalContainer)ParentControl).AnySpanX;
            }
        }

        /// <summary>
        /// Scans every column of the parent, this one included, and stops at the first field row
        /// spanning more than one table row.
        /// </summary>
        public bool AnySpanYInGroup
        {
            get
            {
                foreach(Column col in ParentControl.ChildColumnList)
                {
                    foreach(FieldRow fieldRow in col.ChildFieldRows)
                    {
                        if(fieldRow.SpanY > 1)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public override Orientation Orientation
        {
            get	{ return Orientation.Vertical; }
        }

        public override Insets Insets
        {
            get	
            { 
                // A virtual column under a virtual parent adds no insets; under a non-virtual
                // parent it keeps only the configured top and bottom, with the other two sides 0.
                if (IsVirtual)
                {
                    if (ParentControl.IsVirtual)
                    {
                        return Insets.Empty;
                    }
                    else
                    {
                        return new Insets(0,
                                          this.UISettings.ColumnInsets.Top,
                                          0,
                                          this.UISettings.ColumnInsets.Bottom);
                    }
                }
                else
                {
                    return this.UISettings.ColumnInsets; 
                }
            }
        }

        public override string Name
        {
            // For example, a parent named Address with number 2 gives GroupAddressColumn2.
            get	{ return String.Format("Group{0}Column{1}", ParentControl.Name, m_Number); }
        }

        public override IControlType ControlType
        {
            get	{ return ControlTypeFactory.GetPanel(); }
        }

        public int Number
        {
            get { return m_Number; }
            set { m_Number = value; }
        }

        public void AddTextFieldsWithLabelsOnTop()
        {
            IList fieldRows = ChildFieldRowsList;
            for(int i = 0; i < fieldRows.Count; i++)
            {
                FieldRow current = (FieldRow)fieldRows[i];
                // A flagged field moves one table row down and one column left and spans one more
                // column, so it sits below its label across both cells; for example Y 3, X 1,
                // SpanX 1 becomes Y 4, X 0, SpanX 2.
                if((string)(current.AttributeItem.CustomProperties)["Vallevan.ShowLabelOnTop"] == "True")
                {
                    current.Field.Location.TableLocation.Y += 1;
                    current.Field.Location.TableLocation.X -= 1;
                    current.Field.Location.TableLocation.SpanX += 1;
                    // Each later row moves down one, so rows after two flagged rows end up two
                    // rows lower.
                    for(int j = i + 1; j < fieldRows.Count; j++)
                    {
                        FieldRow fieldRowToAdjust = (FieldRow)fieldRows[j];
                        fieldRowToAdjust.Field.Location.TableLocation.Y += 1;
                        fieldRowToAdjust.Label.Location.TableLocation.Y += 1;
                    }
                    // The column grows by the field's height plus the field and label inset
                    // heights, making room for the extra row.
                    SizeAdjustment.Height += 
                        current.Field.Insets.Height + 
                        current.Label.Insets.Height + 
                        current.Field.Size.Height;
                }
            }
        }
    }
}
