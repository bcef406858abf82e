/*
 * Edits a text cell with an InputText inside the shared CellContainer frame. For a cell typed
 * DateTime that fails validation, it also shows a date-format hint. Typing is bound into this
 * component's Value, and the container's Apply button passes it on through ValueChanged. When
 * IsValid is false and Type is DateTime, the container's caption reads "Error - DateTime was
 * expected", and the line under the input shows the short date pattern of the cell's culture.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Evlalix.Model.Enums;

namespace Evlalix.Web.Client.Components.Grid.CellEditables
{
    public class CellTextBoxEditable : CellEditableBase<string>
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
                __builder2.AddComponentParameter(8, "T", "string");
                __builder2.AddComponentParameter(9, "id", "text");
                __builder2.AddComponentParameter(10, "name", "text");
                __builder2.AddComponentParameter(11, "type", "text");
                __builder2.AddComponentParameter(12, "class", "form-control");
                __builder2.AddComponentParameter(13, "style", "width: 400px; min-width: 100px; max-width: 300px;");
                // Ties the input to the container's caption span with id textHelpBlock, so screen
                // readers announce the caption, including any error text.
                __builder2.AddComponentParameter(14, "aria-describedby", "textHelpBlock");
                __builder2.AddComponentParameter(15, "Value", Value);
                __builder2.AddComponentParameter(16, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>(this, __value => Value = __value, Value)));
                __builder2.AddComponentParameter(17, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<string>>)(() => Value));
                __builder2.CloseComponent();
                // This check runs each time the container renders this fragment, so the hint
                // appears or disappears along with the IsValid and Type parameters the parent
                // passes.
                if (!IsValid && Type == ExcelCellType.DateTime)
                {
                    __builder2.OpenElement(18, "div");
                    __builder2.AddAttribute(19, "class", "date-format-info");
                    __builder2.AddMarkupContent(20, "<label for=\"date-format\">Expected Date Format:</label>\r\n                        ");
                    __builder2.OpenElement(21, "span");
                    __builder2.AddAttribute(22, "id", "date-format");
                    // Reading CultureInfo falls back to Constants.CultureDefault when Culture is
                    // null. With Culture "en-US", this shows M/d/yyyy.
                    __builder2.AddContent(23, CultureInfo.DateTimeFormat.ShortDatePattern);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
            }));
            __builder.CloseComponent();
        }
    }
}
