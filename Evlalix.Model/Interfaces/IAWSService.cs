namespace Evlalix.Model.Interfaces
{
    /// <summary>
    /// Activity log kept on AWS.
    /// </summary>
    public interface IAWSService
    {
        Task SaveUserActivityExceptionData(Exception exception, string ticket);
    }
}
