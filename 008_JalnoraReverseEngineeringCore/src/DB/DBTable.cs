using Jalnora.ReverseEngineering.Config.Util;
using Jalnora.ReverseEngineering.Core.DB.DBExceptions;

namespace Jalnora.ReverseEngineering.Core.DB
{
	/// <summary>
	/// Database table with its indexes and the foreign keys that leave it.
	/// </summary>
	public class DBTable : DBObject
	{
		private string synonymOf = "";
		private bool hasDataviewInKB = false;
		private DBIndexCollection indexes = new DBIndexCollection();
		private DBForeignKeyCollection foreignKeys = new DBForeignKeyCollection();

		public string SynonymOf
		{
			get { return synonymOf; }
			set { synonymOf = value; }
		}

		public bool HasDataviewInKB
		{
			get { return hasDataviewInKB; }
			set { hasDataviewInKB = value; }
		}

		public DBIndexCollection Indexes
		{
			get { return indexes; }
			set { indexes = value; }
		}

		public DBForeignKeyCollection ForeignKeys
		{
			get { return foreignKeys; }
			set { foreignKeys = value; }
		}

		public override bool IsTable()
		{
			return true;
		}

		public override bool IsView()
		{
			return false;
		}

		/// <summary>
		/// Primary key attributes, in attribute order.
		/// </summary>
		public DBAttributeCollection GetKey()
		{
			DBAttributeCollection key = new DBAttributeCollection();
			foreach (DBAttribute att in Attributes)
			{
				if (att.IsPrimaryKey)
					key.Add(att);
			}
			return key;
		}

		/// <summary>
		/// Makes the attribute attName part of the foreign key fk, pointing at the attribute
		/// fkAttName of the referenced table. A plain attribute is replaced in place by a
		/// DBFKAttribute holding the same values.
		/// </summary>
		public void AttributeAsFK(DBForeignKey fk, string attName, string fkAttName)
		{
			DBAttribute att = GetAttribute(attName);
			if (att == null)
				throw new AttributeNotFoundException(ExternalName, attName);

			DBFKAttribute fkAtt = att as DBFKAttribute;
			if (fkAtt == null)
			{
				fkAtt = new DBFKAttribute(att);
				Attributes.Replace(att, fkAtt);
			}
			fkAtt.ForeignKeys.Add(new DBAttributeFK(fk.DBFKId, fk.FKTableName, fkAttName));
			fk.FKAttributes.Add(fkAtt);
		}

		/// <summary>
		/// Foreign keys of this table that hold the attribute.
		/// </summary>
		public DBForeignKeyCollection GetFKsForAttribute(DBFKAttribute att)
		{
			DBForeignKeyCollection fks = new DBForeignKeyCollection();
			foreach (DBForeignKey fk in foreignKeys)
			{
				if (fk.FKAttributes.Contains(att))
					fks.Add(fk);
			}
			return fks;
		}

		/// <summary>
		/// Takes the attributes and foreign keys of the same table read from the database.
		/// </summary>
		public void CopyAttsAndRelationsFrom(DBTable table)
		{
			Attributes = new DBAttributeCollection();
			foreach (DBAttribute att in table.Attributes)
			{
				if (att.IsForeignKey)
					Attributes.Add(new DBFKAttribute(att));
				else
					Attributes.Add(new DBAttribute(att));
			}
			foreignKeys = new DBForeignKeyCollection();
			foreach (DBForeignKey fk in table.ForeignKeys)
			{
				DBForeignKey newFK = new DBForeignKey(fk.DBFKId, fk.FKTableName);
				newFK.IsSubtypeGroup = fk.IsSubtypeGroup;
				foreach (DBAttribute fkAtt in fk.FKAttributes)
				{
					DBFKAttribute att = (DBFKAttribute)GetAttribute(fkAtt.ExternalName);
					newFK.FKAttributes.Add(att);
				}
				foreignKeys.Add(newFK);
			}
			foreach (DBAttribute att in Attributes)
			{
				DBFKAttribute fkAtt = att as DBFKAttribute;
				if (fkAtt != null)
				{
					foreach (DBAttributeFK attFK in ((DBFKAttribute)table.GetAttribute(att.ExternalName)).ForeignKeys)
						fkAtt.ForeignKeys.Add(new DBAttributeFK(attFK.DBFKId, attFK.FKTableName, attFK.FKAttributeName));
				}
			}
		}

		public void CopyIndexesFrom(DBTable table)
		{
			indexes = new DBIndexCollection();
			foreach (DBIndex index in table.Indexes)
			{
				DBIndex newIndex = new DBIndex();
				newIndex.Name = index.Name;
				newIndex.ExternalName = index.ExternalName;
				newIndex.UniqueDuplicate = index.UniqueDuplicate;
				newIndex.RecordFormat = index.RecordFormat;
				foreach (AttributeOrder attOrder in index.Attributes)
					newIndex.AddAttribute(attOrder);
				indexes.Add(newIndex);
			}
		}
	}
}
