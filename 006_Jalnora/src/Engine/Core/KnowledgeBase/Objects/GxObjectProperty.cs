/*
 * Holds one name and string value pair for a knowledge-base object, together with a reference to
 * the object that owns it. The constructor sets all three, and each one can be reassigned
 * afterwards.
 */
using Jalnora.KnowledgeBase.Objects;

namespace Jalnora.Engine.Core.KnowledgeBase.Objects
{
	public class GxObjectProperty
	{
		private string name;
		private string val;
		private GxObject owner;

		public string Name
		{
			get { return name; }
			set { name = value; }
		}
		public string Value
		{
			get { return val; }
			set { val = value; }
		}
		public GxObject Owner
		{
			get { return owner; }
			set { owner = value; }
		}
		public GxObjectProperty(GxObject obj, string name, string value)
		{
			this.Owner = obj;
			this.name = name;
			this.val = value;
		}
	}
}
