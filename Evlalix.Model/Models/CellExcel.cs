/*
 * Every typed property here is a conversion over ValueAsString, so all of them share the one
 * stored text and a write through any view is seen by the others. The name and kind are read from
 * the Column on each access, so a renamed column shows at once. When RowCellExcel builds the
 * cells, IndexRow is the row's Index, not its position in Rows.
 */
using System.Globalization;
using Evlalix.Model.Enums;
using Evlalix.Model.Interfaces;

namespace Evlalix.Model.Models
{
    /// <summary>
    /// View on one value of a row: reading and writing go to row.Values[indexCol]. The typed
    /// views parse and format in Culture.
    /// </summary>
    public class CellExcel : ICell, IDataCellString, IDataCellDateTime, IDataCellInt64, IDataCellDecimal,
        IDataCellCurrency, IDataCellPorcentage, IDataCellPeriod, IDataCellBoolean
    {
        private readonly Column column;
        private readonly RowExcel row;

        public CellExcel(Column column, RowExcel row, int indexCol, int indexRow, string culture)
        {
            this.column = column;
            this.row = row;
            IndexCol = indexCol;
            IndexRow = indexRow;
            Culture = culture;
        }

        public int IndexCol { get; private set; }

        public int IndexRow { get; private set; }

        public string Culture { get; set; }

        public string Name => column.Name;

        public ExcelCellType Type => column.Type;

        public ExcelCellType CellType => column.Type;

        /// <summary>
        /// The value this cell had before its first write; null while it is unchanged.
        /// </summary>
        public string PreviuosValue { get; set; }

        public string ValueAsString
        {
            get => row.Values[IndexCol];
            set
            {
                // ??= records only the text from before the first write, so after several edits
                // PreviuosValue still holds the original. If that original text was null it stays
                // null, and the next write records again.
                PreviuosValue ??= row.Values[IndexCol];
                row.Values[IndexCol] = value;
            }
        }

        /// <summary>
        /// This is rebuilt on every access. A null or empty Culture falls back to the invariant
        /// culture, while an unknown name makes GetCultureInfo throw.
        /// </summary>
        private CultureInfo CultureInfo => string.IsNullOrEmpty(Culture) ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(Culture);

        public DateTime ValueAsDate
        {
            // Empty or unparsable text reads as Constants.MIN_DATE instead of failing.
            get => DateTime.TryParse(ValueAsString, CultureInfo, DateTimeStyles.None, out DateTime date) ? date : Constants.MIN_DATE;
            set => ValueAsString = Util.FormatDate(value, CultureInfo);
        }

        public long ValueToInt64
        {
            // AllowThousands accepts group separators, so "1,234" in en-US reads 1234. A decimal
            // point is not allowed, so "1.5" fails and reads 0.
            get => long.TryParse(ValueAsString, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo, out long number) ? number : 0;
            set => ValueAsString = value.ToString(CultureInfo);
        }

        public decimal ValueToDecimal
        {
            // A failed parse reads 0, so bad text and a real zero look the same.
            get => decimal.TryParse(ValueAsString, NumberStyles.Number, CultureInfo, out decimal number) ? number : 0;
            set => ValueAsString = value.ToString(CultureInfo);
        }

        public string ValueAsCurrency
        {
            get => ValueAsString;
            // The getter returns the stored text as it is. The setter reformats it through
            // FormatCurrency with the raw Culture string, which leaves the text untouched when
            // Culture is empty.
            set => ValueAsString = Util.FormatCurrency(value, Culture);
        }

        public string ValueToPorcentage
        {
            get => ValueAsString;
            set => ValueAsString = value;
        }

        public string ValueToPeriod
        {
            get => ValueAsString;
            set => ValueAsString = value;
        }

        public bool ValueToBoolean
        {
            // Only "true", in any case, reads as true; "1", "yes" or empty text read false.
            get => string.Equals(ValueAsString, "true", StringComparison.OrdinalIgnoreCase);
            set => ValueAsString = value ? "true" : "false";
        }

        public bool SamePosition(CellExcel other)
        {
            // Compares position only, not the value or the column.
            return other.IndexCol == IndexCol && other.IndexRow == IndexRow;
        }
    }
}
