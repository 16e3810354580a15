using System;
using Jalnora.KnowledgeBase.Properties;

namespace Vallevan.BusinessLogic.Properties
{
	public partial class PropertyDescriptor
	{
		/// <summary>
		/// Throws for an unknown friendly name, as GetName does.
		/// </summary>
		public PropertyType GetType(string friendlyName)
		{
			PropertyDefinition def = GetPropertyDefinition(friendlyName);
			if (def == null)
			{
				throw new ApplicationException("Could not resolve " + friendlyName + " Property");
			}
			return def.Type;
		}
	}
}
