/*
 * Pairs a display text with a value in five small holders, one each for Formatter, Channel,
 * RemotingServerProject, and the System.ServiceProcess enums ServiceAccount and ServiceStartMode.
 * Each holder takes both parts in its constructor and exposes them only through get-only
 * properties, so a list can show the text while the selected item gives back the value. The
 * classes share no state and none checks its arguments.
 */
using System;
using Vallevan.Metadata;
using System.ServiceProcess;

namespace Vallevan.AddIns.WSEDataAdapterFactory.Designers
{
	//*******************************************************************************************
	// Empaquetador de objetos enum en forma de item para ser expuesto en un ListControl
	//*******************************************************************************************

	public class FormatterBind
	{
		private string m_Description;
		private Formatter m_Value;

		/// <summary>
		/// Stores both arguments exactly as given, so a null description is kept and later read
		/// back as null.
		/// </summary>
		public FormatterBind(string description, Formatter value)
		{
			this.m_Description = description;
			this.m_Value = value;
		}

		/// <summary>
		/// No member changes this text after the constructor, so the shown label stays fixed for
		/// the item's lifetime.
		/// </summary>
		public string Description
		{
			get
			{
				return this.m_Description;
			}
		}

		/// <summary>
		/// Returns the value passed to the constructor, which callers read back once an item has
		/// been chosen.
		/// </summary>
		public Formatter Value
		{
			get
			{
				return this.m_Value;
			}
		}
	}


	public class ChannelBind
	{
		private string m_Description;
		private Channel m_Value;

		public ChannelBind(String description, Channel value)
		{
			this.m_Description = description;
			this.m_Value = value;
		}

		public string Description
		{
			get
			{
				return this.m_Description;
			}
		}

		public Channel Value
		{
			get
			{
				return this.m_Value;
			}
		}
	}

    /// <summary>
    /// This holder exposes its value under the type's own name instead of Value, so code that reads
    /// Value from the other holders needs a different member name here.
    /// </summary>
    public class RemotingServerProjectBind
    {
        private string m_Description;
        private RemotingServerProject m_RemotingServerProject;

        public RemotingServerProjectBind(String description, RemotingServerProject remotingServerProject)
        {
            this.m_Description = description;
            this.m_RemotingServerProject = remotingServerProject;
        }

        public string Description
        {
            get
            {
                return this.m_Description;
            }
        }
        public RemotingServerProject RemotingServerProject
        {
            get
            {
                return this.m_RemotingServerProject;
            }
        }
    }


    public class ServiceAccountBind
    {
        private string m_Description;
        /// <summary>
        /// Enum naming the account a Windows service runs under, such as LocalSystem or User.
        /// </summary>
        private System.ServiceProcess.ServiceAccount m_ServiceAccount;

        public ServiceAccountBind(String description, System.ServiceProcess.ServiceAccount serviceAccount)
        {
            this.m_Description = description;
            this.m_ServiceAccount = serviceAccount;
        }

        public string Description
        {
            get
            {
                return this.m_Description;
            }
        }
        public System.ServiceProcess.ServiceAccount ServiceAccount
        {
            get
            {
                return this.m_ServiceAccount;
            }
        }

    }

    public class ServiceStartModeBind
    {
        private string m_Description;
        /// <summary>
        /// Enum choosing how a Windows service starts, such as Automatic, Manual or Disabled.
        /// </summary>
        private System.ServiceProcess.ServiceStartMode m_ServiceStartMode;

        public ServiceStartModeBind(String description, System.ServiceProcess.ServiceStartMode serviceStartMode)
        {
            this.m_Description = description;
            this.m_ServiceStartMode = serviceStartMode;
        }

        public string Description
        {
            get
            {
                return this.m_Description;
            }
        }
        public System.ServiceProcess.ServiceStartMode ServiceStartMode
        {
            get
            {
                return this.m_ServiceStartMode;
            }
        }
    }

}
