/*
 * Tests the design pages. The upload test builds a two-sheet workbook in memory with NPOI and
 * checks that each sheet becomes a tab and a saved table. It then uploads the same workbook again
 * to check that names already held are refused. Failing swaps the repository for one that fails,
 * so a failed save must show "Unexpected Error" and keep nothing. The tables page is checked for
 * adding, sorting, deleting after a Yes/No dialog, and paging by ten. A last test calls the
 * typifying step directly.
 */
using Bunit;
using Evlalix.Backend;
using Evlalix.Model.Enums;
using Evlalix.Model.Interfaces;
using Evlalix.Model.Models;
using Evlalix.Web.Client.Process;
using Microsoft.AspNetCore.Components.Forms;
using Xunit;

namespace Evlalix.Web.Client.Tests;

public class DesignTests : AppTestContext
{
    /// <summary>
    /// Each sheet gets a header row "Name" and one data row such as "Clients 1".
    /// </summary>
    private static byte[] TwoSheetWorkbook()
    {
        var workbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
        foreach (string name in new[] { "Clients", "Orders" })
        {
            var sheet = workbook.CreateSheet(name);
            sheet.CreateRow(0).CreateCell(0).SetCellValue("Name");
            sheet.CreateRow(1).CreateCell(0).SetCellValue(name + " 1");
        }
        MemoryStream stream = new MemoryStream();
        workbook.Write(stream, true);
        return stream.ToArray();
    }

    [Fact]
    public void UploadedSheetsBecomeTabsSavedOnceByName()
    {
        var user = SignIn();
        var app = Open("design/upload");

        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(TwoSheetWorkbook(), "book.xlsx"));

        // One tab per sheet, in workbook order.
        app.WaitForAssertion(() => Assert.Equal(new[] { "Clients", "Orders" }, app.FindAll(".nav-tabs button").Select(b => b.TextContent)));
        Assert.Contains("Clients 1", app.Find(".tab-content").TextContent);
        app.FindAll(".nav-tabs button")[1].Click();
        Assert.Contains("Orders 1", app.Find(".tab-content").TextContent);

        app.FindAll("button").Single(b => b.TextContent == "Create Table").Click();
        // Saving runs asynchronously, so the count is awaited; both sheets become tables.
        app.WaitForAssertion(() => Assert.Equal(2, user.TablesManager.CountOfTables()));
        // The repository keys tables by user and table name, so two different names give two
        // entries.
        Assert.Equal(2, ((ExcelFileRepository)Service<IExcelFileRepository>()).Tables.Count);
        Assert.Equal("book.xlsx", user.TablesToList()[0].FileName);

