using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Vallevan.AbstractRepresentation.BC;
using Vallevan.Editors.Layout.Controls;
using Vallevan.Editors.Layout.Editor.Toolbox;

namespace Vallevan.Editors.Layout.Common
{
    /// <summary>
    /// Gives each kind of field the image of its editor, added once to the image list.
    /// </summary>
    public class ControlImageList
    {
        private ImageList imageList;
        private Dictionary<ControlType, int> indexes = new Dictionary<ControlType, int>();

        public ControlImageList(ImageList imageList)
        {
            this.imageList = imageList;
        }

        /// <summary>
        /// The index of the field's image in the list; null when there is no list or no image.
        /// </summary>
        public object GetImage(AttributeItem attribute)
        {
            string editorName;
            ControlType controlType = AttributeControl.GetControlType(attribute, out editorName);
            int index;
            if (indexes.TryGetValue(controlType, out index))
                return index;
            if (imageList == null)
                return null;
            Image image = Utils.GetImage(typeof(Control).Assembly.GetType("System.Windows.Forms." + editorName));
            if (image == null)
                return null;
            imageList.Images.Add(image);
            index = imageList.Images.Count - 1;
            indexes[controlType] = index;
            return index;
        }
    }
}
