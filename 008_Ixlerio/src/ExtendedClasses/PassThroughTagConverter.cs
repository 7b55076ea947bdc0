/*
 * Re-emits an element as a tag of the same name around its converted inner HTML, using decoded
 * strings as the delimiters; only the name and inner HTML are read, so attributes are not carried
 * over.
 */
using System;
using System.Security.Cryptography;
using HtmlAgilityPack;
using ReverseMarkdown;
using ReverseMarkdown.Converters;

namespace Ixlerio.ExtendedClasses
{
    class PassThroughTagConverter : IConverter
    {
        private Converter _converter;

        public PassThroughTagConverter (Converter converter)
        {
            this._converter = converter;
        }

        public string Convert(HtmlNode node)
        {
            // Inner HTML goes back through the shared converter, so the children are converted
            // while the element's own tag is kept.
            return Decode("v", "") + node.Name + Decode("v", "²)\u0091Ú0øÕ\n\u001F") + this._converter.Convert(node.InnerHtml) + Decode("\u0091\u009B", "\u0099©\u0014V0xçrmm{(ÑD") + node.Name + Decode("Ä", "®Ú3>\u0014");
        }
        static string Decode(string text, string key)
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
