#region Using directives

using System;

using Jalnora.KnowledgeBase.Attribute;

#endregion

namespace Jalnora.KnowledgeBase.Objects
{
	///<summary>
	///Clase de los objetos del KB.
	///</summary>
	public enum GXClass
	{
		///<summary>Objeto de tipo Transcción.</summary>
		Transaction = 0,
		///<summary>Objeto de tipo Procedimiento.</summary>
		Procedure = 1,
		///<summary>Objeto de tipo Reporte.</summary>
		Report = 2,
		///<summary>Objeto de tipo Menú.</summary>
		Menu = 3,
		///<summary>Objeto de tipo Panel de Trabajo.</summary>
		WorkPanel = 4,
		///<summary>Objeto de tipo Atributo.</summary>
		Attribute = 5,
		///<summary>Objeto de tipo Tabla Virtual.</summary>
		DataView = 6,
		///<summary>Objeto de tipo Tabla.</summary>
		Table = 7,
		///<summary>Objeto de tipo Folder.</summary>
		Folder = 8,
		///<summary>Objeto de tipo Modelo.</summary>
		Model = 9,
		///<summary>Objeto de tipo Subtype Group.</summary>
		SubtypeGroup = 10,
		///<summary>Objeto de tipo Domain.</summary>
		Domain = 11,
		///<summary>Objeto de tipo Prompt.</summary>
		Prompt = 12,
		/// <summary>Objeto de tipo WebPanel</summary>
		WebPanel = 13,
		/// <summary>Objeto de tipo External Program</summary>
		ExternalProgram= 14,
		/// <summary>Objeto de tipo Modulo</summary>
		Module = 15,
		/// <summary>Objeto de tipo Menu Bar</summary>
		MenuBar=17,
		/// <summary>Objeto de tipo StyleTransaction</summary>
		StyleTransaction=18,
		/// <summary>Objeto de tipo StyleProcedure</summary>
		StyleProcedure=19,
		/// <summary>Objeto de tipo StyleReport</summary>
		StyleReport=20,
		/// <summary>Objeto de tipo StyleWorkPanel</summary>
		StyleWorkPanel=21,
		/// <summary>Objeto de tipo StylePrompt</summary>
		StylePrompt= 22,
		///<summary>Objeto de tipo StyleWebPanel</summary>
		StyleWebPanel=23,
		/// <summary>Objeto de tipo StyleMenuBar</summary>
		StyleMenuBar=24,
		/// <summary>Objeto de tipo Theme</summary>
		Theme=25,
		/// <summary>Objeto de tipo SDT</summary>
		SDT=26,
		/// <summary>Clase no definida: la fila de resumen de un comando.</summary>
		Nodefinido=-1,
	}
}
