/*
 * Renders a BlazorBootstrap DateInput for a date-time cell inside a form-floating wrapper. The
 * input reads the cell's ValueAsDate and writes it back through two-way binding, and Name appears
 * as both the Label parameter and the label text below the input.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using Evlalix.Model.Interfaces;

namespace Evlalix.Web.Client.Components.Cells
{
    public class CellDateTimeElement: CellBaseElement
    {
        /// <inheritdoc/> 
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "form-floating mb-3");
            // The type argument is the non-nullable DateTime, so the bound value can never be
            // null.
            __builder.OpenComponent(2, typeof(DateInput<DateTime>));
            __builder.AddComponentParameter(3, "type", "string");
            __builder.AddComponentParameter(4, "Label", this.Name);
            __builder.AddComponentParameter(5, "Value", this.DataCell.ValueAsDate);
            __builder.AddComponentParameter(6, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateTime>(this, (DateTime __value) => this.DataCell.ValueAsDate = __value));
            __builder.AddComponentParameter(7, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<System.DateTime>>)(() => this.DataCell.ValueAsDate));
            __builder.CloseComponent();
            // The label follows the input so Bootstrap's form-floating layout can position it over
            // the field.
            __builder.AddMarkupContent(8, "\r\n    ");
            __builder.OpenElement(9, "label");
            __builder.AddAttribute(10, "for", "floatingTextarea");
            __builder.AddContent(11, this.Name);
            __builder.CloseElement();
            __builder.CloseElement();
        }

        [Parameter] public EventCallback<string> OnChildParameterChanged { get; set; }

        /// <summary>Gets or sets the data cell.</summary>
        [Parameter]
        public IDataCellDateTime DataCell { get; set; }
    }
}
