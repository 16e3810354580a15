using System;
using System.Drawing;
using System.Runtime.Serialization;
using Netron.GraphLib;
using Netron.GraphLib.Attributes;

namespace Vallevan.Diagrams.Shapes
{
	/// <summary>
	/// What the business component and table shapes share: the name of the object shown, which
	/// parts are expanded, the bold font of the title and whether its relations were already
	/// expanded on the diagram.
	/// </summary>
	[Serializable]
	public abstract class ObjectShape : Shape
	{
		private string objectName = "";
		protected CollapseStates mCollapsed;
		private Font boldFont;
		private bool procesed;

		protected ObjectShape()
		{
		}

		protected ObjectShape(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public abstract ObjectType ObjectType { get; }

		public string ObjectName
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public CollapseStates CollapseState
		{
			get { return mCollapsed; }
			set { mCollapsed = value; }
		}

		public Font BoldFont
		{
			get { return boldFont; }
			set { boldFont = value; }
		}

		[GraphMLData]
		public bool Procesed
		{
			get { return procesed; }
			set { procesed = value; }
		}

		/// <summary>
		/// True while only the title is shown.
		/// </summary>
		public bool IsCollapsed()
		{
			return (mCollapsed & CollapseStates.Main) != CollapseStates.Main;
		}
	}
}
