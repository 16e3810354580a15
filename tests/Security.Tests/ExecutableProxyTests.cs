/*
 * Execute must wait for the process: the marker file, made after a one-second sleep, exists once
 * it returns.
 */
using System.IO;
using Vallevan.Proxies;
using Xunit;

public class ExecutableProxyTests
{
	[Fact]
	public void RunsTheProgramAndWaitsForItToEnd()
	{
		string marker = Path.Combine(Path.GetTempPath(), "proxy-" + Path.GetRandomFileName());
		Assert.True(new ExecutableProxy().Execute("sh", "/bin", "-c \"sleep 1; touch " + marker + "\""));
		Assert.True(File.Exists(marker));
	}
}
