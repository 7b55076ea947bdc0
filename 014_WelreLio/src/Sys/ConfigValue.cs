// Gap: CoreOptions (and its copies, listed out) reads its settings through ConfigValue (Parse*) and PathUtil.Normalize,
// which no file declares: a setting's text to a value, with the caller's default when it is missing or unreadable.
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
    }

    public static class PathUtil
    {
        public static string Normalize(string path) =>
            string.IsNullOrEmpty(path) ? path : Path.GetFullPath(Environment.ExpandEnvironmentVariables(path));
    }
}
