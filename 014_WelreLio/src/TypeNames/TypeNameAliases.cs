/*
 * Holds two static string-to-string dictionaries that every use of the type shares.
 */
namespace WelreLio.TypeNames
{
    public partial class TypeNameAliases : object
    {
        /// <summary>
        /// Readonly fixes only the dictionary reference, so entries can still be changed.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<string, string> typeDisplayNames;

        static readonly System.Collections.Generic.Dictionary<string, string> keywordAliases;
    }
}
