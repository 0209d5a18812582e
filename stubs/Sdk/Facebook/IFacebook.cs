// Stands in for the Facebook SDK's internal IFacebook interface, named only as the base of src/'s IMobileFacebook.
namespace Facebook.Unity
{
    internal interface IFacebook
    {
    }
}
