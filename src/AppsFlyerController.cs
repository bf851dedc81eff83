/*
 * Configures the AppsFlyer SDK from either local environment flags or remote settings, and reports
 * in-app purchases to it. Static flags decide whether purchases are tracked and whether receipts
 * are validated first. Whichever of bootstrapDidComplete or the RemoteSettings.Updated handler
 * runs first sets these flags, and a later remote update overrides them. trackIAP checks the
 * purchase dictionary, then either asks AppsFlyer to validate the receipt or sends an unvalidated
 * purchase event through sendEventIAP.
 */
using System.Collections.Generic;
using UnityEngine;


public class AppsFlyerController : MonoBehaviour
{
    /// <summary>
    /// Only the remote-settings handler writes this; bootstrapDidComplete reads the environment
    /// flag directly and leaves this false.
    /// </summary>
    static bool enableAppsFlyer = false;
    static bool trackIAPs;
    static bool validateIAPs;
    /// <summary>
    /// Set by any remote update; it stops bootstrapDidComplete from overwriting remote flags with
    /// local ones.
    /// </summary>
    static bool remoteSettingsLoaded;
    
    void bootstrap()
    {
        // Subscribing before bootstrap completes lets a remote update that arrives first take over
        // configuration.
        RemoteSettings.Updated += updateAppsFlyerRemoteSettings;
    }
    
    public void bootstrapDidComplete()
    {
        MDebug.LogBlue("[AppsFlyerController] Booting AppsFlyer...");

        if (!EnvironmentController.boolForKey("enableAppsFlyer")) return;
        // Remote settings already configured AppsFlyer
        if (remoteSettingsLoaded) return;
                
        // Local flags apply only when no remote update has arrived yet; a later update replaces
        // them and runs setup again.
        trackIAPs = EnvironmentController.boolForKey("enableAppsFlyerIAPtracking");
        validateIAPs = EnvironmentController.boolForKey("enableAppsFlyerIAPvalidation");
        
        setupAppsFlyer();
    }

    void setupAppsFlyer()
    {
        // Sets AppsFlyer Key
        AppsFlyer.setAppsFlyerKey(EnvironmentController.stringForKey("AppsFlyerKey"));
        AppsFlyer.setIsDebug(false);

        // iOS Only: Sets App ID for sending events
        AppsFlyer.setAppID(Application.identifier);

        // Inits AppsFlyer tracker
        AppsFlyer.init(EnvironmentController.stringForKey("AppsFlyerKey"), "AppsFlyerTrackerCallbacks");
        
        // The listener is registered only if validation is on when setup runs; a remote update
        // that turns validation on registers it through its own setup call.
        if(validateIAPs) 
        {
            AppsFlyer.createValidateInAppListener("AppsFlyerTrackerCallbacks", "onInAppBillingSuccess", "onInAppBillingFailure");
        }
    }
    
    /// <summary>
    /// Returns quietly when tracking is off, and logs and stops at the first missing required key.
    /// localizedPrice must be a boxed decimal and the other values strings, or the casts throw
    /// InvalidCastException.
    /// </summary>
    public static void trackIAP(Dictionary<string, object> analyticsDictCache)
    {
        
        if(!trackIAPs) return;
        
        if(!analyticsDictCache.ContainsKey("itemID"))
        {
            MDebug.LogError("[AppsFlyerController] analyticsDictCache doesn't contain key: itemID");
            return;
        }

        if(!analyticsDictCache.ContainsKey("localizedPrice"))
        {
            MDebug.LogError("[AppsFlyerController] analyticsDictCache doesn't contain key: localizedPrice");
            return;
        }

        if(!analyticsDictCache.ContainsKey("isoCurrencyCode"))
        {
            MDebug.LogError("[AppsFlyerController] analyticsDictCache doesn't contain key: isoCurrencyCode");
            return;
        }

        if(!analyticsDictCache.ContainsKey("transactionID"))
        {
            MDebug.LogError("[AppsFlyerController] analyticsDictCache doesn't contain key: transactionID");
            return;
        }
        
        if(!analyticsDictCache.ContainsKey("receipt"))
        {
            MDebug.LogError("[AppsFlyerController] analyticsDictCache doesn't contain key: receipt");
            return;
        }
        
        if(!analyticsDictCache.ContainsKey("signature"))
        {
            MDebug.LogError("[AppsFlyerController] analyticsDictCache doesn't contain key: signature");
            return;
        }
        
        // With validation on, no purchase event is sent from here; the result goes to the listener
        // named in setupAppsFlyer. The price gets two decimals, so 4.5 becomes "4.50".
        if(validateIAPs) 
        {
            var purchaseData = new Dictionary<string, string>();
            
            AppsFlyer.validateReceipt(EnvironmentController.stringForKey("googlePlayPublicKey"),
                                      ((string)analyticsDictCache["receipt"]), 
                                      ((string)analyticsDictCache["signature"]), 
                                      ((decimal)analyticsDictCache["localizedPrice"]).ToString("0.00"), 
                                      ((string)analyticsDictCache["isoCurrencyCode"]),
                                      purchaseData);
        } 
        else 
        {
            sendEventIAP(analyticsDictCache, false);
        }
    }

    /// <summary>
    /// trackIAP has already checked that the keys read here exist. The same formatted price fills
    /// both revenue and price, and bool.ToString writes validated as "True" or "False".
    /// </summary>
    static void sendEventIAP(Dictionary<string, object> analyticsDictCache, bool validated)
    {
        // https://support.appsflyer.com/hc/en-us/articles/115004481946-Android-In-App-Purchases-Validation-API
        // https://support.appsflyer.com/hc/en-us/articles/115004697985-iOS-In-App-Purchases-Validation-API

        Dictionary<string, string> purchase = new Dictionary<string, string>();
        purchase.Add("af_content_id",   ((string)analyticsDictCache["itemID"]));
        purchase.Add("af_revenue",      ((decimal)analyticsDictCache["localizedPrice"]).ToString("0.00"));
        purchase.Add("af_price",        ((decimal)analyticsDictCache["localizedPrice"]).ToString("0.00"));
        purchase.Add("af_currency",     ((string)analyticsDictCache["isoCurrencyCode"]));
        purchase.Add("af_quantity",     "1"); // Hardcoded because all IAPs are currently one item per purchase
        purchase.Add("af_validated",    validated.ToString());

        AppsFlyer.trackRichEvent("af_purchase", purchase);
    }  

    public static void iapValidationCallback(bool wasValid)
    {

    }

    private void updateAppsFlyerRemoteSettings() 
    {
        // Set before the enable check, so even a disabling update blocks the local path in
        // bootstrapDidComplete.
        remoteSettingsLoaded = true;

        // Main control switch
        enableAppsFlyer = RemoteSettings.GetBool("enableAppsFlyer", EnvironmentController.boolForKey("enableAppsFlyer"));

        // Each remote value falls back to the matching environment flag. Disabling clears both
        // flags, so trackIAP returns at its first check; setupAppsFlyer is not called on this
        // branch.
        if (!enableAppsFlyer) 
        {
            trackIAPs = false;
            validateIAPs = false;
        } 
        
        else 
        {
            trackIAPs = RemoteSettings.GetBool("enableAppsFlyerIAPtracking", EnvironmentController.boolForKey("enableAppsFlyerIAPtracking"));
            validateIAPs = RemoteSettings.GetBool("enableAppsFlyerIAPvalidation", EnvironmentController.boolForKey("enableAppsFlyerIAPvalidation"));
            
            // Runs on every enabling update, even if the SDK was already configured earlier.
            setupAppsFlyer();
        }
    }
}
