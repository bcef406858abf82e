/*
 * Starts the WebAssembly app: it mounts App on the "#app" element and HeadOutlet after the head,
 * registers the services through AddServices, then builds the host and runs it. Most services are
 * singletons that live as long as the app. The local-storage wrapper and the HttpClient are scoped
 * instead. AddServices only fills the collection, so another host can reuse the same
 * registrations.
 */
using Blazored.LocalStorage;
using Evlalix.Backend;
using Evlalix.Interfaces;
using Evlalix.Model.Interfaces;
using Evlalix.Model.Interfaces.Auth;
using Evlalix.Model.Interfaces.Feedback;
using Evlalix.Web.Client;
using Evlalix.Web.Client.Services;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using MudBlazor.Services;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");
builder.RootComponents.Add<HeadOutlet>("head::after");

// The host's base address is passed in so the HttpClient below resolves relative requests against
// the address the app was served from.
Program.AddServices(builder.Services, builder.HostEnvironment.BaseAddress);

await builder.Build().RunAsync();

public partial class Program
{
    /// <summary>
    /// Registers every service the components inject; the tests call it too.
    /// </summary>
    public static void AddServices(IServiceCollection services, string baseAddress)
    {
        services.AddSingleton<ISessionSingletonService, SessionSingletonService>();
        // Stand-ins for the outside services (stubs/Backend), kept for the life of the app.
        services.AddSingleton<IExcelFileRepository, ExcelFileRepository>();
        services.AddSingleton<IAWSService, AWSService>();
        services.AddSingleton<IAppLogger, AppLogger>();
        services.AddSingleton<IAuth2Service, Auth2Service>();
        services.AddSingleton<IFeedbackService, FeedbackService>();
        // Needs the ILocalStorageService that AddBlazoredLocalStorage registers further down;
        // dependencies are resolved only when a service is requested, so registration order does
        // not matter.
        services.AddScoped<IUserLocalStorageService, UserLocalStorageService>();
        // A singleton, so the culture list it caches on first request is built once for the whole
        // app.
        services.AddSingleton<CultureService>();
        services.AddScoped(sp => new HttpClient { BaseAddress = new Uri(baseAddress) });
        services.AddBlazoredLocalStorage();
        services.AddMudServices();
    }
}
