// Stands in for the Facebook SDK's internal IFacebookCallbackHandler, named only as the base of src/'s
// IMobileFacebookCallbackHandler.
namespace Facebook.Unity
{
    internal interface IFacebookCallbackHandler
    {
    }
}
