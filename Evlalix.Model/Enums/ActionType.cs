namespace Evlalix.Model.Enums
{
    /// <summary>
    /// What a user did, as recorded by User.AddUserAction.
    /// </summary>
    public enum ActionType
    {
        DownloadProject,
        ExportToExecl
    }
}
