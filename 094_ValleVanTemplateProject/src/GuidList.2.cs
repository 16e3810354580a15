// Guids.cs
// MUST match guids.h
using System;

namespace ValleVan.TemplateProject
{
    static class GuidList
    {
        public static readonly Guid guidTemplateProjectCmdSet = new Guid("9911ca01-045d-4ef0-a9b9-fd51a53b0725");
		
		// Define GUIDs used in template
		public static readonly Guid guidEditorFactory = new Guid("{7D90B287-5F47-4d63-9DDB-C49A23CDCC21}");
		/// <summary>
		/// This is the only persistence slot that CreateTool accepts.
		/// </summary>
		public static readonly Guid guidToolWindowPersistance = new Guid("{820B1159-D743-4e73-AA15-84BAD8EB1877}");
    };
}
