// Stand-in for Infragistics' Composite UI Application Block extension
// (Infragistics.Practices.CompositeUI.WinForms): the command adapters of explorer bar items and
// groups, fired by the bar's ItemClick and GroupClick.
using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinExplorerBar;
using Microsoft.Practices.CompositeUI.Commands;

namespace Infragistics.Practices.CompositeUI.WinForms.Commands
{
	/// <summary>
	/// The invokers (already placed on a bar) are enabled while the command is.
	/// </summary>
	public abstract class ExplorerBarElementCommandAdapter<TElement> : CommandAdapter
		where TElement : UltraExplorerBarElement
	{
		private List<TElement> m_Invokers = new List<TElement>();
		private List<UltraExplorerBar> m_Bars = new List<UltraExplorerBar>();

		protected IList<TElement> Invokers
		{
			get { return m_Invokers; }
		}

		public override void AddInvoker(object invoker, string eventName)
		{
			TElement element = (TElement)invoker;
			m_Invokers.Add(element);
			if (!m_Bars.Contains(element.ExplorerBar))
			{
				m_Bars.Add(element.ExplorerBar);
				Subscribe(element.ExplorerBar);
			}
		}

		public override void RemoveInvoker(object invoker, string eventName)
		{
			m_Invokers.Remove((TElement)invoker);
		}

		public override bool ContainsInvoker(object invoker)
		{
			return invoker is TElement && m_Invokers.Contains((TElement)invoker);
		}

		public override int InvokerCount
		{
			get { return m_Invokers.Count; }
		}

		protected abstract void Subscribe(UltraExplorerBar explorerBar);

		protected void OnElementClick(UltraExplorerBarElement element)
		{
			if (element is TElement && m_Invokers.Contains((TElement)element))
				FireCommand();
		}

		protected override void OnCommandChanged(object sender, EventArgs e)
		{
			foreach (TElement element in m_Invokers)
				element.Enabled = ((Command)sender).Status == CommandStatus.Enabled;
		}
	}

	public class ExplorerBarItemCommandAdapter : ExplorerBarElementCommandAdapter<UltraExplorerBarItem>
	{
		protected override void Subscribe(UltraExplorerBar explorerBar)
		{
			explorerBar.ItemClick += delegate(object sender, ItemEventArgs e) { OnElementClick(e.Item); };
		}
	}

	public class ExplorerBarGroupCommandAdapter : ExplorerBarElementCommandAdapter<UltraExplorerBarGroup>
	{
		protected override void Subscribe(UltraExplorerBar explorerBar)
		{
			explorerBar.GroupClick += delegate(object sender, GroupEventArgs e) { OnElementClick(e.Group); };
		}
	}
}
