/*
 * Static helpers that share no state: one builds a template path, one picks a DataSet's root
 * table, one formats arguments, and one walks a Windows Forms control tree.
 */
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using Jalnora.TemplateEngine;

namespace Vallevan.ActionLogger
{
    public class Util
    {
        public static string GetFullTemplateName(string templateName)
        {
            return Path.Combine(PathUtil.AddInsDataDirectory, 
                @"templates\UnitTestGenerator\" + templateName);
        }

        /// <summary>
        /// Returns the first table, in collection order, that has no parent relation; if every
        /// table has a parent, it falls back to the first table.
        /// </summary>
        public static DataTable GetRootDataTable(DataSet ds)
        {
            foreach (DataTable dt in ds.Tables)
            {
                if (dt.ParentRelations.Count == 0)
                    return dt;
            }

            return ds.Tables[0];
        }

        public static string GetParameterList(object[] parameters)
        {
            StringBuilder sb = new StringBuilder();
            if (parameters.Length > 0)
            {
                foreach (object o in parameters)
                {
                    sb.Append(o.ToString()).Append(", ");
                }

                // Drops the trailing ", " left by the last item, so {1, "a"} gives "1, a"; an
                // empty array returns "".
                sb.Remove(sb.Length - 2, 2);
            }

            return sb.ToString();
        }

        public static Control[] GetAllControls(Control.ControlCollection form)
        {
            ArrayList result = new ArrayList();

            // Queues child collections rather than controls, so results come breadth-first: all
            // top-level controls, then their children.
            Queue queue = new Queue();
            queue.Enqueue(form);
            while (queue.Count > 0)
            {
                Control.ControlCollection controls = (Control.ControlCollection)queue.Dequeue();
                // Empty child collections are skipped, which ends the walk at leaf controls.
                if (controls != null && controls.Count > 0)
                {
                    foreach (Control control in controls)
                    {
                        result.Add(control);
                        queue.Enqueue(control.Controls);
                    }
                }
            }
            return (Control[])result.ToArray(typeof(Control));
        }
    }
}
