using Vallevan.Utilities;
using Xunit;

namespace ManagementConsole.Tests
{
	public class CommandLineTests
	{
		class Line : CommandLineParser
		{
			[ValueUsage("Enterprise Library Configuration File", Optional = true)]
			public string config;

			[ValueUsage("ValleVan Business Framework Assembly", Optional = false)]
			public string businessFramework = "";
		}

		/// <summary>
		/// /name:value sets the field; an unknown name or a required one missing is a usage error.
		/// </summary>
		[Fact]
		public void ArgumentsAreParsedAndChecked()
		{
			Line line = new Line();
			line.Parse(new[] { "/config:console.config", "/businessFramework:Shop.dll" }, false);
			Assert.Equal("console.config", line.config);
			Assert.Equal("Shop.dll", line.businessFramework);
			Assert.Throws<CommandLineParser.UsageException>(() => new Line().Parse(new[] { "/config:a.config" }, false));
			Assert.Throws<CommandLineParser.UsageException>(() => new Line().Parse(new[] { "/businessFramework:a", "/other:b" }, false));
			Assert.Contains("[/config:<Enterprise Library Configuration File>]", line.GetUsage());
		}
	}
}
