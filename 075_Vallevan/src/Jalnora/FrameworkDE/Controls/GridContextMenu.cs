/*
 * A Windows Forms context menu that builds its entries once in the constructor: "Default", a
 * divider, then "Description". The two named items are exposed read-only so callers can attach
 * handlers or change them.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Jalnora.FrameworkDE.Controls
{	
	public class GridContextMenu : ContextMenu
{

 #region fields

  MenuItem defaultItem; 
	MenuItem descriptionItem;

#endregion

	public GridContextMenu()
  {
 
    defaultItem = new MenuItem();
    defaultItem.Text = "Default";
    this.MenuItems.Add(defaultItem);
    // In WinForms a menu item whose text is "-" renders as a separator line, so this sits between
    // the two named items.
    MenuItem separator = new MenuItem();
    separator.Text = "-";
    this.MenuItems.Add(separator);
    descriptionItem = new MenuItem();
    descriptionItem.Text = "Description";
    this.MenuItems.Add(descriptionItem);

	}

  #region Public Properties

  public MenuItem DefaultItem
  {
    get
    {
      return defaultItem;

    }

  }



  public MenuItem DescriptionItem
  {
    get
    {
      return descriptionItem;

    }

  }



  #endregion



}
}
