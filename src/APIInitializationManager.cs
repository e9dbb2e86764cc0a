/*
 * Runs one-time startup of platform services: it activates Google Play Games, starts local user
 * sign-in with the result only logged, and initializes the shop and analytics.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class APIInitializationManager : MonoBehaviour
{
    private static bool tokenSent;
    private static bool registeredForNotifications;
    private static bool isInitialized = false;


    void Awake()
    {
        // The flag is static, so it outlives this object; any later instance, such as one in a
        // reloaded scene, skips the setup.
        if (!isInitialized)
        {
            GooglePlayGames.PlayGamesPlatform.Activate();
            Social.localUser.Authenticate((bool b) => {
                Debug.LogFormat("Android social platform authenticate: {0}", b);
            });
            
            DRADEROItemsShop.Initialize();
            DRADEROAnalytics.Init(true, true);
            isInitialized = true;
        }
    }
    
    
    
    public void RegisterForPushNotifications()
    {
        
    }
    
    void Update()
    {

    }
}
