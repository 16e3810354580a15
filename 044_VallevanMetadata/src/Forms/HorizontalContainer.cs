/*
 * Places a container's children side by side and computes its size. It also realigns columns when
 * a field spans several of them, and adds a filler column to absorb extra width.
 * CalculateLocations assigns pixel and table positions from left to right and then recurses into
 * nested containers, so a parent must be placed before its children.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Vallevan.Metadata.Forms
{
	public abstract class HorizontalContainer : Container
	{
		
		protected HorizontalContainer(Container parent) : base(parent){}

		#region Public Methods
		public override void CalculateLocations()
		{
			Location initialLocation = new Location();

			int top = Insets.Top + (UseRelativeLocation ? 0 : Location.XYLocation.Y) + (HasTitle ? TitleHeight : 0);

			int left = Insets.Left + (UseRelativeLocation ? 0 : Location.XYLocation.X);
			if (ParentControl != null &&
				!(ParentControl is FieldRow) && 
				ParentControl.IsVirtual)
			{
				top += VirtualContainerOnTop.Location.TableLocation.Y;
			}

			initialLocation.XYLocation.X = left;
			// Every child starts in table column 0 of this container's row, or row 0 with relative
			// placement, one cell in size.
			initialLocation.TableLocation = new TablePoint(0, UseRelativeLocation ? 0 : Location.TableLocation.Y, 1, 1);
			
			// Each child gets the running location, then the table column advances by one and the
			// pixel X by the child's width plus left and right insets; for example, from left 5, a
			// child 100 wide with insets 2 and 3 puts the next child at 110 before its own
			// adjustment.
			foreach (FormControl formControl in ChildControlList)
			{
				initialLocation.XYLocation.X += formControl.LocationAdjustment.XYLocation.X;
				initialLocation.XYLocation.Y = top;
				formControl.Location = initialLocation.Clone();
				initialLocation.TableLocation.X += 1;
				initialLocation.XYLocation.X += (formControl.Size.Width +
					formControl.Insets.Left +
					formControl.Insets.Right);

				// A nested container is laid out only after its own Location is set, since its
				// CalculateLocations starts from it.
				if (formControl is Container)
				{
					((Container)formControl).CalculateLocations();
				}
			}
		}

		public void AdjustColumnsPositions()
		{
			ArrayList columns = GetColumnsChildList();
			for(int i = 0; i < columns.Count; i++)
			{
				AdjustColumn(columns, i);
			}
		}

		/// <summary>
		/// For each field spanning more than one column, rows at or below it in every column to the
		/// right move down one, and only the first moved row in each column gains one
		/// EmptySpaceAtTop; for example, a spanning field at Y 2 turns rows 1, 2, 3 of the next
		/// column into 1, 3, 4, and the row now at 3 gets the blank row.
		/// </summary>
		private void AdjustColumn(ArrayList columns, int index)
		{
			Column column = (Column)columns[index];
			foreach(FieldRow fieldRow in column.ChildFieldRows)
			{
				if(fieldRow.Field.Location.TableLocation.SpanX > 1)
				{
					for(int i = index + 1; i < columns.Count; i++)
					{
						int countEmpty = 1;
						foreach(FieldRow fieldRowToAdjust in ((Column)columns[i]).ChildFieldRows)
						{
							if(fieldRowToAdjust.Field.Location.TableLocation.Y >= 
								fieldRow.Field.Location.TableLocation.Y)
							{
								fieldRowToAdjust.Field.Location.TableLocation.Y += 1;
								fieldRowToAdjust.Label.Location.TableLocation.Y += 1;
								
								fieldRowToAdjust.EmptySpaceAtTop += countEmpty;
								countEmpty = 0;
							}
						}
					}
				}

				int toRightWidth = 0;

				for(int i = index + 1; 
					i < columns.Count && 
					i < index + fieldRow.Field.Location.TableLocation.SpanX; i++)
				{
					Column current = (Column)columns[index];
					toRightWidth += current.Size.Width +
						column.Insets.Right +
						current.Insets.Left;
				}
			}
		}

		private ArrayList GetColumnsChildList()
		{
			ArrayList retVal = new ArrayList();
			foreach (FormControl formControl in ChildControlList)
			{
				if(formControl is Column)
				{
					retVal.Add(formControl);	
				}
			}
			return retVal;
		}

		public override Orientation Orientation
		{
			get	{ return Orientation.Horizontal; }
		}

		public int[] GetVerticalContainerLabelWidth()
		{
			int[] retVal = new int[GetVerticalContainerCount()];	
			int i = 0;
			foreach (FormControl formControl in ChildLabels)
			{
				retVal[i] = formControl.RealSize.Width;
				i++;
			}
			return retVal;
		}

		public int[] GetVerticalContainerRealWidth()
		{
			int[] retVal = new int[GetVerticalContainerCount()];	
			int i = 0;
			foreach (FormControl formControl in ChildVerticalContainers)
			{
				retVal[i] = formControl.RealSize.Width;
				i++;
			}
			return retVal;
		}

		public int GetVerticalContainerCount()
		{
			return ChildVerticalContainersList.Count;
		}

		/// <summary>
		/// True when any child vertical container was widened; otherwise the parent is asked, so
		/// the check climbs the tree.
		/// </summary>
		public override bool WasWidthExpanded
		{
			get
			{
				foreach (VerticalContainer childContainer in ChildVerticalContainers)
				{
					if (childContainer.WasWidthExpanded)
						return true;
				}

				return ParentControl.WasWidthExpanded;
			}
		}

		/// <summary>
		/// Acts only when a layout manager is allowed and width was expanded. The filler goes right
		/// after the first widened column, and every later column is shifted with ShiftRight; if no
		/// column was widened, it goes after the column with the largest MaxLocationX, the first
		/// one on ties. For example, a widened column 0 with MaxLocationX 1 gets a filler column
		/// numbered 1 at table X 2.
		/// </summary>
		public void AddFillerColumn()
		{
			if (CanHaveLayoutManager && WasWidthExpanded)
			{
				bool wasAdded = false;
				Column closestMaxWidthColumn = null;
				IList columnList = ChildColumnList;
				foreach (Column currentColumn in columnList)
				{
					if (wasAdded)
						currentColumn.ShiftRight();
					else
						if (currentColumn.WasWidthExpanded)
						{
							AddColumn(currentColumn.Number + 1, currentColumn.MaxLocationX + 1, 1);
							wasAdded = true;
						}
						else
						{
							if (closestMaxWidthColumn == null || currentColumn.MaxLocationX > closestMaxWidthColumn.MaxLocationX)
							{
								closestMaxWidthColumn = currentColumn;
							}
						}
				}

				if (!wasAdded && closestMaxWidthColumn != null)
					AddColumn(closestMaxWidthColumn.Number + 1, closestMaxWidthColumn.MaxLocationX + 1, 1);
			}
		}

		private void AddColumn(int number, int locationX, int weightX)
		{
			Column newColumn = new Column(number, this);
			AddChild(newColumn);
			Filler newFiller = new Filler(newColumn);
			newFiller.Location.TableLocation.X = locationX;
			newFiller.Location.TableLocation.WeightX = 1;
			newColumn.AddChild(newFiller);
		}

		/// <summary>
		/// Width sums side-by-side children but takes only the widest nested HorizontalContainer.
		/// Height is the tallest child, and a non-Text field row spanning several rows counts its
		/// height times SpanY. For example, columns 100 and 120 wide with insets 5 and 5 give 230
		/// before this container's insets, adjustment and title.
		/// </summary>
		public override Size Size
		{
			get
			{
				Size calculatedSize = new Size(0,0);
				foreach (FormControl formControls in ChildControlList)
				{
					if(formControls is HorizontalContainer)
					{
						calculatedSize.Width = Math.Max(calculatedSize.Width,
							formControls.Size.Width +
							formControls.Insets.Left +
							formControls.Insets.Right);
					}
					else
					{
						calculatedSize.Width += formControls.Size.Width +
							formControls.Insets.Left +
							formControls.Insets.Right;
					}

					if(formControls is FieldRow && 
						formControls.SpanY > 1 &&
						((FieldRow)formControls).AttributeItem.DataType != VallevanType.Text)
					{
						calculatedSize.Height = 
							Math.Max(calculatedSize.Height, 
							formControls.Size.Height * formControls.SpanY +
							formControls.Insets.Top + 
							formControls.Insets.Bottom);
					}
					else
					{
						calculatedSize.Height = 
							Math.Max(calculatedSize.Height, 
							formControls.Size.Height +
							formControls.Insets.Top + 
							formControls.Insets.Bottom);
					}
				}

				// Any child control from GetAllChildControls spanning two or more columns widens
				// the container to at least its own width plus insets.
				foreach(FormControl formControl in GetAllChildControls())
				{
					if(formControl.Location.TableLocation.SpanX >= 2)
					{
						calculatedSize.Width = 
							Math.Max(calculatedSize.Width, 
							formControl.Size.Width + 
							formControl.Insets.Left +
							formControl.Insets.Right);
					}
				}
				
				calculatedSize.Height += Insets.Height + SizeAdjustment.Height;
				calculatedSize.Width += Insets.Width + SizeAdjustment.Width;

				if (HasTitle)
				{
					calculatedSize.Height += TitleHeight;
				}

				return calculatedSize;
			}
		}
		#endregion
	}
}
