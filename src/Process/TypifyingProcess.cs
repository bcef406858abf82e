/*
 * Normalises a table's row values in place, according to each column's type. Empty DateTime cells
 * are filled with the text of 1 January 1900, and Currency cells are reformatted through
 * Util.FormatCurrency using the table's DefaultCulture. Other column types are left untouched.
 */
using System;
using Evlalix.Model;
using Evlalix.Model.Enums;
using Evlalix.Model.Models;

namespace Evlalix.Web.Client.Process
{
    public class TypifyingProcess
    {

        public static void Do(TableExcel tableExcel)
        {

            foreach (var row in tableExcel.Rows)
            {
                foreach (var column in tableExcel.Columns)
                {
                
                    // The column's position in Columns is used as the index into row.Values, so
                    // each row's values must line up with the column list.
                    int currentCol = tableExcel.Columns.IndexOf(column);

                    if (column.Type == ExcelCellType.DateTime)
                    {
                        if (row.Values[currentCol].Length == 0)
                        {
                            // DateTime.ToString uses the current culture, so the filled-in text
                            // depends on the culture active when this runs.
                            row.Values[currentCol] = new DateTime(1900, 01, 01).ToString();
                        }
                    }

                    if (column.Type == ExcelCellType.Currency)
                    {
                        // The culture comes from the table rather than from the column, so every
                        // currency column in the table is formatted the same way.
                        string culture = tableExcel.DefaultCulture;
                        row.Values[currentCol] = Util.FormatCurrency(row.Values[currentCol], culture);
                    }
                }
            }
        }
    }
}
