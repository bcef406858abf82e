/*
 * Edits a multi-line text cell with an InputTextArea inside the shared CellContainer frame. Typing
 * is bound only into this component's Value, and the container's Apply button passes it on through
 * ValueChanged. A MultiLine cell maps to String in the container's error caption, so a failed
 * check reads "Error - String was expected".
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Evlalix.Model.Enums;

namespace Evlalix.Web.Client.Components.Grid.CellEditables
{
    public class CellMultiLineEditable : CellEditableBase<string>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Type is passed, so the frame's caption names the cell type.
            __builder.OpenComponent<CellContainer<string>>(0);
            __builder.AddComponentParameter(1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, this.ValueChanged));
            __builder.AddComponentParameter(2, "Value", this.Value);
            __builder.AddComponentParameter(3, "IsValid", this.IsValid);
            __builder.AddComponentParameter(14, "Type", this.Type);
            __builder.AddComponentParameter(4, "Culture", this.Culture);
            __builder.AddAttribute(5, "ChildContent", (RenderFragment) (__builder2 =>
            {
                // InputTextArea has no rows, style or T parameters, so these are captured as extra
                // attributes and written onto the textarea element. The result is a box six rows
                // high and 500 pixels wide.
                __builder2.OpenComponent<InputTextArea>(6);
                __builder2.AddComponentParameter(7, "class", "form-control");
                __builder2.AddComponentParameter(8, "T", "string");
                __builder2.AddComponentParameter(9, "rows", "6");
                __builder2.AddComponentParameter(10, "style", "width:500px");
                __builder2.AddComponentParameter(11, "Value", Value);
                __builder2.AddComponentParameter(12, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => Value = __value, Value)));
                // ValueExpression tells the forms input which field it edits, and the input uses
                // that to identify the field for validation and its CSS state classes.
                __builder2.AddComponentParameter(13, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => Value));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
