/*
 * Holds the parameters that every cell editor shares: the bound Value with its ValueChanged
 * callback, the cell Type, the IsValid flag and a culture name. Subclasses replace the placeholder
 * markup with a CellContainer and an input.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Globalization;
using Evlalix.Model;
using Evlalix.Model.Enums;

namespace Evlalix.Web.Client.Components.Grid.CellEditables
{
    public class CellEditableBase<T> : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<h3>CellEditableBase</h3>");
        }

        protected async Task HandleInputChange()
            => await ValueChanged.InvokeAsync(Value);

        [Parameter] public EventCallback<T> ValueChanged { get; set; }

        private T _value;

        [Parameter]
        public T Value
        {
            get { return _value; }
            set { _value = value; }
        }

        [Parameter] public ExcelCellType Type { get; set; } // To identify the type

        [Parameter] public bool IsValid { get; set; }

        [Parameter] public string Culture { get; set; }

        /// <summary>
        /// Falls back to Constants.CultureDefault when no culture was given and writes that default
        /// back into Culture. It builds a new CultureInfo on every read, and an unknown culture
        /// name makes the constructor throw.
        /// </summary>
        public CultureInfo CultureInfo
        {
            get {
                if (this.Culture == null)
                {
                    this.Culture = Constants.CultureDefault;
                }
                return new CultureInfo(Culture);
            }
        }
    }
}
