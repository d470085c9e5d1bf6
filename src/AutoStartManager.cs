using System;
using Microsoft.Win32;

namespace ZenveFen
{
    /// <summary>
    /// "Start with Windows": the current user's Run key holds the program's path under the name
    /// ZenveFen.
    /// </summary>
    public static class AutoStartManager
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string ValueName = "ZenveFen";

        public static bool IsAutoStartEnabled()
        {
            using RegistryKey? key = Registry.CurrentUser.OpenSubKey(RunKey);
            return key?.GetValue(ValueName) != null;
        }

        public static void SetAutoStart(bool enable)
        {
            using RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey);
            if (enable)
                key.SetValue(ValueName, "\"" + Environment.ProcessPath + "\"");
            else
                key.DeleteValue(ValueName, false);
        }
    }
}
