/*
 * Emphasizes each word of an element by reusing WordMarkerConverter with its own marker string,
 * which the static Decode helper produces when the instance is constructed.
 */
using System;
using ReverseMarkdown;
using ReverseMarkdown.Converters;
using HtmlAgilityPack;

namespace Ixlerio.ExtendedClasses
{
    class AlternateEmphasisConverter : WordMarkerConverter
    {
        /// <summary>
        /// Decode must be static because it runs while the base constructor's arguments are
        /// evaluated, before the instance exists.
        /// </summary>
        public AlternateEmphasisConverter(Converter converter)
            : base(converter, Decode("w", ":\u008Dà\u00800"))
        {
        }
        static string Decode (string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
