namespace Evlalix.Model.Enums
{
    /// <summary>
    /// Kind of the values of a column. The second names are aliases that stand for the same value.
    /// </summary>
    public enum ExcelCellType
    {
        Unspecified = 0,
        String = 1,
        Text = 2,
        Number = 3,
        Numeric = Number,
        Decimal = 4,
        DateTime = 5,
        Date = DateTime,
        Boolean = 6,
        Currency = 7,
        Porcentage = 8,
        Percentage = Porcentage,
        Period = 9,
        MultiLine = 10,
        Unique = 11,
        List = Unique,
        AutoComplete = Unique
    }

    public static class ExcelCellTypeUtil
    {
        /// <summary>
        /// Maps each distinct value, as a string ("3"), to one of its names; aliases appear once.
        /// </summary>
        public static IDictionary<string, string> GetEnumDictionary()
        {
            return Enum.GetValues<ExcelCellType>().Distinct()
                .ToDictionary(type => ((int)type).ToString(), type => type.ToString());
        }
    }
}
