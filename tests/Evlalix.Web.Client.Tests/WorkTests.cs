/*
 * Drives the table work page of a signed-in user through the whole app, on a Sales table of three
 * rows whose third repeats the first. Each test opens the table by name in the route, works
 * through the page's buttons and editors, then checks both the table object and the rendered rows.
 * Edits wait in table.PendingChanges, keyed by row and column for a changed cell and by row alone
 * for an added row. Saving stores the table in the repository double, and dismissing undoes the
 * edits. The last test drives PendingChangesRowAction directly.
 */
using AngleSharp.Dom;
using Bunit;
using Evlalix.Backend;
using Evlalix.Model.Enums;
using Evlalix.Model.Interfaces;
using Evlalix.Model.Models;
using Evlalix.Web.Client.Operations;
using Xunit;

namespace Evlalix.Web.Client.Tests;

public class WorkTests : AppTestContext
{
    private readonly TableExcel table;
    private readonly User user;

    public WorkTests()
    {
        table = Table("Sales", new[] { "Client", "City" }, new[] { "Ana", "Lima" }, new[] { "Luis", "Quito" }, new[] { "Ana", "Lima" });
        // The same table object goes to the signed-in user, so tests can inspect it after working
        // through the page.
        user = SignIn(table);
    }

    private IRenderedComponent<App> OpenTable() => Open("work/tables/Sales");

    /// <summary>
    /// Matches the start of the trimmed label, so longer labels still match, and takes the first
    /// such button.
    /// </summary>
    private static IElement Button(IRenderedComponent<App> app, string text)
        => app.FindAll("button").First(b => b.TextContent.Trim().StartsWith(text));

    private IElement[] Rows(IRenderedComponent<App> app) => app.FindAll("tbody tr").ToArray();

    /// <summary>
    /// Types the text into the editor of a cell and applies it.
    /// </summary>
    private static void EditCell(IElement row, int column, string text)
    {
        // Child 0 of a row is a leading cell, so data column n is child n + 1.
        IElement cell = row.Children[column + 1];
        cell.QuerySelector("input#text").Change(text);
        cell.QuerySelectorAll("button").First(b => b.TextContent == "Apply").Click();
    }

    [Fact]
    public void UnknownNameSaysSo()
    {
        var app = Open("work/tables/Nothing");

        Assert.Contains("There is no table named 'Nothing'", app.Markup);
    }

    [Fact]
    public void RenameFollowsTheNewNameAndWarnsOfAHeldOne()
    {
        user.TablesManager.Add(Table("Costs", new[] { "A" }));
        var app = OpenTable();

        app.Find("h3 .d-flex > div").Click();
        app.Find("h3 textarea").Change("Income");
        app.Find("h3 textarea").Blur();

        Assert.Equal("http://localhost/work/tables/Income", Navigation.Uri);
        Assert.True(user.TablesManager.ContainsName("Income"));
        app.WaitForAssertion(() => Assert.Equal("Income", app.Find("h3 .d-flex > div").TextContent));

        app.Find("h3 .d-flex > div").Click();
        app.Find("h3 textarea").Change("Costs");
        app.Find("h3 textarea").Blur();

        // A name another table holds gives a toast and leaves the name unchanged.
        Assert.Contains("The name Costs already exists.", app.Find(".toast-body").TextContent);
        Assert.Equal("Income", table.Name);
    }

    [Fact]
    public void EditedCellIsPendingUntilSaved()
    {
        var app = OpenTable();

        EditCell(Rows(app)[0], 0, "Eva");

        Assert.Equal("Eva", table.Rows[0].Values[0]);
        // The key 0.0 is row then column, and the stored value is the one before the edit.
        Assert.Equal("Ana", table.PendingChanges["0.0"].Value);
        app.WaitForAssertion(() => Assert.Equal("Eva", Rows(app)[0].Children[1].QuerySelector("b")?.TextContent));

        Button(app, "Pending changes").Click();
        Assert.Contains("Has you modified the value Ana by Eva", app.Find(".modal").TextContent);
        // Saving clears the pending changes, stores the table through the repository double and
        // drops the bold mark.
        Button(app, "Save changes").Click();

        app.WaitForAssertion(() => Assert.Empty(app.FindAll(".modal")));
        Assert.Empty(table.PendingChanges);
        Assert.Contains(table, ((ExcelFileRepository)Service<IExcelFileRepository>()).Tables);
        Assert.Null(Rows(app)[0].Children[1].QuerySelector("b"));
    }

