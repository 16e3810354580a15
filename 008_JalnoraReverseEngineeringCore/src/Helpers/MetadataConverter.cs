/*
 * Holds the selected database objects and the target GX object and attribute collections handed to
 * the constructor, which stores them for Convert as given and checks none of them for null.
 */
using System;
using Jalnora.ReverseEngineering.Core.DB;
using Jalnora.ReverseEngineering.Core.GX;
using Jalnora.ReverseEngineering.Config.Logger;

namespace Jalnora.ReverseEngineering.Core.Helpers
{
	public class MetadataConverter
	{
		#region Internal variables

		// Selected objects in the TreeView
		private DBObjectCollection						selectedObjects;

		// Collections of GXObject & GXAttribute
		private GXObjectCollection						GXObjects;
		private GXAttributeCollection					GXAttributes;

		#endregion

		#region Constructor
		public MetadataConverter(DBObjectCollection selObjects, GXObjectCollection gxObjects, 
								 GXAttributeCollection gxAttributes)
		{
			selectedObjects = selObjects;
			
			GXObjects = gxObjects;
			GXAttributes = gxAttributes;
		}
		#endregion

		public void Convert()
		{
		}

	}//end of class
}//end of namespace
