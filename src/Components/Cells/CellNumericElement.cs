/*
 * Renders a BlazorBootstrap NumberInput for a whole-number cell inside a form-floating wrapper,
 * bound two-way to the cell's ValueToInt64. Name is passed as the input's Label and also shown as
 * the label text after it.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using Evlalix.Model.Interfaces;
using static Microsoft.AspNetCore.Components.Web.RenderMode;

namespace Evlalix.Web.Client.Components.Cells
{
    public class CellNumericElement : CellBaseElement
    {
        /// <inheritdoc/> 
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "form-floating mb-3");
            // The long type argument keeps the bound value a whole number in Int64 range;
            // fractional input belongs to the decimal cell.
            __builder.OpenComponent(2, typeof(NumberInput<long>));
            __builder.AddComponentParameter(3, "Label", Name);
            __builder.AddComponentParameter(4, "Value", this.DataCell.ValueToInt64);
            __builder.AddComponentParameter(5, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<long>(this, (long __value) => this.DataCell.ValueToInt64 = __value));
            __builder.AddComponentParameter(6, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<long>>)(() => this.DataCell.ValueToInt64));
            __builder.CloseComponent();
            // The label follows the input so Bootstrap's form-floating layout can position it over
            // the field.
            __builder.AddMarkupContent(7, "\r\n    ");
            __builder.OpenElement(8, "label");
            __builder.AddAttribute(9, "for", "floatingInput");
            __builder.AddContent(10, this.Name);
            __builder.CloseElement();
            __builder.CloseElement();
        }

        [Parameter] public EventCallback<string> OnChildParameterChanged { get; set; }

        [Parameter]
        public int Type { get; set; }

        /// <summary>Gets or sets the data cell.</summary>
        [Parameter]
        public IDataCellInt64 DataCell { get; set; }
    }
}
