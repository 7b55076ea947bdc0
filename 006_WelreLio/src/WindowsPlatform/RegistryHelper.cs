// Reads values from the Windows registry for the Windows front end (start, system and install info, settings).
// A missing key or value gives default(T).
using Microsoft.Win32;

namespace WelreLio
{
    internal static class RegistryHelper
    {
        public static T GetValue<T>(RegistryHive hive, RegistryView view, string keyPath, string valueName)
        {
            TryGetValue(hive, view, keyPath, valueName, out T value);
            return value;
        }

        public static T GetValue<T>(RegistryHive hive, string keyPath, string valueName)
        {
            return GetValue<T>(hive, RegistryView.Default, keyPath, valueName);
        }

        public static T ReadValue<T>(RegistryHive hive, string keyPath, string valueName)
        {
            return GetValue<T>(hive, RegistryView.Default, keyPath, valueName);
        }

        public static bool TryGetValue<T>(RegistryHive hive, string keyPath, string valueName, out T value)
        {
            return TryGetValue(hive, RegistryView.Default, keyPath, valueName, out value);
        }

        static bool TryGetValue<T>(RegistryHive hive, RegistryView view, string keyPath, string valueName, out T value)
        {
            using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (var key = baseKey.OpenSubKey(keyPath))
            {
                if (key?.GetValue(valueName) is T found)
                {
                    value = found;
                    return true;
                }
            }
            value = default(T);
            return false;
        }
    }
}
