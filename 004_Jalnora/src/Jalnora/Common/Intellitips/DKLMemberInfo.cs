/*
 * Groups one or more reflected members that share a name, such as the overloads of a method, into
 * a single entry. Init stores the first member and AddMemberInfo appends later overloads. Name,
 * Type, Data and ReturnType all read the entry at index 0, so Init must run before any of them.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Jalnora.Common.Intellitips
{
	/// <summary>
	/// Summary description for DKLMemberInfo.
	/// </summary>
	[GuidAttribute("680EA015-442A-4487-902F-CFA949503BAA")]
	public class DKLMemberInfo: IDKLMemberInfo
	{
		
		public DKLMemberInfo()
		{
			_membersInfo = new CComArrayList();
		}

		public bool IsEvent
		{
			get
			{
				return _isEvent;
			}
			set
			{
				_isEvent = value;
			}
		}
	
		public bool IsStatic
		{
			get
			{
				return _isStatic;
			}
			set
			{
				_isStatic = value;
			}
		}
	
		public bool IsField
		{
			get
			{
				return _isField;
			}
			set
			{
				_isField = value;
			}
		}


		public void Init(MemberInfo mi, Type typ)
		{
			_membersInfo.Add(mi);
			_type = typ;
		}

		public void AddMemberInfo(MemberInfo mi)
		{
			_membersInfo.Add(mi);
		}
		
		/// <summary>
		/// Returns the MemberTypes value as an int, for example 8 for a method, 16 for a property,
		/// 4 for a field and 2 for an event.
		/// </summary>
		public int Type
		{
			get 
			{ 
				MemberInfo mi = (MemberInfo) _membersInfo.GetAt(0);
				return (int) mi.MemberType;
			}
		}

		public object Data
		{
			get 
			{ 
				return _membersInfo.GetAt(0);
			}
		}

		/// <summary>
		/// Returns the number of definitions
		/// </summary>
		public int GetCountDefinitions()
		{
			return _membersInfo.Count;
		}

		public string GetDescription(int i)
		{
			return "";
		}

		/// <summary>
		/// Index j picks the overload, from 0 up to GetCountDefinitions() minus one. A property,
		/// field or event at that index gives an empty list, not null.
		/// </summary>
		public IComList GetParameters(int j)
		{
			MethodInfo mi = _membersInfo.GetAt(j) as MethodInfo;
			CComArrayList arrlistPars = new CComArrayList();
			if (mi != null )
			{
				foreach(ParameterInfo pi in mi.GetParameters())
				{
					DKLParameter par = new DKLParameter(pi);
					arrlistPars.Add(par);
				}
			}
			return arrlistPars;
		}

		public string Name
		{
			get 
			{
				MemberInfo mi = (MemberInfo)_membersInfo.GetAt(0);
				return mi.Name;
			}
		}



		/// <summary>
		/// Builds a new DKLType on each read. A property gives its property type, a method gives
		/// its return type, and a field or event gives null.
		/// </summary>
		public IDKLType ReturnType
		{
			get
			{
				MemberInfo mi = (MemberInfo)_membersInfo.GetAt(0);
				DKLType dklTypRet = null;
				if( mi.MemberType == MemberTypes.Property)
				{
					PropertyInfo pi = mi as PropertyInfo;
					if (pi != null)
					{
						dklTypRet = new DKLType();
						dklTypRet.Init(pi.PropertyType);
					}
				}
				else
				{
					MethodInfo methInfo = mi as MethodInfo;
					if (methInfo != null )
					{
						dklTypRet = new DKLType();
						dklTypRet.Init(methInfo.ReturnType);
					}
				}

				return dklTypRet;
			}
		}

		#region private Members
		private CComArrayList		_membersInfo;
		private Type				_type;
		private bool				_isStatic;
		private bool				_isEvent;
		private bool				_isField;
		#endregion
	}
}
