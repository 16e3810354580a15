/*
 * Registers an attribute as a subtype in a subtype group found by name. Unless AddOnlySubtype is
 * set, the base step first adds the attribute itself. AttributeName comes from the base class.
 */
using Jalnora.ReverseEngineering.Core.GX;

namespace Jalnora.ReverseEngineering.Core.Actions
{
	/// <summary>
	/// Makes an attribute a subtype of the attribute SupertypeName in the group SubtypeGroupName;
	/// unless AddOnlySubtype, the attribute is also added as by AddAttributeAction.
	/// </summary>
	public class AddSubtypeAttributeAction : AddAttributeAction
	{
		private string subtypeGroupName = "";
		private string supertypeName = "";
		private string supertypeTableName = "";
		private bool addOnlySubtype = false;

		public AddSubtypeAttributeAction() : base(SUBTYPE)
		{
		}

		public string SubtypeGroupName
		{
			get { return subtypeGroupName; }
			set { subtypeGroupName = value; }
		}

		public string SupertypeName
		{
			get { return supertypeName; }
			set { supertypeName = value; }
		}

		public string SupertypeTableName
		{
			get { return supertypeTableName; }
			set { supertypeTableName = value; }
		}

		public bool AddOnlySubtype
		{
			get { return addOnlySubtype; }
			set { addOnlySubtype = value; }
		}

		public override void Execute()
		{
			// This runs before the group lookup, so the attribute is added even when the named
			// group is missing.
			if (!addOnlySubtype)
				base.Execute();
			GXSubTypeGroup group = DVGSystemClass.Instance.GetGXObject("SG", subtypeGroupName) as GXSubTypeGroup;
			// A missing group, or an object of another class under that name, skips the subtype
			// silently.
			if (group != null)
			{
				GXSubTypeAttribute att = new GXSubTypeAttribute();
				att.Name = AttributeName;
				// The supertype is kept as a name, not as a resolved attribute object.
				att.SuperType = supertypeName;
				group.Attributes.Add(att);
			}
		}
	}
}
