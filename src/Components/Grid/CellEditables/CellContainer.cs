/*
 * Renders the shared frame around every cell editor: a caption naming the cell type, the editor's
 * own input passed in as ChildContent, and an Apply button. Editors pass their current Value,
 * Type, IsValid and Culture down as parameters. Clicking Apply sends that Value, as received at
 * the editor's last render, to ValueChanged, which each editor wires to its own ValueChanged, so
 * the parent learns of an edit only when Apply is pressed. The caption becomes an error message
 * when IsValid is false and Type is not Unspecified.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Evlalix.Model.Enums;

namespace Evlalix.Web.Client.Components.Grid.CellEditables
{
    public class CellContainer<T> : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "container");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "form-group row");
            __builder.OpenElement(4, "div");
            // Without child content the caption is skipped as well, leaving only the Apply row.
            if (ChildContent != null)
            {
                __builder.OpenElement(5, "div");
                __builder.AddAttribute(6, "class", "form-group");
                __builder.OpenElement(7, "span");
                // Editors that set aria-describedby to this id link their input to this caption
                // for screen readers.
                __builder.AddAttribute(8, "id", "textHelpBlock");
                __builder.AddAttribute(9, "class", "form-text text-muted");
                __builder.AddContent(10, "Editing (");
                __builder.AddContent(11, TypeToString());
                __builder.AddContent(12, ")");
                __builder.CloseElement();
                __builder.AddMarkupContent(13, "\r\n                    ");
                __builder.AddContent(14, ChildContent);
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(15, "\r\n    ");
            __builder.OpenElement(16, "div");
            __builder.AddAttribute(17, "class", "form-group row pt-1 pb-1 float-right");
            __builder.OpenElement(18, "div");
            __builder.OpenComponent<Button>(19);
            // Apply runs HandleInputChange, which reports the Value parameter rather than anything
            // read back from the input.
            __builder.AddComponentParameter(20, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, this.HandleInputChange));
            __builder.AddComponentParameter(21, "Color", ButtonColor.Primary);
            __builder.AddComponentParameter(22, "Size", Size.Small);
            __builder.AddAttribute(23, "ChildContent", (RenderFragment) (__builder2 =>
            {
                __builder2.AddContent(24, "Apply");
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        [Parameter] public ExcelCellType Type { get; set; } // To identify the type

        [Parameter] public RenderFragment ChildContent { get; set; }

        [Parameter] public EventCallback<T> ValueChanged { get; set; }

        [Parameter] public bool IsValid { get; set; }

        [Parameter] public string Culture { get; set; }

        /// <summary>
        /// Value is a parameter, so it holds the editor's value from the editor's latest render; a
        /// change made in the input reaches this point once the editor has re-rendered.
        /// </summary>
        private async Task HandleInputChange()
            => await ValueChanged.InvokeAsync(Value);

        /// <summary>
        /// Builds the caption text: the enum name while the cell is valid, otherwise an error
        /// naming the expected type. For example, Type Text with IsValid false gives "Error -
        /// String was expected", while Unspecified yields "Unspecified" whatever IsValid says.
        /// </summary>
        private string TypeToString()
        {
            string result = Type.ToString();
            if (Type != ExcelCellType.Unspecified)
            {
                string expectedDataType = typeExpected();
                if (IsValid == false)
                    result = "Error" + " - " + expectedDataType + " was expected";
            }

            return result;
        }

        /// <summary>
        /// Maps each cell type to the data type named in error captions. Text and MultiLine both
        /// read as String, and any value not listed falls back to Unspecified.
        /// </summary>
        private string typeExpected()
        {
            switch (Type)
            {
                case ExcelCellType.Unspecified:
                    return "Unspecified";
                case ExcelCellType.String:
                    return "String";
                case ExcelCellType.Number:
                    return "Number";
                case ExcelCellType.DateTime:
                    return "DateTime";
                case ExcelCellType.Boolean:
                    return "Boolean";
                case ExcelCellType.Decimal:
                    return "Decimal";
                case ExcelCellType.Text:
                    return "String";
                case ExcelCellType.Currency:
                    return "Currency";
                case ExcelCellType.Percentage:
                    return "Percentage";
                case ExcelCellType.Period:
                    return "Period";
                case ExcelCellType.MultiLine:
                    return "String";
                default:
                    return "Unspecified";
            }
        }

        [Parameter] public T Value { get; set; }
    }
}
