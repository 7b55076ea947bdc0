/*
 * Holds two static string-to-string dictionaries shared across every part of TextMaps.
 */
using System.Collections.Generic;

namespace WelreLio.Internal
{
    public partial class TextMaps
    {
        /// <summary>
        /// Readonly fixes only the references after static initialization; dictionary entries stay
        /// mutable.
        /// </summary>
        private static readonly Dictionary<string, string> PrimaryMap;
        private static readonly Dictionary<string, string> SecondaryMap;
    }
}
