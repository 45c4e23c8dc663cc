// A plain stand-in for the Facebook SDK plug-in: only the types the game's declarations name; nobody is ever signed in, so no token exists.
namespace Facebook.Unity
{
    public class AccessToken
    {
    }

    public interface IFacebookCallbackHandler
    {
    }
}
