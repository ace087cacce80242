// Stand-ins for Prime31's Facebook and Twitter plugins for Android, not the plugins themselves:
// sign-in services, so logging in always succeeds here, and what would be posted is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#pragma warning disable CS0067 // the failure events: signing in never fails here

public static class FacebookAndroid
{
    static bool session;

    public static void init(bool printDebugOutput) { }
    public static void logout() => session = false;
    public static bool isSessionValid() => session;
    public static List<object> getSessionPermissions() => session ? new List<object> { "public_profile" } : new List<object>();

    public static void login()
    {
        session = true;
        FacebookManager.OpenSession();
    }

    public static void showDialog(string dialogType, Dictionary<string, string> parameters) =>
        Debug.Log($"facebook dialog {dialogType}: " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
}

public class FacebookError
{
    public string message;
}

public static class FacebookManager
{
    public static event Action<object> graphRequestCompletedEvent;
    public static event Action<FacebookError> loginFailedEvent;
    public static event Action<FacebookError> dialogFailedEvent;
    public static event Action sessionOpenedEvent;
    public static event Action reauthorizationSucceededEvent;

    internal static void OpenSession() => sessionOpenedEvent?.Invoke();
}

public static class TwitterAndroid
{
    static bool loggedIn;

    /// <summary>
    /// The key and secret are ignored here, whereas the Twitter plugin needs them to sign in.
    /// </summary>
    public static void init(string consumerKey, string consumerSecret) { }
    public static bool isLoggedIn() => loggedIn;

    public static void showLoginDialog()
    {
        loggedIn = true;
        TwitterManager.LogIn();
    }

    public static void postStatusUpdate(string status) => Debug.Log("twitter status update: " + status);
}

public static class TwitterManager
{
    public static event Action<string> loginSucceededEvent;
    public static event Action<string> loginFailedEvent;

    internal static void LogIn() => loginSucceededEvent?.Invoke("player");
}
