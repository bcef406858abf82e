using Evlalix.Model.Interfaces;

namespace Evlalix.Model.Models
{
    /// <summary>
    /// One distinct value of a column and the colour it is shown with.
    /// </summary>
    public class CellSettingValue : IDataCellString
    {
        public string Value { get; set; }

        public string Color { get; set; } = "";

        public string ValueAsString
        {
            get => Value;
            set => Value = value;
        }
    }
}
