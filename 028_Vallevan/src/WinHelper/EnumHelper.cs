using System;
using System.Data;
using System.Reflection;

namespace Vallevan.WinHelper
{
	public class EnumHelper
	{
		/// <summary>
		/// The values of an enumeration as rows of Id (converted to the attribute's type) and Name:
		/// the description its MetaData companion gives, or the member name when it has none.
		/// </summary>
		public static DataView GetEnum(Type enumType, Type clrType, Type adminEnum)
		{
			DataTable table = new DataTable(enumType.Name);
			table.Columns.Add("Id", clrType);
			table.Columns.Add("Name", typeof(string));

			object instance = null;
			MethodInfo descriptionMethod = null;
			if (adminEnum != null)
			{
				instance = Activator.CreateInstance(adminEnum);
				descriptionMethod = adminEnum.GetMethod("GetDescription");
			}

			foreach (object value in Enum.GetValues(enumType))
			{
				string name = Enum.GetName(enumType, value);
				if (descriptionMethod != null)
				{
					object[] parameters = new object[descriptionMethod.GetParameters().Length];
					parameters[0] = value;
					name = (string)descriptionMethod.Invoke(instance, parameters);
				}
				table.Rows.Add(new object[] { Convert.ChangeType(value, clrType), name });
			}
			return new DataView(table);
		}
	}
}
