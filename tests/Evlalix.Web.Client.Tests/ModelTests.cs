/*
 * Exercises the model layer without rendering. Util.CheckTypes and Util.FormatCurrency read and
 * write values in a named culture, getDSToExcel and getExcelToDS turn a TableExcel into a base64
 * workbook and back, and the reader infers each column's kind from cell values and number formats.
 * The remaining tests check that CellExcel writes through to its row's value list, that
 * TablesManager finds tables by their current name, and that CalcularUniqueValues keeps colours
 * already given to values.
 */
using Evlalix.Model;
using Evlalix.Model.Enums;
using Evlalix.Model.Models;
using Xunit;

namespace Evlalix.Web.Client.Tests;

public class ModelTests
{
    [Fact]
    public void CheckTypesParsesEachKindInTheCulture()
    {
        // In en-US a Number accepts a thousands separator, so 1,234 passes, but a fraction such as
        // 12.5 does not.
        Assert.True(Util.CheckTypes(ExcelCellType.Number, "1,234", "en-US"));
        Assert.False(Util.CheckTypes(ExcelCellType.Number, "12.5", "en-US"));
        Assert.True(Util.CheckTypes(ExcelCellType.Decimal, "12,5", "de-DE"));
        Assert.False(Util.CheckTypes(ExcelCellType.Decimal, "abc", "de-DE"));
        Assert.True(Util.CheckTypes(ExcelCellType.Currency, "$1,234.50", "en-US"));
        Assert.False(Util.CheckTypes(ExcelCellType.Currency, "12 apples", "en-US"));
        Assert.True(Util.CheckTypes(ExcelCellType.Porcentage, "25%", "en-US"));
        Assert.False(Util.CheckTypes(ExcelCellType.Porcentage, "a quarter", "en-US"));
        // The same day-first text is a date in es-ES and fails in en-US, which reads the first
        // part as the month.
        Assert.True(Util.CheckTypes(ExcelCellType.DateTime, "31/12/2024", "es-ES"));
        Assert.False(Util.CheckTypes(ExcelCellType.DateTime, "31/12/2024", "en-US"));
        Assert.True(Util.CheckTypes(ExcelCellType.Boolean, "true", "en-US"));
        Assert.False(Util.CheckTypes(ExcelCellType.Boolean, "yes", "en-US"));
        // MultiLine and Unique accept any text whatever the culture, while a culture-dependent
        // kind fails when the culture is empty or null.
        Assert.True(Util.CheckTypes(ExcelCellType.MultiLine, "any\ntext", null));
        Assert.True(Util.CheckTypes(ExcelCellType.Unique, "x", ""));
        Assert.False(Util.CheckTypes(ExcelCellType.Number, "1", ""));
        Assert.False(Util.CheckTypes(ExcelCellType.DateTime, "2024-01-01", null));
    }

    [Fact]
    public void FormatCurrencyWritesTheAmountInTheCultureFormat()
    {
        // A number is rewritten in the culture's currency format; text that is not a number, or an
        // empty culture, is returned unchanged.
        Assert.Equal("$1,234.50", Util.FormatCurrency("1234.5", "en-US"));
        // Text already in en-US currency form is read and rewritten for de-DE.
        Assert.Equal(1234.5m.ToString("C", new System.Globalization.CultureInfo("de-DE")), Util.FormatCurrency("$1,234.50", "de-DE"));
        Assert.Equal("n/a", Util.FormatCurrency("n/a", "en-US"));
        Assert.Equal("1234.5", Util.FormatCurrency("1234.5", ""));
    }

    [Fact]
    public void WorkbookWrittenIsReadBackIntoTheSameColumnsAndRows()
    {
        TableExcel table = new TableExcel { Name = "Sales", DefaultCulture = "en-US" };
        table.Columns.Add(new Column("Client", ExcelCellType.String));
        table.Columns.Add(new Column("Units", ExcelCellType.Number));
        table.Columns.Add(new Column("Paid", ExcelCellType.Boolean));
        table.Columns.Add(new Column("Date", ExcelCellType.DateTime));
        table.Rows.Add(new RowExcel(0, new List<string> { "Ana", "3", "true", "1/5/2024" }));
        table.Rows.Add(new RowExcel(1, new List<string> { "Luis", "12", "false", "2/29/2024" }));

        // The workbook comes back as base64 text and is decoded before reading; the file name
        // passed to the reader is kept as FileName.
        string base64 = Util.getDSToExcel(table);
        TableExcel read = Util.getExcelToDS(new MemoryStream(Convert.FromBase64String(base64)), "Sales.xlsx", "en-US").Single();

        Assert.Equal("Sales", read.Name);
        Assert.Equal("Sales.xlsx", read.FileName);
        Assert.Equal(new[] { "Client", "Units", "Paid", "Date" }, read.Columns.Select(c => c.Name));
        Assert.Equal(table.Columns.Select(c => c.Type), read.Columns.Select(c => c.Type));
        Assert.Equal(table.Rows.Select(r => r.Values), read.Rows.Select(r => r.Values));
    }

