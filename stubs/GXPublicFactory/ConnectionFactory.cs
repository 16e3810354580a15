// Stand-in for the knowledge-base program's COM connection factory (ProgID GXPublicFactory.ConnectionFactory): only the members this project calls.
namespace GXPublicFactory
{
	public class ConnectionFactory
	{
		/// <summary>
		/// The OLE DB connection string of the knowledge base in kbPath, through the knowledge-base
		/// program's provider; status receives 0.
		/// </summary>
		public string ConnectionString(string kbPath, ref int status)
		{
			status = 0;
			return "Provider=Vallevan.Core.5;Data Source=" + kbPath + ";";
		}
	}
}
