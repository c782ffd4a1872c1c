/*
 * A store of named settings, with separate set and get pairs for strings and for bools.
 */
namespace ZentaNo.Interfaces
{
    public interface IUserSettings
    {
        void SetStringSetting(string settingName, string value);

        string GetStringSetting(string settingName);

        void SetBoolSetting(string settingName, bool value);

        bool GetBoolSetting(string settingName);
    }
}
