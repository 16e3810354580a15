/*
 * A text box that filters keystrokes when flagged numeric or integer, reports empty text as null
 * only when that is allowed, and turns an attached soft input panel on while it has focus. The
 * constructor hooks the key filter to KeyPress, and the focus overrides switch the panel on and
 * off.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace Vallevan.Win
{
    public class VallevanTextBox: TextBox
    {
        private int decimals = 0;
        private bool isNumeric = false, isInteger = false;
        private object m_Tag;
        private bool allowNull = false;
        private InputPanel m_InputPanel;
        
        public VallevanTextBox(): base()
        {
            this.KeyPress += new KeyPressEventHandler(HandleKeyPress);
        }
        #region Eventos

        void HandleKeyPress(object sender, KeyPressEventArgs e)
        {
            // The minus sign is let through in both modes, along with digits and control keys such
            // as backspace.
            char decimalSeparator = '-';
            if (isNumeric)
            {
                // Punctuation passes too, so separators such as '.' or ',' can be typed; setting
                // Handled to true drops the key.
                if (!Char.IsDigit(e.KeyChar)
                        && !Char.IsControl(e.KeyChar)
                        && !Char.IsPunctuation(e.KeyChar)
                        && e.KeyChar != decimalSeparator)
                    e.Handled = true;
                // Returning here means IsNumeric takes precedence when both flags are set.
                return;
            }
            if (isInteger)
            {
                if (!Char.IsDigit(e.KeyChar)
                        && !Char.IsControl(e.KeyChar)
                        && e.KeyChar != decimalSeparator)
                    e.Handled = true;
            }
        }
        #endregion
        #region Propiedades
        public int Decimals { get { return decimals; } set { decimals = value; } }
        public bool IsNumeric { get { return isNumeric; } set { isNumeric = value; } }
        public bool IsInteger { get { return isInteger; } set { isInteger = value; } }
        public object Tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool IsNull
        {
            // Empty text counts as null only with AllowNull set; otherwise IsNull is false even
            // for an empty box.
            get { if (allowNull == true)
                    if (this.Text == null || this.Text == "")
                        return true;
                return false; 
            }
        }
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool AllowNull { get { return allowNull; } set { allowNull = value; } }
        public InputPanel InputPanel
        {
            get { return m_InputPanel; }
            set { m_InputPanel = value; }
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Enables the panel before base handling, which pops up the keyboard; nothing happens if
        /// no panel was assigned.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            if (m_InputPanel != null)
                m_InputPanel.Enabled = true;
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (m_InputPanel != null)
                m_InputPanel.Enabled = false;
            base.OnLostFocus(e);
        }
        #endregion
    }
}
