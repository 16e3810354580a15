/*
 * Base for knowledge-base commands: Do runs the CommandText statement on the knowledge base, lets
 * OnAfterDo decide success, and reports a header and a footer through NewMessage. Every command
 * shares one static GXServiceClass and registers itself with it when constructed. Messages from
 * that service arrive through the IListener callbacks, and ProcessMessage formats them by type or
 * drops them. Object notices reach NewObject only after a generator message has been seen.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using Jalnora.KnowledgeBase;
using Jalnora.KnowledgeBase.Objects;
using Interop.Gxpublic;

namespace Jalnora.Commands
{
	public abstract class KnowledgeBaseCommand : ICommand, IDisposable, IListener
	{
		protected Jalnora.KnowledgeBase.KnowledgeBase m_kb;

		/// <summary>
		/// Created by the first constructor that runs and shared by every command afterwards;
		/// nothing in this class replaces it.
		/// </summary>
		protected static GXServiceClass m_listenerService;
		private bool m_Inverse;
		private string m_Info;

		public bool AutoClose
		{
			get{return m_AutoClose;}
			set{m_AutoClose = value;}
		}
		/// <summary>
		/// Also picks the header and footer style in ProcessMessage: true gives the '===&gt;&gt;'
		/// form, false the indented '---&gt;' form.
		/// </summary>
		private bool m_AutoClose = true;

		/// <summary>
		/// Values are the integer codes received in NotifyMessageEx. Codes with no case in
		/// ProcessMessage, such as ImportInformation 6 or ExportInformation 7, produce no
		/// NewMessage.
		/// </summary>
		protected enum MessageType
		{
			GeneralInformation = 2,
			GeneratorInformation = 3,
			SpecifierInformation = 4,
			ImportInformation = 6,
			ExportInformation =7, 
			EndSpecifier = -2,
			EndGenerator =-3,
			ObjectSpecified = 100,
			WarningError = 101,
			LogInformation = 150,
			HeaderInformation = 500,
			FooterInformation = 501
		}
		public KnowledgeBaseCommand(Jalnora.KnowledgeBase.KnowledgeBase kb)
		{
			m_kb = kb;
			if (m_listenerService == null)
			{
				 m_listenerService= new GXServiceClass();
			}
			else
			{
				m_listenerService.UnRegisterListener();
			}
			m_listenerService.RegisterListener(this);
		}

		public bool Inverse
		{
			get{return m_Inverse;}
			set{m_Inverse = value;}
		}

		public string Info
		{
			get{return m_Info;}
			set{m_Info = value;}
		}

		public virtual bool OnAfterDo(KnowledgeBaseQuery query)
		{
			return true;
		}

		/// <summary>
		/// When OnBeforeDo refuses, nothing is run and value stays false, but Inverse still
		/// applies, so an Inverse command whose OnBeforeDo returns false reports true.
		/// </summary>
		public virtual bool Do()
		{
			bool value = false;

			if (OnBeforeDo())
			{
				// A null Info turns off both the header and the footer for this command.
				if (Info != null) 
				{
					OnMessage((int)MessageType.HeaderInformation, Info);
				}

				// The query is disposed after OnAfterDo has read it; with AutoClose set, the
				// knowledge base is closed before that disposal.
				using(KnowledgeBaseQuery query = m_kb.ExecuteQuery(CommandText))
				{					
					int msgType = (int)MessageType.FooterInformation;
					value = OnAfterDo(query);
					if (value)
					{
						if (Info != null) 
						{
							OnMessage(msgType, "Success");
						}
					}
					else
					{
						if (Info != null) 
						{
							OnMessage(msgType, "Failed");
						}
					}
					if (AutoClose)
					{
						m_kb.Close();
					}
				}
			}
			if (Inverse) return !value;
			return value;
		}

		public virtual bool OnBeforeDo()
		{
			return true;
		}

		/// <summary>
		/// Closes the knowledge base when AutoClose is set, then unregisters from the shared
		/// service.
		/// </summary>
		public virtual void Dispose()
		{
			if (AutoClose)
			{
				m_kb.Close();
			}
			m_listenerService.UnRegisterListener();
		}

		#region Implementation of IListener

		/// <summary>
		/// COM dispatch id 2: the numeric code in Name is routed through OnMessage as a
		/// MessageType.
		/// </summary>
		[DispId(2)]
		public virtual void NotifyMessageEx([In] int Name, [In, MarshalAs(UnmanagedType.BStr)] string desc)
		{
			OnMessage(Name, desc);
		}

		/// <summary>
		/// Dispatch id 1: Type and Name are swapped so that NewObject receives the name first.
		/// </summary>
		[DispId(1)]
		public virtual void NotifyMessage([In, MarshalAs(UnmanagedType.BStr)] string Type, [In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string desc)
		{
			OnNewObject(Name, Type, desc);
		}
		#endregion

		public event SpecifyEventHandler NewMessage;
		public event ObjectEventHandler	NewObject;

		/// <summary>
		/// Set by the first GeneratorInformation message and never cleared in this class;
		/// OnNewObject forwards nothing until it is true.
		/// </summary>
		private bool m_Generating = false;
		/// <summary>
		/// With bProcess false, the raw message goes straight to NewMessage, unformatted, even when
		/// empty, and without setting the generator flag.
		/// </summary>
		protected void OnMessage(int messageType, string message, bool bProcess) 
		{
			if (!bProcess)
			{
				if (NewMessage != null)
					NewMessage(messageType, message);
			}
			else
			{
				OnMessage(messageType, message);
			}
		}
		protected void OnMessage(int messageType, string message)
		{
			// The flag is set before the empty check, so even an empty generator message turns on
			// NewObject.
			if (messageType == (int)MessageType.GeneratorInformation) m_Generating = true;
			if ((message != null) && (message.Length > 0))
			{
				string newMessage;
				ProcessMessage((MessageType)messageType, message, out newMessage);
				// ProcessMessage leaves an empty string for codes it does not handle or for XML it
				// cannot match, and that suppresses the event.
				if ((NewMessage != null) && (newMessage != null) && (newMessage.Length > 0))
					NewMessage(messageType, newMessage);
			}
		}

		private void ProcessMessage(MessageType type, string inMessage, out string message)
		{
			message = "";
			switch (type)
			{
				case MessageType.EndGenerator:
				case MessageType.EndSpecifier:
				case MessageType.GeneralInformation: 
				case MessageType.GeneratorInformation:
				case MessageType.SpecifierInformation:
					message = "------------" + inMessage + "------------";
					break;

				// If both Warning and Error nodes exist, the Error text replaces the warning
				// banner; with neither node, nothing is raised. Malformed XML throws from LoadXml.
				case MessageType.WarningError:            
					XmlDocument xdoc = new XmlDocument();
					xdoc.XmlResolver = null;
					xdoc.LoadXml(inMessage);
					XmlNode node = xdoc.SelectSingleNode("//Warning");
					if (node != null)
					{
						message = "!! Warning !! \n";
						message += node.InnerText + "\n";
						message += "-------------------------------------------------";
					}
					node = xdoc.SelectSingleNode("//Error");
					if (node != null)
					{
						message = node.InnerText;
					}
                    break;

				// Produces 'ClassName : ObjName ' with a trailing space. A missing node or a
				// non-numeric ObjCls is rethrown as an Exception that carries the raw message.
				case MessageType.ObjectSpecified:
                    try 
					{
						XmlDocument doc = new XmlDocument();
						doc.XmlResolver = null;
						doc.LoadXml(inMessage);

						XmlNode objNode = doc.SelectSingleNode("/ObjectSpecCompletionMsg/Object");

						string objCls = objNode.SelectSingleNode("ObjCls").InnerText;
						string className = Jalnora.KnowledgeBase.KnowledgeBase.Helper.GetObjectClassName((GXClass)int.Parse(objCls));
						string objName = objNode.SelectSingleNode("ObjName").InnerText;
						string objDescription = objNode.SelectSingleNode("ObjDesc").InnerText;

						System.Text.StringBuilder str = new System.Text.StringBuilder();
						str.AppendFormat("{0} : {1} ", className, objName);

						message =  str.ToString();
					}
					catch
					{
						throw new Exception("Could not process: " + inMessage);
					}
					break;

				// With AutoClose set, Info 'Importing' yields '===>>Importing', and its footer
				// yields '\t===>>Success'.
				case MessageType.HeaderInformation:
					if (!m_AutoClose)
						message = "\t---> " + inMessage;
					else
						message = "===>>" + inMessage;
					break;
				case MessageType.FooterInformation:    
					if (!m_AutoClose)
						message = "\t\t---> " + inMessage;
					else
						message = "\t===>>" + inMessage;
					break;

				case MessageType.LogInformation:
					message = inMessage;
					break;
			}
		}

		private void OnNewObject(string name, string type, string description)
		{
			if (m_Generating)
				if (NewObject != null)
					NewObject(name, type, description);
		}

		protected abstract string CommandText { get;}
	}
}
