using Bunit;
using Bunit.TestDoubles;
using Evlalix.Interfaces;
using Evlalix.Model.Models;
using Evlalix.Web.Client;
using Evlalix.Web.Client.Components.Atomic;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace Evlalix.Web.Client.Tests;

/// <summary>
/// Renders the app with the services as Program registers them; the browser's JS functions are
/// answered by bUnit.
/// </summary>
public abstract class AppTestContext : BunitContext
{
    protected AppTestContext()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        JSInterop.Setup<IPDetector.ClientInfo>("getClientIpAndDeviceInfo").SetResult(new IPDetector.ClientInfo
        {
            IpAddress = "",
            UserAgent = "TestBrowser/1.0",
            Platform = "Linux",
            Language = "es-ES",
            Languages = new List<string> { "es-ES", "fr-FR" }
        });
        Program.AddServices(Services, "http://localhost/");
    }

    protected ISessionSingletonService Session => Services.GetRequiredService<ISessionSingletonService>();

    protected BunitNavigationManager Navigation => Services.GetRequiredService<BunitNavigationManager>();

    protected T Service<T>() => Services.GetRequiredService<T>();

    /// <summary>
    /// Puts a failing service in place of the program's T.
    /// </summary>
    protected void Failing<T>() where T : class => Services.AddSingleton<T>(_ => (T)(object)new FailingServices());

    /// <summary>
    /// Signs in a user who holds the given tables.
    /// </summary>
    protected User SignIn(params TableExcel[] tables)
    {
        User user = new User { Name = "Ana", IsAuthtenticated = true };
        foreach (TableExcel table in tables)
        {
            user.TablesManager.Add(table);
        }
        Session.SetUser(user);
        return user;
    }

    /// <summary>
    /// The app, opened at the address as a person would.
    /// </summary>
    protected IRenderedComponent<App> Open(string address)
    {
        IRenderedComponent<App> app = Render<App>();
        Navigation.NavigateTo(address);
        return app;
    }

    /// <summary>
    /// A table with the given text columns and rows.
    /// </summary>
    protected static TableExcel Table(string name, string[] columns, params string[][] rows)
    {
        TableExcel table = new TableExcel { Name = name, FileName = name + ".xlsx" };
        foreach (string column in columns)
        {
            table.Columns.Add(new Column(column, Evlalix.Model.Enums.ExcelCellType.String));
        }
        foreach (string[] row in rows)
        {
            table.Rows.Add(new RowExcel(table.Rows.Count, row.ToList()));
        }
        table.CalcularUniqueValues();
        return table;
    }
}
