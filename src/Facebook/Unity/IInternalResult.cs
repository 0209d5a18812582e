/*
 * Adds a CallbackId string to the IResult contract for internal results.
 */
namespace Facebook.Unity
{
    internal interface IInternalResult : IResult
    {
        string CallbackId { get; }
    }
}
