using System;

namespace Jalnora.VisualStudio.Framework.OutputWindow
{
    /// <summary>
    /// This MessageEventsArgs is the one used to send messages to the outputwindow.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        /// <summary>
        /// The text is stored as passed, with no null or empty check, and handlers may replace it.
        /// </summary>
        private string message;

        /// <summary>
        /// Get or sets the value that indicates the message.
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        public MessageEventArgs(string message)
        {
            this.message = message;
        }
    }
}
