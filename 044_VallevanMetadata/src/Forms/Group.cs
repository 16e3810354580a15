
/*
 * Two named horizontal containers that carry a description and use the group insets from
 * UISettings. UserCustomButton never takes a layout manager. Group takes one only when one of its
 * columns is virtual, draws a title whose height comes from the group title font, and can report
 * whether it holds any non-container child.
 */
namespace Vallevan.Metadata.Forms
{
	public class UserCustomButton : HorizontalContainer
	{
		private string m_Name;
		private string m_Description;

		public UserCustomButton(string name, string description, Container tabColumn) : base(tabColumn)
		{
			m_Name = name;
			m_Description = description;
		}

		public override bool CanHaveLayoutManager
		{
			get { return false; }
		}

		public override Insets Insets
		{
			get	{ return this.UISettings.GroupInsets; }
		}

		public override string Name
		{
			get	{ return m_Name; }
		}

		public override IControlType ControlType
		{
			get	{ return ControlTypeFactory.GetUserCustomButton(MetadataProperties); }
		}

		public string Description
		{
			get	{ return m_Description; }
		}
	}

	public class Group : HorizontalContainer
	{
		private string m_Name;
		private string m_Description;

		public Group(string name, string description, Container tabColumn) : base(tabColumn)
		{
			m_Name = name;
			m_Description = description;
		}

		public override bool CanHaveLayoutManager
		{
			get 
			{
				// Column reports IsVirtual as true, so a group with at least one Column child
				// qualifies; a group with no columns returns false.
				foreach(Column column in base.ChildColumns)
				{
					if(column.IsVirtual)
					{
						return true;
					}
				}
				return false;
			}
		}

		public override Insets Insets
		{
			get	{ return this.UISettings.GroupInsets; }
		}

		public override string Name
		{
			get	{ return m_Name; }
		}

		public bool HasNonContainerChilds
		{
			get
			{
				// Stops at the first control from GetAllChildControls that is not a Container, and
				// returns false when there is none.
				foreach(FormControl formControl in GetAllChildControls())
				{
					if (!(formControl is Container))
					{
						return true;
					}
				}
				return false;
			}
		}

		public override IControlType ControlType
		{
			get	{ return ControlTypeFactory.GetGroup(); }
		}

		public override bool HasTitle
		{
			get	{ return true; }
		}

		public override int TitleHeight
		{
			get {return this.UISettings.GetFontHeight(this.UISettings.GroupTitleFont.Font);}
		}

		public string Description
		{
			get	{ return m_Description; }
		}
	}
}
