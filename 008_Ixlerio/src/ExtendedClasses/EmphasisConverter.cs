/*
 * Applies WordMarkerConverter's per-word marking with the marker returned by Decode, so each word
 * of the element's text is wrapped in that marker.
 */
using System;
using ReverseMarkdown;
using ReverseMarkdown.Converters;
using HtmlAgilityPack;

namespace Ixlerio.ExtendedClasses
{
    class EmphasisConverter : WordMarkerConverter
    {
        /// <summary>
        /// Decode is static because it is called while the base constructor's arguments are
        /// evaluated.
        /// </summary>
        public EmphasisConverter(Converter converter)
            : base(converter, Decode("Þ", "¼á{\u0086)ðB^L&\u0098~)"))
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
