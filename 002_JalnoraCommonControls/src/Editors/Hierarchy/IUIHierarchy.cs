/*
 * Lets a hierarchy view supply an image list and choose the image index shown for each hierarchy
 * item.
 */
using Jalnora.Common.Helpers.Hierarchy;
using System.Windows.Forms;

namespace Jalnora.Common.Controls.Editors.Hierarchy
{
    public interface IUIHierarchy
    {
        ImageList ImageList { get;}
        int GetImageIndex(IHierarchyItem item);
    }
}
