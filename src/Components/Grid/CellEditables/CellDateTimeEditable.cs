/*
 * Edits a date cell with BlazorBootstrap's DateInput inside the shared CellContainer frame. The
 * input's binding writes each chosen date into Value, and the container's Apply button reports
 * that Value through ValueChanged. The input is also given HandleInputChange as its oninput
 * handler, which raises ValueChanged with whatever Value holds at that moment instead of waiting
 * for Apply.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Evlalix.Model.Enums;

namespace Evlalix.Web.Client.Components.Grid.CellEditables;

public class CellDateTimeEditable : CellEditableBase<DateTime>
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<CellContainer<DateTime>>(0);
        __builder.AddComponentParameter(1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateTime>(this, this.ValueChanged));
        __builder.AddComponentParameter(2, "Value", this.Value);
        __builder.AddComponentParameter(3, "Type", this.Type);
        __builder.AddComponentParameter(4, "IsValid", this.IsValid);
        __builder.AddComponentParameter(5, "Culture", this.Culture);
        __builder.AddAttribute(6, "ChildContent", (RenderFragment) (__builder2 =>
        {
            __builder2.OpenComponent<DateInput<DateTime>>(7);
            __builder2.AddComponentParameter(8, "T", "DateTime");
            __builder2.AddComponentParameter(9, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ChangeEventArgs>(this, this.HandleInputChange));
            // If the parent never sets Value, it starts as DateTime.MinValue, because DateTime is
            // a value type.
            __builder2.AddComponentParameter(10, "Value", Value);
            __builder2.AddComponentParameter(11, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateTime>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<DateTime>(this, __value => Value = __value, Value)));
            __builder2.AddComponentParameter(12, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<DateTime>>)(() => Value));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
}
