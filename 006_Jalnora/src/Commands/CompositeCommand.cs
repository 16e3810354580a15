/*
 * Runs the added commands in order, stopping at the first whose Do returns false, and wraps the
 * run in its own header and a Success or Fail footer.
 */
using System;
using System.Collections;
using Jalnora.KnowledgeBase;

namespace Jalnora.Commands
{
	public class CompositeCommand : KnowledgeBaseCommand, ICompositeCommand
	{
		private ArrayList m_Commands = new ArrayList();
		public CompositeCommand(Jalnora.KnowledgeBase.KnowledgeBase kb) : base(kb)
		{
			AutoClose = true;
		}

		public override bool Do()
		{
			OnMessage((int)MessageType.HeaderInformation, Info);
			// Registers again because each child built after this command registered itself with
			// the shared service in its own constructor.
			m_listenerService.RegisterListener(this);
			
			bool b = true;
			KnowledgeBaseCommand kbCmd;

			foreach(ICommand cmd in m_Commands)
			{
				kbCmd = cmd as KnowledgeBaseCommand;
				// KnowledgeBaseCommand children print their own header inside their Do; other
				// commands get one printed here.
				if (kbCmd == null)
					OnMessage((int)MessageType.HeaderInformation, cmd.Info);
				if (!cmd.Do())
				{
					b = false;
					if (kbCmd == null)
						OnMessage((int)MessageType.FooterInformation, (b ? "Success" : "Fail"));
					else
						break;
					break;
				}
			}
			OnMessage((int)MessageType.FooterInformation, (b ? "Success" : "Fail"));
			return b;
		}

		#region ICompositeCommand Members

		public void Add(ICommand cmd)
		{
			m_Commands.Add(cmd);
		}

		protected override string CommandText
		{
			get {throw new NotSupportedException();}
		}

		#endregion
	}
}
