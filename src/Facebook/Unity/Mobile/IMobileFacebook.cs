/*
 * Extends IFacebook for mobile with a settable share dialog mode, app invites and deferred app
 * link fetching, each answered through a typed callback.
 */
using System;
namespace Facebook.Unity.Mobile
{
    internal interface IMobileFacebook : IFacebook
    {
        ShareDialogMode ShareDialogMode { get; set; }
        void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback);
        void FetchDeferredAppLink(FacebookDelegate<IAppLinkResult> callback);
    }
}
