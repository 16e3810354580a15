/*
 * Writes model properties through a command and surrounds each write with two events: one that
 * subscribers can use to cancel the change, and one raised after the change has been applied. The
 * int and bool overloads reduce to the string form, with booleans stored as "1" or "0".
 */
using Jalnora.Commands;
using Jalnora.KnowledgeBase.Objects;

namespace Jalnora.KnowledgeBase.Properties
{
    public class PropertyManager
    {
        private GxModel m_Model;
        private IPropertyDescriptor m_Descriptor;

        public PropertyManager(GxModel model)
        {
            m_Model = model;
        }
        public IPropertyDescriptor Descriptor
        {
            get 
            { 
                return m_Descriptor; 
            }
            set 
            { 
                m_Descriptor = value; 
            }
        }
        public event PropertyModifyEventHandler AboutToModifyProperty;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns true when there are no subscribers or when none of them set Cancel; every
        /// subscriber sees the same args object.
        /// </summary>
        private bool OnAboutSetProperty(string name, string value)
        {
            PropertyEventArgs e = new PropertyEventArgs(name, value);
            if (AboutToModifyProperty != null)
            {
                AboutToModifyProperty(e);
            }
            return !e.Cancel;
        }
        private void OnPropertyChanged(string name, string value)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(name, value);
            }
        }

        /// <summary>
        /// The cancel check uses the caller's name and value, and the descriptor then maps them to
        /// their stored form. PropertyChanged reports the untranslated pair again.
        /// </summary>
        public bool SetProperty(string name, string value)
        {
            if (OnAboutSetProperty(name, value))
            {
                string realName = name;
                string realValue = value;

                if (m_Descriptor != null)
                {
                    realName = m_Descriptor.GetName(name);
                    realValue = m_Descriptor.TranslateValue(name, value);
                }
                string filePath = "";
                // The preferences file is passed to the command only when it exists; otherwise an
                // empty path is sent.
                if (System.IO.File.Exists(m_Model.PreferencesFilePath))
                    filePath = m_Model.PreferencesFilePath;
                SetPropertyCommand cmd = new SetPropertyCommand(m_Model.KB, realName, realValue, m_Model.Id,filePath);
                cmd.AutoClose = false;
                cmd.Do();
                OnPropertyChanged(name, value);
                return true;
            }
            return false;
        }
        public bool SetProperty(string name, int value)
        {
            return SetProperty(name, value.ToString());
        }
        public bool SetProperty(string name, bool value)
        {
            // For example, true becomes 1 and is then stored as "1".
            return SetProperty(name, (value) ? 1 : 0);
        }
    }
    /// <summary>
    /// Carries the proposed name and value as read-only data; Cancel, inherited from
    /// CancelEventArgs, starts out false.
    /// </summary>
    public class PropertyEventArgs : System.ComponentModel.CancelEventArgs 
	{
		private string m_Name;
		private string m_Value;

		public string Name
		{
			get { return m_Name; }
		}
		public string Value
		{
			get { return m_Value; }
		}
		public PropertyEventArgs(string name, string value)
		{
			m_Name = name;
			m_Value = value;
		}
	}
}
