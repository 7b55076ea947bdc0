/*
 * Lists 78 languages with explicit values 1 to 78, plus Undefined at 0. Because every value is
 * explicit, members can be moved or inserted without shifting the others. Casting an int outside 0
 * to 78 gives an unnamed value that Enum.IsDefined rejects.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    /// <summary>
    /// Enum.GetValues returns these in value order, which here matches declaration order.
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// Zero, so an unset Language field reads as Undefined.
        /// </summary>
        [UmbraPreserve]
        Undefined = 0,
        /// <summary>
        /// Values rise by one from here through Zulu, with no gaps.
        /// </summary>
        [UmbraPreserve]
        Afrikaans = 1,
        [UmbraPreserve]
        Albanian = 2,
        [UmbraPreserve]
        Arabic = 3,
        [UmbraPreserve]
        Armenian = 4,
        [UmbraPreserve]
        Awadhi = 5,
        [UmbraPreserve]
        Azerbaijani = 6,
        [UmbraPreserve]
        Basque = 7,
        [UmbraPreserve]
        Belarusian = 8,
        [UmbraPreserve]
        Bengali = 9,
        [UmbraPreserve]
        Bhojpuri = 10,
        [UmbraPreserve]
        Bosnian = 11,
        [UmbraPreserve]
        Bulgarian = 12,
        /// <summary>
        /// Mandarin takes 13, between Bulgarian and Catalan, so sorting by value does not sort by
        /// name.
        /// </summary>
        [UmbraPreserve]
        Mandarin = 13,
        [UmbraPreserve]
        Cantonese = 14,
        [UmbraPreserve]
        Catalan = 15,
        [UmbraPreserve]
        Croatian = 16,
        [UmbraPreserve]
        Czech = 17,
        [UmbraPreserve]
        Danish = 18,
        [UmbraPreserve]
        Dutch = 19,
        /// <summary>
        /// English is 20, so a stored 20 converts back to English through a plain int cast.
        /// </summary>
        [UmbraPreserve]
        English = 20,
        [UmbraPreserve]
        Estonian = 21,
        [UmbraPreserve]
        Finnish = 22,
        [UmbraPreserve]
        French = 23,
        [UmbraPreserve]
        Galician = 24,
        [UmbraPreserve]
        Georgian = 25,
        [UmbraPreserve]
        German = 26,
        [UmbraPreserve]
        Greek = 27,
        [UmbraPreserve]
        Gujarati = 28,
        [UmbraPreserve]
        Hebrew = 29,
        [UmbraPreserve]
        Hindi = 30,
        [UmbraPreserve]
        Hungarian = 31,
        [UmbraPreserve]
        Icelandic = 32,
        [UmbraPreserve]
        Indonesian = 33,
        [UmbraPreserve]
        Irish = 34,
        [UmbraPreserve]
        Italian = 35,
        [UmbraPreserve]
        Japanese = 36,
        [UmbraPreserve]
        Javanese = 37,
        [UmbraPreserve]
        Kannada = 38,
        [UmbraPreserve]
        Kazakh = 39,
        [UmbraPreserve]
        Konkani = 40,
        [UmbraPreserve]
        Korean = 41,
        [UmbraPreserve]
        Kyrgyz = 42,
        [UmbraPreserve]
        Latvian = 43,
        [UmbraPreserve]
        Lithuanian = 44,
        [UmbraPreserve]
        Macedonian = 45,
        [UmbraPreserve]
        Maithili = 46,
        [UmbraPreserve]
        Malay = 47,
        [UmbraPreserve]
        Maltese = 48,
        [UmbraPreserve]
        Marathi = 49,
        [UmbraPreserve]
        Mongolian = 50,
        [UmbraPreserve]
        Nepali = 51,
        [UmbraPreserve]
        Norwegian = 52,
        [UmbraPreserve]
        Oriya = 53,
        [UmbraPreserve]
        Pashto = 54,
        /// <summary>
        /// Farsi is 55, between Pashto and Polish, another place where value order departs from
        /// name order.
        /// </summary>
        [UmbraPreserve]
        Farsi = 55,
        [UmbraPreserve]
        Polish = 56,
        [UmbraPreserve]
        Portuguese = 57,
        [UmbraPreserve]
        Punjabi = 58,
        [UmbraPreserve]
        Romanian = 59,
        [UmbraPreserve]
        Russian = 60,
        [UmbraPreserve]
        Sanskrit = 61,
        [UmbraPreserve]
        Serbian = 62,
        [UmbraPreserve]
        Sindhi = 63,
        [UmbraPreserve]
        Sinhala = 64,
        [UmbraPreserve]
        Slovak = 65,
        [UmbraPreserve]
        Slovenian = 66,
        [UmbraPreserve]
        Spanish = 67,
        [UmbraPreserve]
        Swedish = 68,
        [UmbraPreserve]
        Tamil = 69,
        [UmbraPreserve]
        Thai = 70,
        [UmbraPreserve]
        Turkish = 71,
        [UmbraPreserve]
        Ukrainian = 72,
        [UmbraPreserve]
        Urdu = 73,
        [UmbraPreserve]
        Uzbek = 74,
        [UmbraPreserve]
        Vietnamese = 75,
        [UmbraPreserve]
        Welsh = 76,
        [UmbraPreserve]
        Yoruba = 77,
        /// <summary>
        /// Zulu, at 78, is the highest value; a new language at 79 or above collides with no
        /// existing number.
        /// </summary>
        [UmbraPreserve]
        Zulu = 78
    }
}
