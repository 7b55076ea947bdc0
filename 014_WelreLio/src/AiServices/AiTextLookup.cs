/*
 * Holds two private static string-to-string lookup tables shared by every instance.
 */
using System.Collections.Generic;

namespace WelreLio.AiServices {
    public partial class AiTextLookup {
        /// <summary>
        /// Readonly fixes only the reference, so entries can still change.
        /// </summary>
        private static readonly Dictionary<string, string> _primaryLookup;

        private static readonly Dictionary<string, string> _secondaryLookup;
    }
}
