#region Using directives

using System;

using Jalnora.KnowledgeBase.Properties;

#endregion

namespace Jalnora.KnowledgeBase.Properties
{
	/// <summary>
	/// Interfaz que tienen que cumplir aquellos objetos que quieren proveer un mecanismo
	/// de traduccion de los nombres y los valores de las propiedades amigables de nuestro
	/// nivel de abstraccion a los nombres y los valores utilizados en el KB.
	/// </summary>
	public interface IPropertyDescriptor
	{
		/// <summary>
		/// Obtiene el nombre de una propiedad amigable
		/// </summary>
		/// <param name="friendlyName">nombre amigable de la propiedad</param>
		/// <returns>El nombre de la propiedad</returns>
		string GetName(string friendlyName);
		/// <summary>
		/// Obtiene el tipo de una propiedad amigable
		/// </summary>
		/// <param name="friendlyName">nombre amigable de la propiedad</param>
		/// <returns>Tipo de la propiedad</returns>
		PropertyType GetType(string friendlyName);
		/// <summary>
		/// Obtiene el valor a través del cual se referencia el valor de una propiedad
		/// </summary>
		/// <param name="friendlyName">nombre amigable de la propiedad</param>
		/// <param name="friendlyValue">valor de la propiedad amigable</param>
		/// <returns>el valor traducido de la propiedad amigable</returns>
		string TranslateValue(string friendlyName, string friendlyValue);
	}

	/// <summary>
	/// Kind of value a friendly property holds, as returned by GetType. That GetType takes a name,
	/// so it overloads Object.GetType() instead of replacing it.
	/// </summary>
	public enum PropertyType
	{
		Character,
		Numeric,
		Boolean
	}
}
