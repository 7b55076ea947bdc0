/*
 * Scans text for inline image markup and turns each match into an item of three positioned
 * substrings: the whole match, the alt text and the URL. FindImages walks the text left to right
 * with IndexOf. ReplaceImages passes that list, together with the caller's replacer, to a static
 * method of the base class. Both methods are static and keep no state.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
{
    public class MarkdownImageFinder : __xx____x_xx__x_xx____x_
    {
        /// <summary>
        /// Returns matches in order of position, or an empty list when nothing matches. Once any of
        /// the three searches finds nothing the scan stops, so later text is not examined.
        /// </summary>
        public static List<__xx____x_xx__x_xx____x_.____x__x__x_xx_x__xx__xx> FindImages(string text)
        {
            List<__xx____x_xx__x_xx____x_.____x__x__x_xx_x__xx__xx> list = new List<__xx____x_xx__x_xx____x_.____x__x__x_xx_x__xx__xx>();

            int index = 0;

            while (true)
            {
                // Chercher la prochaine occurrence de ![...](...)
                int imgStart = text.IndexOf(Decode("\u008Eí", "¼z¶ÁU"), index);
                if (imgStart == -1)
                {
                    break;
                }

                // Trouver le ] qui ferme l'alt text
                int bracketCloseAlt = text.IndexOf(Decode("\u0006J", ""), imgStart);
                if (bracketCloseAlt == -1)
                {
                    break;
                }

                // Trouver le ) qui ferme les parenthèses
                int parenClose = text.IndexOf(Decode("Ø", ""), bracketCloseAlt);
                if (parenClose == -1)
                {
                    break;
                }

                // Vérifier que le ] et le ( ne sont pas sur des lignes différentes
                int newlineBetweenAltAndUrl = text.IndexOf('\n', imgStart);
                if (newlineBetweenAltAndUrl > imgStart && newlineBetweenAltAndUrl < parenClose)
                {
                    // Il y a un retour à la ligne entre ![alt] et (, ce n'est pas une image
                    index = imgStart + 1;
                    continue;
                }

                // Vérifier aussi qu'il n'y a pas de parenthèse ouvrante dans l'URL
                int parenInUrl = text.IndexOf('(', bracketCloseAlt + 2);
                if (parenInUrl > bracketCloseAlt + 2 && parenInUrl < parenClose)
                {
                    index = imgStart + 1;
                    continue;
                }

                // Each part is built from a start offset and the substring starting there. With
                // imgStart 0, bracketCloseAlt 5 and parenClose 12, the parts are 13 characters
                // from 0, 3 characters from 2 and 5 characters from 7.
                __xx____x_xx__x_xx____x_.____x__x__x_xx_x__xx__xx item = new __xx____x_xx__x_xx____x_.____x__x__x_xx_x__xx__xx(
                    new __xx____x_xx__x_xx____x_._xx_xxx____x_x__xx__xx_x[]
                    {
                        new __xx____x_xx__x_xx____x_._xx_xxx____x_x__xx__xx_x(imgStart, text.Substring(imgStart, parenClose - imgStart + 1)),
                        new __xx____x_xx__x_xx____x_._xx_xxx____x_x__xx__xx_x(imgStart + 2, text.Substring(imgStart + 2, bracketCloseAlt - (imgStart + 2))),
                        new __xx____x_xx__x_xx____x_._xx_xxx____x_x__xx__xx_x(bracketCloseAlt + 2, text.Substring(bracketCloseAlt + 2, parenClose - (bracketCloseAlt + 2)))
                    });
                list.Add(item);

                // Resumes after the closing character, so matches never overlap.
                index = parenClose + 1;
            }

            return list;
        }

        /// <summary>
        /// Finds all images in the whole text first; maxCount and startIndex are passed through
        /// unchanged to the base method.
        /// </summary>
        public static string ReplaceImages(string text, Func<__xx____x_xx__x_xx____x_.____x__x__x_xx_x__xx__xx, string> replacer, int maxCount = -1, int startIndex = 0)
        {
            return __xx____x_xx__x_xx____x_.___xxxxx_x______xx_xxx_x(text, FindImages(text), replacer, maxCount, startIndex);
        }

        /// <summary>
        /// Same XOR as in the registry: each character is XORed with (key + 7·i) mod 255, with key
        /// the char sum of the first four seed characters.
        /// </summary>
        private static string Decode(string text, string seed)
        {
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
