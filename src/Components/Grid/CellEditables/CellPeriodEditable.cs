/*
 * Edits a period cell as free text with an InputText inside the shared CellContainer frame. The
 * input writes each change into this component's Value, and the container's Apply button forwards
 * it through ValueChanged. The string is not parsed or checked here, so validity comes only from
 * the IsValid flag the parent passes in. When that flag is false, the caption reads "Error -
 * Period was expected".
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Evlalix.Model.Enums;

namespace Evlalix.Web.Client.Components.Grid.CellEditables
{
    public class CellPeriodEditable : CellEditableBase<string>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Type is passed, so the frame's caption names the cell type.
            __builder.OpenComponent<CellContainer<string>>(0);
            __builder.AddComponentParameter(1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, this.ValueChanged));
            __builder.AddComponentParameter(2, "Value", this.Value);
            __builder.AddComponentParameter(3, "IsValid", this.IsValid);
            __builder.AddComponentParameter(12, "Type", this.Type);
            __builder.AddComponentParameter(4, "Culture", this.Culture);
            __builder.AddAttribute(5, "ChildContent", (RenderFragment) (__builder2 =>
            {
                __builder2.OpenComponent<InputText>(6);
                // InputText has no T parameter, so this pair is captured as an extra attribute and
                // rendered on the input element.
                __builder2.AddComponentParameter(7, "T", "string");
                __builder2.AddComponentParameter(8, "class", "form-control");
                __builder2.AddComponentParameter(9, "Value", Value);
                __builder2.AddComponentParameter(10, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => Value = __value, Value)));
                __builder2.AddComponentParameter(11, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => Value));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
