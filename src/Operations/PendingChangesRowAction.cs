/*
 * Records pending edits into a dictionary the caller supplies and keeps. Cell edits are keyed
 * "row.column", and the first entry for a cell is kept, so the earliest recorded value survives
 * later edits. New rows are keyed by the row's Id and replace any existing entry. Lookups never
 * return null.
 */
using Evlalix.Model.Models;
using System.Collections;
using System.Collections.Generic;

namespace Evlalix.Web.Client.Operations
{
    public class PendingChangesRowAction
    {

        /// <summary>
        /// Not copied: every Add and Remove here is visible to the caller that owns the dictionary.
        /// </summary>
        private readonly IDictionary<string, PendingChangeRow> list;

        public PendingChangesRowAction(IDictionary<string, PendingChangeRow> list) {
            
            this.list = list;
        }

        /// <summary>
        /// The key for row 3, column 5 is "3.5". An entry is added only when the cell has none yet
        /// and its current text differs from PreviuosValue, and that earlier value is what gets
        /// stored.
        /// </summary>
        public IDictionary<string, PendingChangeRow> RegisterCellChange(CellExcel cell)
        {
            string cellIndex = buildCellIndex(cell.IndexRow.ToString(), cell.IndexCol.ToString());

            if (!list.ContainsKey(cellIndex) && cell.ValueAsString != cell.PreviuosValue) {
                list.Add(cellIndex, PendingChangeRow.CellModified(cell.IndexRow, cell.IndexCol, cell.PreviuosValue));
            }
            return list;
        }
        

        /// <summary>
        /// Same first-entry-wins rule, keyed from the item's row and column ids, and the item's
        /// Value is stored as the cell's value.
        /// </summary>
        public IDictionary<string, PendingChangeRow> RegisterCellChange(PendingChangeRow item)
        {
            string cellIndex = buildCellIndex(item.IdRow.ToString(), item.IdColumn.ToString());

            if (!list.ContainsKey(cellIndex))
            {
                list.Add(cellIndex, PendingChangeRow.CellModified(item.IdRow, item.IdColumn, item.Value));
            }
            return list;
        }

        private string buildCellIndex(string indexRow, string indexColumn) {
            return indexRow + "." + indexColumn;
        }

        /// <summary>
        /// Any existing entry under the row's Id is removed first, so Add never fails on a
        /// duplicate key and the row is always marked as new.
        /// </summary>
        public void RegisterCellNewRow(RowCellExcel cell)
        {

            string key = cell.Id.ToString();

            if(list.ContainsKey(key))
            {
                list.Remove(key);
            }

            list.Add(key, PendingChangeRow.NewRow(cell.Id));
        }


        /// <summary>
        /// Only cells that still have a previous value are registered. Resetting PreviuosValue to
        /// null afterwards means a second call for the same row skips cells that were already
        /// recorded.
        /// </summary>
        public void RegisterCellsChanges(RowCellExcel cell)
        {
            foreach (var item in cell.Cells){
                if (item.PreviuosValue != null)
                {
                    RegisterCellChange(item);
                    item.PreviuosValue = null;
                }
            }

        }

        /// <summary>
        /// Returns the stored entry for the cell's "row.column" key, or a new empty
        /// PendingChangeRow when there is none, so callers need no null check.
        /// </summary>
        public PendingChangeRow GetValue(CellExcel cell) {

            string cellIndex = buildCellIndex(cell.IndexRow.ToString(), cell.IndexCol.ToString());
            if (list.ContainsKey(cellIndex))
            { 
                return list[cellIndex];
            }
            return new PendingChangeRow();
        }

    


    }
}
