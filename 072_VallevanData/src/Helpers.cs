using System;
using System.Data;
using Vallevan.Utils;

namespace Vallevan.Data
{
	public class Helpers
	{
        public static bool IsNullOrDBNull(object o)
        {
            return ((o == null) || (o == System.DBNull.Value));
        }

		/// <summary>
		/// Determina la presenza di cambiamenti all'interno di una riga o di una riga figlia.
		/// </summary>
		/// <param name="row">Riga da verificare</param>
		/// <returns>True se cambiata, False se non cambiata</returns>
		public static bool IsRowChanged(DataRow row)
		{
			//Se la riga è modificata restituiamo True
			if (row.RowState != DataRowState.Unchanged)
			{
				return true;
			}

			//Se la riga non è modificata verifichiamo le righe figlie
			foreach (DataRelation relationship in row.Table.ChildRelations)
			{
				//verifichiamo tutte le righe figlie di questa riga
				foreach (DataRow childRow in row.GetChildRows(relationship.RelationName))
				{
					//Se una riga figlia è modificata restituiamo True
					if (IsRowChanged(childRow))
					{
						// Assigning a column to itself marks the parent row Modified, so later
						// calls see the change from its own RowState.
						row[0] = row[0];
						return true;
					}
				}

				// The parent's relation column values are used to look for deleted child rows, which
				// GetChildRows does not return.
				object[] keyValues = Array.ConvertAll<DataColumn, object>(relationship.ParentColumns, c => row[c]);
				string[] keyNames = Array.ConvertAll<DataColumn, string>(relationship.ChildColumns, c => c.ColumnName);

				//**************************************************
				//ATTENZIONE!
				//Preso atto che il metodo GetChildRows non funziona 
				//correttamente sulle righe cancellate aggiungiamo
				//il seguente pezzo di codice per verificare se 
				//effettivamente una riga è stata cancellata.
				//**************************************************
                
				//Creiamo il filtro di ricerca
				string filter = DataSetUtil.GetSelectFilter(keyNames, keyValues);

				//Creiamo una vista della tabella figlia con la riga cancellata
				DataView view = new DataView(relationship.ChildTable, filter, "", DataViewRowState.Deleted);
                
				//Se la vista è maggiore di zero significa che la riga padre è stata
				//cancellata e restituiamo True
				if (view.Count > 0)
				{
					// A deleted child row that references this parent counts as a change to the
					// parent.
					return true;
				}
				//**************************************************
                        
			}

            return false;
		}
	}
}
