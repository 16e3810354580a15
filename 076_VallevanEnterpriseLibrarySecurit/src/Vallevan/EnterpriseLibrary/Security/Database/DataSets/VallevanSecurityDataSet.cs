/*
 * Declares the four permission scopes and maps each one to its display name through two parallel
 * arrays.
 */
using System;



using System.Resources;



using Vallevan.Utils;

using Vallevan.Data;



namespace Vallevan.EnterpriseLibrary.Security.Database.DataSets

{
	public enum PermissionScopeEnum: int

	{

	  BusinessComponent
, 	  DataProvider
, 	  Attribute
, 	  Global
, 	}



	public class PermissionScopeEnumMetaData

	{

		public static string[] 							Descriptions		= new string[] {"BusinessComponent","DataProvider","Attribute","Global"};

		public static PermissionScopeEnum[] 			Values				= new PermissionScopeEnum[] {PermissionScopeEnum.BusinessComponent,PermissionScopeEnum.DataProvider,PermissionScopeEnum.Attribute,PermissionScopeEnum.Global};



		public static string GetDescription(PermissionScopeEnum enumValue)

		{

			// Finds enumValue's position in Values and reads the same slot of Descriptions. For
			// example, Attribute is at index 2, giving "Attribute". A value missing from Values
			// gives -1, and indexing with it throws.
			return (Descriptions[Array.IndexOf(Values, enumValue)]);

		}

	}



}
