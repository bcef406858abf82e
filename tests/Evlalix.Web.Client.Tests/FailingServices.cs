using Evlalix.Model.Exceptions;
using Evlalix.Model.Interfaces;
using Evlalix.Model.Interfaces.Feedback;
using Evlalix.Model.Models;
using Evlalix.Model.Models.Feedback;

namespace Evlalix.Web.Client.Tests;

/// <summary>
/// Outside services that fail as an unreachable server would; a test registers one in place of
/// the program's before it renders.
/// </summary>
public class FailingServices : IExcelFileRepository, IAppLogger, IFeedbackService
{
    private static Task Fail() => Task.FromException(new HttpRequestException("The server is not reachable."));

    public Task SaveAsync(User user, TableExcel table) => Fail();

    public Task DeleteTable(TableExcel table) => Fail();

    public Task<UserException> Error(Exception exception) => Task.FromException<UserException>(new HttpRequestException("The server is not reachable."));

    public Task SaveContact(SimpleContact contact) => Fail();
}
