/*
 * The program's settings, kept per user between starts and shown in ManagerForm's 参数管理 tab.
 */
using System.ComponentModel;
using System.Configuration;

namespace HandyProcess.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("False"), Description("记住用户名")]
        public bool Storage
        {
            get { return (bool)this["Storage"]; }
            set { this["Storage"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue(""), Description("记住的用户名")]
        public string Username
        {
            get { return (string)this["Username"]; }
            set { this["Username"] = value; }
        }
    }
}
