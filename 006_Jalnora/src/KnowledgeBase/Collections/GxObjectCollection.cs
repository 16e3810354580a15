using System.Collections;
using Jalnora.KnowledgeBase.Objects;

namespace Jalnora.KnowledgeBase.Collections
{
	/// <summary>
	/// Coleccion de objetos
	/// </summary>
	public class GxObjectCollection : CollectionBase, IGxObjectCollection
	{
		public GxObject this[int index]
		{
			get { return (GxObject)List[index]; }
			set { List[index] = value; }
		}

		public int IndexOf(GxObject obj)
		{
			return List.IndexOf(obj);
		}

		public int Add(GxObject obj)
		{
			return List.Add(obj);
		}

		public void Insert(int index, GxObject obj)
		{
			List.Insert(index, obj);
		}

		public void Remove(GxObject obj)
		{
			List.Remove(obj);
		}

		public bool Contains(GxObject obj)
		{
			return List.Contains(obj);
		}
	}

	/// <summary>
	/// Coleccion de modelos
	/// </summary>
	public class GxModelCollection : CollectionBase, IGxModelCollection
	{
		public GxModel this[int index]
		{
			get { return (GxModel)List[index]; }
			set { List[index] = value; }
		}

		public int IndexOf(GxModel model)
		{
			return List.IndexOf(model);
		}

		public int Add(GxModel model)
		{
			return List.Add(model);
		}

		public void Insert(int index, GxModel model)
		{
			List.Insert(index, model);
		}

		public void Remove(GxModel model)
		{
			List.Remove(model);
		}

		public bool Contains(GxModel model)
		{
			return List.Contains(model);
		}
	}
}
