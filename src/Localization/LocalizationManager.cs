/*
 * Passes the key and its fallback straight to Etcetera's Android string lookup.
 */
namespace Localization
{
    public static class LocalizationManager
    {
        public static string getLocalizedString(string key, string defaultValue)
        {
            return EtceteraAndroid.getLocalizedString(key, defaultValue);
        }
    }
}
