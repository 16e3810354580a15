using System.Collections;
using Vallevan.Diagrams.AbstractRepresentation;
using BC = Vallevan.AbstractRepresentation.BC;

namespace Vallevan.Metadata.Adapters
{
	/// <summary>
	/// Gives the business component diagram the components of a business framework, named by
	/// their root level: the components that refer to one are subordinated to it (kind 0), the
	/// ones it refers to are superordinated (kind 1).
	/// </summary>
	public class DiagramDataProvider : IDiagramDataProvider
	{
		private BusinessFramework framework;

		public DiagramDataProvider(BusinessFramework framework)
		{
			this.framework = framework;
		}

		public ArrayList GetRelationsFor(string key)
		{
			ArrayList relations = new ArrayList();
			FrameworkObject frameworkObject = Find(key);
			if (frameworkObject == null)
			{
				return relations;
			}
			foreach (OneToMany oneToMany in frameworkObject.Metadata.OneToManyCollection)
			{
				if (oneToMany.BusinessComponentObject != null)
				{
					relations.Add(new BC.Relation(oneToMany.BusinessComponentObject.RootLevel.LevelName, 0));
				}
			}
			foreach (ManyToOne manyToOne in frameworkObject.Metadata.ManyToOneCollection.Values)
			{
				if (manyToOne.BusinessComponentObject != null)
				{
					relations.Add(new BC.Relation(manyToOne.BusinessComponentObject.RootLevel.LevelName, 1));
				}
			}
			return relations;
		}

		/// <summary>
		/// The component's root level, or null when no component has a root level of that name.
		/// </summary>
		public object GetNode(string name)
		{
			FrameworkObject frameworkObject = Find(name);
			return frameworkObject != null ? LevelAdapter.Adapt(frameworkObject.RootLevel) : null;
		}

		private FrameworkObject Find(string name)
		{
			foreach (FrameworkObject frameworkObject in framework.ObjectCollection)
			{
				if (string.Compare(frameworkObject.RootLevel.LevelName, name, true) == 0)
				{
					return frameworkObject;
				}
			}
			return null;
		}
	}
}
