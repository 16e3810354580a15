/*
 * A report object that has attributes. Among the type checks it answers true only to IsReport, and
 * its prefix is always "RPT" because assignments to ObjPreffix are ignored.
 */
using Jalnora.ReverseEngineering.Core.GX;


namespace Jalnora.ReverseEngineering.Core.GX
{
	public class GXReport : GXObjectWAttributes
	{
		public GXReport()
		{
		}
		
		public override bool IsDataView()
		{
			return false;
		}
		
		public override bool IsTable()
		{
			return false;
		}
		
		public override bool IsTransaction()
		{
			return false;
		}
		
		public override bool IsSubTypeGroup()
		{
			return false;
		}

		public override bool IsReport()
		{
			return true;
		}
	
		public override string ObjPreffix
		{
			get 
			{
				return "RPT";
			}
			set 
			{}
		}
	}
}
