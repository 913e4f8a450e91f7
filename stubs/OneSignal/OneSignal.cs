// A plain stand-in for the OneSignal push SDK, not the real thing: no network and no pushes.
// It keeps what it was given, so that a test can read it.
using System.Collections.Generic;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    public static string AppId, GoogleProjectNumber;
    public static NotificationReceived Handler;
    public static bool InAppAlerts;

    public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate = null)
    {
        AppId = appId;
        GoogleProjectNumber = googleProjectNumber;
        Handler = inNotificationDelegate;
    }

    public static void EnableInAppAlertNotification(bool enable) => InAppAlerts = enable;
}
