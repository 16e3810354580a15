/*
 * Holds fixed GUID identifiers as static fields of an internal class, for the package, its command
 * sets, tool-window persistence and the editor factory.
 */
using System;

namespace ValleVan.TemplateProject
{
    class GuidList
    {
        public static readonly Guid guidTemplateProjectPkg = new Guid("{8731d559-6762-4e0d-adf0-a36d8d7e827e}");
        public static readonly Guid guidTemplateProjectCmdSet = new Guid("{1a088bf5-5c7f-4a89-8449-10e66bd215a5}");

        /// <summary>
        /// This field and guidEditorFactory are not readonly, so code can reassign them at runtime.
        /// </summary>
        public static Guid guidToolWindowPersistance = new Guid("{e3b3bab3-f271-479e-a703-543d090df5f9}");

        public static readonly Guid guidEditorPkg = new Guid("{0eae3eb4-c64c-487d-ab73-20ac233759e1}");
        public static readonly Guid guidEditorCmdSet = new Guid("{d9e3b91a-0dd5-4fdc-814c-1df12e0aa875}");
        public static Guid guidEditorFactory = new Guid("{c2db3ec0-60a5-43e8-82f5-0846ebf1657a}");
    };
}
