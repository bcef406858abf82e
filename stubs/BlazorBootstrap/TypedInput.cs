// Stand-in for the Blazor.Bootstrap package (see README): what its typed inputs share.
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace BlazorBootstrap;

/// <summary>
/// An input element that shows Value as text and parses what is typed back into TValue; text that
/// does not parse leaves Value as it was. Attributes the caller adds go on the element.
/// </summary>
public abstract class TypedInput<TValue> : ComponentBase
{
    [Parameter] public TValue Value { get; set; }
    [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
    [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public IReadOnlyDictionary<string, object> Attributes { get; set; }

    protected abstract string InputType { get; }

    protected abstract string Format(object value);

    protected virtual IEnumerable<KeyValuePair<string, object>> Limits => null;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "input");
        builder.AddMultipleAttributes(1, Attributes);
        builder.AddAttribute(2, "type", InputType);
        builder.AddAttribute(3, "class", Css.Join("form-control", Css.Class(Attributes)));
        builder.AddAttribute(4, "value", Format(Value));
        builder.AddAttribute(5, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChange));
        builder.AddMultipleAttributes(6, Limits);
        builder.CloseElement();
    }

    private async Task OnChange(ChangeEventArgs args)
    {
        if (BindConverter.TryConvertTo(args.Value?.ToString(), CultureInfo.InvariantCulture, out TValue value))
        {
            Value = value;
            await ValueChanged.InvokeAsync(value);
        }
    }
}

/// <summary>
/// Date picker; with EnableMinMax it limits the dates to Min and Max.
/// </summary>
public class DateInput<TValue> : TypedInput<TValue>
{
    [Parameter] public bool EnableMinMax { get; set; }
    [Parameter] public TValue Min { get; set; }
    [Parameter] public TValue Max { get; set; }

    protected override string InputType => "date";

    protected override string Format(object value) => value is DateTime date ? date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : "";

    protected override IEnumerable<KeyValuePair<string, object>> Limits => EnableMinMax
        ? new Dictionary<string, object> { ["min"] = Format(Min), ["max"] = Format(Max) }
        : null;
}

/// <summary>
/// Number input for any numeric TValue.
/// </summary>
public class NumberInput<TValue> : TypedInput<TValue>
{
    protected override string InputType => "number";

    protected override string Format(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);
}
