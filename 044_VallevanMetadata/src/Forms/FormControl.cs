/*
 * Abstract base for every control in a form layout, holding its table and pixel location, size and
 * location adjustments, anchor style, UI settings and a bag of metadata properties. Each control
 * knows its parent container. Container skips virtual parents to reach the one the control is
 * actually placed in, and UISettings falls back up the same parent chain when unset. Derived types
 * supply insets, control type and name, from which ControlName and Size are derived.
 */
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System;

namespace Vallevan.Metadata.Forms
{
	public abstract class FormControl
	{
		public abstract Insets Insets
		{
			get;
		}

		public abstract IControlType ControlType
		{
			get;
		}

		public abstract string Name
		{
			get;
		}

		protected Location m_Location = new Location();
		protected Location m_LocationAdjustment = new Location(new Point(0,0), new TablePoint(0,0,0,0));
		protected Size m_SizeAdjustment = new Size(0,0);

		private UISettings m_UISettings;
		private AnchorStyles m_AnchorStyle = (AnchorStyles.Top | AnchorStyles.Left);

		private Container m_ParentControl;
		private Hashtable metadataProperties = new Hashtable();

		protected FormControl(Container parent)
		{
			m_ParentControl = parent;
		}

		public virtual bool CanHaveLayoutManager
		{
			get
			{
				// By default only containers may have a layout manager, and Container narrows this
				// further.
				return this is Container;
			}
		}

		public virtual bool IsExpandableControl
		{
			get
			{
				return false;
			}
		}

		public virtual bool NeedsLayoutManager
		{
			get
			{
				return true;
			}
		}

		public virtual Container ParentControl
		{
			get
			{
				return m_ParentControl;
			}
		}

		/// <summary>
		/// Gets the container were the control should be placed
		/// </summary>
		public virtual Container Container
		{
			get
			{
				// Walks up through any chain of virtual parents to the first non-virtual one, or
				// null at the top.
				if( ParentControl != null && ParentControl.IsVirtual) 
				{
					return ParentControl.Container;
				}
				return ParentControl; 
			}
		}
		
		public virtual string ContainerName
		{
			get
			{
				return ControlName;
			}
			// The setter discards its value, so the name always comes from ControlName unless
			// overridden.
			set
			{
			}
		}


		public virtual string ControlText 
		{
			get
			{
				return Name;
			}
		}

		public virtual string ControlName
		{
			get
			{
				return ControlType.Prefix + FixControlName(Name);
			}
		}

		private string FixControlName(string name)
		{
			// Example: " Order [Total] " becomes "Order__Total_" before the control type prefix is
			// prepended.
			return name.Trim().Replace(' ', '_').Replace('[', '_').Replace(']', '_');
		}

		public virtual string ControlTypeName
		{
			get
			{
				return ControlType.ClassName;
			}
		}

		/// <summary>
		/// Returns the top control that is a virtual control
		/// </summary>
		protected Container VirtualContainerOnTop
		{
			get
			{
				Container parent = ParentControl;
				Container topVirtual = null;
				// Returns the outermost of the consecutive virtual ancestors, or null when the
				// direct parent is not virtual.
				while( parent.IsVirtual )
				{	
					topVirtual = parent;
					parent = parent.ParentControl;	
				}
				return topVirtual;
			}
		}	

		public Location Location
		{
			get
			{
				return m_Location;
			}
			set
			{
				m_Location = value;
			}
		}

		public Location LocationAdjustment
		{
			get
			{
				return m_LocationAdjustment;
			}
			set
			{
				m_LocationAdjustment = value;
			}
		}

		public Size SizeAdjustment
		{
			get
			{
				return m_SizeAdjustment;
			}
			set
			{
				m_SizeAdjustment = value;
			}
		}

		public virtual Size Size
		{
			get
			{
				return this.ControlType.Size;
			}
		}

		public virtual Size RealSize
		{
			get
			{
				return this.Size;
			}
		}

		public UISettings UISettings
		{
			get
			{		
				// Unset settings are inherited from the parent, recursively; a control with no
				// settings and no parent throws NullReferenceException.
				if( m_UISettings == null )
					return ParentControl.UISettings;
				return m_UISettings;
			}
			set
			{
				m_UISettings = value;
			}
		}

		public override string ToString()
		{
			// Reports the nearest non-virtual container as the parent.
			return string.Format("[{0}/w: {1} h: {2} insets: {3} lx: {4}, lt: {5} parent: {6} ]", this.ControlName, this.Size.Width, this.Size.Height, this.Insets, this.Location.XYLocation, this.Location.TableLocation, this.Container == null ? "null" : this.Container.ControlName);
		}

		public Hashtable MetadataProperties
		{
			get
			{
				return metadataProperties;
			}
		}

		public object GetMetadataProperty(string property)
		{
			if( metadataProperties != null && metadataProperties[property] != null )
			{
				return metadataProperties[property];
			}
			return null;
		}

		public string GetMetadataPropertyNotNull(string property)
		{
			if( metadataProperties != null && metadataProperties[property] != null )
			{
				return metadataProperties[property].ToString();
			}
			return "";
		}

		public T GetMetadataProperty<T>(string property)
		{
			// A missing property gives null, which the cast turns into an exception when T is a
			// value type.
			return (T)GetMetadataProperty(property);
		}

		public virtual void ShiftRight()
		{
			// Moves one table column right; Container overrides this to shift all its children
			// instead.
			this.Location.TableLocation.X = this.Location.TableLocation.X + 1;
		}

		public virtual int MaxLocationX
		{
			get
			{
				return this.Location.TableLocation.X;
			}	
		}

		public virtual int SpanY
		{
			get
			{
				return 1;
			}
		}

		public AnchorStyles AnchorStyle
		{
			get
			{
				return m_AnchorStyle;
			}
			set
			{
				m_AnchorStyle = value;
			}
		}

		public bool IsVirtualContainer()
		{
			return this is Container && ((Container) this).IsVirtual;
		}

		public virtual LayoutManagerType LayoutManagerType
		{
			get
			{
				return LayoutManagerType.UltraGridBagLayoutManager;
			}
		}
	}
}
