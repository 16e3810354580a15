/*
 * Abstract base for form controls that hold child controls keyed by name, plus the queries and
 * layout passes that walk that tree. Derived containers supply location calculation, orientation
 * and whether they are virtual. A virtual container groups children without standing as a control
 * itself, so most traversals pass through it to its children but leave it out of results, dumps,
 * relative positioning and layout managers. Label widths flow downward through SetFixedWidths and
 * SetMaxLabelWidth. Type queries come in direct-child, whole-tree and through-virtual-only
 * variants.
 */
using System;
using System.Collections;
using System.IO;
using Vallevan.Metadata.Forms.Controls;

namespace Vallevan.Metadata.Forms
{
	public abstract class Container : FormControl
	{
		private FormControlDictionary m_ChildControls;
		private bool m_MaxLabelSizeSet;

		private int m_ColumnCount;
		private int m_RowCount;

		/// <summary>
		/// The parent is handed to FormControl, and the child dictionary starts empty.
		/// </summary>
		protected Container(Container parent) : base(parent)
		{
			m_ChildControls = new FormControlDictionary();
		}

		public abstract void CalculateLocations();
		public abstract Orientation Orientation{get;}
		public abstract bool WasWidthExpanded{get;}

		public int ColumnCount
		{
			get
			{
				return m_ColumnCount;
			}
			set
			{
				m_ColumnCount = value;
			}
		}
		public int RowCount
		{
			get
			{
				return m_RowCount;
			}
			set
			{
				m_RowCount = value;
			}
		}

		/// <summary>
		/// Searches the whole subtree, not only direct children, for a field row spanning more than
		/// one column.
		/// </summary>
		public bool AnySpanX
		{
			get
			{
				foreach(FieldRow fieldRow in GetAllFromType(typeof(FieldRow)))
				{
					if( fieldRow.SpanX > 1 )
					{
						return true;
					}
				}
				return false;	
			}
		}

		/// <summary>
		/// Delegates to every child, so each leaf deep in the tree moves one table column right.
		/// </summary>
		public override void ShiftRight()
		{
			foreach(FormControl formControl in ChildControlList)
			{
				formControl.ShiftRight();
			}
		}

		public override int MaxLocationX
		{
			get
			{
				// Maximum X over the direct children, each of which recurses; an empty container
				// reports 0.
				int maxLocationX = 0;
				foreach(FormControl formControl in ChildControlList)
				{
					maxLocationX = Math.Max(formControl.MaxLocationX, maxLocationX);
				}
				return maxLocationX;
			}
		}

