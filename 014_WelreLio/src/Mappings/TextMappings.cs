/*
 * Holds two static, read-only string-to-string dictionaries shared across this partial class.
 */
using System.Collections.Generic;

namespace WelreLio.Mappings
{
    public partial class TextMappings
    {
        /// <summary>
        /// Readonly fixes only the reference; entries can still be added or removed.
        /// </summary>
        private static readonly Dictionary<string, string> PrimaryMap;
        private static readonly Dictionary<string, string> SecondaryMap;
    }
}
