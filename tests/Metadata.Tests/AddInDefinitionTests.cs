/*
 * Checks reading an add-in definition from XML and writing an object's metadata back out. The
 * first test deserializes the inline definition with XmlSerializer and queries it for add-in
 * properties, an output project by id, that project's type and the supported languages; the second
 * fills an object's metadata with twenty properties and checks that the serialized text ends
 * exactly at its closing root tag.
 */
using System.IO;
using System.Xml.Serialization;
using Vallevan.AddIns.Definition;
using Xunit;

namespace Metadata.Tests
{
    public class AddInDefinitionTests
    {
        private const string Definition = @"<AddInDefinition>
  <Configuration Name=""Wrapper"" DefaultLanguage=""VisualBasic"" />
  <OutputProjects>
    <OutputProject Id=""Web"" Type=""wap"">
      <BusinessComponentTemplates>
        <Template TemplateFile=""Page.aspx.tpl"" OutputFile=""%Name%.aspx"">
          <Languages><Language Language=""CSharp"" TemplateFile=""PageCs.tpl"" OutputFile=""%Name%.aspx.cs"" /></Languages>
        </Template>
      </BusinessComponentTemplates>
    </OutputProject>
  </OutputProjects>
  <Metadata>
    <Properties ApplyTo=""BC""><Property Name=""Hidden"" /></Properties>
    <Properties ApplyTo=""ADDIN""><Property Name=""Namespace"" FriendlyName=""Root namespace"" DefaultValue=""Shop"" /></Properties>
  </Metadata>
</AddInDefinition>";

        [Fact]
        public void ReadsDefinitionAndFindsAddinPropertiesThroughXPath()
        {
            AddInDefinition definition = (AddInDefinition)new XmlSerializer(typeof(AddInDefinition)).Deserialize(new StringReader(Definition));

            // Only the Properties group applied to ADDIN counts; the BC group's Hidden is left
            // out, so a single property remains.
            Property[] properties = definition.Metadata.AddinProperties;

            Assert.Equal("Namespace", Assert.Single(properties).Name);
            Assert.Equal("Shop", properties[0].DefaultValue);
            Assert.Equal("Web", definition.GetOutputProject("Web").Id);
            Assert.Equal(Vallevan.AddIns.Helper.ProjectType.wap, definition.OutputProjects[0].Type);
            // The languages combine as flags: the configuration's default VisualBasic with the
            // CSharp named by the template's Language element.
            Assert.Equal(Jalnora.Template.Helper.LanguageId.VisualBasic | Jalnora.Template.Helper.LanguageId.CSharp, definition.GetSupportedLanguages());
        }

        [Fact]
        public void SerializedObjectMetadataEndsWithItsRootElement()
        {
            Vallevan.AddIns.Definition.Objects.ObjectMetadata metadata = new Vallevan.AddIns.Definition.Objects.ObjectMetadata();
            metadata.Object = new Vallevan.AddIns.Definition.Objects.DklObjectKey();
            metadata.Object.Name = "Customer";
            // Twenty properties give the serialized text some length before the check that nothing
            // follows the root's end tag.
            for (int i = 0; i < 20; i++)
                metadata.SetProperty("Column" + i, "Caption " + i, "", false);

            Assert.EndsWith("</ObjectMetadata>", metadata.Serialize(), System.StringComparison.Ordinal);
        }
    }
}
