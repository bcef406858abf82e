/*
 * Edits a percentage cell as free text with an InputText inside the shared CellContainer frame.
 * Typed text such as "15%" is stored as is in Value, because nothing here parses it. The
 * container's Apply button sends it to the parent through ValueChanged. When IsValid is false, the
 * caption reads "Error - Percentage was expected".
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Evlalix.Model.Enums;

namespace Evlalix.Web.Client.Components.Grid.CellEditables
{
    public class CellPorcentageEditable : CellEditableBase<string>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Type is passed, so the frame's caption names the cell type.
            __builder.OpenComponent<CellContainer<string>>(0);
            __builder.AddComponentParameter(1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, this.ValueChanged));
            __builder.AddComponentParameter(2, "Value", this.Value);
            __builder.AddComponentParameter(3, "IsValid", this.IsValid);
            __builder.AddComponentParameter(17, "Type", this.Type);
            __builder.AddComponentParameter(4, "Culture", this.Culture);
            __builder.AddAttribute(5, "ChildContent", (RenderFragment) (__builder2 =>
            {
                __builder2.OpenComponent<InputText>(6);
                __builder2.AddComponentParameter(7, "T", "string");
                __builder2.AddComponentParameter(8, "id", "text");
                __builder2.AddComponentParameter(9, "name", "text");
                __builder2.AddComponentParameter(10, "type", "text");
                __builder2.AddComponentParameter(11, "class", "form-control");
                // Under CSS rules, max-width wins over width, so the box renders at most 300
                // pixels wide and shrinks no further than 100 pixels.
                __builder2.AddComponentParameter(12, "style", "width: 400px; min-width: 100px; max-width: 300px;");
                // Points screen readers at the container's caption span, which carries the id
                // textHelpBlock.
                __builder2.AddComponentParameter(13, "aria-describedby", "textHelpBlock");
                __builder2.AddComponentParameter(14, "Value", Value);
                // The lambda updates Value and re-renders this component, so the next Apply sends
                // the edited text.
                __builder2.AddComponentParameter(15, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => Value = __value, Value)));
                __builder2.AddComponentParameter(16, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => Value));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
