// Stand-in for Prime31's Etcetera plugin for Android, not the plugin itself: the app's string
// resources (read from res/values/strings.xml beside the assemblies, as Android reads them) and
// native alerts, which are printed and answered by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

public static class EtceteraAndroid
{
    static Dictionary<string, string> strings;

    public static string getLocalizedString(string name, string defaultValue)
    {
        if (strings == null)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "res", "values", "strings.xml");
            strings = File.Exists(file)
                ? XDocument.Load(file).Root.Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value)
                : new Dictionary<string, string>();
        }
        return strings.TryGetValue(name, out var value) ? value : defaultValue;
    }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        EtceteraAndroidManager.buttons = new[] { positiveButton, negativeButton };
        Debug.Log($"alert: {title} / {message} [{positiveButton}] [{negativeButton}]");
    }
}

public static class EtceteraAndroidManager
{
    internal static string[] buttons;

    public static event Action<string> alertButtonClickedEvent;

    // The user answers the open alert with one of its buttons; false when there is no such button.
    public static bool AnswerAlert(string button)
    {
        if (buttons == null || !buttons.Contains(button)) return false;
        buttons = null;
        alertButtonClickedEvent?.Invoke(button);
        return true;
    }
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj) => Debug.Log(obj);
    }
}
