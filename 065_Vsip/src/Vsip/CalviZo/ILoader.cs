namespace Vsip.CalviZo
{
	/// <summary>
	/// A category's control: it shows the category's data and writes it back on Flush.
	/// </summary>
	public interface ILoader
	{
		void LoadData(IParentDesigner designer, object data, Category category);
		bool Flush();
	}

	/// <summary>
	/// The designer that holds the categories.
	/// </summary>
	public interface IParentDesigner
	{
		bool Dirty { get; set; }
		void RefreshCategory(Category category);
	}
}
