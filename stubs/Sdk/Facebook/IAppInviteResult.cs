// Stands in for the Facebook SDK's IAppInviteResult, named only in src/'s IMobileFacebook.
namespace Facebook.Unity
{
    public interface IAppInviteResult : IResult
    {
    }
}
