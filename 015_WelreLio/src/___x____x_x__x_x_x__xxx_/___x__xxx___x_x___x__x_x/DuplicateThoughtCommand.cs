/*
 * Defines a command that duplicates the current thought and records a link between the original
 * and the copy. It is available and enabled under the same test, which excludes thoughts of kind
 * Type and Tag. Running it copies the item by Id and hands the copy to two follow-up calls. It
 * then builds a relation model of kind Duplicate and passes it on. Any exception in these steps is
 * logged and reported with its message instead of propagating.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxxx_xx_x_._x_x_x_x___xx_xxx_xxxx;
using WelreLio.___x__xxx___x_x___x__x_x;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Thought.DuplicateThought")]
    public class DuplicateThoughtCommand : _xxxxxxx_x__xxxx___xx
    {
        /// <summary>
        /// A single logger shared by all instances, named by a decoded string.
        /// </summary>
        private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(DecodeString("", "Äë\u008B\u008DeÇ"));

        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context)
        {
            // Both base flags must hold, and the current item, read as a thought model, must be of
            // neither the Type kind nor the Tag kind.
            return _xxxxxxx_x__xxxx___xx.____xx__xxx_xxx_x______ && _xxxxxxx_x__xxxx___xx.______x_x_xxxxxx______xx && (_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x as WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx).Kind != WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Type && (_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x as WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx).Kind != WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Tag;
        }

        public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context)
        {
            // Enabled exactly when available, so the two checks never disagree for this command.
            return __x__x_x_____x____x_xxx_(context);
        }

        /// <summary>
        /// The same XOR scheme as the delete command's helper. With a seed of 300, index 2 uses
        /// (300 + 14) % 255 = 59. Because XOR is its own inverse, applying it twice with the same
        /// key restores the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public override string ___x_xxxx___x_x_xxxx__x(_xx___xxxx_xx_x___x____ context)
        {
            // The text key is a decoded prefix joined with a base field, and no arguments are
            // substituted.
            return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("\u0007$?4\u0001\t\n[", "ÉvU®¶ï") + ___x_x_______x_xxx_xxxxx, 0, false);
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
        {
            try
            {
                // The cast assumes the current item is a thought model; if it is not, the cast
                // exception is caught below like any other failure.
                WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thoughtModel = (WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx)_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x;
                // The copy call takes a list holding only the original Id plus a true flag, and
                // only the returned Item is kept.
                WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xx_xx__xxxx________xxxx item = _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._xxxxxxxx_xxxxxx__x___xx(new List<Guid>
                {
                    ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)thoughtModel).Id
                }, true).Item;
                _x_x__x_xx__xxxxx_xx_.__x_____xx_xx___xxx__xx(item);
                // The original item and a value taken from the copy are passed together, so this
                // step must come after the copy exists.
                ___xx__x_xx____x___xxx_x._x_x_xx_xxx__xxx_xxxx_xx(_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x, item.____xx_xxx___xx______x_(), true);
                // The relation is built from looked-up text, two properties of the shared object
                // and kind Duplicate, which ties the copy back to its source.
                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx externalLinkRelationModel = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xxx_xxxxxxx_x_x_____x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("\u00045$-\u0004\u000B\u0016TÄìæâ³àÞÂÕ©¤¯¡¹·\u0082\u009E\u008Dgoz", ""), 0, false), _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.____x_xxxx_____xxx_xxxx_, _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x_x___xx__x__x__xxx__x._x_x_x__x_xx____xx__xxx_, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Duplicate, WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.None);
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(externalLinkRelationModel);
            }
            catch (Exception ex)
            {
                // Any failure above is logged with the exception as the format argument and the
                // value 50. It is then passed, with looked-up text and the exception message, to a
                // second call, and nothing is rethrown.
                Logger._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("", "ÓR×ÛHÙv!\u0018ðXË;\u00077k)"), new object[]
                {
                    ex
                }), 50);
                _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "M\u0098Ï,ï[-|\u0095{"), 0, false), ex.Message);
            }
        }
    }
}
