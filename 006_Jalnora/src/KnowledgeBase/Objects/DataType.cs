using System;

namespace Jalnora.KnowledgeBase.Objects
{
	///<summary>
	///Tipo de datos de un atributo
	///</summary>
	public enum DataType
	{
		///<summary>Atributo de tipo numérico.</summary>
		Numeric = 4,
		///<summary>Atributo de tipo carácter.</summary>
		Character = 5,
		///<summary>Atributo de tipo fecha.</summary>
		Date = 6,
		///<summary>Atributo de tipo Varchar de más de 254 caracteres.</summary>
		LongVarchar = 8,
		///<summary>Atributo de tipo fecha y hora.</summary>
		DateTime = 12,
		///<summary>Atributo de tipo Varchar.</summary>
		Varchar = 13,
		///<summary>Atributo de tipo Varchar largo: el mismo valor que LongVarchar.</summary>
		VarChar = LongVarchar,
		///<summary>Atributo de tipo Varchar corto: el mismo valor que Varchar.</summary>
		ShortVarChar = Varchar,
		///<summary>Atributo de tipo Blob.</summary>
		Blob = 14,
		///<summary>Atributo de tipo booleano.</summary>
		Boolean = 15,
		///<summary>Atributo de tipo identificador único (GUID).</summary>
		UniqueIdentifier = 16
	}
}
