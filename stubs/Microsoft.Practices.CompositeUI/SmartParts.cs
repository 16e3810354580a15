// Stand-in for the Composite UI Application Block (Microsoft.Practices.CompositeUI): smart parts and
// the information that tells a workspace how to show them.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
	/// <summary>
	/// Marks a view: its child views so marked are added to the work item it is built in.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class SmartPartAttribute : Attribute
	{
	}

	public interface ISmartPartInfo
	{
		string Title { get; set; }
		string Description { get; set; }
	}

	public interface ISmartPartInfoProvider
	{
		ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType);
	}

	public class SmartPartInfo : ISmartPartInfo
	{
		private string m_Title = "";
		private string m_Description = "";

		public SmartPartInfo()
		{
		}

		public SmartPartInfo(string title, string description)
		{
			m_Title = title;
			m_Description = description;
		}

		public string Title
		{
			get { return m_Title; }
			set { m_Title = value; }
		}

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		/// <summary>
		/// The information of the smart part as the type a workspace needs: the provider's own of
		/// that type, else a new one with the title and description of whatever it gives.
		/// </summary>
		public static TInfo GetInfo<TInfo>(object smartPart, ISmartPartInfo given) where TInfo : ISmartPartInfo, new()
		{
			if (given == null && smartPart is ISmartPartInfoProvider)
				given = ((ISmartPartInfoProvider)smartPart).GetSmartPartInfo(typeof(TInfo));
			if (given is TInfo)
				return (TInfo)given;
			TInfo info = new TInfo();
			if (given != null)
			{
				info.Title = given.Title;
				info.Description = given.Description;
			}
			return info;
		}
	}

	/// <summary>
	/// Hands out the first of its items that is of the type asked for.
	/// </summary>
	public class SmartPartInfoProvider : ISmartPartInfoProvider
	{
		private List<ISmartPartInfo> m_Items = new List<ISmartPartInfo>();

		public List<ISmartPartInfo> Items
		{
			get { return m_Items; }
		}

		public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
		{
			foreach (ISmartPartInfo info in m_Items)
			{
				if (smartPartInfoType.IsInstanceOfType(info))
					return info;
			}
			return null;
		}
	}
}
