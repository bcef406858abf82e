/*
 * Renders one form field for an IDataCellPorcentage cell, binding a floating-label text input to
 * DataCell.ValueToPorcentage in both directions. Edits land directly in the cell object rather
 * than in component state, and the inherited Name supplies both the placeholder and the label
 * text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Linq.Expressions;
using Evlalix.Model.Interfaces;

namespace Evlalix.Web.Client.Components.Cells
{
    public class CellPorcentageElement : CellBaseElement
    {
        [Parameter]
        public EventCallback<string> OnChildParameterChanged { get; set; }

        [Parameter]
        public IDataCellPorcentage DataCell { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The sequence numbers are fixed literals so the renderer can match each node with the
            // one from the previous render when it diffs.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form-floating mb-3");

            builder.OpenComponent<InputText>(2);
            builder.AddComponentParameter(3, "T", "string");
            builder.AddComponentParameter(4, "class", "form-control");
            builder.AddComponentParameter(5, "Label", Name);
            builder.AddComponentParameter(6, "placeholder", Name);
            builder.AddComponentParameter(7, "Value", DataCell.ValueToPorcentage);
            builder.AddComponentParameter(8, "ValueChanged",
                EventCallback.Factory.Create<string>(this, value => DataCell.ValueToPorcentage = value));
            builder.AddComponentParameter(9, "ValueExpression",
                (Expression<Func<string>>)(() => DataCell.ValueToPorcentage));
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
