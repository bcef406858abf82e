/*
 * Turns cell text into typed forms and back. CheckTypes validates a value for a column kind, and
 * FormatCurrency and FormatDate produce the text that cells store. getDSToExcel writes a
 * TableExcel as base64 .xlsx, and getExcelToDS reads a workbook into tables. Import passes each
 * cell through readCell, which returns text in the culture together with a detected kind, and then
 * merges the kinds per column. Export parses the text again with the table's culture so that
 * values reach the sheet typed. FormatDate is shared with CellExcel's date setter, so imported and
 * edited dates take one form.
 */
using System.Globalization;
using Evlalix.Model.Enums;
using Evlalix.Model.Models;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using SheetCell = NPOI.SS.UserModel.ICell;

namespace Evlalix.Model
{
    public static class Util
    {
        /// <summary>
        /// Text kinds take any text; the others must parse in the culture, so an empty culture
        /// fails them.
        /// </summary>
        public static bool CheckTypes(ExcelCellType type, string text, string culture)
        {
            // This switch only sorts the kinds. Kinds other than the six parsed ones (Unspecified,
            // String, Text, Period, MultiLine, Unique) pass without parsing.
            switch (type)
            {
                case ExcelCellType.Number:
                case ExcelCellType.Decimal:
                case ExcelCellType.Currency:
                case ExcelCellType.Porcentage:
                case ExcelCellType.DateTime:
                case ExcelCellType.Boolean:
                    break;
                default:
                    return true;
            }
            if (string.IsNullOrEmpty(culture))
            {
                return false;
            }
            CultureInfo cultureInfo = CultureInfo.GetCultureInfo(culture);
            // Null text becomes empty, and empty text fails every parse below, so null fails any
            // typed kind.
            text ??= string.Empty;
            switch (type)
            {
                case ExcelCellType.Number:
                    // Whole numbers only: "1,234" passes in en-US, while "12.5" fails.
                    return long.TryParse(text, NumberStyles.Integer | NumberStyles.AllowThousands, cultureInfo, out _);
                case ExcelCellType.Decimal:
                    return decimal.TryParse(text, NumberStyles.Number, cultureInfo, out _);
                case ExcelCellType.Currency:
                    // The Currency style accepts the culture's symbol, so "$1,234.50" passes in
                    // en-US.
                    return decimal.TryParse(text, NumberStyles.Currency, cultureInfo, out _);
                case ExcelCellType.Porcentage:
                    // The culture's percent symbol is stripped first, so "12.5%" is checked as
                    // 12.5.
                    return decimal.TryParse(text.Replace(cultureInfo.NumberFormat.PercentSymbol, ""), NumberStyles.Number, cultureInfo, out _);
                case ExcelCellType.DateTime:
                    return DateTime.TryParse(text, cultureInfo, DateTimeStyles.None, out _);
                default:
                    // Only Boolean reaches this line. bool.TryParse ignores the culture and takes
                    // "true" or "false" in any case, which is the form CellExcel writes.
                    return bool.TryParse(text, out _);
            }
        }

        /// <summary>
        /// Writes an amount in the currency format of the culture, e.g. "1234.5" in de-DE gives
        /// "1.234,50 €". An amount written in another culture's currency format is read in that
        /// culture first. Text that is no amount stays as it is.
        /// </summary>
        public static string FormatCurrency(string text, string culture)
        {
            // An empty culture or blank text comes back unchanged.
            if (string.IsNullOrEmpty(culture) || string.IsNullOrWhiteSpace(text))
            {
                return text;
            }
            CultureInfo cultureInfo = CultureInfo.GetCultureInfo(culture);
            // Text that is already readable in the target culture, with or without its symbol, is
            // reformatted directly: "1234.5" in en-US gives "$1,234.50".
            if (decimal.TryParse(text, NumberStyles.Currency, cultureInfo, out decimal amount))
            {
                return amount.ToString("C", cultureInfo);
            }
            // Otherwise each specific culture is tried in turn. Its currency symbol must appear in
            // the text, the text must parse in it, and formatting the amount back in that culture
            // must reproduce the trimmed text exactly. This round trip stops a symbol that appears
            // by chance from choosing a culture. The first culture that passes wins, and only the
            // format changes; the amount is not converted.
            foreach (CultureInfo other in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                if (text.Contains(other.NumberFormat.CurrencySymbol)
                    && decimal.TryParse(text, NumberStyles.Currency, other, out amount)
                    && amount.ToString("C", other) == text.Trim())
                {
                    return amount.ToString("C", cultureInfo);
                }
            }
            return text;
        }

