using System.Collections;

namespace Jalnora.ReverseEngineering.Wizard
{
	/// <summary>
	/// Typed wrapper over CollectionBase. Count, RemoveAt and Clear come from the base class.
	/// </summary>
	public class WizardPageCollection : CollectionBase
	{
		#region Public Methods

		public void Add(WizardPage page)
		{
			this.List.Add(page);
		}

		public void Insert(int index, WizardPage page)
		{
			this.List.Insert(index, page);
		}

		public void AddRange(WizardPageCollection pages)
		{
			// Copies the pages in enumeration order, after the existing ones.
			foreach (WizardPage page in pages)
			{
				this.List.Add(page);
			}
		}
		
		/// <summary>
		/// Indexer property that returns Wizard PageControls based upon their position 
		/// within the collection.
		/// </summary>
		public WizardPage this[int index]
		{
			get { return ((WizardPage)this.List[index]); }
			set { this.List[index] = value; }
		}

		public void Remove(WizardPage page)
		{
			this.List.Remove(page);
		}

		#endregion
	}
}
