/*
 * Renders one button of type button that runs OnClick when clicked and, while InProgress is true,
 * is disabled and shows a dots spinner in place of ChildContent.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Evlalix.Web.Client.Components.Atomic;

/// <summary>
/// https://blazorise.com/docs/components/button#progress-button
/// </summary>
public class ButtonProgress : ComponentBase
{
    [Parameter]
    public string Class { get; set; } = default!;
    [Parameter]
    public bool InProgress { get; set; } = default!;
    [Parameter]
    public Func<Task> OnClick { get; set; } = default!;
    [Parameter]
    public RenderFragment ChildContent { get; set; } = default!;

    /// <inheritdoc />
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "button");
        __builder.AddAttribute(1, "type", "button");
        __builder.AddAttribute(2, "class", Class);
        // The callback's receiver is this component, so the button renders again once the task
        // returned by OnClick finishes.
        __builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        // Passed as a bool, so the disabled attribute is present only while InProgress is true.
        __builder.AddAttribute(4, "disabled", InProgress);
        if (InProgress)
        {
            // The spinner and the content use their own sequence numbers, so a change of
            // InProgress swaps one for the other.
            __builder.OpenComponent<Spinner>(5);
            __builder.AddComponentParameter(6, "Type", SpinnerType.Dots);
            __builder.AddComponentParameter(7, "Class", "me-3");
            __builder.AddComponentParameter(8, "Color", SpinnerColor.Primary);
            __builder.CloseComponent();
        }
        else
        {
            __builder.AddContent(9, ChildContent);
        }
        __builder.CloseElement();
    }
}
