namespace Jalnora.KnowledgeBase.Enums
{
	/// <summary>
	/// Kind of item in a transaction structure row (TrnItmTyp): a nested level or an attribute.
	/// </summary>
	public enum GXTrnItemType
	{
		Level = 0,
		Attribute = 1
	}
}