        /// <summary>
        /// A date as the cells hold it: the short date, with the time only when there is one.
        /// </summary>
        public static string FormatDate(DateTime date, CultureInfo culture)
        {
            // A value at exactly midnight is written with the short date pattern only. Any other
            // time of day uses the culture's general format, which is the date plus the time.
            return date.TimeOfDay == TimeSpan.Zero ? date.ToString("d", culture) : date.ToString(culture);
        }

        /// <summary>
        /// Writes the table as an .xlsx, a header row of column names and then the rows, and
        /// returns it in base64. Values that parse as their column's kind are written typed.
        /// </summary>
        public static string getDSToExcel(TableExcel table)
        {
            using XSSFWorkbook workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet(table.Name);
            ICellStyle dateStyle = workbook.CreateCellStyle();
            // One style is shared by all date cells; without a date format the sheet would show
            // them as plain numbers.
            dateStyle.DataFormat = workbook.CreateDataFormat().GetFormat("yyyy-mm-dd hh:mm:ss");
            // An empty DefaultCulture falls back to Constants.CultureDefault, while CellExcel
            // falls back to the invariant culture instead.
            CultureInfo culture = CultureInfo.GetCultureInfo(string.IsNullOrEmpty(table.DefaultCulture) ? Constants.CultureDefault : table.DefaultCulture);

            IRow header = sheet.CreateRow(0);
            for (int c = 0; c < table.Columns.Count; c++)
            {
                header.CreateCell(c).SetCellValue(table.Columns[c].Name);
            }
            for (int r = 0; r < table.Rows.Count; r++)
            {
                // Data rows start at sheet row 1, below the header in row 0.
                IRow row = sheet.CreateRow(r + 1);
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    SheetCell cell = row.CreateCell(c);
                    string text = table.Rows[r].Values[c];
                    switch (table.Columns[c].Type)
                    {
                        case ExcelCellType.Number:
                        case ExcelCellType.Decimal:
                            // Number and Decimal are written as doubles. Currency, Porcentage and
                            // the text kinds are always written as text.
                            if (double.TryParse(text, NumberStyles.Number, culture, out double number))
                            {
                                cell.SetCellValue(number);
                                // continue moves to the next cell and skips the text write below.
                                // A failed parse instead breaks out of the switch and writes the
                                // raw text.
                                continue;
                            }
                            break;
                        case ExcelCellType.Boolean:
                            if (bool.TryParse(text, out bool flag))
                            {
                                cell.SetCellValue(flag);
                                continue;
                            }
                            break;
                        case ExcelCellType.DateTime:
                            if (DateTime.TryParse(text, culture, DateTimeStyles.None, out DateTime date))
                            {
                                cell.SetCellValue(date);
                                cell.CellStyle = dateStyle;
                                continue;
                            }
                            break;
                    }
                    cell.SetCellValue(text);
                }
            }
            using MemoryStream stream = new MemoryStream();
            // The second argument leaves the stream open after writing, so ToArray can still read
            // it.
            workbook.Write(stream, true);
            return Convert.ToBase64String(stream.ToArray());
        }

