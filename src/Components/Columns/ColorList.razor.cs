/*
 * Renders a centred row of 20px-wide colour swatches, one for each CellSettingValue whose Color is
 * not empty.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Evlalix.Model.Models;

namespace Evlalix.Web.Client.Components.Columns;

public class ColorList : ComponentBase
{
    [Parameter]
    public IList<CellSettingValue>? CellSettingValues { get; set; }

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "d-flex justify-content-center");
        foreach (CellSettingValue settingValue in CellSettingValues!)
        {
            // A value with an empty Color gets no swatch. CellSettingValues must be set before
            // rendering.
            if (settingValue.Color.Length > 0)
            {
                __builder.OpenElement(2, "div");
                __builder.AddAttribute(3, "style", "background-color:" + settingValue.Color + ";width:20px");
                // A non-breaking space gives the swatch content, so the div has a height and its
                // background shows.
                __builder.AddContent(4, "\u00A0");
                __builder.CloseElement();
            }
        }
        __builder.CloseElement();
    }
}
