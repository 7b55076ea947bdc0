/*
 * Registered under the id "Edit.ContextCopyThought", the command serializes one item and puts it
 * on the clipboard under a custom format. A success notification follows. Both bool overrides
 * follow one shared flag. The label is built from a localized key, with the current member's text
 * as its argument. A failure during the copy is logged and shown as an error, and it does not
 * propagate.
 */
using System;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using Xwt;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x.EditCommands
{
    [______x_x__xxx___xxx__x_("Edit.ContextCopyThought")]
    public class ContextCopyThoughtCommand : _xx_xxxx_xxxxxxxx__xxx_
    {
        /// <summary>
        /// This override and the next return the same shared flag, so they always agree.
        /// </summary>
        public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
        {
            return _xx_xxxx_xxxxxxxx__xxx_.____xxxxx_x__x_____xxxx;
        }
        public override bool __x_x_xxx___x_x____x__xx(_xxx_x___x_x_x_x_x____ context)
        {
            return _xx_xxxx_xxxxxxxx__xxx_.____xxxxx_x__x_____xxxx;
        }

        public override string ___x___xxxx___xxxx__xx(_xxx_x___x_x_x_x_x____ context)
        {
            // An empty string stands in when the member is null, so the formatted label still
            // receives one argument.
            String text = _xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___ == null ? "" : _xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___._xx_____x_xxxxx_x_x_xxxx;
            // The localization key is the decoded prefix joined with the member value. The text
            // computed above is its only format argument.
            return WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÄáøñÂÄÕ\u0096" , "}YÞÑÎ\u008F") + __x_x_x_xx__x_x__xxx_xxx, new String[] { text});
        }
        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
        {
            // When this member is null the method does nothing, and no notification or error
            // appears.
            if (_xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx != null)
            {
                try
                {
                    // A one-element Guid list holding the current Id is passed with false, and
                    // only the Item of the result is kept.
                    var item = _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx._xxx_xx__xxx_xxxxxxxxx_(new System.Collections.Generic.List<System.Guid>() {_xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___.Id}, false).Item;

                    _xx_xxx_x__x_x____xx__x_._x__xxx_x___xx_x_x_x____(item);
                    // The item is serialized by its own method and stored under the format member,
                    // with true as the third argument.
                    Xwt.Clipboard.SetData(_x__x_x_xx____x____xx_xx.__x____x_xx______xx__x__, item.__xxx_xx__xx__xxx__x_xx_(), true);

                    // Builds a Success notification whose localized text is formatted with the
                    // Name of the same member. The following line then shows it.
                    WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___ n = WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___._x___x_x_____x____x_x__(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("" , "'\u0089ÇQTÑ\u0005Òã±Ñ\u008D¡"), new String[] { _xx_xxxx_xxxxxxxx__xxx_.__x__xx__x_x__xx___x___.Name}), _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx.____xxxx_x_xx_x__x____, _xx_xxxx_xxxxxxxx__xxx_._x___xx___x__xx__xxx__xx._xxxxx__x__x_x___xxx_x.__xx__xx__x_x_xxx__x_x_, WelreLio.___xx_x_x_x_x__xx____x__.__x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Success, WelreLio.___xx_x_x_x_x__xx____x__._x___x_xxx_x__xx_x_x____.Default);
                    _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_.___xxxx__x_xxxxxx_x_x___(n);
                }
                catch (Exception x)
                {
                    // Any exception from the steps above is logged with the code 42 and reported
                    // to the user with its message.
                    Log._xxxxxx_xxx____________x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("×áÃÂÞÁÕ¬¤ñ¯·\u008F\u0081\u0091Û`eaavHJ\u000E\u001B9y-" , "J\u009F\u0005£Öô@7ÊW«"), x), 42);
                    _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._xx__xxxxxxxxx_x_xxx_x__(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false), x.Message);
                }
            }
        }

        /// <summary>
        /// Both bool properties are fixed at false for this command.
        /// </summary>
        public override System.Boolean _xxx__xxxx_xxxx___xxxxx_ {
            get {return false;}
        }

        public override System.Boolean __x______xxxx__x_x_xxx_x {
            get {return false;}
        }
        static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger Log = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(DecodeString(";\u001E\u0018ÆùóðÎ\u0089êÐÏ¨¾¾¨ñ¥\u0082\u0099\u0096bduk1eBZO'1$\u00141\u0015\u0015'\u0012îýèþéçÄßÔ¡©ª" , "örÈ=è"));
        static String DecodeString(System.String encoded , System.String key) { var seed = (((char) (key[0] + (key[1]) + (key[2]) + (key[3])))); char[] chars = encoded.ToCharArray(); for (int i = 0; i < chars.Length; i ++) { chars[i] = (char)((chars[i]) ^ ((seed + (i * 7)) % 255)); } return (new System.String(chars)); }
    }
}
