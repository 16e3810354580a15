/*
 * Pairs a name string with a runtime Type as a plain value.
 */
using System;

namespace ValleVan.TemplateProject.Editors
{
    public struct BasicType
    {
        public string name;
        public Type type;
    }
}
