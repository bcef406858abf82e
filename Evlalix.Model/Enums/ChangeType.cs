namespace Evlalix.Model.Enums
{
    /// <summary>
    /// Kind of a pending change of a table.
    /// </summary>
    public enum ChangeType
    {
        Change,
        AddedRow,
        DeletedRow
    }
}
