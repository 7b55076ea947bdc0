/*
 * Holds two static string-to-string lookup tables shared by all Intelligence instances.
 */
using System.Collections.Generic;

namespace WelreLio.Reasoning
{
    public partial class Intelligence
    {
        /// <summary>
        /// Readonly fixes only the reference; the dictionary's entries can still change.
        /// </summary>
        private static readonly Dictionary<string, string> _primaryMap;
        private static readonly Dictionary<string, string> _secondaryMap;
    }
}
