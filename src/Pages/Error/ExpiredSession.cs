using Evlalix.Interfaces;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Evlalix.Web.Client.Components.Error.Session;

namespace Evlalix.Web.Client.Pages.Error
{
    /// <summary>
    /// Open to visitors who are no longer signed in, since they are the ones it tells.
    /// </summary>
    [AllowAnonymous]
    [Route("/session-expired")]
    public class ExpiredSession : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            // Sequence 0 is fixed, since this is the only frame the page emits.
            builder.OpenComponent<ErrorSessionExpired>(0);
            builder.CloseComponent();
        }
    }
}
