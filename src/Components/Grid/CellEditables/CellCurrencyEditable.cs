using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Evlalix.Model.Enums;

namespace Evlalix.Web.Client.Components.Grid.CellEditables
{
    /// <summary>
    /// Editor for currency cells: the amount is edited as free text, and no currency format is
    /// checked here.
    /// </summary>
    public class CellCurrencyEditable : CellEditableBase<string>
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<CellContainer<string>>(0);
            // The frame's Apply button raises this editor's own ValueChanged, so the parent sees
            // the applied value.
            __builder.AddComponentParameter(1, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object) this, this.ValueChanged)));
            __builder.AddComponentParameter(2, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Value));
            __builder.AddComponentParameter(3, "Type", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Evlalix.Model.Enums.ExcelCellType>(this.Type));
            __builder.AddComponentParameter(4, "IsValid", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.IsValid));
            // The culture name is passed on under the parameter name Control.
            __builder.AddComponentParameter(5, "Control", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Culture));
            __builder.AddAttribute(6, "ChildContent", (RenderFragment) (__builder2 =>
            {
                __builder2.OpenComponent<InputText>(7);
                __builder2.AddComponentParameter(8, "class", "form-control");
                __builder2.AddComponentParameter(9, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Value));
                // Typing updates this component's Value locally, and the parent only hears of it
                // when Apply is pressed.
                __builder2.AddComponentParameter(10, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object) this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object) this, __value => Value = __value, Value))));
                __builder2.AddComponentParameter(11, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => Value));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
