using System;
using Vallevan.Configuration;

namespace Vallevan.Reorganization
{
	public enum ReorganizationType
	{
		Vallevan,
		Pre,
		Transactional,
		DataChange,
		Patch
	}

	public class ReorganizationMessageEventArgs : EventArgs
	{
		private string m_Message;

		public ReorganizationMessageEventArgs(string message)
		{
			m_Message = message;
		}

		public string Message
		{
			get { return m_Message; }
		}
	}

	public delegate void ReorganizationMessageEventHandler(object sender, ReorganizationMessageEventArgs e);

	/// <summary>
	/// A plug-in that creates or upgrades the security database of one engine and reports its steps.
	/// </summary>
	public interface IReorganizationProvider
	{
		event ReorganizationMessageEventHandler MessageHandler;
		void Execute();
		IConfigurationProvider ConfigurationProvider { get; set; }
		DatabaseEngineType DatabaseEngineType { get; }
		string Description { get; }
		ReorganizationType Type { get; }
	}
}
