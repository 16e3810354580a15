using System.Collections;

using Jalnora.ReverseEngineering.Config.Util;
using Jalnora.ReverseEngineering.Core.DB;
using Jalnora.ReverseEngineering.Core.Util;
using Jalnora.ReverseEngineering.Core.Util.Types;

namespace Jalnora.ReverseEngineering.Core.Prolog
{
	/// <summary>
	/// The analysis rules written in C#: names objects and attributes and gives attributes their
	/// knowledge base types. It answers no Prolog query; the analysis calls ObjName, AttName and
	/// AttType instead.
	/// </summary>
	public class CSharpRuntime : PrologRuntime
	{
		/// <summary>
		/// Names given so far, lower-cased, with how many times each base name was handed out.
		/// </summary>
		public Hashtable gxObjectsNames = new Hashtable();
		public Hashtable gxAttributesNames = new Hashtable();

		/// <summary>
		/// Attribute name chosen for each column, keyed by table and column database names.
		/// </summary>
		private Hashtable attNames = new Hashtable();

		#region PrologRuntime
		public override void ExecuteCommand(string command)
		{
		}

		public override string GetResponse()
		{
			return "NO";
		}

		public override bool MoreBindings()
		{
			return false;
		}

		public override string GetBinding(string bindName)
		{
			return "";
		}

		public override void LoadSource(string path)
		{
		}

		public override void Reset()
		{
			gxObjectsNames.Clear();
			gxAttributesNames.Clear();
			attNames.Clear();
		}

		public override void LoadDefaultFiles()
		{
		}
		#endregion

		/// <summary>
		/// Gives the object a valid name, cut to the significant length and made unique by a
		/// number, for example a second "Customer" becomes "Customer2".
		/// </summary>
		public void ObjName(DBObject obj)
		{
			UserSettings settings = DVGSystemClass.Instance.Settings;
			int maxLen = obj.IsTable() ? settings.TablesName : settings.ObjectsName;
			obj.Name = UniqueName(DVGUtilities.ReplaceInvalidCharacters(obj.Name), maxLen, gxObjectsNames);
		}

		/// <summary>
		/// Name of the attribute for the column att of obj. A foreign key column takes the name of
		/// the key attribute it points at, when that table is selected, so both are one attribute;
		/// other columns are named by the naming rule: "Prefix always" puts the table name before
		/// every name, "Prefix only when needed" only before a name another table already took,
		/// and "Same name - Same thing" never, so equal names are one attribute.
		/// </summary>
		public void AttName(DBObject obj, DBAttribute att, ref string attName)
		{
			DBFKAttribute fkAtt = att as DBFKAttribute;
			if (fkAtt != null)
			{
				foreach (DBAttributeFK fk in fkAtt.ForeignKeys)
				{
					DBObject parent = DVGSystemClass.Instance.GetSelectedObject(fk.FKTableName);
					if (parent == null || parent == obj)
						continue;
					DBAttribute parentAtt = parent.GetAttribute(fk.FKAttributeName);
					if (parentAtt == null || parentAtt.IsForeignKey)
						continue;
					string parentName = NameFor(parent, parentAtt);
					if (!UsedInObject(obj, att, parentName))
					{
						attName = parentName;
						return;
					}
				}
			}
			attName = NameFor(obj, att);
		}

		/// <summary>
		/// Knowledge base type, length and decimals of the column; a type that already is a
		/// knowledge base type is kept.
		/// </summary>
		public void AttType(DBObject obj, DBAttribute att, ref string attType, ref string attLength, ref string attDecimals)
		{
			if (DataTypeConverter.IsGXType(attType))
				return;
			attType = DataTypeConverter.Converter.ConvertType(attType, ref attLength, ref attDecimals);
		}

		private string NameFor(DBObject obj, DBAttribute att)
		{
			string key = obj.ExternalName.ToLower() + "." + att.ExternalName.ToLower();
			string name = (string)attNames[key];
			if (name != null)
				return name;

			UserSettings settings = DVGSystemClass.Instance.Settings;
			string baseName = DVGUtilities.ReplaceInvalidCharacters(att.Name);
			string prefixed = DVGUtilities.ReplaceInvalidCharacters(obj.Name) + settings.NameSeparator + baseName;
			int maxLen = settings.AttributesName;

			if (settings.NammingRule == (int)UserSettings.Rules.SameNameSameThing)
			{
				name = Cut(baseName, maxLen);
				if (gxAttributesNames[name.ToLower()] == null)
					gxAttributesNames.Add(name.ToLower(), 1);
			}
			else if (settings.NammingRule == (int)UserSettings.Rules.PreffixAllways)
			{
				name = UniqueName(prefixed, maxLen, gxAttributesNames);
			}
			else
			{
				string cutBase = Cut(baseName, maxLen);
				if (gxAttributesNames[cutBase.ToLower()] == null)
					name = UniqueName(baseName, maxLen, gxAttributesNames);
				else
					name = UniqueName(prefixed, maxLen, gxAttributesNames);
			}
			attNames[key] = name;
			return name;
		}

		/// <summary>
		/// Whether another attribute of obj already took that name.
		/// </summary>
		private static bool UsedInObject(DBObject obj, DBAttribute att, string name)
		{
			foreach (DBAttribute other in obj.Attributes)
			{
				if (other != att && StringUtil.EqualsIgnoreCase(other.AnalysisKeyName, name))
					return true;
			}
			return false;
		}

		private static string Cut(string name, int maxLen)
		{
			return name.Length > maxLen ? name.Substring(0, maxLen) : name;
		}

		/// <summary>
		/// Cuts the name to maxLen and, when it is taken, numbers it, shortening it so the number
		/// fits; the result is registered in names.
		/// </summary>
		private static string UniqueName(string name, int maxLen, Hashtable names)
		{
			string tst = Cut(name, maxLen);
			string result = tst;
			object count = names[tst.ToLower()];
			if (count != null)
			{
				int n = (int)count;
				do
				{
					n++;
					string num = n.ToString();
					int dif = tst.Length + num.Length - maxLen;
					result = (dif > 0 ? tst.Substring(0, tst.Length - dif) : tst) + num;
				}
				while (names[result.ToLower()] != null);
				names[tst.ToLower()] = n;
			}
			else
			{
				names.Add(tst.ToLower(), 1);
			}
			if (names[result.ToLower()] == null)
				names.Add(result.ToLower(), 1);
			return result;
		}
	}
}
