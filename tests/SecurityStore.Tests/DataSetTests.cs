using System.IO;
using System.Xml.Serialization;
using Vallevan.EnterpriseLibrary.Security.Database.DataSets;
using Xunit;

namespace SecurityStore.Tests
{
	/// <summary>
	/// The typed data sets as the remote providers pass them: through XML serialization.
	/// </summary>
	public class DataSetTests
	{
		[Fact]
		public void UserDataSetKeepsItsSettingsThroughXmlSerialization()
		{
			UserDataSet users = new UserDataSet();
			users.User.AddUserRow("ann", "Ann", new byte[] { 1 }, true, "", System.DateTime.Now, "ann@example.org", true,
				System.DateTime.Now, System.DateTime.Now, System.DateTime.Now, "", new byte[0], System.DateTime.Now);
			// What .NET writes for a set in its default ExcludeSchema mode: the diffgram, no schema.
			StringWriter xml = new StringWriter();
			xml.Write("<UserDataSet msdata:SchemaSerializationMode=\"ExcludeSchema\" xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\">");
			users.WriteXml(xml, System.Data.XmlWriteMode.DiffGram);
			xml.Write("</UserDataSet>");

			XmlSerializer serializer = new XmlSerializer(typeof(UserDataSet));
			UserDataSet copy = (UserDataSet)serializer.Deserialize(new StringReader(xml.ToString()));
			Assert.Equal("ann", copy.User[0].UserName);
			// The cache reads these from every set it is given.
			Assert.Equal("PrettyOften", copy.ExtendedProperties["DataChangeFrequency"]);
			Assert.Equal("User", copy.ExtendedProperties["ObjectName"]);
		}
	}
}
