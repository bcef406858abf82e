/*
 * Renders a bare BlazorBootstrap NumberInput for a decimal cell, with no wrapper or label, bound
 * two-way to DataCell.ValueToDecimal. Name is applied only as the input's CSS class.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using Evlalix.Model.Interfaces;

namespace Evlalix.Web.Client.Components.Cells
{
    public class CellDecimalElement: CellBaseElement
    {
        /// <inheritdoc/> 
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Using decimal as the type argument lets the input accept fractional amounts, unlike
            // the long-typed numeric cell.
            __builder.OpenComponent(0, typeof(NumberInput<decimal>));
            __builder.AddComponentParameter(1, "class", this.Name);
            __builder.AddComponentParameter(2, "Value", this.DataCell.ValueToDecimal);
            __builder.AddComponentParameter(3, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<decimal>(this, (decimal __value) => this.DataCell.ValueToDecimal = __value));
            __builder.AddComponentParameter(4, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<decimal>>)(() => this.DataCell.ValueToDecimal));
            __builder.CloseComponent();
        }

        [Parameter] public EventCallback<string> OnChildParameterChanged { get; set; }

        [Parameter]
        public int Type { get; set; }

        /// <summary>Gets or sets the data cell.</summary>
        [Parameter]
        public IDataCellDecimal DataCell { get; set; }
    }
}
