/*
 * The contract for a named structure node, either a level or an attribute, that carries a table of
 * custom properties.
 */
using System;
using System.Collections;

namespace Vallevan.Metadata
{
	public interface IStructureItem
	{
		ItemType Type
		{get;}
		
		string Name
		{get;set;}
		
		Hashtable CustomProperties
		{get;}

		string GetCustomPropertyNotNull(string property);
	}
}
