using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Evlalix.Web.Client.Components.Grid;

/// <summary>
/// Represents a dropdown toggle button filter component.
/// </summary>
public class DropdownToggleButtonFilter : ComponentBase 
{
    /// <summary>
    /// Renders a small dropdown whose funnel icon is filled while a filter is applied.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Dropdown>(0);
        builder.AddComponentParameter(1, "Size", Size.Small);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(dropdown =>
        {
            dropdown.OpenComponent<DropdownToggleButton>(3);
            dropdown.AddComponentParameter(4, "Color", ButtonColor.Light);
            dropdown.AddAttribute(5, "ChildContent", (RenderFragment)(icon =>
            {
                // The filled funnel marks an active filter and the outline funnel marks none. Each
                // icon uses its own sequence number, 6 or 7.
                if (Filtered)
                    icon.AddMarkupContent(6, "<i class=\"bi bi-funnel-fill\"></i>");
                else
                    icon.AddMarkupContent(7, "<i class=\"bi bi-funnel\"></i>");
            }));
            dropdown.CloseComponent();
            dropdown.OpenComponent<DropdownMenu>(9);
            // The menu body is the caller's child content, which usually holds the filter
            // controls.
            dropdown.AddAttribute(10, "ChildContent", (RenderFragment)(menu => menu.AddContent(11, ChildContent)));
            dropdown.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Gets or sets the child content of the dropdown toggle button filter component.
    /// </summary>
    [Parameter] public RenderFragment ChildContent { get; set; } = default!;

    /// <summary>
    /// Gets or sets a value indicating whether a filter is applied.
    /// </summary>
    [Parameter] public bool Filtered { get; set; } = false;
}
