/*
 * Edits a currency cell as plain text inside the shared CellContainer frame. The InputText is
 * bound two-way to this component's Value, so typing updates only the local copy, and the
 * container's Apply button then forwards that Value through ValueChanged to the parent. Nothing
 * here parses the string as money, so whatever text is typed is what gets sent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Evlalix.Model.Enums;

namespace Evlalix.Web.Client.Components.Grid.CellEditables
{
    public class CellCurrencyEditable : CellEditableBase<string>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<CellContainer<string>>(0);
            __builder.AddComponentParameter(1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, this.ValueChanged));
            __builder.AddComponentParameter(2, "Value", this.Value);
            __builder.AddComponentParameter(3, "Type", this.Type);
            __builder.AddComponentParameter(4, "IsValid", this.IsValid);
            __builder.AddComponentParameter(5, "Culture", this.Culture);
            __builder.AddAttribute(6, "ChildContent", (RenderFragment) (__builder2 =>
            {
                __builder2.OpenComponent<InputText>(7);
                __builder2.AddComponentParameter(8, "class", "form-control");
                __builder2.AddComponentParameter(9, "Value", Value);
                // The inferred callback stores the new text in Value and re-renders this
                // component, which hands the updated Value to the container before Apply is
                // pressed.
                __builder2.AddComponentParameter(10, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => Value = __value, Value)));
                __builder2.AddComponentParameter(11, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => Value));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
