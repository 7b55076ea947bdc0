// Gap: CoreOptions, BootstrapSettings, WMCoreSettings and CoreConfig (as UtilMethods) read their settings through
// ConfigValue (Parse*/To*) and PathUtil.Normalize (BootstrapSettings: PathUtility.NormalizePath; CoreConfig:
// Paths.GetFullPath), which no file declares: a setting's text to a value, with the caller's default when it is
// missing or unreadable.
global using UtilMethods = WelreLio.Sys.ConfigValue;
using System;
using System.IO;

namespace WelreLio.Sys
{
    public static class ConfigValue
    {
        public static bool ParseBool(string value, bool defaultValue) => bool.TryParse(value, out bool result) ? result : defaultValue;

        public static int ParseInt(string value, int defaultValue) => int.TryParse(value, out int result) ? result : defaultValue;

        public static long ParseLong(string value, long defaultValue) => long.TryParse(value, out long result) ? result : defaultValue;

        public static T ParseEnum<T>(string value) where T : struct, Enum => Enum.TryParse(value, true, out T result) ? result : default;

        public static bool ToBool(string value, bool defaultValue) => ParseBool(value, defaultValue);

        public static int ToInt(string value, int defaultValue) => ParseInt(value, defaultValue);

        public static long ToLong(string value, long defaultValue) => ParseLong(value, defaultValue);

        public static T ToEnum<T>(string value) where T : struct, Enum => ParseEnum<T>(value);
    }

    public static class PathUtil
    {
        public static string Normalize(string path) =>
            string.IsNullOrEmpty(path) ? path : Path.GetFullPath(Environment.ExpandEnvironmentVariables(path));
    }

    public static class PathUtility
    {
        public static string NormalizePath(string path) => PathUtil.Normalize(path);
    }
}

namespace WelreLio.Core.Connection
{
    public enum ConnectionMode
    {
    }
}

namespace WelreLio.AppCore.Configuration
{
    public static class Paths
    {
        public static string GetFullPath(string path) => WelreLio.Sys.PathUtil.Normalize(path);
    }
}
