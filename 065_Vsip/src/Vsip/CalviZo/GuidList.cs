using System;

namespace Vsip.CalviZo
{
    /// <summary>
    /// Helper class that exposes all GUIDs used across VS Package.
    /// </summary>
    internal class GuidList
    {
        /// <summary>
        /// These GUIDs must match the ones declared in the package's command table and
        /// registration; a change on only one side breaks the package.
        /// </summary>
        public static readonly Guid guidCalviZoPkg = new Guid("{3f25a911-d97d-446c-a796-5f53700956c4}");
        public static readonly Guid guidCalviZoCmdSet = new Guid("{fdc7f79d-1c73-4cf3-a5f7-b911de247e1f}");
        public static readonly Guid guidEditorFactory = new Guid("{78f0992b-b593-4394-bd45-acbf80180c16}");
    }
}
