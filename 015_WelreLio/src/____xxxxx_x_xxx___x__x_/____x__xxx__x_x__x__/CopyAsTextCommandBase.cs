/*
 * Copies the selected items, or one fallback item when nothing is selected, to the clipboard as
 * plain text. The enable check reads shared static state, and visibility simply repeats that
 * check. CopyAsText does the work: it gathers the ids, asks the brain object for an export result,
 * hands that result to a formatter object, writes the formatted text to the clipboard and posts a
 * success notification. Any exception goes to the error display instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using WelreLio.Data;
using Xwt;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
    public abstract class CopyAsTextCommandBase : _xx__x____xx____xxxxxx
    {
        /// <summary>
        /// The command is enabled only when both outer flags hold and then either more than one
        /// item is selected or the further flag is set; with one selected item and that flag false,
        /// it returns false.
        /// </summary>
        public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
        {
            if (_xx__x____xx____xxxxxx._x__x_x____xx__x_x___x__ && _xx__x____xx____xxxxxx._x__x_xx__x_____x_x_xxx._x_____xx_xx__xxxx_x___x)
            {
                if (_xx__x____xx____xxxxxx._x________xx_x__xxxx_xxx._xxx_x___x_____xxx_xx__x.Count() > 1 || _xx__x____xx____xxxxxx.__x__x______xx__x__xx__)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Visibility follows the enable rule exactly, so the command is hidden whenever it cannot
        /// run.
        /// </summary>
        public override bool _x__xx__x_x__xxx__xxxxxx(_xxxx_xx_xx_xx___x_x context)
        {
            return __x___xxxxxxx_xxx___(context);
        }

        public void CopyAsText(bool option)
        {
            try
            {
                List<Guid> destinations;
                // An empty selection falls back to the single item whose Id is read below, so
                // destinations is never empty when it is exported.
                if (_xx__x____xx____xxxxxx._x________xx_x__xxxx_xxx._xxx_x___x_____xxx_xx__x.Count == 0)
                {
                    destinations = new List<Guid>();
                    destinations.Add(_xx__x____xx____xxxxxx._xx____x__xx__xx___xx___.Id);
                }
                else
                {
                    destinations = new List<Guid>(_xx__x____xx____xxxxxx._x________xx_x__xxxx_xxx._xxx_x___x_____xxx_xx__x);
                }

                var brain = (WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__;
                WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.__x__xx__x___xxx_ result = brain._xxxxx__x__xx____xx_xxxx(destinations, false).Item;

                WelreLio._______x____xxxxx_x_xxxx.__x__xx___x_xx__xx_x_x_x copypaste = new WelreLio._______x____xxxxx_x_xxxx.__x__xx___x_xx__xx_x_x_x(_xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__, result);
                // This call runs on copypaste before any text is requested from it.
                copypaste._x_____x_xxxxx_____x_xxx();

                _xx__x_xx_x_____x_x_xxx._x_xx_x___x_x_x_xx_xxx_x(false);

                // The option flag is passed straight through to the formatter's text method.
                Clipboard.SetText(copypaste._xxx_xx_xx_x__x_____xx_(option));

                // The message begins with the number of exported ids; three selected items give a
                // message starting with 3.
                var notification = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.___x____x_x__xxx_xxxxxxx(
                    destinations.Count.ToString() + Decrypt("~", "]¨U\u0003") + WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decrypt("ÓÀßÀÛ¦\u00ADá\u0093¹\u008D\u009FÜºnxvBuK^UQ4", ""), 0, false),
                    brain.___x___xxxx___xx_xx____,
                    brain._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx,
                    WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Success,
                    WelreLio.__xx__x__x_x__xxxxxx_x_x._x___xx_x_x_x_x___x_xxx.None);
                ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(notification);
            }
            catch (Exception ex)
            {
                // A failure anywhere from the export to the clipboard write is shown with the
                // exception message and is not rethrown.
                ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(
                    WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decrypt("", "Åeö&\u00ADWêÅÂ"), 0, false),
                    ex.Message);
            }
        }

        private static string Decrypt(string text, string key)
        {
            // The key must have at least four characters; their sum, cast to char, seeds the mask.
            char keyA = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] arr = text.ToCharArray();
            for (int i = 0; i < arr.Length; i++)
            {
                // Each mask is (keyA + i*7) % 255 and so lies in 0..254, which means only the low
                // byte of a character changes. XOR is its own inverse, so running the routine
                // again with the same key restores the input.
                arr[i] = (char)(arr[i] ^ ((keyA + i * 7) % 255));
            }
            return new string(arr);
        }
    }
}
