namespace Vsip.CalviZo
{
	/// <summary>
	/// Helper class that exposes all command IDs used across VS Package.
	/// </summary>
	public class PkgCmdIDList
	{
		/// <summary>
		/// Command IDs must equal the values in the command table; only the hex value counts, not
		/// the order they are listed in.
		/// </summary>
		public const int cmdAddOutputProject		= 0x2010;
		public const int cmdAddTemplate				  = 0x2020;
		public const int cmdOpenTemplate			  = 0x2040;
		public const int cmdAddReference			  = 0x2030;


    public const int cmdAddProperty			    = 0x1040;

		public const int cmdShowCSharp				= 0x2050;
		public const int cmdShowVB				    = 0x2060;

		/// <summary>
		/// The project editor's commands, under the names it handles them by.
		/// </summary>
		public const int IDMX_EDITORINSERT = cmdAddTemplate;
		public const int IDMX_EDITORADDENVIRONMENT = cmdAddReference;
		public const int IDMX_EDITOROPENT = cmdOpenTemplate;
		public const int IDMX_EDITORSETCSHARP = cmdShowCSharp;
		public const int IDMX_EDITORSETVB = cmdShowVB;

    /// <summary>
    /// Unlike the commands above these are mutable statics, not constants.
    /// </summary>
    public static int IDMX_EDITORLINE = 0x1030;
    public static int IDMX_EDITOROUTPUTPROJECTS = 0x1050;
    public static int IDMX_EDITOROUTPUTPROJECT = 0x1060;
  };
}
