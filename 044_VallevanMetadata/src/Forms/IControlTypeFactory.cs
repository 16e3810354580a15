/*
 * Maps each piece of form metadata to the IControlType that will render it. The metadata includes
 * fields, labels, groups, columns, tabs, forms, grids, link labels and custom controls. Most
 * methods take the element they describe, while GetGroup and GetPanel take nothing. The two
 * custom-control methods take a Hashtable of metadata instead of a typed element.
 */
namespace Vallevan.Metadata.Forms
{
	public interface IControlTypeFactory
	{
		IControlType GetTextField(  Field field);
		IControlType GetLinkLabelPromptField( Field field);
		IControlType GetLabel(  FieldRow fieldLabel);
		/// <summary>
		/// A second label kind built from the same FieldRow as GetLabel.
		/// </summary>
		IControlType GetLabel2(FieldRow fieldLabel);
		IControlType GetGroup();
		IControlType GetUserCustomControl( System.Collections.Hashtable metadataInfo);
		IControlType GetUserCustomButton( System.Collections.Hashtable metadataInfo);
		IControlType GetGroupColumn(  Column Column);
		IControlType GetTab( Tab tab);
		IControlType GetTabPage( TabPage tabPage);
		IControlType GetForm(  Form form);
		IControlType GetRadioButton( Field radioButton);
		IControlType GetCheckBox( Field field);
		IControlType GetViewImage( Field field);
		IControlType GetComboBox( Field field);
		IControlType GetDatePicker( Field field);
		IControlType GetDateTimePicker(Field field);
		IControlType GetGrid(  Grid grid);
		IControlType GetUserControlGrid(  UserControlGrid userControlGrid);
		IControlType GetPanel();
		IControlType GetLinkLabel(  LinkLabel linkLabel);
	}
}
