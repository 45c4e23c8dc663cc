// A plain stand-in for the Facebook SDK plug-in: a sign-in service that answers not signed in.
using System;

namespace Facebook.Unity
{
    public class AccessToken
    {
        // Nobody is signed in, so there is no current token.
        public static AccessToken CurrentAccessToken { get { return null; } }

        public string TokenString;
        public string UserId;
    }

    public interface IFacebookCallbackHandler
    {
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return false; } }

        public static void Init(Action onInitComplete = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
                onInitComplete();
        }

        public static void LogOut()
        {
        }

        // Sharing needs a signed-in user; the callback gets the error text and nothing is posted.
        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, Action<string> callback = null)
        {
            if (callback != null)
                callback("not signed in");
        }
    }
}
