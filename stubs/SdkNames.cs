// Empty declarations for names that only the Facebook and Google Play services SDK files in src/
// use: stand-ins that let those files compile. Nothing calls them.
namespace Facebook.Unity
{
    public class AccessToken
    {
    }

    public interface IFacebookCallbackHandler
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
