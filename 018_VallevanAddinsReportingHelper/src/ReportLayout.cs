/*
 * Measures list-report columns for a metadata level and picks the attributes that fit across the
 * page. AttributesForListReport is the shared filter. It skips repeated names and attributes
 * hidden on the grid or report, swaps a low-cardinality foreign key for its description item, and
 * stops once the running width passes 11519 points. LevelColumnsCount, LevelColumnsWidth and
 * HasAggregate each enumerate that sequence, so every call repeats the measuring. FormHeight finds
 * the lowest bottom edge among a form's controls that are not inside sub-containers.
 */
using System;
using System.Collections.Generic;
using Vallevan.Metadata.Forms;
using Vallevan.Metadata;
using System.Drawing;
using System.Collections;

namespace Vallevan.Addins.ReportingHelper
{
    public static class ReportLayout
    {
        public static IEnumerable AttributesForListReport(Level lvl, Font linesFont, Font headerFont)
        {            
            // Holds every name already used, including swapped-in description items, so a name
            // seen before is skipped.
            ArrayList duplicationList = new ArrayList();
            Vallevan.Metadata.Forms.UISettings uiSettings = new Vallevan.Metadata.Forms.UISettings();
            double allColumnsWidth = 0;
            AttributeItem att = null;
            foreach (AttributeItem attIt in lvl.AttributeItems)
            {
                if (duplicationList.Contains(attIt.Name) ||
                    (!attIt.IsVisibleOnGrid(lvl) || !attIt.IsVisibleOnReport))
                    continue;
                int columnWidth = 0;
                duplicationList.Add(attIt.Name);
                if (attIt.IsLowCardinalityForeignKey
                    && attIt.GetDescriptionItemInLevelOfPrompt != null
                    && !duplicationList.Contains(attIt.GetDescriptionItemInLevelOfPrompt.Name))
                {
                    att = attIt.GetDescriptionItemInLevelOfPrompt;
                    duplicationList.Add(att.Name);
                }
                else
                    att = attIt;

                // Images get 96 pixels and XML gets 533. Any other attribute takes the wider of
                // the average text width for its length and its header caption width, and every
                // width is then capped at 533 pixels.
                if (att.IsBlobImage)
                    columnWidth = 96;
                else if (att.DataType == VallevanType.Xml)
                    columnWidth = 533;
                else
                    columnWidth = Math.Max(uiSettings.GetStringWidthAverage(att.Length, linesFont),
                        uiSettings.GetStringWidth(att.Description.Trim(), headerFont));
                columnWidth = Math.Min(columnWidth, 533);
                // Each column adds its width in points plus 4. For example, 533 pixels gives
                // Math.Round(399.75) = 400, so the column adds 404 points.
                allColumnsWidth += ReportLayout.PixelsToPoints(columnWidth) + 4;
                // The column that crosses the limit is not returned, and neither is any column
                // after it.
                if (allColumnsWidth > 11519)
                    yield break;
                yield return att;
            }
        }

        public static int LevelColumnsCount(Level lvl, Font linesFont, Font headerFont)
        {

            int count = 0;
            foreach (AttributeItem att in AttributesForListReport(lvl, linesFont, headerFont))
                count++;

            return count;
            
        }
        public static double LevelColumnsWidth(Level lvl, Font linesFont, Font headerFont)
        {

            double width = 0;
            Vallevan.Metadata.Forms.UISettings uisettings = new Vallevan.Metadata.Forms.UISettings();
            int columnWidth;
            foreach (AttributeItem attributeItem in AttributesForListReport(lvl, linesFont, headerFont))
            {
                // Recomputes each width with the same rules as the filter, so the total equals the
                // filter's sum for the columns it returned.
                columnWidth = Math.Max(uisettings.GetStringWidthAverage(attributeItem.Length, linesFont),
                    uisettings.GetStringWidth(attributeItem.Description.Trim(), headerFont));
                if (attributeItem.IsBlobImage)
                    columnWidth = 96;
                else if (attributeItem.DataType == VallevanType.Xml)
                    columnWidth = 533;
                columnWidth = Math.Min(columnWidth, 533);

                width += ReportLayout.PixelsToPoints(columnWidth) + 4;
            }   
            
            return width;
        }

        public static double PixelsToPoints(int pixels)
        {
            // Converts at 0.75 points per pixel, so 100 pixels gives 75. Halves round to even, so
            // 6 pixels gives 4.5, which rounds to 4.
            return Math.Round(pixels * 0.75f);
        }
        public static int FormHeight(Form form)
        {
            int height = 0;

            // A form with no such controls gives a height of 0.
            foreach (FormControl control in ((Container)form).GetAllFromTypeNotInSubContainersFormOrder(typeof(FormControl)))
            {
                height = Math.Max(height, control.Location.XYLocation.Y + control.Size.Height);
            }
            return height;
        }
        public static bool HasAggregate(Level lvl, Font linesFont, Font headerFont)
        {

            foreach (AttributeItem att in AttributesForListReport(lvl, linesFont, headerFont))
                if (att.AggregateEnum != ReportingAggregate.None)
                    return true;
            return false;
        }
    }
}
