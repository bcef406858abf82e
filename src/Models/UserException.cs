/*
 * Derives from User without adding members, so it carries exactly User's data.
 */
using Evlalix.Model.Models;

namespace Evlalix.Web.Client.Models
{

    public class UserException : User
    {

    }

}
