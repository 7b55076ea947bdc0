/*
 * Base class for the outline-copy commands. Its bool overrides decide when copying applies.
 * CopyOutline does the work for both subclasses, which differ only in the flag they pass.
 * CopyOutline gathers Guids, fetches the matching item, builds an outline object from it, and
 * writes that object's text to the clipboard. It then shows a Success notification. Any exception
 * is shown as an error instead.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Xwt;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x.EditCommands
{
    public abstract class CopyAsTextOutlineCommandBase : _xx_xxxx_xxxxxxxx__xxx_
    {

        /// <summary>
        /// Worked case: with both outer flags set, two Guids in the collection return true at once.
        /// A single Guid returns true only if the second shared flag is also set.
        /// </summary>
        public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
        {
            if(_xx_xxxx_xxxxxxxx__xxx_._x_x__x_xx___xxxx__x____)
            {
                if(_xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x.__xx_x_____xx__xxx_xx_)
                {
                    if(System.Linq.Enumerable.Count<System.Guid>(_xx_xxxx_xxxxxxxx__xxx_._x_____xxx__xxxxx_xxx_x_._____x_____x_x____x_x_x_) > 1 || _xx_xxxx_xxxxxxxx__xxx_.____xxxxx_x__x_____xxxx)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Mirrors the check above so the two overrides stay in step.
        /// </summary>
        public override bool __x_x_xxx___x_x____x__xx(_xxx_x___x_x_x_x_x____ context)
        {
            return _x_x_xxxx__xxxxx_____x(context);
        }

        public void CopyOutline(System.Boolean includeNotes)
        {
            try
            {
                System.Collections.Generic.List<System.Guid> list;
                // An empty collection falls back to the current item's Id, so the list always
                // holds at least one Guid.
                if(_xx_xxxx_xxxxxxxx__xxx_._x_____xxx__xxxxx_xxx_x_._____x_____x_x____x_x_x_.Count == 0)
                {
                    list = new System.Collections.Generic.List<System.Guid>();
                    list.Add(_xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___.Id);
                }
                else
                {
                    // Copying into a new list keeps later changes to the shared collection from
                    // altering this run.
                    list = new System.Collections.Generic.List<System.Guid>(_xx_xxxx_xxxxxxxx__xxx_._x_____xxx__xxxxx_xxx_x_._____x_____x_x____x_x_x_);
                }
                var item = _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx._xxx_xx__xxx_xxxxxxxxx_(list, false).Item;
                var art = new WelreLio._x______xxxx_x_x__x_xx_._xx_____xx___________x_x(_xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx, item);
                // The outline object's method runs, and the static call with false follows, before
                // its text is read for the clipboard.
                art.___x__xxxxxx__x_xx___x_();
                ______xxxxx__x____xxxxxx._xxx_x__x_______x__x___x(false);
                Xwt.Clipboard.SetText(art.___x__xx__x_xx__xx______(includeNotes));
                // The message starts with the Guid count. For three Guids it reads "3", then the
                // decoded separator, then the localized text.
                WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___ m = WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___._x___x_x_____x____x_x__(list.Count.ToString() + CopyAsTextOutlineCommandBase.DecodeString("\u000B", "î4\u001Bìõ\n(Y") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(CopyAsTextOutlineCommandBase.DecodeString("", "¸M¼³êÏ%\u0092\u0008"), 0, false), _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx.____xxxx_x_xx_x__x____, _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx._xxxxx__x__x_x___xxx_x.__xx__xx__x_x_xxx__x_x_, WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Success, WelreLio.___xx_x_x_x_x__xx____x__._x___x_xxx_x__xx_x_x____.Default);
                _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(m);
            }
            catch(System.Exception ex)
            {
                // The exception message is shown beside a localized heading, so a failed copy
                // never escapes this method.
                _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(CopyAsTextOutlineCommandBase.DecodeString("Mb}f}DO\u001F}[/9z\u0018\r\u0019\t#\u0016êùôòÕíÝÄÒ¶", "d\u0082?ÙÍ{§\u0013_Oår"), 0, false), ex.Message);
            }
        }

        /// <summary>
        /// Seed is the sum of the key's first four code points, so keys need four or more
        /// characters. Each character is XORed with (seed + 7·i) mod 255. For example, a seed of
        /// 400 masks index 2 with (400 + 14) mod 255 = 159.
        /// </summary>
        static String DecodeString(System.String encoded , System.String key) { var seed = (((char) (key[0] + (key[1]) + (key[2]) + (key[3])))); char[] chars = encoded.ToCharArray(); for (int i = 0; i < chars.Length; i ++) { chars[i] = (char)((chars[i]) ^ ((seed + (i * 7)) % 255)); } return (new System.String(chars)); }
    }
}
