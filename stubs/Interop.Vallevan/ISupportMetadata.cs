// Stand-in for the knowledge-base program's interop assembly (Interop.Vallevan): an object that carries add-in metadata; only the members this project calls.
using System;

namespace Interop.Vallevan
{
	public interface ISupportMetadata
	{
		object GetBuiltInProperties();
		object GetCustomProperties();
		string GetMetadata();
		void GetMetadataName(ref string NewName);
		[CLSCompliant(false)]
		void GetMetadataOwner(ref ISupportMetadata ppParent);
		void GetMetadataType(ref string pVal);
		void SetMetadata(string metadata, int globalInfo, int converting);
	}
}
