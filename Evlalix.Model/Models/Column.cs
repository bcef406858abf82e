using Evlalix.Model.Enums;

namespace Evlalix.Model.Models
{
    /// <summary>
    /// A column of a table. Key stays the same when the column is renamed.
    /// </summary>
    public class Column
    {
        public Column(string name, ExcelCellType type)
        {
            Name = name;
            IdType = (short)type;
        }

        public string Key { get; private set; } = Guid.NewGuid().ToString("N");

        public string Name { get; set; }

        public short IdType { get; set; }

        public ExcelCellType Type => (ExcelCellType)IdType;
    }
}
