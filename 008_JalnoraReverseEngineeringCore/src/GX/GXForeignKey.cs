/*
 * Holds the name of a referenced table and a list of its attributes. Both start empty, so neither
 * getter returns null. FKAttributes returns the live list, so callers fill it in place.
 */
using System.Collections;
using Jalnora.ReverseEngineering.Core.GX;

namespace Jalnora.ReverseEngineering.Core.GX
{
	public class GXForeignKey
	{
		private string fkTableName;
		private ArrayList fkAttributes;
		
		public GXForeignKey()
		{
			this.fkTableName = "";
			this.fkAttributes = new ArrayList();
		}
		
		/// <summary>
		/// ": this()" runs first, so fkAttributes is created before the name is assigned.
		/// </summary>
		public GXForeignKey (string tableName) :this()
		{
			this.fkTableName = tableName;
		}

		public string FKTableName
		{
			get 
			{
				return this.fkTableName;
			}
			set 
			{}
		}

		public System.Collections.ArrayList FKAttributes
		{
			get 
			{
				return this.fkAttributes;
			}
			set 
			{}
		}
	}
}
