// Stand-in for the Google sign-in service (see README): a sign-in service is not rebuilt here,
// and nothing calls it yet.
using Evlalix.Model.Interfaces.Auth;

namespace Evlalix.Backend
{
    public class Auth2Service : IAuth2Service
    {
    }
}
