/*
 * Renders one form field for an IDataCellPeriod cell: a floating-label text input whose value is
 * read from and written back to DataCell.ValueToPeriod, so the cell object itself holds the edited
 * text. The caption is the Name that the class inherits from CellBaseElement.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Linq.Expressions;
using Evlalix.Model.Interfaces;

namespace Evlalix.Web.Client.Components.Cells
{
    public class CellPeriodElement : CellBaseElement
    {
        [Parameter]
        public EventCallback<string> OnChildParameterChanged { get; set; }

        [Parameter]
        public IDataCellPeriod DataCell { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-floating mb-3");

            builder.OpenComponent<InputText>(2);
            builder.AddComponentParameter(3, "T", "string");
            builder.AddComponentParameter(4, "class", "form-control");
            builder.AddComponentParameter(5, "Label", Name);
            builder.AddComponentParameter(6, "placeholder", Name);
            builder.AddComponentParameter(7, "Value", DataCell.ValueToPeriod);
            // InputText raises this on the input's change event, so typing "12" and leaving the
            // field stores "12" in DataCell.ValueToPeriod.
            builder.AddComponentParameter(8, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => DataCell.ValueToPeriod = value));
            // InputText uses this expression to identify the field in the cascading EditContext
            // for validation, and InputBase throws without it.
            builder.AddComponentParameter(9, "ValueExpression",
                (Expression<Func<string>>)(() => DataCell.ValueToPeriod));
            builder.CloseComponent();

            builder.AddMarkupContent(10, "\r\n\r\n    ");

            builder.OpenElement(11, "label");
            builder.AddAttribute(12, "for", "floatingInput");
            builder.AddContent(13, Name);
            builder.CloseElement();

            builder.CloseElement();
        }
    }
}
