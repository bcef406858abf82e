/*
 * Renders TableView alone over a table of five typed columns and three rows, built anew for each
 * test. The tests drive its header to check text, boolean and list filters, a date range, sorting,
 * and duplicate selection with copy and delete, plus two editor components. Names reads the name
 * column of each body row and Menu opens a column's dropdown; both skip a leading cell, so data
 * column n is child or header n + 1.
 */
using Bunit;
using Evlalix.Model.Enums;
using Evlalix.Model.Models;
using Evlalix.Web.Client.Components;
using Evlalix.Web.Client.Components.Grid.CellEditables;
using Xunit;

namespace Evlalix.Web.Client.Tests;

public class TableViewTests : AppTestContext
{
    private readonly TableExcel table;

    public TableViewTests()
    {
        table = new TableExcel { Name = "T", DefaultCulture = "en-US" };
        table.Columns.Add(new Column("Name", ExcelCellType.String));
        table.Columns.Add(new Column("Units", ExcelCellType.Number));
        table.Columns.Add(new Column("Paid", ExcelCellType.Boolean));
        table.Columns.Add(new Column("Date", ExcelCellType.DateTime));
        table.Columns.Add(new Column("City", ExcelCellType.List));
        table.Rows.Add(new RowExcel(0, new List<string> { "Ana", "10", "true", "1/10/2024", "Lima" }));
        table.Rows.Add(new RowExcel(1, new List<string> { "anabel", "9", "false", "1/20/2024", "Quito" }));
        table.Rows.Add(new RowExcel(2, new List<string> { "Luis", "100", "TRUE", "2/1/2024", "Lima" }));
        table.CalcularUniqueValues();
    }

    private IRenderedComponent<TableView> View() => Render<TableView>(ps => ps.Add(v => v.Table, table));

    private static string[] Names(IRenderedComponent<TableView> view)
        => view.FindAll("tbody tr").Select(row => row.Children[1].TextContent).ToArray();

    private static void Menu(IRenderedComponent<TableView> view, int column)
        => view.FindAll("thead th")[column + 1].QuerySelector("button.dropdown-toggle").Click();

    [Fact]
    public void FiltersKeepMatchingRowsByKind()
    {
        var view = View();

        Menu(view, 0);
        // The text filter ignores case, so ANA keeps both names that contain it and drops the
        // third.
        view.Find("thead input").Input("ANA");
        Assert.Equal(new[] { "Ana", "anabel" }, Names(view));

        Menu(view, 2);
        view.FindAll("thead a.dropdown-item").Single(a => a.TextContent == "True").Click();
        // The boolean filter stacks on the text filter, and All removes only the boolean one.
        Assert.Equal(new[] { "Ana" }, Names(view));
        Menu(view, 2);
        view.FindAll("thead a.dropdown-item").Single(a => a.TextContent == "All").Click();
        Assert.Equal(new[] { "Ana", "anabel" }, Names(view));

        Menu(view, 4);
        view.FindAll("thead a.dropdown-item").Single(a => a.TextContent == "Quito").Click();
        Assert.Equal(new[] { "anabel" }, Names(view));
    }

    [Fact]
    public void DateRangeKeepsBothEnds()
    {
        var view = View();
        var dates = view.FindAll("thead input[type=date]");

        // Both ends are inclusive: rows on the start and end dates stay, and only the earlier
        // first row is dropped.
        dates[0].Change("2024-01-20");
        view.FindAll("thead input[type=date]")[1].Change("2024-02-01");
        view.FindAll("thead button").Single(b => b.TextContent == "Apply").Click();

        Assert.Equal(new[] { "anabel", "Luis" }, Names(view));
        Assert.NotNull(view.FindAll("thead th")[4].QuerySelector(".bi-funnel-fill"));
        view.FindAll("thead button").Single(b => b.TextContent == "Clear").Click();
        Assert.Equal(3, Names(view).Length);
    }

    [Fact]
    public void SortComparesNumbersAsNumbersAndTurnsOver()
    {
        var view = View();

        // Header 2 is Units, and the order is numeric, 9, 10, 100, where text ordering would put
        // 100 before 9.
        view.FindAll("thead th")[2].QuerySelector("a").Click();
        Assert.Equal(new[] { "anabel", "Ana", "Luis" }, Names(view));

        view.FindAll("thead th")[2].QuerySelector("a").Click();
        Assert.Equal(new[] { "Luis", "Ana", "anabel" }, Names(view));

        // A newly clicked column sorts ascending, whatever the direction of the previous one.
        view.FindAll("thead th")[1].QuerySelector("a").Click();
        Assert.Equal(new[] { "Ana", "anabel", "Luis" }, Names(view));
    }

    [Fact]
    public async Task DuplicatesAreTheRowsThatRepeatAnEarlierOne()
    {
        table.Rows.Add(new RowExcel(3, new List<string> { "Ana", "10", "true", "1/10/2024", "Lima" }));
        table.Rows.Add(new RowExcel(4, new List<string> { "Ana", "10", "true", "1/10/2024", "Cusco" }));
        var view = View();

        // Of the two added rows only index 3 repeats an earlier row in every column, since index 4
        // has another city.
        await view.InvokeAsync(view.Instance.SelectRowsDuplicated);
        var copies = await view.Instance.CopyRowsSelected();

        // The copy gets Id 5, after the indexes 0 to 4, and keeps the copied row's values.
        Assert.Equal(new[] { 5 }, copies.Select(c => c.Id));
        Assert.Equal("Lima", copies[0].Cells[4].ValueAsString);
        await view.InvokeAsync(view.Instance.DeleteRowsSelected);
        // Deletion leaves the other indexes as they were, without renumbering.
        Assert.Equal(new[] { 0, 1, 2, 4 }, table.Rows.Select(r => r.Index));
    }

    [Fact]
    public async Task EditorPopoverClosesAtOnceAndATitleMayBecomeNull()
    {
        var box = Render<WhiteBoxWritableElement>(ps => ps.Add(b => b.IsGearShown, true));
        await box.InvokeAsync(box.Instance.Close);
        Assert.Contains("hide", box.Find("div.popover").ClassName);

        string reported = "City";
        var title = Render<HeaderColumn>(ps => ps.Add(h => h.Value, "City").Add(h => h.OnChildParameterChanged, (string name) => reported = name));
        // Re-rendering with a null Value reports null through OnChildParameterChanged, replacing
        // City.
        title.Render(ps => ps.Add(h => h.Value, (string)null));
        Assert.Null(reported);
    }
}
