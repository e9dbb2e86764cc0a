// Stand-in for Steamworks.NET: the Steam client is not running, so initialisation fails, no callback ever fires and ids are nil.
namespace Steamworks
{
    public static class SteamAPI
    {
        public static bool Init() => false;
        public static bool RestartAppIfNecessary(AppId_t appId) => false;
        public static bool IsSteamRunning() => false;
        public static void RunCallbacks() { }
        public static void Shutdown() { }
    }

    public static class SteamUser
    {
        public static CSteamID GetSteamID() => new CSteamID(0);
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID() => new AppId_t(0);
    }

    // A registered callback; Steam never dispatches it here.
    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);
        private readonly DispatchDelegate func;

        private Callback(DispatchDelegate func) { this.func = func; }
        /// <summary>
        /// The library registers the delegate so that SteamAPI.RunCallbacks can invoke it; here it
        /// is only stored.
        /// </summary>
        public static Callback<T> Create(DispatchDelegate func) => new Callback<T>(func);
    }

    public struct CSteamID
    {
        public ulong m_SteamID;
        public CSteamID(ulong id) { m_SteamID = id; }
        public override string ToString() => m_SteamID.ToString();
    }

    public struct AppId_t
    {
        public uint m_AppId;
        public AppId_t(uint id) { m_AppId = id; }
        public override string ToString() => m_AppId.ToString();
    }

    public struct MicroTxnAuthorizationResponse_t
    {
        public uint m_unAppID;
        public ulong m_ulOrderID;
        public byte m_bAuthorized;
    }

    public struct GameOverlayActivated_t
    {
        public byte m_bActive;
    }
}
