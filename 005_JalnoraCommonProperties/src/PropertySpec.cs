using System;

namespace Jalnora.Common.Properties
{
    /// <summary>
    /// Names a property of a bag and its type.
    /// </summary>
    public class PropertySpec
    {
        private string name;
        private Type type;

        public PropertySpec(string name, Type type)
        {
            this.name = name;
            this.type = type;
        }

        public string Name { get { return name; } }
        public Type Type { get { return type; } }
    }
}
