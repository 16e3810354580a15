using Vallevan.Configuration;
using Vallevan.Reorganization;

namespace Vallevan.EnterpriseLibrary.Reorganization
{
	/// <summary>
	/// Finds the version of a security database, the plug-in that brings it to the latest one, and
	/// loads the seed data.
	/// </summary>
	public interface IReorganizationExecutionProvider
	{
		int Version { get; }
		IConnectedDataAdapterFactory ConnectedDataAdapterFactory { get; }
		IReorganizationProvider GetReorganizationProvider();
		void LoadDataFromXML();
	}
}
