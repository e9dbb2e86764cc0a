/*
 * Sells shop items through Steam microtransactions over the Steam Web API. Purchase posts an
 * InitTxn request with a freshly generated order id and remembers the item under that id; Steam
 * then raises a MicroTxnAuthorizationResponse callback, and when it reports authorization the
 * manager posts FinalizeTxn, raises onItemBuySuccess with the remembered item and drops the order.
 * Callbacks are only registered if SteamManager was already initialized when the manager was
 * built, so otherwise no purchase completes through it. All web requests run synchronously on the
 * calling thread.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using UnityEngine;
using Steamworks;

public class SteamPurchasingManager : IPurchaseManager {

    public event Action<PurchaseItem> onItemBuySuccess;
    public event Action<PurchaseItem> onItemBuyFail;

    //Callbacks
    private Callback<MicroTxnAuthorizationResponse_t> microTxnCallback;
    private Callback<GameOverlayActivated_t> gameOverlayActivated;

    //Orders
    private Dictionary<ulong, PurchaseItem> orders = new Dictionary<ulong, PurchaseItem>();

    //Steam api requests
    private const string MICRO_TXN_URI = "https://api.steampowered.com/ISteamMicroTxn/InitTxn/V0002/";
    private const string FIN_URI = "https://api.steampowered.com/ISteamMicroTxn/FinalizeTxn/V0001/";
    private const string USER_INFO_URI = "https://api.steampowered.com/ISteamMicroTxn/GetUserInfo/V0001/";
    private const string USER_INFO_REQ_FORMAT = "{0}?key={1}&steamid={2}";
    private const string CURRENCY = "USD";

    public SteamPurchasingManager() {
        Init();
    }

    public void Purchase(PurchaseItem item) {
        InitPurchase(item);
    }

    #region Init
    private void Init() {

        if (SteamManager.Initialized) {
            microTxnCallback = Callback<MicroTxnAuthorizationResponse_t>.Create(OnMicroTxnAuthorizationResponse);
            gameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);
        }
        else {
            Debug.Log("SteamManager not initialized!");
        }
    }

    #endregion

    #region Callbacks

    private void OnGameOverlayActivated(GameOverlayActivated_t pCallback) {
        // m_bActive is a byte flag; any non-zero value means the overlay opened.
        if (pCallback.m_bActive != 0) {
            Debug.Log("Steam Overlay has been activated");
        }
        else {
            Debug.Log("Steam Overlay has been closed");
        }
    }

    #endregion

    #region Purchase flow

    /// <summary>
    /// Fetches the current user's microtransaction info with a blocking GET and returns the raw
    /// response body unparsed.
    /// </summary>
    private string GetUserInfo() {
        var key = SteamManager.GetWebApiKey().ToString();
        var steamId = SteamUser.GetSteamID().ToString();

        var uri = string.Format(USER_INFO_REQ_FORMAT, USER_INFO_URI, key, steamId);

        WebRequest webRequest = WebRequest.Create(uri);
        WebResponse webResponse = webRequest.GetResponse();
        Stream stream = webResponse.GetResponseStream();
        StreamReader reader = new StreamReader(stream);
        string serverResponse = reader.ReadToEnd();

        reader.Close();
        webResponse.Close();

        return serverResponse;
    }
    
    private void InitPurchase(PurchaseItem item) {
        Debug.Log("Init purchase request for: " + item.Type.ToString());
        // This assignment is process-wide: the callback then decides certificate acceptance for
        // every later HTTPS request going through ServicePointManager, not only the Steam calls.
        ServicePointManager.ServerCertificateValidationCallback = MyRemoteCertificateValidationCallback;

        var steamId = SteamUser.GetSteamID().ToString();
        var appId = SteamUtils.GetAppID().ToString();

        // Language is fixed to EN and currency to USD for every order.
        var language = "EN";
        var orderId = GenerateOrderId();

        // Dictionary.Add throws if this id is already pending, so ids must stay unique among open
        // orders.
        orders.Add(orderId, item);

        using (var webClient = new WebClient()) {
            var args = new System.Collections.Specialized.NameValueCollection();
            args.Add("key", SteamManager.GetWebApiKey().ToString());
            args.Add("orderid", orderId.ToString());
            args.Add("steamid", steamId);
            args.Add("appid", SteamManager.GetAppId().ToString());
            args.Add("itemcount", "1");
            args.Add("language", language);
            args.Add("currency", CURRENCY);
            args.Add("usersession", "client");
            // Single-item order: the item id is the item type's byte value, e.g. 10 for BEER, and
            // the amount is the item's Price, e.g. 100 for BEER.
            args.Add("itemid[0]", item.GetItemTypeId().ToString());
            args.Add("qty[0]", "1");
            args.Add("amount[0]", item.Price.ToString());
            args.Add("description[0]", item.Description);

            // UploadValues posts the form and blocks until the reply arrives; the reply is only
            // logged, and the order stays in orders until an authorized callback arrives.
            var response = webClient.UploadValues(MICRO_TXN_URI, args);

            Debug.Log(Encoding.Default.GetString(response));
        }
    }

    /// <summary>
    /// Settles an authorized order; called from the authorization callback with the order and app
    /// ids Steam reported.
    /// </summary>
    private void FinalizePurchase(ulong orderId, uint appId) {
        using (var webClient = new WebClient()) {
            var args = new System.Collections.Specialized.NameValueCollection();
            args.Add("key", SteamManager.GetWebApiKey().ToString());
            args.Add("orderid", orderId.ToString());
            args.Add("appid", appId.ToString());

            var response = webClient.UploadValues(FIN_URI, args);

            Debug.Log("Finalize purchse: " + Encoding.Default.GetString(response));
        }
    }

    /// <summary>
    /// http://stackoverflow.com/questions/7756292/how-to-generate-a-unique-number-each-time-in-c-sharp
    /// </summary>
    /// <returns></returns>
    private ulong GenerateOrderId() {
        var userSteamId = SteamUser.GetSteamID().m_SteamID;
        var currentTicks = (ulong)DateTime.Now.Ticks;

        // The Steam id's 32-bit hash is shifted into the upper half and OR'd with the full local
        // tick count.
        ulong orderId = (ulong)userSteamId.GetHashCode() << 32 | currentTicks;
        return orderId;
    }

    private void OnMicroTxnAuthorizationResponse(MicroTxnAuthorizationResponse_t callback) {
        Debug.LogFormat("[MTnxResponse] Authorized: {0}, AppID: {1},  OrderId: {2}", callback.m_bAuthorized, callback.m_unAppID, callback.m_ulOrderID);

        // m_bAuthorized is a byte; any non-zero value counts as approval, while a refusal leaves
        // the order in the dictionary.
        if (Convert.ToInt32(callback.m_bAuthorized) > 0) {
            FinalizePurchase(callback.m_ulOrderID, callback.m_unAppID);

            PurchaseItem item;
            // The order is only removed when a success listener exists and the id is known; an
            // order id not in the dictionary is finalized but raises no event.
            if (onItemBuySuccess != null && orders.TryGetValue(callback.m_ulOrderID, out item)) {
                onItemBuySuccess(item);
                orders.Remove(callback.m_ulOrderID);
            }
        }
    }

    #endregion

    /// <summary>
    /// https://partner.steamgames.com/documentation/microtransactions_test
    /// https://msdn.microsoft.com/en-us/library/system.net.security.remotecertificatevalidationcallback(v=vs.110).aspx
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="certificate"></param>
    /// <param name="chain"></param>
    /// <param name="sslPolicyErrors"></param>
    /// <returns></returns>
    private bool MyRemoteCertificateValidationCallback(System.Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) {
        // Starts as accepted; a name mismatch or a missing certificate is rejected outright, and
        // other errors trigger a fresh online chain check.
        bool isValid = true;

        if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != SslPolicyErrors.None) {
            return false;
        }

        // If there are errors in the certificate chain, look at each error to determine the cause.
        if (sslPolicyErrors != SslPolicyErrors.None) {
            // Each chain status other than RevocationStatusUnknown rebuilds the chain with online
            // revocation checks over the whole chain and a one-minute URL timeout; any failed
            // rebuild rejects the certificate, while unknown-revocation statuses alone leave it
            // accepted.
            for (int i = 0; i < chain.ChainStatus.Length; i++) {
                if (chain.ChainStatus[i].Status != X509ChainStatusFlags.RevocationStatusUnknown) {
                    chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                    chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                    chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                    chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
                    bool chainIsValid = chain.Build((X509Certificate2)certificate);
                    if (!chainIsValid) {
                        isValid = false;
                    }
                }
            }
        }
        return isValid;
    }

    /// <summary>
    /// Steam purchases have no restore step here; the call only logs.
    /// </summary>
    public void RestorePurchases() {
        Debug.Log("[SteamPurchasingManager]: RestorePurchases not supported");
    }
}
