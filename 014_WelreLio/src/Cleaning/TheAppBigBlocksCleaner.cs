/*
 * Declares two static string-to-string lookup tables, which every instance of this partial class
 * shares.
 */
namespace WelreLio.Cleaning
{
    public partial class TheAppBigBlocksCleaner
    {
        private static readonly System.Collections.Generic.Dictionary<string, string> _primaryLookup;
        private static readonly System.Collections.Generic.Dictionary<string, string> _secondaryLookup;
    }
}