		public override bool IsExpandableControl
		{
			get
			{
				foreach(FormControl formControl in ChildControlList)
				{
					if( formControl.IsExpandableControl )
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// True if any child needs one, so an empty container reports false, unlike the leaf
		/// default of true.
		/// </summary>
		public override bool NeedsLayoutManager
		{
			get
			{
				foreach(FormControl formControl in ChildControlList)
				{
					if( formControl.NeedsLayoutManager )
					{
						return true;
					}
				}
				return false;
			}
		}

		public override bool CanHaveLayoutManager
		{
			get
			{
				// Virtual containers never get a layout manager, whatever their children need.
				return ! IsVirtual && NeedsLayoutManager;
			}
		}

		public int MaxTableLocationY
		{
			get
			{
				int maxTableLocation=0;
				foreach(FormControl formControl in GetAllChildControls())
				{
					// Last row a control occupies: a control at Y 2 spanning 3 rows ends on row 4.
					maxTableLocation = Math.Max(formControl.Location.TableLocation.Y + formControl.Location.TableLocation.SpanY - 1, maxTableLocation);	
				}
				return maxTableLocation;
			}
		}

		public void AddChild(FormControl child)
		{
			// Only registers the child under its Name; the child's ParentControl comes from its
			// own constructor and is not set here.
			ChildControlDictionary.Add(child.Name, child);
		}

		/// <summary>
		/// Vertical child containers size their labels first, then every child container repeats
		/// the pass on its own children.
		/// </summary>
		public virtual void SetFixedWidths()
		{
			foreach(VerticalContainer childVerticalContainers in ChildVerticalContainers)
			{
				childVerticalContainers.SetMaxLabelWidth();
			}
			foreach(Container childContainers in ChildContainers)
			{
				childContainers.SetFixedWidths();
			}
		}

		public virtual IFormControlList ChildControlList
		{
			get
			{
				return m_ChildControls.GetValueList();
			}
		}

		public virtual bool HasTitle
		{
			get
			{
				return false;
			}
		}

		public virtual int TitleHeight
		{
			get
			{
				return 0;
			}
		}

		public virtual FormControlDictionary ChildControlDictionary
		{
			get
			{
				return m_ChildControls;
			}
		}

		/// <summary>
		/// Pre-order flatten: a non-virtual container comes before its descendants, while a virtual
		/// one is replaced by its descendants.
		/// </summary>
		public virtual IList GetAllChildControls()
		{
			ArrayList list = new ArrayList();
			foreach( FormControl formControl in this.ChildControlList )
			{
				Container subContainer = formControl as Container;
				if( subContainer != null )
				{
					if( !subContainer.IsVirtual )
					{	
						list.Add(subContainer);
					}
					foreach(FormControl subItem in  subContainer.GetAllChildControls())
					{
						list.Add(subItem);
					}
				}
				else
				{
					list.Add(formControl);
				}
			}
			return list;
		}

		/// <summary>
		/// Same flattening, but each non-virtual container comes after its descendants, so children
		/// appear before their parents.
		/// </summary>
		public virtual IList GetAllChildControlsInPostOrder()
		{
			ArrayList list = new ArrayList();
			foreach( FormControl formControl in this.ChildControlList )
			{
				Container subContainer = formControl as Container;
				if( subContainer != null )
				{
					foreach(FormControl subItem in  subContainer.GetAllChildControlsInPostOrder())
					{
						list.Add(subItem);
					}
					if( !subContainer.IsVirtual )
					{	
						list.Add(subContainer);
					}
				}
				else
				{
					list.Add(formControl);
				}
			}
			return list;
		}

		public virtual IList GetAllChildControlsFromTypeInPostOrder(Type type)
		{
			ArrayList list = new ArrayList();
			foreach(FormControl formControl in GetAllChildControlsInPostOrder())
			{
				// Matches the exact type or any subclass of it.
				if( formControl.GetType().IsSubclassOf(type) ||
					formControl.GetType().Equals(type) )
				{
					list.Add(formControl);
				}
			}
			return list;		
		}

		public int MaxLabelRealWidth
		{
			get
			{
				int returnValue = 0;
				// Only labels of direct FieldRow children count, and the result is 0 when there
				// are none.
				foreach( Label label in ChildLabels  )
				{
					if( label.RealSize.Width > returnValue )
						returnValue = label.RealSize.Width;
				}	
				return returnValue;
			}
		}

		public bool ChildrenWithMargins
		{
			get
			{
				foreach( FormControl contol in ChildControlList )
				{
					// Only direct children are checked for being a Group or Tab.
					if( contol is Group || contol is Tab )
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool AnyNotContainerChild
		{
			get
			{
				// True for any direct child that is not a container or is a non-virtual container;
				// only virtual containers leave it false.
				foreach( FormControl formControl in ChildControlList )
				{
					if( !(formControl is Container) || !((Container)formControl).IsVirtual )
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Copies an enumeration into a new ArrayList so callers get a list they can index and
		/// count.
		/// </summary>
		protected IList GetListFromEnumerable(IEnumerable enumerable)
		{
			ArrayList containers = new ArrayList();
			foreach( object o in enumerable)
			{
				containers.Add(o);
			}
			return containers;
		}

		public IList ChildHorizontalContainersList
		{
			get
			{
				return GetListFromEnumerable(ChildHorizontalContainers);
			}
		}

		public IList ChildVerticalContainersList
		{
			get
			{
				return GetListFromEnumerable(ChildVerticalContainers);
			}

		}

		public IList ChildContainersList 
		{
			get
			{
				return GetListFromEnumerable(ChildContainers);
			}
		}

		public IList ChildLabelsList 
		{
			get
			{
				return GetListFromEnumerable(ChildLabels);
			}

		}

		public IEnumerable ChildContainers
		{
			get
			{
				return new ContainerEnumerator(ChildControlList, typeof(Container));
			}
		}

		public virtual bool UseRelativeLocation
		{
			get
			{
				return !IsVirtual;
			}
		}

		/// <summary>
		/// Direct Grid children come first, then each child container's grids in turn, so results
		/// are grouped per container rather than in form order.
		/// </summary>
		public IEnumerable GetAllGrids()
		{
			ArrayList list = new ArrayList();
			foreach( Grid child in new ContainerEnumerator(ChildControlList, typeof(Grid)))
			{
				list.Add(child);
			}
			foreach( Container childContainer in ChildContainers)
			{
				foreach(Grid child in childContainer.GetAllGrids())
				{
					list.Add(child);
				}
			}
			return list;
		}

		public IEnumerable GetAllUserControlGrids()
		{
			ArrayList list = new ArrayList();
			foreach( UserControlGrid child in new ContainerEnumerator(ChildControlList, typeof(UserControlGrid)))
			{
				list.Add(child);
			}
			foreach( Container childContainer in ChildContainers)
			{
				foreach(UserControlGrid child in childContainer.GetAllUserControlGrids())
				{
					list.Add(child);
				}
			}
			return list;
		}

		public IEnumerable GetAllGridHorizontalPanel()
		{
			ArrayList list = new ArrayList();
			foreach( GridHorizontalPanel child in new ContainerEnumerator(ChildControlList, typeof(GridHorizontalPanel)))
			{
				list.Add(child);
			}
			foreach( Container childContainer in ChildContainers)
			{
				foreach(GridHorizontalPanel child in childContainer.GetAllGridHorizontalPanel())
				{
					list.Add(child);
				}
			}
			return list;
		}

		/// <summary>
		/// Whole-tree search: direct matches first, then each child container's results, recursing
		/// through virtual and non-virtual containers alike.
		/// </summary>
		public IEnumerable GetAllFromType(Type type)
		{
			ArrayList list = new ArrayList();
			foreach( object child in new ContainerEnumerator(ChildControlList, type))
			{
				list.Add(child);
			}
			foreach( Container childContainer in ChildContainers)
			{
				foreach(object child in childContainer.GetAllFromType(type))
				{
					list.Add(child);
				}
			}
			return list;
		}
		
		/// <summary>
		/// Descends only through virtual child containers, so controls inside real subcontainers
		/// are excluded.
		/// </summary>
		public IEnumerable GetAllFromTypeNotInSubContainers(Type type)
		{
			ArrayList list = new ArrayList();
			foreach( object child in new ContainerEnumerator(ChildControlList, type))
			{
				list.Add(child);
			}
			foreach( Container childContainer in ChildContainers)
			{
				if(childContainer.IsVirtual)
				{
					foreach(object child in childContainer.GetAllFromTypeNotInSubContainers(type))
					{
						list.Add(child);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Keeps child order: a virtual container's matches are inserted where it sits, ahead of
		/// the container itself if it also matches.
		/// </summary>
		public IEnumerable GetAllFromTypeNotInSubContainersFormOrder(Type type)
		{
			ArrayList list = new ArrayList();
			foreach( FormControl formControl in new ContainerEnumerator(ChildControlList, typeof(FormControl)))
			{
				Container childContainer = formControl as Container;
				if( childContainer != null && childContainer.IsVirtual)
				{
					foreach(object child in childContainer.GetAllFromTypeNotInSubContainersFormOrder(type))
					{
						list.Add(child);
					}
				}
				if(formControl.GetType().Equals(type) || formControl.GetType().IsSubclassOf(type) )
				{
					list.Add(formControl);
				}
			}
			return list;
		}

		public IEnumerable ChildLabels
		{
			get
			{
				ArrayList list = new ArrayList();
				// Rows without a label are skipped.
				foreach( FieldRow row in new ContainerEnumerator(ChildControlList, typeof(FieldRow)))
				{
					if( row.Label != null )
					{
						list.Add(row.Label);
					}
				}
				return list;
			}
		}

		public IEnumerable ChildFieldRows
		{
			get
			{
				return new ContainerEnumerator(ChildControlList, typeof(FieldRow));
			}
		}

		public IList ChildFieldRowsList 
		{
			get
			{
				return GetListFromEnumerable(ChildFieldRows);
			}
			
		}

		public IEnumerable ChildGridButtons
		{
			get
			{
				return new ContainerEnumerator(ChildControlList, typeof(Vallevan.Metadata.Forms.Controls.GridButtons));
			}
		}

		public IList ChildGridButtonsList 
		{
			get
			{
				return GetListFromEnumerable(ChildGridButtons);
			}
		}

		public IEnumerable ChildVerticalContainers
		{
			get
			{
				return new ContainerEnumerator(ChildControlList, typeof(VerticalContainer));
			}
		}

		public IEnumerable ChildColumns
		{
			get
			{
				return new ContainerEnumerator(ChildControlList, typeof(Column));
			}
		}

		public IList ChildColumnList 
		{
			get
			{
				return GetListFromEnumerable(ChildColumns);
			}
		}

		public IEnumerable ChildHorizontalContainers
		{
			get
			{
				return new ContainerEnumerator(ChildControlList, typeof(HorizontalContainer));
			}
		}

		public IEnumerable ChildNotContainerControls
		{
			get
			{
				return new NotContainerEnumerator(ChildControlList);
			}
		}

		/// <summary>
		/// Default is non-virtual; derived containers override this to act as pure groupings.
		/// </summary>
		public virtual bool IsVirtual
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Applies only to labels of direct field rows, and records that a width was set so
		/// IsMaxLabelSizeSet reports it; nothing clears the flag.
		/// </summary>
		public void SetMaxLabelWidth(int width)
		{
			foreach( Label l in ChildLabels )
			{
				l.LabelWidth = width;
			}
			m_MaxLabelSizeSet = true;
		}

		protected bool IsMaxLabelSizeSet
		{
			get
			{
				return m_MaxLabelSizeSet;
			}
		}

		/// <summary>
		/// Marks virtual containers in dumps and debug output.
		/// </summary>
		public override string ToString()
		{
			return base.ToString() + ( IsVirtual ? " virtual" : "");
		}

		public void Dump()
		{
			// Writes to the console, including virtual containers.
			Dump(Console.Out, true);
		}

		/// <summary>
		/// Writes this container unless it is virtual and includeVirtual is false, then its
		/// non-container children, then recurses, so leaves print before their sibling containers.
		/// </summary>
		public void Dump(TextWriter writer, bool includeVirtual)
		{
			if( includeVirtual || !IsVirtual )
				writer.WriteLine(this);

			foreach(FormControl formControl in ChildNotContainerControls)
			{
				writer.WriteLine(formControl);
			}
			foreach(Container childContainer in ChildContainers )
			{
				childContainer.Dump(writer, includeVirtual);
			}
		}
	}
}
