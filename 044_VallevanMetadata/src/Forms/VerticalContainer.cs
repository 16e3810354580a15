/*
 * Stacks a container's children from top to bottom and derives its size. It also holds the passes
 * that shape a form's table layout: filler columns, column spans, and matching label and column
 * widths across sibling horizontal containers with the same column count. CalculateLocations
 * recurses into nested containers, and AddFillers and SetSpans recurse through nested vertical
 * containers.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace Vallevan.Metadata.Forms
{
	public abstract class VerticalContainer : Container
	{
		private int m_ColumnExtraWidth = 0;

		protected VerticalContainer(Container parent) : base(parent) { }

		#region Public Methods
		public override void CalculateLocations()
		{
			Location initialLocation = new Location();
			int top = Insets.Top + (UseRelativeLocation ? 0 : Location.XYLocation.Y);
			// Unlike a horizontal container, the left edge also includes this container's own
			// LocationAdjustment when placement is absolute.
			int left = Insets.Left + (UseRelativeLocation ? 0 : Location.XYLocation.X + LocationAdjustment.XYLocation.X);
			
			initialLocation.XYLocation.Y = top;
			initialLocation.TableLocation = new TablePoint(0, 0, 1, 1);
			if (ParentControl != null &&
				!(ParentControl is FieldRow) && 
				ParentControl.IsVirtual)
			{
				initialLocation.TableLocation.Y += VirtualContainerOnTop.Location.TableLocation.Y;
			}

			foreach (FormControl formControl in ChildControlList)
			{
				initialLocation.XYLocation.X = left + formControl.LocationAdjustment.XYLocation.X;
				formControl.Location = initialLocation.Clone();
				// In a superposed container every child keeps the same table row, while the pixel
				// Y still advances.
				if (this.Orientation != Orientation.Superposed)
				{
					initialLocation.TableLocation.Y += formControl.SpanY;
				}
				initialLocation.XYLocation.Y += (formControl.Size.Height +
					formControl.Insets.Top + 
					formControl.Insets.Bottom);

				if (formControl is Container)
				{
					((Container)formControl).CalculateLocations();
					// A virtual vertical container or VirtualGroup places its children in this
					// same table, so the row counter jumps past them; for example, a virtual child
					// at row 2 with SpanY 1 and MaxTableLocationY 3 moves the next child to row 6.
					if (formControl is VerticalContainer || 
						formControl is VirtualGroup)
					{
						if (((Container)formControl).IsVirtual)
						{
							initialLocation.TableLocation.Y += ((Container)formControl).MaxTableLocationY;
						}
					}
				}
			}
		}

		public void AddFillers()
		{
			IList horizontalContainerList = ChildHorizontalContainersList;
			for (int i = 0; i < horizontalContainerList.Count; i++)
			{
				HorizontalContainer horizontalContainer = (HorizontalContainer)horizontalContainerList[i];
				horizontalContainer.AddFillerColumn();
			}

			foreach (VerticalContainer verticalContainer in ChildVerticalContainers)
			{
				verticalContainer.AddFillers();
			}
		}

		/// <summary>
		/// Child containers, and the grids, user control grids and grid horizontal panels returned
		/// by the GetAll methods, span two table columns; each nested vertical container then
		/// repeats this.
		/// </summary>
		public void SetSpans()
		{
			foreach (Vallevan.Metadata.Forms.Container container in ChildContainersList)
			{
				container.Location.TableLocation.SpanX = 2;
			}
			
			foreach (Vallevan.Metadata.Forms.Grid grid in GetAllGrids())
			{
				grid.Location.TableLocation.SpanX = 2;
			}
			
			foreach (Vallevan.Metadata.Forms.UserControlGrid userControlGrid in GetAllUserControlGrids())
			{
				userControlGrid.Location.TableLocation.SpanX = 2;
			}

			foreach (Vallevan.Metadata.Forms.GridHorizontalPanel gridHorizontalPanel in GetAllGridHorizontalPanel())
			{
				gridHorizontalPanel.Location.TableLocation.SpanX = 2;
			}

			foreach (VerticalContainer childCont in ChildVerticalContainers)
			{
				childCont.SetSpans();
			}
		}

		/// <summary>
		/// Doubles the span of grids and user control grids, so 2 becomes 4; each call doubles
		/// again, and nested vertical containers are not visited.
		/// </summary>
		public void SetSpansLayout()
		{
			foreach (Vallevan.Metadata.Forms.Grid grid in GetAllGrids())
			{
				grid.Location.TableLocation.SpanX = grid.Location.TableLocation.SpanX * 2;
			}

			foreach (Vallevan.Metadata.Forms.UserControlGrid userControlGrid in GetAllUserControlGrids())
			{
				userControlGrid.Location.TableLocation.SpanX = userControlGrid.Location.TableLocation.SpanX * 2;
			}
		}

		public override Orientation Orientation
		{
			get	{ return Orientation.Vertical; }
		}

		/// <summary>
		/// Recurses into nested vertical containers and reads Label widths; other children count as
		/// 0, and an empty container returns 0.
		/// </summary>
		public int GetMaxLabelRealWidth()
		{
			int maxLabelRealWidth = 0;
			int labelRealWidth;

			foreach (FormControl formControl in ChildControlList)
			{
				labelRealWidth = 0;
				if (formControl is VerticalContainer)
				{
					labelRealWidth = ((VerticalContainer)formControl).GetMaxLabelRealWidth();
				}
				else if(formControl is Label)
				{
					labelRealWidth = formControl.RealSize.Width;
				}
				maxLabelRealWidth = Math.Max(maxLabelRealWidth, labelRealWidth);
			}
			return maxLabelRealWidth;
		}

		public virtual void SetMaxLabelWidth()
		{
			if (IsMaxLabelSizeSet) return;   

			foreach (HorizontalContainersByColumnCount horizontalContainersByColumnCount in  
				GetHorizontalContainersGroupedByNumberOfColumns().Values)
			{
				// First pass, per column index: a container with its own labels contributes its
				// MaxLabelRealWidth, and any other contributes the label width of its i-th
				// vertical child. The maximum is then applied back the same way, so matching
				// columns share one label width.
				for(int i = 0; i < horizontalContainersByColumnCount.ColumnCount; i++)
				{
					int maxRealSize = 0;
					foreach(Container container in horizontalContainersByColumnCount.ContainerList)
					{
						if(container.ChildLabelsList.Count > 0)
						{
							maxRealSize = Math.Max(maxRealSize, container.MaxLabelRealWidth);
						}
						else
						{
							maxRealSize = 
								Math.Max(maxRealSize, 
								((Container)container.ChildVerticalContainersList[i]).MaxLabelRealWidth);
						}
					}

					foreach(Container container in horizontalContainersByColumnCount.ContainerList)
					{
						if(container.ChildLabelsList.Count > 0)
						{
							container.SetMaxLabelWidth(maxRealSize);
						}
						else
						{
							((Container)container.ChildVerticalContainersList[i]).SetMaxLabelWidth(maxRealSize);
						}
					}
				}

				// Second pass lines up column widths among containers without their own labels.
				// adj holds, per container, how much narrower its previous column was than the
				// widest; it is empty while i is 0, when it is not read.
				int[] adj = new int[0];
				for(int i = 0; i < horizontalContainersByColumnCount.ColumnCount; i++)
				{
					int maxRealSize = 0;
					int con = 0;
					foreach(Container container in horizontalContainersByColumnCount.ContainerList)
					{
						if(container.ChildLabelsList.Count == 0)
						{
							VerticalContainer column = (VerticalContainer)container.ChildVerticalContainersList[i];
							maxRealSize = Math.Max(maxRealSize, column.RealSize.Width);
							// Later columns move right by that shortfall and their parent grows by
							// it, so each column starts where its widest counterpart ends.
							if(i > 0)
							{
								column.LocationAdjustment.XYLocation.X += adj[con];
								column.ParentControl.SizeAdjustment.Width += adj[con];
							}
						}
						con++;
					}

					// adj is indexed by the container's position in ContainerList, so both cc and
					// con advance for every container.
					adj = new int[horizontalContainersByColumnCount.ContainerList.Count];
					int cc = 0;
					foreach(Container container in horizontalContainersByColumnCount.ContainerList)
					{
						if(container.ChildLabelsList.Count == 0)
						{
							VerticalContainer column = (VerticalContainer)container.ChildVerticalContainersList[i];
							// For example, column widths 100 and 140 give adj values of 40 and 0.
							// Each label-less container is cast to Group, so any other type
							// throws, and only a Group that can have a layout manager has the
							// column itself widened.
							adj[cc] = maxRealSize - column.RealSize.Width;
							if (((Group)container).CanHaveLayoutManager)
							{
								column.SizeAdjustment.Width = maxRealSize - column.RealSize.Width;
							}
						}
						cc++;
					}
				}
			}
		}

		/// <summary>
		/// Buckets non-virtual horizontal children by the key of vertical container count plus 1
		/// when the container has direct labels, so three columns without labels and two columns
		/// with labels both go under 3. Members of a bucket are keyed by Name.
		/// </summary>
		protected Hashtable GetHorizontalContainersGroupedByNumberOfColumns()
		{
			Hashtable retVal = new Hashtable();
			HorizontalContainersByColumnCount current;
			foreach (HorizontalContainer horizontalContainer in ChildHorizontalContainers)
			{
				if(!horizontalContainer.IsVirtual)
				{
					int key = horizontalContainer.GetVerticalContainerCount() +
						(horizontalContainer.ChildLabelsList.Count > 0? 1:0);
					if(retVal[key] == null)
					{
						retVal.Add(key, new HorizontalContainersByColumnCount(key));
					}
					((HorizontalContainersByColumnCount)retVal[key]).HorizontalContainerDictionary.Add(horizontalContainer.Name, horizontalContainer);
				}
			}

			// A container with its own labels joins bucket 1 itself only when no child created
			// that bucket, marked LabelsInVerticalContainer.
			if(ChildLabelsList.Count > 0 && retVal[1] == null)
			{
				current = new HorizontalContainersByColumnCount(1);
				current.LabelsInVerticalContainer = true;
				retVal.Add(1, current);
				current.HorizontalContainerDictionary.Add(this.Name, this);
			}
			return retVal;
		}

		public override Size Size
		{
			get
			{
				Size calculatedSize = CalculatedSize;
				calculatedSize.Width += SizeAdjustment.Width;
				calculatedSize.Height += SizeAdjustment.Height;
				return calculatedSize;
			}
		}

		public override bool WasWidthExpanded
		{
			get
			{
				return SizeAdjustment.Width > 0;
			}
		}

		/// <summary>
		/// For a TabPage this means the parent is more than 80 taller than the page. Otherwise,
		/// since Size adds SizeAdjustment to CalculatedSize, it means a positive height adjustment.
		/// </summary>
		public bool HeightWasExpanded
		{
			get
			{
				if (this is TabPage)
				{
					return ParentControl.Size.Height > this.Size.Height + 80;
				}
				return this.Size.Height > CalculatedSize.Height;
			}
		}

		/// <summary>
		/// Field rows and other non-column children stack, adding height and insets, and give width
		/// as their widest, leaving out children spanning two or more columns; column children sit
		/// side by side, summing width and taking the tallest.
		/// </summary>
		private Size CalculatedSize
		{
			get
			{
				Size calculatedSize = new Size(0, 0);
				FieldRow fieldRow;
				Size childSize;
				foreach (FormControl formControl in ChildControlList)
				{
					childSize = formControl.Size;
					if (formControl is FieldRow)
					{
						calculatedSize.Height+= childSize.Height +
							formControl.Insets.Top + 
							formControl.Insets.Bottom;
						
						fieldRow = (FieldRow)formControl;
						if(fieldRow.Location.TableLocation.SpanX < 2)
						{
							calculatedSize.Width =
								Math.Max(calculatedSize.Width,
								childSize.Width + 
								formControl.Insets.Right + 
								formControl.Insets.Left);
						}

						// A field with a non-empty regular expression, or one that is required
						// while treating empty as null, needs 20 more width, spanning or not.
						if((fieldRow.AttributeItem.RegularExpression != null && 
							fieldRow.AttributeItem.RegularExpression != "" )
							||
							(!fieldRow.AttributeItem.AllowDBNull && fieldRow.AttributeItem.TreatEmptyAsNull))
						{
							calculatedSize.Width =
								Math.Max(calculatedSize.Width,
								childSize.Width + 
								formControl.Insets.Right + 
								formControl.Insets.Left + 20);
						}
						// Each blank row inserted above the field by AdjustColumn adds the field's
						// full height again; for example, height 20, insets 2 and 2 and one empty
						// row give 48.
						calculatedSize.Height += (
							childSize.Height +
							formControl.Insets.Top + 
							formControl.Insets.Bottom) * (fieldRow).EmptySpaceAtTop;
					
					}
					else if(formControl is Column)
					{
						calculatedSize.Height = 
							Math.Max(calculatedSize.Height, formControl.Size.Height + 
							formControl.Insets.Top + 
							formControl.Insets.Bottom);
						calculatedSize.Width += childSize.Width + 
							formControl.Insets.Right + 
							formControl.Insets.Left;
					}
					else
					{
						calculatedSize.Height+= childSize.Height + 
							formControl.Insets.Top + 
							formControl.Insets.Bottom;
						if (formControl.Location.TableLocation.SpanX < 2)
						{
							calculatedSize.Width =
								Math.Max(calculatedSize.Width,
								childSize.Width + 
								formControl.Insets.Right + 
								formControl.Insets.Left);
						}
					}
				}

				calculatedSize.Height += Insets.Height;
				calculatedSize.Width += Insets.Width;

				return calculatedSize;
			}
		}

		public int ColumnExtraWidth
		{
			get
			{
				return m_ColumnExtraWidth;
			}
			set
			{
				m_ColumnExtraWidth = value;
			}
		}

		/// <summary>
		/// One bucket of horizontal containers sharing a column count. The width passes index adj
		/// by position in ContainerList, so every enumeration of it must return the same order.
		/// </summary>
		private class HorizontalContainersByColumnCount
		{
			public int ColumnCount = 0;
			public bool LabelsInVerticalContainer;
			public FormControlDictionary HorizontalContainerDictionary = new FormControlDictionary();

			public HorizontalContainersByColumnCount(int columnCount)
			{
				ColumnCount = columnCount;
			}

			public IFormControlList ContainerList
			{
				get{return HorizontalContainerDictionary.GetValueList();}
			}
		}
		#endregion
	}

}
