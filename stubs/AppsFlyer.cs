// Stand-in for the AppsFlyer attribution SDK (not rebuilt): each call the project makes is recorded
// as one readable line in AppsFlyer.calls and printed.
using System.Collections.Generic;
using System.Linq;

public static class AppsFlyer
{
    public static readonly List<string> calls = new List<string>();

    /// <summary>
    /// The SDK sends these calls on to its service, but this stub only keeps each one as a line in
    /// calls and prints it.
    /// </summary>
    static void record(string line)
    {
        calls.Add(line);
        System.Console.WriteLine("[AppsFlyer stand-in] " + line);
    }

    static string describe(Dictionary<string, string> values) => string.Join(",", values.Select(p => p.Key + "=" + p.Value));

    public static void setAppsFlyerKey(string key) => record("setAppsFlyerKey " + key);
    public static void setIsDebug(bool shouldEnable) => record("setIsDebug " + shouldEnable);
    public static void setAppID(string appleAppId) => record("setAppID " + appleAppId);
    public static void init(string devKey, string callbackObject) => record("init " + devKey + " " + callbackObject);

    public static void createValidateInAppListener(string aObject, string callbackMethod, string callbackFailedMethod)
    {
        record("createValidateInAppListener " + aObject + " " + callbackMethod + " " + callbackFailedMethod);
    }

    public static void validateReceipt(string publicKey, string purchaseData, string signature, string price, string currency, Dictionary<string, string> extraParams)
    {
        record("validateReceipt " + publicKey + " " + purchaseData + " " + signature + " " + price + " " + currency + " " + describe(extraParams));
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        record("trackRichEvent " + eventName + " " + describe(eventValues));
    }
}
