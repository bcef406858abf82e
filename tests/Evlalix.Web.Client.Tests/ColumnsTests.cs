/*
 * Tests the design/columns page against a Sales table with a text City column and a currency Price
 * column. One test picks a colour for a unique City value. It checks that the colour lands on the
 * table, appears as a swatch, is saved to the repository and colours the cell on the table's work
 * page. The other test picks a currency region. It checks that every Price cell is rewritten in
 * that culture's format while the City cells stay as they were.
 */
using Bunit;
using Evlalix.Backend;
using Evlalix.Model.Enums;
using Evlalix.Model.Interfaces;
using Evlalix.Model.Models;
using Xunit;

namespace Evlalix.Web.Client.Tests;

public class ColumnsTests : AppTestContext
{
    private readonly TableExcel table;

    public ColumnsTests()
    {
        // Table builds the City column with the rows Lima and Quito. Price is then appended to
        // every row in column order, so Values[1] is always the price.
        table = Table("Sales", new[] { "City" }, new[] { "Lima" }, new[] { "Quito" });
        table.Columns.Add(new Column("Price", ExcelCellType.Currency));
        table.Rows[0].Values.Add("$10.00");
        table.Rows[1].Values.Add("$2,500.50");
        // Unique values are computed again because Table computed them before Price existed.
        table.CalcularUniqueValues();
        SignIn(table);
    }

    [Fact]
    public void ColoursAreSavedAndShownAsSwatches()
    {
        var app = Open("design/columns");
        app.Find("select").Change("Sales");
        Assert.Empty(app.FindAll("tbody td div[style]"));

        // Row 0 of the column list is City; its first button opens the colour dialog, and the
        // second colour input belongs to Quito, as the assertion below confirms.
        app.FindAll("tbody tr")[0].QuerySelector("button").Click();
        app.FindAll(".modal input[type=color]")[1].Change("#00ff00");
        app.FindAll(".modal button").Single(b => b.TextContent == "Save changes").Click();

        app.WaitForAssertion(() => Assert.Empty(app.FindAll(".modal")));
        Assert.Equal("#00ff00", table.GetUniqueValues("City").Single(e => e.Value == "Quito").Color);
        Assert.Equal("background-color:#00ff00;width:20px", app.Find("tbody td div[style]").GetAttribute("style"));
        Assert.Contains(table, ((ExcelFileRepository)Service<IExcelFileRepository>()).Tables);

        // The colour must also show where the table is worked on, not only in the designer.
        Navigation.NavigateTo("work/tables/Sales");
        app.WaitForAssertion(() => Assert.Equal("Quito", app.Find("div[style='background-color:#00ff00']").TextContent.Trim()));
    }

    [Fact]
    public void CurrencyRegionRewritesTheCurrencyCells()
    {
        var app = Open("design/columns");
        app.Find("select").Change("Sales");

        app.FindAll("tbody tr")[1].QuerySelectorAll("button").Single(b => b.TextContent == "Currency").Click();
        app.WaitForAssertion(() => Assert.NotEmpty(app.FindAll(".modal option[value='de-DE']")));
        app.Find(".modal select").Change("de-DE");
        app.FindAll(".modal button").Single(b => b.TextContent == "Save").Click();

        app.WaitForAssertion(() => Assert.Empty(app.FindAll(".modal")));
        var german = new System.Globalization.CultureInfo("de-DE");
        Assert.Equal("de-DE", table.DefaultCulture);
        // The expected text is formatted with the German culture itself, so the test does not
        // hard-code that format; "$2,500.50" must be read as 2500.5.
        Assert.Equal(new[] { 10m.ToString("C", german), 2500.5m.ToString("C", german) }, table.Rows.Select(r => r.Values[1]));
        Assert.Equal("Lima", table.Rows[0].Values[0]);
        Assert.Contains(table, ((ExcelFileRepository)Service<IExcelFileRepository>()).Tables);
    }
}
