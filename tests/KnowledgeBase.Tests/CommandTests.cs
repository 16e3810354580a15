/*
 * Tests knowledge-base commands without a real knowledge base. The command text each command would
 * send is read through reflection. One test checks how the service's callbacks become NewMessage
 * and NewObject events. Another checks how SetPropertyCommand chooses between the preferences file
 * and a property update. A third checks the messages given when no knowledge base is open.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Jalnora.Commands;
using Jalnora.Exceptions;
using Jalnora.KnowledgeBase;
using Xunit;

public class CommandTests
{
	static string Text(KnowledgeBaseCommand cmd)
	{
		// CommandText is non-public, so it is read by reflection; if the property were renamed,
		// GetProperty would return null and this line would throw NullReferenceException.
		return (string)typeof(KnowledgeBaseCommand).GetProperty("CommandText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cmd, null);
	}

	[Fact]
	public void ListenerNotificationsBecomeCommandMessagesAndObjects()
	{
		CopyModelCommand cmd = new CopyModelCommand(new KnowledgeBase(), 1, 2);
		List<string> messages = new List<string>();
		List<string> objects = new List<string>();
		cmd.NewMessage += delegate(int kind, string message) { messages.Add(kind + ":" + message); };
		cmd.NewObject += delegate(string name, string type, string desc) { objects.Add(name + "/" + type + "/" + desc); };

		// The knowledge-base program's service calls these back (DispId 1 and 2).
		cmd.NotifyMessage("Transaction", "Before", "ignored until the generator starts");
		// Kind 500 is passed on with "===>>" put in front of the text, as the first expected
		// message shows.
		cmd.NotifyMessageEx(500, "Copying");
		// A 101 payload holding only a Warning becomes a banner: the warning text between "!!
		// Warning !!" and a dashed line.
		cmd.NotifyMessageEx(101, "<Msg><Warning>Attribute too long</Warning></Msg>");
		// With an Error element present, only the error text is raised, and the Warning beside it
		// is dropped.
		cmd.NotifyMessageEx(101, "<Msg><Warning>w</Warning><Error>Table missing</Error></Msg>");
		// An object-completion payload with ObjCls 0 is reported as "Business Component : " plus
		// the object name, with a trailing space.
		cmd.NotifyMessageEx(100, "<ObjectSpecCompletionMsg><Object><ObjCls>0</ObjCls><ObjName>Customer</ObjName><ObjDesc>C</ObjDesc></Object></ObjectSpecCompletionMsg>");
		// Kind 6 raises nothing: no entry for it appears in the expected messages.
		cmd.NotifyMessageEx(6, "import text is dropped");
		cmd.NotifyMessageEx(3, "Generator");
		// Now that the kind-3 generator message has arrived, this callback raises NewObject with
		// the arguments reordered to name/type/description.
		cmd.NotifyMessage("Transaction", "Customer", "Customers");

		Assert.Equal(new[] {
			"500:===>>Copying",
			"101:!! Warning !! \nAttribute too long\n-------------------------------------------------",
			"101:Table missing",
			"100:Business Component : Customer ",
			"3:------------Generator------------" }, messages);
		Assert.Equal(new[] { "Customer/Transaction/Customers" }, objects);
		// Assert.Throws demands the exact type, so a malformed 100 payload must fail with plain
		// System.Exception and not a subclass.
		Assert.Throws<System.Exception>(() => cmd.NotifyMessageEx(100, "<Broken/>"));
	}

	[Fact]
	public void SetPropertyWritesThePreferencesFileOrSendsTheProperty()
	{
		string dir = Install.NewFolder("kbprefs");
		string gmp = Path.Combine(dir, "gxpref2.gmp");
		// The preferences file has a Model section and a Preferences section, which the last
		// assertion expects to be edited in place.
		File.WriteAllText(gmp, "[Model 000]\nName=Working\n\n[Preferences 000]\nDBMS=5\n");
		KnowledgeBase kb = new KnowledgeBase();

		// DBMS with a file path given becomes UPDATE MODEL pointing at that file, not a property
		// update.
		Assert.Equal("UPDATE MODEL 2 @\"" + gmp + "\"", Text(new SetPropertyCommand(kb, "DBMS", "12", 2, gmp)));
		Assert.Equal("UPDATE MODEL 2 @\"" + gmp + "\"", Text(new SetPropertyCommand(kb, "DataSource", "Main", 2, gmp)));
		// ATTNAME_LEN goes as a property update even though a file is given, so only some names
		// are routed to the file.
		Assert.Equal("UPDATE PROPERTY SET Property.ATTNAME_LEN=\"30\" WHERE MDLID=2", Text(new SetPropertyCommand(kb, "ATTNAME_LEN", "30", 2, gmp)));
		// With an empty file path, even DBMS falls back to a property update.
		Assert.Equal("UPDATE PROPERTY SET Property.DBMS=\"7\" WHERE MDLID=2", Text(new SetPropertyCommand(kb, "DBMS", "7", 2, "")));
		// By the time the texts are read, the file has changed. DataSource=Main is added after
		// Name in the Model section, and DBMS is changed from 5 to 12. A new [DSs0000] section
		// holding DatSto0001=Main is appended.
		Assert.Equal(new[] { "[Model 000]", "Name=Working", "DataSource=Main", "", "[Preferences 000]", "DBMS=12", "[DSs0000]", "DatSto0001=Main" },
			File.ReadAllLines(gmp));
	}

	[Fact]
	public void CommandsFailWithTheirMessagesWhereThereIsNoKnowledgeBase()
	{
		KnowledgeBase kb = new KnowledgeBase();
		// Opening a folder with nothing in it fails with KnowledgeBaseOpenException, not a generic
		// error.
		Assert.Equal("The specified path does not exist, or it doesn't contain a EldeRen Knowledge Base.",
			Assert.Throws<KnowledgeBaseOpenException>(() => kb.Open(Install.NewFolder("kbempty"))).Message);
		// Do on a knowledge base that was never opened fails with KnowledgeBaseException.
		Assert.Equal("Knowledge Base is not open.", Assert.Throws<KnowledgeBaseException>(() => new CopyModelCommand(kb, 1, 2).Do()).Message);
	}
}
