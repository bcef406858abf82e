/*
 * Each view is one read-write property over a single value. CellExcel implements every interface
 * over one stored string, so each setter writes that text and each getter reads it back in its own
 * form. CellSettingValue implements only the string view.
 */
using Evlalix.Model.Enums;

namespace Evlalix.Model.Interfaces
{
    // Views of one cell value, one for each kind of editor.

    public interface ICell
    {
        ExcelCellType CellType { get; }
    }

    public interface IDataCellString
    {
        string ValueAsString { get; set; }
    }

    public interface IDataCellDateTime
    {
        DateTime ValueAsDate { get; set; }
    }

    public interface IDataCellInt64
    {
        long ValueToInt64 { get; set; }
    }

    public interface IDataCellDecimal
    {
        decimal ValueToDecimal { get; set; }
    }

    public interface IDataCellCurrency
    {
        string ValueAsCurrency { get; set; }
    }

    public interface IDataCellPorcentage
    {
        /// <summary>
        /// Percentages are exposed as text, not as a number.
        /// </summary>
        string ValueToPorcentage { get; set; }
    }

    public interface IDataCellPeriod
    {
        string ValueToPeriod { get; set; }
    }

    public interface IDataCellBoolean
    {
        bool ValueToBoolean { get; set; }
    }
}
