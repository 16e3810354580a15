/*
 * Plain data holder with public Type, Name and Description fields.
 */
using System;

namespace ValleVan.TemplateProject.Editors
{
    public class FormulatItemMember
    {
        public ItemType Type;
        public string Name;
        public string Description;
    }
}
