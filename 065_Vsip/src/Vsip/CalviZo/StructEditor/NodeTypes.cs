namespace Vsip.CalviZo.StructEditor
{
	/// <summary>
	/// What a node of the project editor inserts.
	/// </summary>
	public enum ProjectNodeType
	{
		OutputProjectNodeType, TemplateNodeType, ReferenceProjectNodeType
	}

	/// <summary>
	/// What a node of the metadata properties editor inserts.
	/// </summary>
	public enum MetadataNodeType
	{
		GroupNode, PropertyNode
	}
}
