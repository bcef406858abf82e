/*
 * Tests the dashboard. Cards are ordered by last modification, newest first, each with a link to
 * its table and its column and row counts. A user with no tables sees a callout linking to the
 * upload page. Deleting a table first downloads it through the saveAsFile JS call and then removes
 * it.
 */
using Bunit;
using Xunit;

namespace Evlalix.Web.Client.Tests;

public class DashboardTests : AppTestContext
{
    [Fact]
    public void CardsComeNewestChangeFirstAndOpenTheirTable()
    {
        var old = Table("Old", new[] { "A" }, new[] { "1" });
        var recent = Table("Recent", new[] { "A", "B" }, new[] { "1", "2" }, new[] { "3", "4" });
        // Old is pushed two days back so it must sort after Recent.
        old.LastModification = DateTime.Now.AddDays(-2);
        SignIn(old, recent);

        var app = Open("dashboard");

        var links = app.FindAll(".card-title a");
        Assert.Equal(new[] { "Recent", "Old" }, links.Select(a => a.TextContent));
        Assert.Equal("work/tables/Recent", links[0].GetAttribute("href"));
        // Recent has two columns and two rows, hence "Columns: 2, rows: 2".
        Assert.Contains("Columns: 2, rows: 2", app.FindAll(".card-text")[0].TextContent);
    }

    [Fact]
    public void EmptyDashboardLinksToUpload()
    {
        SignIn();

        var app = Open("dashboard");

        Assert.NotNull(app.Find(".callout a[href='/design/upload']"));
    }

    [Fact]
    public void DeleteDownloadsThenRemovesTheTable()
    {
        var table = Table("Sales", new[] { "A" }, new[] { "1" });
        var user = SignIn(table);
        // The handler records the call so its arguments can be checked; SetVoidResult completes it
        // so the deletion goes on.
        var download = JSInterop.SetupVoid("saveAsFile", _ => true);
        download.SetVoidResult();
        var app = Open("dashboard");

        app.Find(".card button.btn-danger").Click();

        // The first argument is the table's FileName, which Table sets to the name plus ".xlsx".
        Assert.Equal("Sales.xlsx", download.Invocations.Single().Arguments[0]);
        Assert.Equal(0, user.TablesManager.CountOfTables());
        Assert.Empty(app.FindAll(".card-title"));
        Assert.NotNull(app.Find(".callout"));
    }
}