        // The second upload uses "Add Rows". Both sheet names already exist for this user, so each
        // is refused with a message and the count stays at 2.
        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(TwoSheetWorkbook(), "book.xlsx"));
        app.WaitForAssertion(() => Assert.NotNull(app.FindAll("button").Single(b => b.TextContent == "Add Rows")));
        app.FindAll("button").Single(b => b.TextContent == "Add Rows").Click();
        app.WaitForAssertion(() => Assert.Contains("the table 'Orders' already exists", app.Markup));
        Assert.Contains("the table 'Clients' already exists", app.Markup);
        Assert.Equal(2, user.TablesManager.CountOfTables());
    }

    [Fact]
    public void TableWhoseSaveFailedIsNotHeld()
    {
        // Registered before SignIn and Open, which resolve services from the collection; the later
        // registration replaces the program's repository.
        Failing<IExcelFileRepository>();
        var user = SignIn();
        var app = Open("design/upload");

        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(TwoSheetWorkbook(), "book.xlsx"));
        // The click is retried until the upload has been read and the button exists.
        app.WaitForAssertion(() => app.FindAll("button").Single(b => b.TextContent == "Create Table").Click());

        app.WaitForAssertion(() => Assert.Contains("Unexpected Error", app.Markup));
        // A table whose save failed must not stay in the user's list.
        Assert.Equal(0, user.TablesManager.CountOfTables());
    }

    [Fact]
    public void TablesPageAddsAndDeletesAfterAsking()
    {
        var user = SignIn(Table("Sales", new[] { "A" }, new[] { "1" }));
        // Deleting downloads the table first; the completed JS call lets the deletion go on.
        JSInterop.SetupVoid("saveAsFile", _ => true).SetVoidResult();
        var app = Open("design/tables");
        app.WaitForAssertion(() => Assert.Single(app.FindAll("tbody tr")));

        app.FindAll("button").Single(b => b.TextContent == "Add New Table").Click();
        app.WaitForAssertion(() => Assert.Equal(2, app.FindAll("tbody tr").Count));

        // The first click sorts by name ascending, putting "New Table" before "Sales"; the second
        // click reverses it. Children[1] is the name cell.
        app.Find("thead th.sortable").Click();
        Assert.Equal("New Table", app.FindAll("tbody tr")[0].Children[1].TextContent);
        app.Find("thead th.sortable").Click();
        Assert.Equal("Sales", app.FindAll("tbody tr")[0].Children[1].TextContent);

        // After the descending sort, row 0 is Sales; answering No must keep both tables.
        app.FindAll("tbody tr")[0].QuerySelector("button").Click();
        app.FindAll(".modal button").Single(b => b.TextContent == "No").Click();
        Assert.Equal(2, user.TablesManager.CountOfTables());

        app.FindAll("tbody tr")[0].QuerySelector("button").Click();
        app.FindAll(".modal button").Single(b => b.TextContent == "Yes").Click();
        app.WaitForAssertion(() => Assert.Single(app.FindAll("tbody tr")));
        Assert.False(user.TablesManager.ContainsName("Sales"));
        Assert.Equal("Sales.xlsx", JSInterop.Invocations["saveAsFile"].Single().Arguments[0]);
    }

    [Fact]
    public void TablesPageShowsPagesOfTen()
    {
        // Twelve tables named T01 to T12; the two-digit numbers keep name order and number order
        // the same.
        SignIn(Enumerable.Range(1, 12).Select(i => Table("T" + i.ToString("00"), new[] { "A" })).ToArray());
        var app = Open("design/tables");
        app.WaitForAssertion(() => Assert.Equal(10, app.FindAll("tbody tr").Count));

        // The second page link must show the two rows left after the first ten.
        app.FindAll(".page-link")[1].Click();

        Assert.Equal(2, app.FindAll("tbody tr").Count);
    }

    [Fact]
    public void FailedSavesOfBothDialogsReachTheErrorPanel()
    {
        Failing<IExcelFileRepository>();
        TableExcel table = Table("Sales", new[] { "City" }, new[] { "Lima" });
        table.Columns.Add(new Column("Price", ExcelCellType.Currency));
        table.Rows[0].Values.Add("$10.00");
        SignIn(table);
        var app = Open("design/columns");
        app.Find("select").Change("Sales");

        // Row 1 is Price, the only currency column, so only it has a Currency button.
        app.FindAll("tbody tr")[1].QuerySelectorAll("button").Single(b => b.TextContent == "Currency").Click();
        app.WaitForAssertion(() => Assert.NotEmpty(app.FindAll(".modal option[value='de-DE']")));
        app.Find(".modal select").Change("de-DE");
        app.FindAll(".modal button").Single(b => b.TextContent == "Save").Click();
        app.WaitForAssertion(() => Assert.Contains("Unexpected Error", app.Markup));

        // The page must be usable again after the danger button is clicked; the retry waits until
        // the table select is back.
        app.Find("button.btn-danger").Click();
        app.WaitForAssertion(() => app.Find("select").Change("Sales"));
        // Row 0 is City; saving its colour dialog unchanged still reaches the failing repository.
        app.FindAll("tbody tr")[0].QuerySelector("button").Click();
        app.FindAll(".modal button").Single(b => b.TextContent == "Save changes").Click();
        app.WaitForAssertion(() => Assert.Contains("Unexpected Error", app.Markup));
    }

    [Fact]
    public void TypifyingFillsEmptyDatesAndFormatsCurrency()
    {
        // The table is typified directly, without rendering; the en-US culture fixes the currency
        // format expected below.
        TableExcel table = new TableExcel { DefaultCulture = "en-US" };
        table.Columns.Add(new Column("When", ExcelCellType.DateTime));
        table.Columns.Add(new Column("Price", ExcelCellType.Currency));
        table.Columns.Add(new Column("Note", ExcelCellType.String));
        table.Rows.Add(new RowExcel(0, new List<string> { "", "1234.5", "" }));

        TypifyingProcess.Do(table);

        // An empty date cell becomes 1 January 1900 in the current culture's text, "1234.5"
        // becomes "$1,234.50", and an empty text cell stays empty.
        Assert.Equal(new DateTime(1900, 1, 1).ToString(), table.Rows[0].Values[0]);
        Assert.Equal("$1,234.50", table.Rows[0].Values[1]);
        Assert.Equal("", table.Rows[0].Values[2]);
    }
}