    [Fact]
    public void DismissPutsBackChangedCellsAndTakesOutAddedRows()
    {
        var app = OpenTable();
        EditCell(Rows(app)[1], 1, "Cusco");
        // Copying a selected row adds a fourth one, which dismissing must remove while restoring
        // the edited city.
        Rows(app)[0].QuerySelector("input[type=checkbox]").Change(true);
        Button(app, "Copy selected rows").Click();
        Assert.Equal(4, table.Rows.Count);

        Button(app, "Pending changes").Click();
        Button(app, "Dismiss changes").Click();

        app.WaitForAssertion(() => Assert.Empty(app.FindAll(".modal")));
        Assert.Equal("Quito", table.Rows[1].Values[1]);
        Assert.Equal(3, table.Rows.Count);
        Assert.Empty(table.PendingChanges);
        Assert.Equal(3, Rows(app).Length);
    }

    [Fact]
    public void NewValueTypedInAUniqueCellIsOneSuggestion()
    {
        table.Columns[1].IdType = (short)ExcelCellType.Unique;
        var app = OpenTable();
        IElement input() => Rows(app)[0].Children[2].QuerySelector(".autocomplete input");

        // After typing up to Zed and back to Z, the list holds Zed once rather than an entry for
        // each partial text.
        foreach (string text in new[] { "Z", "Ze", "Zed", "Z" })
        {
            input().Input(text);
        }

        Assert.Equal(new[] { "Zed" }, Rows(app)[0].Children[2].QuerySelectorAll(".dropdown-item").Select(a => a.TextContent));
    }

    [Fact]
    public void EditRowDialogRegistersItsChanges()
    {
        var app = OpenTable();

        Rows(app)[1].QuerySelectorAll("button").First(b => b.TextContent == "Edit").Click();
        app.Find(".modal textarea").Change("Lucia");
        Button(app, "Save changes").Click();

        app.WaitForAssertion(() => Assert.Empty(app.FindAll(".modal")));
        Assert.Equal("Lucia", table.Rows[1].Values[0]);
        // Dialog edits are registered like cell edits, keyed 1.0 with the old value.
        Assert.Equal("Luis", table.PendingChanges["1.0"].Value);
    }

    [Fact]
    public void DeleteRowAndRenameColumn()
    {
        var app = OpenTable();

        Rows(app)[1].QuerySelectorAll("button").First(b => b.TextContent == "Delete").Click();
        Assert.Equal(new[] { 0, 2 }, table.Rows.Select(r => r.Index));
        Assert.Equal(2, Rows(app).Length);

        app.FindAll("thead label")[1].Click();
        app.Find("thead input").Change("Town");
        app.Find("thead input").Blur();
        Assert.Equal("Town", table.Columns[1].Name);
    }

    [Fact]
    public void SettingsChangeTheColumnTypesAndStoreTheTable()
    {
        table.Columns.Add(new Column("Price", ExcelCellType.String));
        // Price holds 10 in every row as String, ready for Settings to turn into Currency.
        foreach (var row in table.Rows) row.Values.Add("10");
        var app = OpenTable();

        Button(app, "Settings").Click();
        app.WaitForAssertion(() => Assert.NotEmpty(app.FindAll(".modal select")[0].Children));
        // Select 0 sets the table's culture and select 3 the type of Price.
        app.FindAll(".modal select")[0].Change("de-DE");
        app.FindAll(".modal select")[3].Change(((int)ExcelCellType.Currency).ToString());
        Button(app, "Save changes").Click();

        app.WaitForAssertion(() => Assert.Empty(app.FindAll(".modal")));
        Assert.Equal(ExcelCellType.Currency, table.Columns[2].Type);
        // Existing values are rewritten in the de-DE currency format, built here by the runtime so
        // the exact symbols do not matter.
        Assert.Equal(10m.ToString("C", new System.Globalization.CultureInfo("de-DE")), table.Rows[0].Values[2]);
        Assert.Contains(table, ((ExcelFileRepository)Service<IExcelFileRepository>()).Tables);
    }

