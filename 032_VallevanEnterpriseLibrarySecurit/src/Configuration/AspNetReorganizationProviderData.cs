using System;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Vallevan.EnterpriseLibrary.Security.AspNetProviders;

namespace Vallevan.EnterpriseLibrary.Reorganization
{
	/// <summary>
	/// The entry of the reorganization execution provider of this assembly.
	/// </summary>
	[Assembler(typeof(ReorganizationProviderAssembler))]
	public class AspNetReorganizationProviderData : ReorganizationExecutionProviderData
	{
		public AspNetReorganizationProviderData()
		{
		}

		public AspNetReorganizationProviderData(string name)
			: base(name, typeof(ReorganizationExecutionProvider))
		{
		}
	}
}
