/*
 * Wraps a TableExcel with a caller-chosen numeric Id and exposes the table's name, file name,
 * creation date and its column and row counts. Every property reads the wrapped table on each
 * access, so later changes to the table show up without rebuilding the wrapper.
 */
using System;
using Evlalix.Model.Models;

namespace Evlalix.Web.Client.Models
{
    public class ItemTableExcel
    {
        public int Id { get; set; }

        public TableExcel Table { get; set; }

        /// <summary>
        /// The Id is simply the index the caller passes in, not a value taken from the table.
        /// </summary>
        public ItemTableExcel(TableExcel table, int index)
        {
            Id = index;
            Table = table;
        }

        public string Name { 
            get { return Table.Name; }         
        }

        public string FileName {
            get { return Table.FileName; }
        }

        public DateTime DateCreation
        {
            get { return Table.DateCreation; }
        }

        public int ColumnsCount
        {
            get { return Table.Columns.Count; }
        }

        public int RowsCount
        {
            get { return Table.Rows.Count; }
        }



    }
}
