/*
 * Edits a decimal cell with BlazorBootstrap's NumberInput inside the shared CellContainer frame.
 * The input is bound two-way to Value, so a typed amount such as 12.5 lands in Value as 12.5m, and
 * the re-render passes it to the container. Apply then forwards it through ValueChanged. Until the
 * parent supplies a value, the input shows 0, the default for decimal.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Evlalix.Model.Enums;

namespace Evlalix.Web.Client.Components.Grid.CellEditables
{
    public class CellDecimalEditable : CellEditableBase<decimal>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Type is passed, so the frame's caption names the cell type.
            __builder.OpenComponent<CellContainer<decimal>>(0);
            __builder.AddComponentParameter(1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<decimal>(this, this.ValueChanged));
            __builder.AddComponentParameter(2, "Value", this.Value);
            __builder.AddComponentParameter(3, "IsValid", this.IsValid);
            __builder.AddComponentParameter(11, "Type", this.Type);
            __builder.AddComponentParameter(4, "Culture", this.Culture);
            __builder.AddAttribute(5, "ChildContent", (RenderFragment) (__builder2 =>
            {
                __builder2.OpenComponent<NumberInput<decimal>>(6);
                __builder2.AddComponentParameter(7, "class", "form-control");
                __builder2.AddComponentParameter(8, "Value", this.Value);
                // The lambda writes into Value, and the callback's receiver is this component.
                // This makes the component re-render after each change, so the container sees the
                // new number.
                __builder2.AddComponentParameter(9, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<decimal>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<decimal>(this, __value => this.Value = __value, this.Value)));
                __builder2.AddComponentParameter(10, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<decimal>>) (() => this.Value));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
