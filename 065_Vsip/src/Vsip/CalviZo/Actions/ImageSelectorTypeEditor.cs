/*
 * Property-grid type editor that asks the package's IImageSelector UI service for three image
 * lists and joins them into a single comma-separated value.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System;
using Vallevan.Services;

namespace Vsip.CalviZo.Actions
{
    public class ImageSelectorTypeEditor : UITypeEditor
    {
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var selector = CalviZo.Package.GetUIService(typeof(IImageSelector)) as IImageSelector;
            string existingImages = "";
            string pressedImages = "";
            string disabledImages = "";
            // If the service is missing or SelectImages returns false, the old value comes back
            // unchanged; otherwise "a.bmp", "b.bmp" and "" become "a.bmp,b.bmp,".
            if (selector != null && selector.SelectImages(@"c:\", ref existingImages, ref pressedImages, ref disabledImages))
            {
                return string.Join(",", new string[] { existingImages, pressedImages, disabledImages });
            }
            return value;
        }
    }
}
