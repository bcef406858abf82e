using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Evlalix.Model.Enums;
using Evlalix.Model.Models;
using Evlalix.Web.Client.Components.Cells;
using ModelUtil = Evlalix.Model.Util;

namespace Evlalix.Web.Client.Components.Grid
{

    /// <summary>
    /// Represents an element in a grid that can be customized based on its type and value.
    /// </summary>
    /// <remarks>
    /// This class provides functionality for rendering different types of cells in a grid,
    /// handling visibility, and performing type checks and comparisons of values.
    /// </remarks>
    public class CellGridElement : ComponentBase
    {
        /// <summary>
        /// Renders a checkbox for boolean cells and the editable cell for every other type, inside
        /// an element whose background is the value's colour.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "style", BackColor);
            // Boolean cells show a checkbox only. They are never passed to the editable cell or
            // its cast warning.
            if (Type == ExcelCellType.Boolean)
            {
                builder.OpenComponent<CellCheckbox>(0);
                builder.AddComponentParameter(1, "Value", CheckValue);
                builder.AddComponentParameter(2, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => CheckValue = value));
                builder.CloseComponent();
                builder.CloseElement();
                return;
            }

            builder.OpenComponent<CellGridEditable>(3);
            builder.AddComponentParameter(4, "IsCastValid", IsCastValid);
            builder.AddComponentParameter(5, "Culture", Value.Culture);
            // Any PreviousValue that is not null marks the value as pending. Its content is not
            // compared with the current value.
            builder.AddComponentParameter(6, "IsChangePending", CheckValueHasChanged());
            builder.AddComponentParameter(7, "Value", Value.ValueAsString);
            // Writes straight into the shared CellExcel; ValueChanged is not raised here.
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Value.ValueAsString = value));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private bool isVisibleCaret { get; set; }
        private bool isVisibleX { get; set; }

        private bool IsCastValid {
            get 
            {
                // String cells accept any text, so they skip the type check.
                if (Type == ExcelCellType.String)
                    return true;

                // Si el valor del objeto es convertible es true, de lo contrario es false
                return ModelUtil.CheckTypes(this.Type, this.Value.ValueAsString, this.Value.Culture);
                
            }
        }

        /// <summary>
        /// Checks if a value has changed by comparing it to a previous value.
        /// </summary>
        private bool CheckValueHasChanged()
        {
            // The mark depends only on PreviousValue being set, even when it matches the current
            // value.
            return PreviousValue != null;
        }

        /// <summary>
        /// Gets or sets the Value of the cell that is editable.
        /// </summary>
        [Parameter] public CellExcel Value{ get; set; }

        [Parameter] public ExcelCellType Type { get; set; }

        [Parameter] public string Color { get; set; }

        [Parameter] public IList<CellSettingValue>? UniqueValues { get; set; }
        /// <summary>
        /// Gets or sets the event callback that is triggered when the value of the cell changes.
        /// </summary>
        [Parameter] public EventCallback<CellExcel> ValueChanged { get; set; }

        /// <summary>
        /// Gets or sets the previous value of the cell; a value that is set marks a pending change.
        /// </summary>
        [Parameter] public string PreviousValue { get; set; }

        /// <summary>
        /// Gets a value indicating whether the check value is true or false.
        /// </summary>
        /// <remarks>
        /// If the Value is null or its length is 0, returns false. Otherwise, compares the lowercase version of the Value
        /// string to "true" and returns true if they are the same, or false otherwise.
        /// </remarks>
        private bool CheckValue 
        {
            // Devuelve un true si el valor es true, de lo contrario un falso
            get => Value is not null && Value.ValueAsString.Length != 0 && Value.ValueAsString.ToLower() == "true";

            // Cambia el valor booleano, tanto como el de la celda
            set
            {
                // Si el valor es igual al que se extrae del celda entonces no hace nada, no continua la ejecución
                if (CheckValue == value) 
                    return;

                // Como sí son diferentes se coloca el nuevo valor en la celda
                Value.ValueToBoolean = value; 
            }
        }

        /// <summary>
        /// Sets the visibility of caret and X based on the length of the value.
        /// </summary>
        void Visibility() 
        {
            // The caret always shows. The X shows only when there is text to clear, and neither is
            // reset to false here.
            isVisibleCaret = true;
            if (Value.ValueAsString.Length > 0)
                isVisibleX=true;
        }

        /// <summary>
        /// Gets the back color of the cell.
        /// </summary>
        private string BackColor
        {
            get 
            {
                // Returns an empty style when Color is null or empty, so no background rule is
                // emitted. For example, "red" gives "background-color:red".
                return Color?.Length > 0
                    ? "background-color:" + Color
                    : string.Empty;
                
            }
        }
    }
}