        /// <summary>
        /// Reads a workbook (.xls or .xlsx): one table per sheet, named after the sheet, columns
        /// from the first row, each column's kind detected from its cells and its values written
        /// in the culture.
        /// </summary>
        public static IList<TableExcel> getExcelToDS(Stream stream, string fileName, string culture)
        {
            using IWorkbook workbook = WorkbookFactory.Create(stream);
            // A null or unknown culture name throws here, before any sheet is read.
            CultureInfo cultureInfo = CultureInfo.GetCultureInfo(culture);
            IList<TableExcel> tables = new List<TableExcel>();
            for (int s = 0; s < workbook.NumberOfSheets; s++)
            {
                ISheet sheet = workbook.GetSheetAt(s);
                // The first physical row is the header, whatever its number.
                IRow header = sheet.GetRow(sheet.FirstRowNum);
                TableExcel table = new TableExcel { Name = sheet.SheetName, FileName = fileName, DefaultCulture = culture };
                // The table is added before the header check, so an empty sheet still yields a
                // table with no columns or rows.
                tables.Add(table);
                if (header == null)
                {
                    continue;
                }
                // LastCellNum is one past the header's last cell index, so it gives the column
                // count. Cells of data rows that lie further right are not read.
                int count = header.LastCellNum;
                // A null entry means no non-blank cell has been seen yet in that column.
                ExcelCellType?[] kinds = new ExcelCellType?[count];
                for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    // Missing rows are skipped, so a row's Index counts the rows kept, not the
                    // sheet's rows.
                    if (row == null)
                    {
                        continue;
                    }
                    string[] values = new string[count];
                    for (int c = 0; c < count; c++)
                    {
                        values[c] = readCell(row.GetCell(c), cultureInfo, out ExcelCellType? kind);
                        if (kind != null)
                        {
                            // The first kind found is kept while later kinds agree. Number meeting
                            // Decimal widens to Decimal, and any other clash falls back to String,
                            // which then stays. For example, Number then Decimal gives Decimal,
                            // while Number then DateTime gives String.
                            kinds[c] = kinds[c] == null || kinds[c] == kind ? kind
                                : isNumber(kinds[c]) && isNumber(kind) ? ExcelCellType.Decimal : ExcelCellType.String;
                        }
                    }
                    table.Rows.Add(new RowExcel(table.Rows.Count, values.ToList()));
                }
                for (int c = 0; c < count; c++)
                {
                    string name = header.GetCell(c)?.ToString();
                    // A blank header cell gets "Column n", with n counted from 1. A column whose
                    // cells are all blank defaults to String.
                    table.Columns.Add(new Column(string.IsNullOrEmpty(name) ? "Column " + (c + 1) : name, kinds[c] ?? ExcelCellType.String));
                }
                // This has to run after the columns are added, because CalcularUniqueValues walks
                // Columns.
                table.CalcularUniqueValues();
            }
            return tables;
        }

        private static bool isNumber(ExcelCellType? kind) => kind == ExcelCellType.Number || kind == ExcelCellType.Decimal;

        /// <summary>
        /// The cell's value as text in the culture and the kind it shows; a blank cell has no kind.
        /// </summary>
        private static string readCell(SheetCell cell, CultureInfo culture, out ExcelCellType? kind)
        {
            kind = null;
            if (cell == null)
            {
                return string.Empty;
            }
            // A formula cell is read through its cached result and is not recalculated.
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Boolean:
                    kind = ExcelCellType.Boolean;
                    return cell.BooleanCellValue ? "true" : "false";
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        kind = ExcelCellType.DateTime;
                        // A null date value falls back to MIN_DATE.
                        return FormatDate(cell.DateCellValue ?? Constants.MIN_DATE, culture);
                    }
                    string format = cell.CellStyle?.GetDataFormatString() ?? string.Empty;
                    decimal number = (decimal)cell.NumericCellValue;
                    if (format.Contains('%'))
                    {
                        kind = ExcelCellType.Porcentage;
                        // The stored fraction is scaled to a percent, and decimal keeps the scale
                        // of the product: 0.25 gives "25.00%" in en-US.
                        return (number * 100).ToString(culture) + culture.NumberFormat.PercentSymbol;
                    }
                    // A currency sign in the format marks the column as Currency. Otherwise a
                    // whole value is Number and a fractional one is Decimal, so 3 gives Number and
                    // 3.5 gives Decimal. In every case the text is the plain number, with no
                    // symbol.
                    kind = format.IndexOfAny(new[] { '$', '€', '£', '¥' }) >= 0 ? ExcelCellType.Currency
                        : number == decimal.Truncate(number) ? ExcelCellType.Number : ExcelCellType.Decimal;
                    return number.ToString(culture);
                case CellType.String:
                    string text = cell.StringCellValue;
                    if (text.Length > 0)
                    {
                        // A line break marks MultiLine. An empty string keeps the kind null, like
                        // a blank cell.
                        kind = text.Contains('\n') ? ExcelCellType.MultiLine : ExcelCellType.String;
                    }
                    return text;
                default:
                    // Blank, error and any other cell types give empty text and no kind.
                    return string.Empty;
            }
        }
    }
}
