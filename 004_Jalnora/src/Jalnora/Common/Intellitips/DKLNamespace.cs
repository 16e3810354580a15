/*
 * Holds a namespace name and the DKLType wrappers of its types, kept sorted by Name.
 */
using System;
using System.Runtime.InteropServices;

namespace Jalnora.Common.Intellitips
{
	/// <summary>
	/// Summary description for DKLNamespace.
	/// </summary>
	[GuidAttribute("569C0A41-8928-4e45-9BC6-E82A61EC1E03")]
	public class DKLNamespace: IDKLNamespace
	{
		private string _name;
		private CComArrayList _types = new CComArrayList();

        public string Name
		{
			set 
			{ 
				_name = value;
			}
			get 
			{ 
				return _name;
			}
		}

        public IComList Types
		{
			get 
			{ 
				return _types;
			}
		}
		
		/// <summary>
		/// Runs one insertion-sort pass: the new entry is appended, then swapped back until its
		/// left neighbour is not greater. For names Alpha and Gamma, adding Beta swaps once with
		/// Gamma and stops at Alpha. Equal names stop the pass, and a type added twice appears
		/// twice.
		/// </summary>
		public void Add(Type typ)
		{
			DKLType dklTyp = new DKLType();
			dklTyp.Init(typ);
			_types.Add(dklTyp);
			// sort types
			for(int i = _types.Count - 1; i > 0; i--)
			{
				int j = i - 1;
				DKLType  dt = (DKLType)_types.GetAt(i);
				DKLType lt = (DKLType)_types.GetAt(j);
				if (dt.Name.CompareTo(lt.Name) >= 0) break;
				_types.SetAt(i, lt);
				_types.SetAt(j, dt);
			}

		}

	}
}
