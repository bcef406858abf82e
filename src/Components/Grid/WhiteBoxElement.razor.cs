/*
 * Renders a filter toggle: a button showing a filled funnel when Filtered is set and an outline
 * funnel otherwise, followed by a menu div that holds ChildContent. Two mechanisms control
 * visibility. The button carries Bootstrap dropdown attributes, and its click also flips IsShown,
 * which adds or removes the show class on the menu at the next render.
 */
using System;

using Microsoft.JSInterop;

using Evlalix.Model.Enums;
using Evlalix.Model.Models;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using BlazorBootstrap;

namespace Evlalix.Web.Client.Components.Grid;

public class WhiteBoxElement : ComponentBase
{
    [Parameter]
    public RenderFragment ChildContent { get; set; }
    [Parameter]
    public bool Filtered { get; set; }
    [Parameter]
    public bool IsShown { get; set; } = false;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "data-bs-toggle", "dropdown");
        builder.AddAttribute(3, "aria-expanded", "false");
        builder.AddAttribute(4, "data-bs-auto-close", "true");
        builder.AddAttribute(5, "class", "btn btn-light btn-sm dropdown-toggle");
        // Wrapping the handler as an Action runs the click on this component, which re-renders
        // afterwards and applies the new IsShown class to the menu.
        builder.AddAttribute(6, "onclick", new Action(onClick));
        builder.AddAttribute(7, "b-6yr4svn9fc");
        if (Filtered)
        {
            builder.AddMarkupContent(8, "<i class=\"bi bi-funnel-fill\" b-6yr4svn9fc></i>");
        }
        else
        {
            builder.AddMarkupContent(9, "<i class=\"bi bi-funnel\" b-6yr4svn9fc></i>");
        }
        builder.CloseElement();
        builder.AddMarkupContent(10, "\r\n\r\n");
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", IsShown ? "dropdown-menu show" : "dropdown-menu");
        builder.AddAttribute(13, "id", "smoothBox");
        builder.AddAttribute(14, "b-6yr4svn9fc");
        if (ChildContent != null)
        {
            builder.AddContent(15, ChildContent);
        }
        builder.CloseElement();
    }

    public void onClick()
    {
        IsShown = !IsShown;
    }

    /// <summary>
    /// Close resets IsShown without starting a render, so the menu class changes only at this
    /// component's next render.
    /// </summary>
    public void Close()
    {
        IsShown = false;
    }
}
