/*
 * Stores string and bool settings in the app's default shared preferences, reached through the
 * application context so no activity is needed. Each setter opens an editor, writes one key and
 * commits synchronously. Each getter reads one key.
 */
using Android.App;
using Android.Content;
using Android.Preferences;
using ZentaNo.Interfaces;

namespace ZentaNo.Droid.Implementations
{
    public class UserSettings : IUserSettings
    {
        #region IUserSettings implementation

        public void SetStringSetting(string settingName, string value)
        {

            var prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            ISharedPreferencesEditor prefEditor = prefs.Edit();
            prefEditor.PutString(settingName, value);
            prefEditor.Commit();
        }

        public string GetStringSetting(string settingName)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            // A missing key reads as an empty string.
            return prefs.GetString(settingName, string.Empty);
        }

        public void SetBoolSetting(string settingName, bool value)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            ISharedPreferencesEditor prefEditor = prefs.Edit();
            prefEditor.PutBoolean(settingName, value);
            prefEditor.Commit();
        }

        public bool GetBoolSetting(string settingName)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            // A missing key reads as false, so an unset flag and a stored false look the same.
            return prefs.GetBoolean(settingName, false);
        }
        #endregion
    }
}
