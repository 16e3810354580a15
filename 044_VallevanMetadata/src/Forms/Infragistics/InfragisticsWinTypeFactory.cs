/*
 * Maps each form element kind to the control type used when generating Infragistics Windows Forms
 * code. Most methods return a new control type wrapping the given element. The group type depends
 * on the version string given at construction. User controls and user buttons come from standard
 * types. Several kinds get null, so no control type is supplied for them here.
 */
using System;

namespace Vallevan.Metadata.Forms.Infragistics
{
	public class InfragisticsWinTypeFactory : IControlTypeFactory
	{
		/// <summary>
		/// Control library version, read only by GetGroup's string comparison.
		/// </summary>
		private string m_Version;

		#region Constructors

		public InfragisticsWinTypeFactory(string version)
		{	
			m_Version = version;
		}
		
		#endregion
		
		#region Methods
	
		public IControlType GetTextField(Field field)
		{
			return new InfragisticsWinTextField(field);
		}
		
		public IControlType GetLinkLabelPromptField(Field field)
		{
			return new InfragisticsWinLinkLabelPromptField(field);
		}
		
		public IControlType GetLabel(FieldRow field)
		{
			return new InfragisticsWinLabel(field);
		}

		/// <summary>
		/// Same as GetLabel, but passes true as the label's second constructor argument.
		/// </summary>
		public IControlType GetLabel2(FieldRow field)
		{
			return new InfragisticsWinLabel(field, true);
		}
		
		public IControlType GetGroup()
		{
			// Plain string comparison, not numeric: "2.2005.3" gives the Infragistics group, while
			// "2.2004.2" falls back to the standard WinGroup.
			if(m_Version.CompareTo("2.2005.1") >= 0)
			{
				return new InfragisticsWinGroup();
			}
			else
			{
				return new Vallevan.Metadata.Forms.Standard.WinGroup();
			}
		}

		public IControlType GetUserCustomControl(System.Collections.Hashtable metadataInfo)
		{
			return new Vallevan.Metadata.Forms.Standard.WinUserControl(metadataInfo);
		}	

		public IControlType GetUserCustomButton(System.Collections.Hashtable metadataInfo)
		{
			return new Vallevan.Metadata.Forms.Standard.WinUserButton(metadataInfo);
		}	

		public IControlType GetGroupColumn(Column Column)
		{
			return null;
		}
		
		public IControlType GetTab(Tab tab)
		{
			return new InfragisticsWinTab();
		}
		
		public IControlType GetTabPage(TabPage tab)
		{
			return new InfragisticsWinTabPage();
		}
		
		public IControlType GetForm(Form form)
		{
			return null;
		}
		
		public IControlType GetRadioButton(Field radioButton)
		{
			return null; 
		}
		
		public IControlType GetCheckBox(Field field)
		{
			return new InfragisticsWinCheckBox();
		}

		public IControlType GetViewImage(Field field)
		{
			return new InfragisticsWinViewImageControl();
		}
		
		public IControlType GetComboBox(Field field)
		{
			return null;
		}
		
		public IControlType GetDatePicker(Field field)
		{			
			return new InfragisticsWinDatePicker();
		}

		public IControlType GetDateTimePicker(Field field)
		{			
			return new InfragisticsWinDateTimePicker();
		}

		public IControlType GetPanel()
		{
			return null;
		}
		
		public IControlType GetGrid(Grid grid)
		{
			return new InfragisticsWinGrid();
		}
		
		public IControlType GetUserControlGrid(UserControlGrid userControlGrid)
		{
			// Only the element's Name reaches the created control type.
			return new WinUserControlGrid(userControlGrid.Name);
		}		
		
		public IControlType GetLinkLabel(LinkLabel linkLabel)
		{
			return null;
		}
		
		#endregion
	}
}
