using System;

namespace Jalnora.ReverseEngineering.Core.Prolog
{
	/// <summary>
	/// The analysis run by the Amzi! Prolog engine on the rule files user_rules.pl, aux_rules.pl,
	/// rules.pl, types.pl and dbms.pl. Neither the engine nor the rule files are installed, so
	/// every call reports that.
	/// </summary>
	public class AmziRuntime : PrologRuntime
	{
		private static Exception NotInstalled()
		{
			return new NotSupportedException("The Amzi! Prolog engine and its rule files are not installed");
		}

		public override void ExecuteCommand(string command)
		{
			throw NotInstalled();
		}

		public override string GetResponse()
		{
			throw NotInstalled();
		}

		public override bool MoreBindings()
		{
			throw NotInstalled();
		}

		public override string GetBinding(string bindName)
		{
			throw NotInstalled();
		}

		public override void LoadSource(string path)
		{
			throw NotInstalled();
		}

		public override void Reset()
		{
			throw NotInstalled();
		}

		public override void LoadDefaultFiles()
		{
			throw NotInstalled();
		}
	}
}