    [Fact]
    public void CopyDataCopiesAValueDownItsColumn()
    {
        var app = OpenTable();

        Button(app, "Copy data").Click();
        // The repeat button in the first dialog row's City cell copies its value, Lima, down every
        // row.
        app.Find(".modal tbody tr td:nth-child(2) .bi-arrow-repeat").ParentElement.Click();
        Button(app, "Save changes").Click();

        app.WaitForAssertion(() => Assert.Empty(app.FindAll(".modal")));
        Assert.All(table.Rows, row => Assert.Equal("Lima", row.Values[1]));
        Assert.All(Rows(app), row => Assert.Contains("Lima", row.Children[2].TextContent));
    }

    [Fact]
    public void DuplicatedRowsAreSelectedThenDeleted()
    {
        var app = OpenTable();

        Button(app, "Select duplicated rows").Click();
        // Only the third row, which repeats the first, is checked, and deleting removes it while
        // indexes 0 and 1 stay.
        Assert.Equal(new[] { false, false, true }, Rows(app).Select(r => r.QuerySelector("input[type=checkbox]").HasAttribute("checked")));
        Button(app, "Delete selected rows").Click();

        Assert.Equal(new[] { 0, 1 }, table.Rows.Select(r => r.Index));
        Assert.Equal(2, Rows(app).Length);
    }

    [Fact]
    public void CopiedRowsAreAppendedAsNewRows()
    {
        var app = OpenTable();

        Rows(app)[1].QuerySelector("input[type=checkbox]").Change(true);
        Button(app, "Copy selected rows").Click();

        // The copy goes last with the next index, 3, and is pending as an AddedRow keyed by its
        // index alone.
        Assert.Equal(new[] { 0, 1, 2, 3 }, table.Rows.Select(r => r.Index));
        Assert.Equal(new[] { "Luis", "Quito" }, table.Rows[3].Values);
        Assert.Equal(ChangeType.AddedRow, table.PendingChanges["3"].ChangeType);
        Assert.Equal(4, Rows(app).Length);
    }

    [Fact]
    public void DownloadSavesTheWorkbook()
    {
        // saveAsFile gets no result at first, so the download stays in progress and the buttons
        // stay disabled until SetVoidResult.
        var download = JSInterop.SetupVoid("saveAsFile", _ => true);
        var app = OpenTable();

        app.FindAll("button").First(b => b.TextContent == "Download").Click();
        Assert.Contains(app.FindAll("button.btn-primary"), b => b.HasAttribute("disabled"));
        download.SetVoidResult();

        app.WaitForAssertion(() => Assert.False(app.FindAll("button").First(b => b.TextContent == "Download").HasAttribute("disabled")));
        // The first argument is the file name from the table name, the second the workbook as
        // base64, read back to three rows.
        Assert.Equal("Sales.xlsx", download.Invocations.Single().Arguments[0]);
        var read = Evlalix.Model.Util.getExcelToDS(new MemoryStream(Convert.FromBase64String((string)download.Invocations.Single().Arguments[1])), "x", "en-US");
        Assert.Equal(3, read.Single().Rows.Count);
    }

    [Fact]
    public void PendingChangesKeepTheFirstValueAndReplaceNewRows()
    {
        var pending = new PendingChangesRowAction(table.PendingChanges);
        var cell = new CellExcel(table.Columns[0], table.Rows[0], 0, 0, "en-US");

        // Setting the value the row already holds registers nothing.
        cell.ValueAsString = "Ana";
        pending.RegisterCellChange(cell);
        Assert.Empty(table.PendingChanges);

        cell.ValueAsString = "Eva";
        pending.RegisterCellChange(cell);
        cell.ValueAsString = "Rosa";
        pending.RegisterCellChange(cell);
        Assert.Equal("Ana", pending.GetValue(cell).Value);

        var row = new RowCellExcel(table, table.Rows[2]);
        // A cell change stored under row key 2 is replaced once the row is registered as new.
        table.PendingChanges["2"] = PendingChangeRow.CellModified(2, 0, "x");
        pending.RegisterCellNewRow(row);
        Assert.Equal(ChangeType.AddedRow, table.PendingChanges["2"].ChangeType);
        // A cell with no pending change gives a result whose Value is null.
        Assert.Null(pending.GetValue(new CellExcel(table.Columns[1], table.Rows[1], 1, 1, "en-US")).Value);
    }
}
