/*
 * Wraps an editable cell component in a div and passes it the cell's visibility flag, type, value
 * and the unique values as strings, with a grid element nested as its child content that gets the
 * same value plus the previous value, the color and the full unique-value objects. Edits from
 * either inner component come back through ValueChanged lambdas into the Value setter. A committed
 * string edit goes out through OnChangeValue and hides the cell.
 */
using System;

using System.Collections.Generic;
using System.Linq;

using Microsoft.JSInterop;

using Evlalix.Model.Models;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Evlalix.Model.Enums;
using System.ComponentModel.DataAnnotations;
using NPOI.SS.Formula.Functions;
using Evlalix.Model;
using Microsoft.AspNetCore.Components.Web;

namespace Evlalix.Web.Client.Components.Grid;

public class CellContentEditableWrapped : ComponentBase
{
    private CellContentEditable contentElement;

    private CellExcel _value;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "b-3au3c7u9ct");
        builder.OpenComponent<CellContentEditable>(2);
        builder.AddComponentParameter(3, "CellIsVisible", CellIsVisible);
        builder.AddComponentParameter(4, "Type", Type);
        builder.AddComponentParameter(5, "OnValueCellChanged", EventCallback.Factory.Create<string>(this, HandleOnValueCellChanged));
        // Only the display strings of the unique values reach the editable component, while the
        // nested grid element gets the full objects. When UniqueValues is null, the
        // null-conditional passes null rather than an empty list.
        builder.AddComponentParameter(6, "UniqueValues", UniqueValues?.Select(e => e.ValueAsString).ToList());
        builder.AddComponentParameter(7, "Value", Value);
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<CellExcel>(this, value => Value = value));
        builder.AddAttribute(9, "ChildContent", new RenderFragment(contentBuilder =>
        {
            contentBuilder.OpenElement(10, "div");
            contentBuilder.AddAttribute(11, "b-3au3c7u9ct");
            contentBuilder.OpenComponent<CellGridElement>(12);
            contentBuilder.AddComponentParameter(13, "PreviousValue", PreviousValue);
            contentBuilder.AddComponentParameter(14, "UniqueValues", UniqueValues);
            contentBuilder.AddComponentParameter(15, "Color", Color);
            contentBuilder.AddComponentParameter(16, "Type", Type);
            contentBuilder.AddComponentParameter(17, "Value", Value);
            contentBuilder.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<CellExcel>(this, value => Value = value));
            contentBuilder.CloseComponent();
            contentBuilder.CloseElement();
        }));
        builder.AddComponentReferenceCapture(19, reference => contentElement = (CellContentEditable)reference);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private bool CellIsVisible { get; set; }

    /// <summary>
    /// This runs as an EventCallback bound to this component, so the component re-renders after it
    /// returns and the editor then receives CellIsVisible as false. The parent's OnChangeValue
    /// handler is started but not awaited here.
    /// </summary>
    private void HandleOnValueCellChanged(string value)
    {
        OnChangeValue.InvokeAsync(value);
        CellIsVisible = false;
    }

    [Parameter]
    public CellExcel Value
    {
        get => _value;
        set
        {
            // The first assignment is taken as it is, whatever it holds.
            if (_value == null)
            {
                _value = value;
                return;
            }

            // Later assignments replace the stored instance only when the text differs. If the
            // stored cell reads "5" and the new cell also reads "5", the new one is dropped and
            // the old instance kept, so any change in its other members is not picked up.
            if (_value.ValueAsString != value.ValueAsString)
            {
                _value = value;
            }
        }
    }

    [Parameter]
    public ExcelCellType Type { get; set; }

    [Parameter]
    public string Color { get; set; }
    [Parameter]
    public IList<CellSettingValue> UniqueValues { get; set; }
    [Parameter]
    public EventCallback<string> OnChangeValue { get; set; }
    [Parameter]
    public EventCallback<CellExcel> ValueChanged { get; set; }
    [Parameter]
    public string PreviousValue { get; set; }

    protected override void OnInitialized()
    {
        base.OnInitialized();
    }
}
