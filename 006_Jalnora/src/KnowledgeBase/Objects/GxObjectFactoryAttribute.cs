namespace Jalnora.KnowledgeBase.Objects
{
	/// <summary>
	/// Names the object class that a GxObject subclass stands for, as ObjectFactory.CreateObject
	/// maps it.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class)]
	public class GxObjectFactoryAttribute : System.Attribute
	{
		private GXClass m_GxClass;

		public GxObjectFactoryAttribute(GXClass gxClass)
		{
			m_GxClass = gxClass;
		}

		public GXClass GxClass
		{
			get { return m_GxClass; }
		}
	}
}
