// Stand-in for the Google Play Games plugin: activation only records that it happened; sign-in goes through the Social stand-in.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; }

        public static PlayGamesPlatform Activate()
        {
            Instance ??= new PlayGamesPlatform();
            return Instance;
        }
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    // Outcome of a Play Services call (returned by Result.getStatus()).
    public class Status
    {
    }
}
