/*
 * Builds table subordinations, which are links between a superordinated table and a subordinated
 * one. Each link is keyed by TblId, TblSubId and a position TblSubPos in TblSubor, and its
 * attribute pairs come from TblSubBy. Both public methods first collect key records and then call
 * GetSubordinationDetails once per record. That call loads both tables and pairs their attributes.
 */
using System;
using System.Collections;
using Jalnora.KnowledgeBase.Objects;
using Jalnora.KnowledgeBase.Table;

namespace Jalnora.KnowledgeBase.Lookup
{
	internal class SubordinationLookup
	{
		KnowledgeBase m_KB;
		public SubordinationLookup(KnowledgeBase kb)
		{
			m_KB = kb;
		}

		public GXTableSubordinations GetSuperordinatedTables(Objects.GXTable table)
		{
			ArrayList tableIdsTemp = new ArrayList();
			ArrayList tableIds = new ArrayList();
			//First get a list of the superordinates without repeating (a subordinated may be related via more than one index).
			int temp;
			using (KnowledgeBaseQuery query = m_KB.ExecuteQuery("TblSubor", string.Format("MdlId = {0} AND TblSubId = {1}", GxModel.DEFAULT_MODEL, table.Id)))
			{
				while (query.Read())
				{
					temp = (int)query["TblId"];
					// Keeps each parent table id once, even when several rows link it to this
					// table.
					if(!tableIdsTemp.Contains(temp))
						tableIdsTemp.Add(temp);
				}
			}

			// For each parent, reads all of its subordinations and keeps those that point back at
			// this table, so each position linking the two tables yields its own record.
			foreach(int tableId in tableIdsTemp)
			using (KnowledgeBaseQuery query = m_KB.ExecuteQuery("TblSubor", string.Format("MdlId = {0} AND TblId = {1}", GxModel.DEFAULT_MODEL, tableId)))
				while (query.Read())
				{
					if( ((int)query["TblSubId"])  == table.Id)
					{
						TableSubordinationRecord subordinationRecord;
						subordinationRecord.TableId = tableId;
						subordinationRecord.SubPos = (int)query["TblSubPos"];
						subordinationRecord.SubtableId = table.Id;

						tableIds.Add(subordinationRecord);
					}
				}

			GXTableSubordinations tableSubordinations = new GXTableSubordinations();
			foreach(TableSubordinationRecord record in tableIds)
			{
				tableSubordinations.Add(GetSubordinationDetails(record.TableId, record.SubtableId, record.SubPos));
			}

			return tableSubordinations;
		}
		
		public GXTableSubordinations GetSubordinatedTables(Objects.GXTable table)
		{
			ArrayList tableIds = new ArrayList();
			// Every TblSubor row of this table gives one record, so a subtable linked at two
			// positions appears twice.
			using (KnowledgeBaseQuery query = m_KB.ExecuteQuery("TblSubor", string.Format("MdlId = {0} AND TblId = {1}", GxModel.DEFAULT_MODEL, table.Id)))
				while (query.Read())
				{
					TableSubordinationRecord subordinationRecord;
					subordinationRecord.TableId = table.Id;
					subordinationRecord.SubPos = (int)query["TblSubPos"];
					subordinationRecord.SubtableId = (int)query["TblSubId"];

					tableIds.Add(subordinationRecord);
				}

			GXTableSubordinations tableSubordinations = new GXTableSubordinations();
			foreach(TableSubordinationRecord record in tableIds)
			{
				tableSubordinations.Add(GetSubordinationDetails(record.TableId, record.SubtableId, record.SubPos));
			}

			return tableSubordinations;
		}

		GXTableSubordination GetSubordinationDetails(int superTableId, int subTableId, int subTableIndex)
		{
			GXTable superTable = m_KB.GetTable(superTableId);
			GXTable subTable = m_KB.GetTable(subTableId); 
			GXTableSubordination subordination = new GXTableSubordination(superTable, subTable);
			ArrayList Atts1 = new ArrayList();
			ArrayList Atts2 = new ArrayList();
			// The attribute pairs of one link are keyed by the superordinated table and the
			// position.
			using (KnowledgeBaseQuery query = m_KB.ExecuteQuery("TblSubBy", string.Format("MdlId = {0} AND TblId = {1} AND TblSubPos = {2}", GxModel.DEFAULT_MODEL, superTableId, subTableIndex)))
			{
				while (query.Read())
				{
					Atts1.Add((int)query["AttId1"]);
					Atts2.Add((int)query["AttId2"]);
				}
			}
			// Atts1 and Atts2 are filled from the same rows, so index i pairs AttId1 with AttId2
			// from one row.
			for(int i=0; i<Atts1.Count; i++)
			{
				subordination.SubordinationAttributes.Add(new GXSubordinationAttribute(m_KB, (int)Atts1[i], (int) Atts2[i]));
			}
			return subordination;
		}

		/// <summary>
		/// A small value type holding the key of one subordination between the query pass and the
		/// detail pass.
		/// </summary>
		struct TableSubordinationRecord
		{
			public int TableId;
			public int SubPos;
			public int SubtableId;
		}
	}
}
