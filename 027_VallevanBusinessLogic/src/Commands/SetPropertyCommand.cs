/*
 * Sets one named property on the project's target model, after installing the property descriptor.
 * Setting DataAdaptersProject also sets OutputProject to the same value. The knowledge base is
 * closed afterwards unless AutoClose is turned off (it defaults to on). Do returns only the result
 * of the primary SetProperty call, not of the dependent one.
 */
using System;
using Jalnora.Commands;
using Jalnora.KnowledgeBase.Properties;
using Vallevan.BusinessLogic.Project;
using Vallevan.BusinessLogic.Properties;

namespace Vallevan.BusinessLogic.Commands
{
	public class SetPropertyCommand : ICommand, IDisposable
	{
		private int m_ModelId;
		private string m_Name;
		private string m_Value;
		private VallevanProject m_KB;
		private string m_Info;
        private bool m_AutoClose = true;
        
        public SetPropertyCommand(VallevanProject kb, string name, string value, int modelId)
		{
			m_KB = kb;
			m_ModelId = modelId;
			m_Name = name;
			m_Value = value;
        }

        public bool AutoClose
        {
            set { m_AutoClose = value;}
            get { return m_AutoClose; }
        }

		public bool Do()
		{
            m_KB.TargetModel.PropertyManager.Descriptor = PropertyDescriptor.Descriptor;
		    bool res = m_KB.TargetModel.PropertyManager.SetProperty(m_Name, m_Value);
			SetDependencies(m_Name, m_Value);

            if (m_AutoClose)
            {
                m_KB.Close();
            }
            return res;
		}

		/// <summary>
		/// Only DataAdaptersProject has a dependent property; any other name adds nothing.
		/// </summary>
		public void SetDependencies(string propName, string propValue)
		{
			if (propName == "DataAdaptersProject")
			{
				m_KB.TargetModel.PropertyManager.SetProperty("OutputProject", m_Value);
			}
		}

		public string Info
		{
			get
			{
				return m_Info;
			}
			set
			{
				m_Info = value;
			}
		}

		public void Dispose()
		{
		}
	}
}
