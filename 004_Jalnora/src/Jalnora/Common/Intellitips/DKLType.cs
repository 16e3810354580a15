/*
 * Wraps a reflected Type and exposes its names and its public static members for lookup.
 * GetStaticMethods builds, on first use, both a name-keyed table and an ordered list of
 * DKLMemberInfo entries. GetMember calls it first so that the table exists before the lookup.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Jalnora.Common.Intellitips
{
	/// <summary>
	/// Summary description for DKLType.
	/// </summary>
	[ GuidAttribute("CD27E1F8-3B49-4d45-B53A-A01D19D9BB71")]
	public class DKLType: IDKLType
	{
		public DKLType()
		{
		}
		
		public void Init(Type typ)
		{
			_type = typ;
		}
		
		/// <summary>
		/// true if the type is an Enumerator
		/// </summary>
		public bool IsEnum
		{
			get { return _type.IsEnum; }
		}

		public string Name
		{
			get 
			{ 
				if(_type.IsGenericType)
				{
					// Generic type names carry an arity suffix, which is cut and replaced by "<>".
					// For example "List`1" becomes "List<>". A nested type that is generic only
					// through its outer type has no backtick here, and keeps its whole name.
					int i = _type.Name.IndexOf('`');
					string strName = i >= 0 ? _type.Name.Substring(0, i) : _type.Name;
					strName +="<>";
					return strName;
				}
				else
					return _type.Name;
			}
		}

		public string FullName
		{
			get
			{
				return _type.FullName;
			}
		}

		public string Namespace
		{
			get
			{
				return _type.Namespace;
			}
		}

		public IComList GetStaticMethods()
		{
			// The cache is rebuilt while it is empty, so a type with no public static members is
			// scanned again on every call.
			if(_lstMembers == null || _lstMembers.Count == 0)
			{
				_lstMembers = new Hashtable();
				_arrList = new CComArrayList();

				if(!_type.IsEnum)
				{
					// FlattenHierarchy adds public static members inherited from base classes.
					// Enum types skip this step, so only their values are listed, which reflection
					// reports as static fields.
					MethodInfo[] mis = _type.GetMethods(BindingFlags.Static|BindingFlags.Public|BindingFlags.FlattenHierarchy);
					foreach(MethodInfo mi in mis)
					{
						DKLMemberInfo mInfo = new DKLMemberInfo();
						// IsSpecialName also excludes event accessors and operator methods.
						// Overloads share one entry: a later method with the same name is appended
						// to the existing DKLMemberInfo instead of being added again.
						if(!mi.IsSpecialName) // only non property methods
						{
							mInfo.Init(mi, _type);
							mInfo.IsStatic = mi.IsStatic;
							IDKLMemberInfo mInf = _lstMembers[mInfo.Name] as IDKLMemberInfo;
							if( mInf == null)
							{

								_lstMembers.Add(mi.Name, mInfo);
								_arrList.Add(mInfo);
							}
							else
							{
								((DKLMemberInfo)mInf).AddMemberInfo(mi);
							}
						}
					}
				}
				// Properties, fields and events are stored with Hashtable.Add, which throws
				// ArgumentException when the name is already a key. Member names therefore must be
				// unique across all four kinds.
				MemberInfo[]pis = _type.GetProperties(BindingFlags.Static|BindingFlags.Public|BindingFlags.FlattenHierarchy);
				foreach(MemberInfo pi in pis)
				{
					DKLMemberInfo mInfo = new DKLMemberInfo();
					mInfo.Init(pi, _type);
					_lstMembers.Add(pi.Name, mInfo);
					_arrList.Add(mInfo);
				}
				MemberInfo[]flds = _type.GetFields(BindingFlags.Static|BindingFlags.Public|BindingFlags.FlattenHierarchy);
				foreach(MemberInfo fld in flds)
				{
					DKLMemberInfo mInfo = new DKLMemberInfo();
					mInfo.Init(fld, _type);
					mInfo.IsField = true;
					_lstMembers.Add(fld.Name, mInfo);
					_arrList.Add(mInfo);
				}

				MemberInfo[]evts = _type.GetEvents(BindingFlags.Static|BindingFlags.Public|BindingFlags.FlattenHierarchy);
				foreach(MemberInfo evt in evts)
				{
					DKLMemberInfo mInfo = new DKLMemberInfo();
					mInfo.Init(evt, _type);
					mInfo.IsEvent = true;
					_lstMembers.Add(evt.Name, mInfo);
					_arrList.Add(mInfo);
				}
		}
			return _arrList;
		}
		
		/// <summary>
		/// Only static members can be found, since the table holds nothing else. Any other name
		/// gives null.
		/// </summary>
		public IDKLMemberInfo GetMember(string member)
		{
			GetStaticMethods();
			if(_lstMembers.ContainsKey(member))
				return (_lstMembers[member] as IDKLMemberInfo);
			else
				return null;
		}	

		#region private Members
		private Type _type;
		
		private Hashtable				_lstMembers;
		private CComArrayList		_arrList;
		#endregion

	}
}
