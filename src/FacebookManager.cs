/*
 * Keeps the Facebook SDK initialized, reports app activation on startup and on every resume, and
 * logs continue and purchase events for AnalyticsManager.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
    private void Awake()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            // Init completes asynchronously, so ActivateApp runs in its callback once the SDK is
            // ready.
            FB.Init(delegate
            {
                FB.ActivateApp();
            }, null, null);
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // pauseStatus is false when the app resumes; pausing logs nothing.
        if (!pauseStatus)
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                FB.Init(delegate
                {
                    FB.ActivateApp();
                }, null, null);
            }
        }
    }

    public void ContinueUsed()
    {
        FB.LogAppEvent("continueUsed", 1, null);
    }

    public void PurchaseIAP(string id, decimal price, string currencyCode)
    {
        var parameters = new Dictionary<string, object>();
        parameters["purchase_id"] = id;
        // The decimal price is cast to float for LogPurchase, and the product id travels as
        // purchase_id.
        FB.LogPurchase((float)price, currencyCode, parameters);
    }
}
