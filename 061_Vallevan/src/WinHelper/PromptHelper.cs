using Vallevan.Metadata;

namespace Vallevan.WinHelper
{
  /// <summary>
  /// Summary description for PromptHelper.
  /// </summary>
  public class PromptHelper
  {
		/// <summary>
		/// Checks if this attribute is used to show the prompt description of a foreign key
		/// </summary>
		/// <param name="att">The attribute to check</param>
		/// <param name="frameworkObject">The object containing the attribut</param>
    /// <returns>If the attribute is used as prompt, it returns the foreign key attribute. Otherwise returns null</returns>
    public static ManyToOne FindIfIsPrompt(AttributeItem att, FrameworkObject frameworkObject)
    {
      // A direct many-to-one link takes precedence over the search through foreign keys.
      ManyToOne manyToOne = att.GetManyToOne();
      if (manyToOne != null)
      {
        return manyToOne;
      }
			foreach (ManyToOne relOneToMany in frameworkObject.Metadata.ManyToOneCollection.Values)
			{
				foreach (AttributeItem attPrompt in relOneToMany.ForeignKeys)
				{
					if (attPrompt.Name == att.Name)
						return relOneToMany;
				}
			}
			return null;
		}

		/// <summary>
		/// Checks if a prompt uses a low cardinality table to display its values as 
		/// a combobox, for instance
		/// </summary>
		/// <param name="att">The attribute to check</param>
		/// <param name="frameworkObject">The object containing the attribut</param>
		/// <returns>Whether the prompt is low cardinality</returns>
		public static bool IsLowCardinalityPrompt(AttributeItem att, FrameworkObject frameworkObject)
		{
			ManyToOne manyToOne = PromptHelper.FindIfIsPrompt(att, frameworkObject);
			if (manyToOne != null)
			{
				// LowCardinality is read from the metadata of the related DataSet, not from the
				// current object.
				FrameworkObject detailObject = new FrameworkObject(frameworkObject.BusinessFramework, manyToOne.DataSet);
          if (detailObject.Metadata != null && detailObject.Metadata.LowCardinality)
					{
						return true;
					}
			}

			return false;
		}

		public static string GetItemOrSuperType(AttributeItem att)
		{
			if (att.SuperType != null && att.SuperType != "")
				return att.SuperType;
			return att.Name;
		}

		public static bool FindIfIsFirstItemPrompt(AttributeItem att, ManyToOne mto)
		{
			foreach (AttributeItem attr in mto.ForeignKeys)
			{
				if (attr.Name==att.Name)
				{
					return true;
				}
				// Only the first foreign key is compared; the loop stops after one pass.
				break;
			}
			return false;
		}

		public static bool FindIfIsFirstItemPrompt(AttributeItem att, ManyToOne mto, bool visible)
		{
			foreach (AttributeItem attr in mto.ForeignKeys)
			{
				// When visible is true and the attribute is not shown on the form, every foreign
				// key is skipped and the result is false.
				if (att.IsVisibleOnForm || !visible)
				{
					if (attr.Name==att.Name)
					{
						return true;
					}
					break;
				}
			}
			return false;
		}

		public static ManyToOne FindIfIsFirstItemPromptUnique(AttributeItem att, FrameworkObject frameworkObject)
		{
			foreach (ManyToOne mto in frameworkObject.Metadata.ManyToOneCollection.Values)
			{
				if (mto.ForeignKeyPrompt.Name == att.Name)
				{
					return mto;
				}
			}
			return null;
		}

		public static ManyToOne FindIfIsFirstItemPromptUnique(AttributeItem att, FrameworkObject frameworkObject, bool visible)
		{
			foreach (ManyToOne mto in frameworkObject.Metadata.ManyToOneCollection.Values)
			{
				if (att.IsVisibleOnForm || !visible)
				{
          if (mto.ForeignKeyPromptVisibleOnForm != null && mto.ForeignKeyPromptVisibleOnForm.Name == att.Name)
					{
						return mto;
					}
				}
				// When visible is false, the ForeignKeyPrompt match is also tried as a fallback.
				if (!visible)
				{
					if (mto.ForeignKeyPrompt.Name == att.Name)
					{
						return mto;
					}
				}
			}
			return null;
		}

		public static ManyToOne FindIfIsDescriptionPrompt(AttributeItem att, FrameworkObject frameworkObject)
		{
			foreach (ManyToOne mto in frameworkObject.Metadata.ManyToOneCollection.Values)
			{
				if (mto.BusinessComponentObject != null && mto.BusinessComponentObject.DescriptionItem != null)
				{
					// Also matches on SuperType, so derived attributes map to the description
					// item.
					if (att.Name==mto.BusinessComponentObject.DescriptionItem.Name || att.SuperType == mto.BusinessComponentObject.DescriptionItem.Name)
					{
						return mto;
					}
				}
			}
			return null;
		}

		public static ManyToOne FindIfIsForeignItemPrompt(AttributeItem att, FrameworkObject frameworkObject)
		{
			foreach (ManyToOne relOneToMany in frameworkObject.Metadata.ManyToOneCollection.Values)
			{
				foreach (AttributeItem attPrompt in relOneToMany.ForeignTableItems)
				{
					if (attPrompt.Name == att.Name)
						return relOneToMany;
				}
			}
			return null;
		}

  }
}
