using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Evlalix.Model.Enums;
using Evlalix.Model.Models;
using Evlalix.Web.Client.Components.Grid.CellEditables;
using ModelUtil = Evlalix.Model.Util;

namespace Evlalix.Web.Client.Components.Grid;

/// <summary>
/// Represents a component that allows content within a cell to be editable based on its type.
/// </summary>
public class CellContentEditable:ComponentBase
{
    /// <summary>
    /// Gets or sets the child content of the cell editable.
    /// </summary>
    [Parameter] public RenderFragment? ChildContent { get; set; }
    private bool _typeIsWrong;

    private WhiteBoxWritableElement WhiteBox;

    /// <summary>
    /// Renders the box with the editor that matches the cell type, followed by the child content.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "cell d-flex justify-content-center");
        builder.OpenElement(2, "div");
        // Boolean cells get no editor here, so the inner div stays empty and only the child
        // content shows.
        if (Type != ExcelCellType.Boolean)
        {
            builder.OpenComponent<WhiteBoxWritableElement>(3);
            builder.AddComponentParameter(4, "IsGearShown", CellIsVisible);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderEditor);
            // Keeps a reference to the rendered box. Sequence numbers 67 and later stay above
            // every number used inside the editor fragment.
            builder.AddComponentReferenceCapture(67, element => WhiteBox = (WhiteBoxWritableElement)element);
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.OpenElement(69, "div");
        builder.AddContent(70, ChildContent);
        builder.CloseElement();
        builder.CloseElement();
    }

    //Chooses the editor for the type of the cell
    private void RenderEditor(RenderTreeBuilder builder)
    {
        // A value that failed the type check always gets the plain text box with IsValid false.
        // The user can then fix the raw text whatever the column type is.
        if (_typeIsWrong)
        {
            AddEditor<CellTextBoxEditable, string>(builder, 6, false, BindValueAsString, value => BindValueAsString = value);
            return;
        }

        switch (Type)
        {
            // This branch uses sequences 12 to 18, seven numbers. That is why the DateTime editor
            // starts at 19.
            case ExcelCellType.Unique:
                builder.OpenComponent<CellUniqueEditable>(12);
                builder.AddComponentParameter(13, "Values", UniqueValues);
                builder.AddComponentParameter(14, "Type", Type);
                builder.AddComponentParameter(15, "IsValid", true);
                builder.AddComponentParameter(16, "Culture", Value.Culture);
                builder.AddComponentParameter(17, "Value", BindValueAsString);
                builder.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<string>(this, value => BindValueAsString = value));
                builder.CloseComponent();
                break;
            case ExcelCellType.DateTime:
                // Each AddEditor call takes six sequence numbers, from sequence to sequence + 5.
                // Branches start 6 apart (19, 25, 31 and so on) so that no two editors share
                // numbers when the renderer diffs them.
                AddEditor<CellDateTimeEditable, DateTime>(builder, 19, true, BindValueAsDateTime, value => BindValueAsDateTime = value);
                break;
            case ExcelCellType.Number:
                AddEditor<CellNumberEditable, long>(builder, 25, true, BindValueAsLong, value => BindValueAsLong = value);
                break;
            case ExcelCellType.Decimal:
                AddEditor<CellDecimalEditable, decimal>(builder, 31, true, BindValueAsDecimal, value => BindValueAsDecimal = value);
                break;
            case ExcelCellType.Currency:
                AddEditor<CellCurrencyEditable, string>(builder, 37, true, BindValueAsString, value => BindValueAsString = value);
                break;
            case ExcelCellType.Porcentage:
                AddEditor<CellPorcentageEditable, string>(builder, 43, true, BindValueAsString, value => BindValueAsString = value);
                break;
            case ExcelCellType.Period:
                AddEditor<CellPeriodEditable, string>(builder, 49, true, BindValueAsString, value => BindValueAsString = value);
                break;
            case ExcelCellType.MultiLine:
                AddEditor<CellMultiLineEditable, string>(builder, 55, true, BindValueAsString, value => BindValueAsString = value);
                break;
            default:
                AddEditor<CellTextBoxEditable, string>(builder, 61, true, BindValueAsString, value => BindValueAsString = value);
                break;
        }
    }

    //Adds an editor bound to one of the typed views of the value
    private void AddEditor<TEditor, TValue>(RenderTreeBuilder builder, int sequence, bool isValid, TValue value, Action<TValue> setValue)
        where TEditor : IComponent
    {
        builder.OpenComponent<TEditor>(sequence);
        builder.AddComponentParameter(sequence + 1, "Type", Type);
        builder.AddComponentParameter(sequence + 2, "IsValid", isValid);
        builder.AddComponentParameter(sequence + 3, "Culture", Value.Culture);
        builder.AddComponentParameter(sequence + 4, "Value", value);
        builder.AddComponentParameter(sequence + 5, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
        builder.CloseComponent();
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();
        // Checks the type once, when the component is created. If the check throws, the value
        // counts as wrong and the text editor is shown.
        try 
        { 
            _typeIsWrong = !ModelUtil.CheckTypes(Type, Value.ValueAsString, Value.Culture);
        }
        catch (Exception excep) 
        {
            _typeIsWrong = true;
            Console.WriteLine("Error at Casting");
        }
 
    }

    //For the Long elementOnGrid
    private long BindValueAsLong
    {
        get => Value.ValueToInt64;
        // Each typed setter writes the cell, tells the parent the new value as a string, and then
        // checks the type again. A value that fails the check switches the next render to the text
        // editor.
        set
        {
            Value.ValueToInt64 = value;
            OnValueCellChanged.InvokeAsync(value.ToString());
            _typeIsWrong = !ModelUtil.CheckTypes(Type, Value.ValueAsString, Value.Culture);
        }
    }
    //For the Decimal elementOnGrid
    private decimal BindValueAsDecimal
    {
        get => Value.ValueToDecimal;
        set
        {
            Value.ValueToDecimal = value;
            OnValueCellChanged.InvokeAsync(value.ToString());
            _typeIsWrong = !ModelUtil.CheckTypes(Type, Value.ValueAsString, Value.Culture);
        }
    }
    //For the DateTime elementOnGrid
    private DateTime BindValueAsDateTime
    {
        get => Value.ValueAsDate;
        set
        {
            Value.ValueAsDate = value;
            OnValueCellChanged.InvokeAsync(value.ToString());
            _typeIsWrong = !ModelUtil.CheckTypes(Type, Value.ValueAsString, Value.Culture);
        }
    }

    //For the String elementOnGrid
    private string BindValueAsString
    {
        get => Value.ValueAsString;
        set
        { 
        
            Value.ValueAsString = value;
            OnValueCellChanged.InvokeAsync(value.ToString());
            _typeIsWrong = !ModelUtil.CheckTypes(Type, Value.ValueAsString, Value.Culture);
        }
    }
    [Parameter] public bool CellIsVisible { get; set; }
    [Parameter] public ExcelCellType Type { get; set; }
    [Parameter] public EventCallback<CellExcel> ValueChanged { get; set; }
    [Parameter] public EventCallback<string> OnValueCellChanged { get; set; }

    /// <summary>
    /// Only a different CellExcel instance counts as a change. Assigning the same instance again
    /// does nothing.
    /// </summary>
    [Parameter] public CellExcel Value
    {
        get => _value;
        set
        {
            if (_value != value)
            {
                _value = value;
                // Not awaited. The stored value is already updated before ValueChanged runs.
                HandleInputChange(value);
            }
            return;

           
        }
    }
    /// <summary>
    /// Write Back if my value changes by an external factor
    /// I can stop this behavior but at the same time allow it to update from the outside of the component
    /// </summary>
    /// <param name="value"></param>
    private async Task HandleInputChange(CellExcel value)
    {
        // This reassigns the same instance, so the setter's reference check stops it from
        // recursing.
        Value= value;
        await ValueChanged.InvokeAsync(Value);
    }

    [Parameter] public IList<string> UniqueValues { get; set; } 
    
    
    //Internal Object To edit
    private CellExcel _value;
}
