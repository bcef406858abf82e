using Evlalix.Web.Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Evlalix.Interfaces;
using Evlalix.Model.Models;

namespace Evlalix.Web.Client.Components.Atomic;

/// <summary>
/// Component without markup that fills the session agent with the address, user agent, platform and
/// languages the browser reports through JS.
/// </summary>
public class IPDetector: ComponentBase
{
    [Inject]
    private IJSRuntime JS { get; set; } = default!;

    [Inject]
    private ISessionSingletonService session { get; set; }

    [Inject]
    private global::CultureService CultureService { get; set; } = default!;

    private ClientInfo? clientInfo;

    /// <inheritdoc />
    protected override async Task OnInitializedAsync()
    {
        clientInfo = await JS.InvokeAsync<ClientInfo>(
            "getClientIpAndDeviceInfo"
        );
        session.User.Agent.IPAddress = clientInfo.IpAddress;
        session.User.Agent.UserAgent = clientInfo.UserAgent;
        session.User.Agent.Platform = clientInfo.Platform;

        // Cultures load without being awaited, so initialisation finishes first and the language
        // list fills in afterwards.
        Task.Run(async () =>
        {
            await loadCultures();
        });           
    }

    private async Task loadCultures()
    {
        //Select the default culture from client information:
        IList<string> _langueges = new List<string>();
        if (!string.IsNullOrEmpty(clientInfo.Language))
        {
            _langueges.Add(clientInfo.Language);
        }

        // The browser's own language is the default once it is met in the list. Until then, each
        // culture matching its prefix becomes the default in turn, so without an exact match the
        // last one wins.
        foreach (var item in await FilterDataByLanguages(_langueges))
        {
            if (session.User.CultureDefault != clientInfo.Language)
                session.User.CultureDefault = item.CultureCode;
            session.User.Agent.Languages.Add(item.CultureCode);
        }

        //Fill all languages options available of client info:
        foreach (CultureCustom item in await FilterDataByLanguages(clientInfo.Languages))
        {
            session.User.Agent.Languages.Add(item.CultureCode);
        }
    }

    private async Task<IList<CultureCustom>> FilterDataByLanguages(IList<string> languages)
    {
       // Only the part before the first '-' is compared, e.g. "en-GB" gives "en", which matches
       // "en-US" and "en-GB".
       var prefixes = languages.Select(lang => lang.Split('-')[0]).ToList();
        return (await CultureService.GetCulturesAsync()).Where(item => prefixes.Any(prefix => item.CultureCode.StartsWith(prefix))).ToList();
    }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
    }

    public class ClientInfo
    {
        public string IpAddress { get; set; }
        public string UserAgent { get; set; }
        public string Platform { get; set; }
        public string Language { get; set; }
        public IList<string> Languages { get; set; }
    }
}
