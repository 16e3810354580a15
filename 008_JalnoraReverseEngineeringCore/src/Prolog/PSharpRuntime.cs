/*
 * Implements the PrologRuntime interface, but only LoadDefaultFiles does anything. ExecuteCommand
 * and Reset do nothing, GetResponse and GetBinding return empty strings, and MoreBindings returns
 * false. LoadDefaultFiles passes five rule files to LoadSource in a fixed order.
 */
using System.Threading;
using System.Windows.Forms;

namespace Jalnora.ReverseEngineering.Core.Prolog
{
  /// <summary>
  /// Summary description for PSharpRuntime.
  /// </summary>
  public class PSharpRuntime : PrologRuntime
  {
    public PSharpRuntime()
    {
    }

    private void StartPsharp()
    {
    }

    public override void ExecuteCommand(string command)
    {
    }

    void storeVariables(string command)
    {
    }

    private bool isPLVariable(string varString)
    {
      bool isVar = false;
      return isVar;
    }

    public override string GetResponse()
    {
      string obj = "";
      return obj;
    }

    public override bool MoreBindings()
    {
      bool more = false;
      return more;
    }

    void GetBindings()
    {
    }

    public override string GetBinding(string bindName)
    {
      return "";
    }

    public override void LoadSource(string path)
    {
    }

    public override void Reset()
    {
    }

    /// <summary>
    /// Loads the files in the order listed, and blocks the calling thread for 800 milliseconds
    /// after rules.pl before it loads types.pl and dbms.pl.
    /// </summary>
    public override void LoadDefaultFiles()
    {
      LoadSource("user_rules.pl");
      LoadSource("aux_rules.pl");
      LoadSource("rules.pl");
      Thread.Sleep(800);
      LoadSource("types.pl");
      LoadSource("dbms.pl");
    }
  }
}
