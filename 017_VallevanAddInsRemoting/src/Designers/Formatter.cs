using System.ComponentModel;

namespace Vallevan.AddIns.Remoting.Designers
{
    /// <summary>
    /// The formatter to use
    /// </summary>
    public enum Formatter
    {
        /// <summary>
        /// Use the Binary Formatter
        /// </summary>
        [Description("http://msdn.microsoft.com/library/en-us/cpref/html/frlrfsystemruntimeserializationformattersbinarybinaryformatterclasstopic.asp")] Binary,
        /// <summary>
        /// Use the Soap Formatter
        /// </summary>
        [Description("http://msdn.microsoft.com/library/en-us/cpref/html/frlrfsystemruntimeserializationformatterssoapsoapformatterclasstopic.asp")] Soap
    }
}
