// Stand-in for Google's analytics plug-in: prints what it is given and sends nothing.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public string IOSTrackingCode, androidTrackingCode, otherTrackingCode, productName, bundleIdentifier, bundleVersion;

    void Awake()
    {
        Debug.Log("GoogleAnalytics start: " + string.Join(", ", IOSTrackingCode, androidTrackingCode, otherTrackingCode, productName, bundleIdentifier, bundleVersion));
    }
    public void LogScreen(string title)
    {
        Debug.Log("GoogleAnalytics screen: " + title);
    }
}