    [Fact]
    public void ReaderDetectsKindsAndMixedColumnsFallBackToText()
    {
        var workbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
        var sheet = workbook.CreateSheet("Mixed");
        var money = workbook.CreateCellStyle();
        // The currency format on the cell is what marks Price as Currency, since the stored value
        // is a plain 9.5.
        money.DataFormat = workbook.CreateDataFormat().GetFormat("\"$\"#,##0.00");
        var header = sheet.CreateRow(0);
        string[] names = { "Price", "Ratio", "Notes", "Mixed" };
        for (int i = 0; i < names.Length; i++) header.CreateCell(i).SetCellValue(names[i]);
        var first = sheet.CreateRow(1);
        first.CreateCell(0).SetCellValue(9.5);
        first.GetCell(0).CellStyle = money;
        first.CreateCell(1).SetCellValue(2);
        first.CreateCell(2).SetCellValue("line one\nline two");
        // Mixed holds a number in one row and text in the next, so it falls back to String, while
        // Ratio, with 2 and 2.5, becomes Decimal.
        first.CreateCell(3).SetCellValue(1);
        var second = sheet.CreateRow(2);
        second.CreateCell(1).SetCellValue(2.5);
        second.CreateCell(3).SetCellValue("one");
        MemoryStream stream = new MemoryStream();
        workbook.Write(stream, true);
        stream.Position = 0;

        TableExcel table = Util.getExcelToDS(stream, "m.xlsx", "en-US").Single();

        Assert.Equal(new[] { ExcelCellType.Currency, ExcelCellType.Decimal, ExcelCellType.MultiLine, ExcelCellType.String },
            table.Columns.Select(c => c.Type));
        Assert.Equal(new[] { "9.5", "2", "line one\nline two", "1" }, table.Rows[0].Values);
        Assert.Equal(new[] { "", "2.5", "", "one" }, table.Rows[1].Values);
    }

    [Fact]
    public void CellWritesThroughToItsRowAndKeepsTheFirstPreviousValue()
    {
        Column column = new Column("Units", ExcelCellType.Number);
        RowExcel row = new RowExcel(4, new List<string> { "x", "1,000" });
        CellExcel cell = new CellExcel(column, row, 1, row.Index, "en-US");

        Assert.Equal(1000, cell.ValueToInt64);
        cell.ValueAsString = "2";
        cell.ValueToInt64 = 3;

        // Each set replaces the row's value, but PreviuosValue keeps the value from before the
        // first change, not the intermediate 2.
        Assert.Equal("3", row.Values[1]);
        Assert.Equal("1,000", cell.PreviuosValue);
        cell.ValueToBoolean = true;
        Assert.Equal("true", row.Values[1]);
    }

    [Fact]
    public void TablesManagerRenamesAndLooksUpByName()
    {
        TablesManager manager = new TablesManager();
        TableExcel sales = new TableExcel { Name = "Sales" };
        manager.Add(sales);
        manager.Add(new TableExcel { Name = "Costs" });

        manager.ChangeTableName(sales, "Income");

        Assert.Equal("Income", sales.Name);
        Assert.True(manager.ContainsName("Income"));
        Assert.False(manager.ContainsName("Sales"));
        // A new table with the same name counts as contained, and adding another Costs leaves the
        // count at 2.
        Assert.True(manager.ContainsKey(new TableExcel { Name = "Costs" }));
        manager.Add(new TableExcel { Name = "Costs" });
        Assert.Equal(2, manager.CountOfTables());
    }

    [Fact]
    public void RecalculatedUniqueValuesKeepTheirColours()
    {
        TableExcel table = new TableExcel();
        table.Columns.Add(new Column("City", ExcelCellType.Unique));
        table.Rows.Add(new RowExcel(0, new List<string> { "Lima" }));
        table.Rows.Add(new RowExcel(1, new List<string> { "Quito" }));
        table.Rows.Add(new RowExcel(2, new List<string> { "Lima" }));
        table.CalcularUniqueValues();
        table.GetUniqueValues("City").Single(e => e.Value == "Lima").Color = "#ff0000";

        table.Rows[1].Values[0] = "Cusco";
        // Row 1 now holds Cusco, so Quito drops out and Cusco comes in with an empty colour after
        // Lima, which keeps its colour.
        table.CalcularUniqueValues();

        Assert.Equal(new[] { "Lima", "Cusco" }, table.GetUniqueValues("City").Select(e => e.Value));
        Assert.Equal("#ff0000", table.GetUniqueValues("City")[0].Color);
        Assert.Equal("", table.GetUniqueValues("City")[1].Color);
    }
}
