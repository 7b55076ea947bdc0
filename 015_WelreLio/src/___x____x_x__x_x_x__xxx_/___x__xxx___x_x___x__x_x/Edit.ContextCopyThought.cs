/*
 * Copies one item to the clipboard as data and confirms this with a message. The command is
 * enabled and visible whenever ____xx__xxx_xxx_x______ is true, and both overridden flags are
 * fixed to false. Its label fills a localized text with the item's name. On execution it loads the
 * item by its id and passes it to __x_____xx_xx___xxx__xx. It then stores the result of
 * ____xx_xxx___xx______x_ on the clipboard under __xx__x_x_xx_xx_x__x_x_x and posts a
 * confirmation. Failures are logged and also shown to the user.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Edit.ContextCopyThought")]
    public class ContextCopyThoughtCommand : _xxxxxxx_x__xxxx___xx
    {
        public override bool _x____xx_xxx_xxxxx___xx => false;

        public override bool __xx_xx_____x_x_xxxx__x => false;

        private static readonly ILogger Logger = _xx_x_x__xxx____x_x__.GetLogger(Decode("\u0011$6\u0018\u0013\t\u0006\u0018SÀîáòÔÈÞ\u009Bÿ¬§¼¹±\u0082\u009EÚ¸lde}gRn[K;\u001D88+\u0002\u0004\u00079îåâ÷óÀ", "éyíóÞ×¹~Uá\u009AYås"));

        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ parameter)
        {
            return ____xx__xxx_xxx_x______;
        }

        public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ parameter)
        {
            return ____xx__xxx_xxx_x______;
        }

        public override string ___x_xxxx___x_x_xxxx__x(_xx___xxxx_xx_x___x____ parameter)
        {
            // A null _x__x____x____x_xx___x yields an empty name, so the label is still built.
            var name = _x__x____x____x_xx___x == null ? "" : _x__x____x____x_xx___x._xx___x_xx_xxx__xxx_xx__;
            // The text key is a decoded prefix joined with ___x_x_______x_xxx_xxxxx, and the name
            // is its single format argument.
            return _x___xx__x_____x__xxxxxx.GetText(Decode("éÞÕÒ§£°õ", "") + ___x_x_______x_xxx_xxxxx, new[] { name });
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ parameter)
        {
            // When _x_xx____xxx__xx___x__xx is null the command does nothing and shows no message.
            if (_x_xx____xxx__xx___x__xx != null)
            {
                try
                {
                    // The item is loaded through a list that holds only the current item's id.
                    var thought = _x_xx____xxx__xx___x__xx._xxxxxxxx_xxxxxx__x___xx(new List<Guid> { _x__x____x____x_xx___x.Id }, false).Item;
                    _x_x__x_xx__xxxxx_xx_.__x_____xx_xx___xxx__xx(thought);
                    Clipboard.SetData(_xxxxx_____x_xxxx___x.__xx__x_x_xx_xx_x__x_x_x, thought.____xx_xxx___xx______x_(), true);
                    // The name comes from a direct cast to __xx_xxxxxxxxx_xxxx_xxxx, so an item of
                    // another type throws InvalidCastException, and the catch below handles it.
                    var message = _x__x_xx___xx_xxx_xx__xx._xxx_xxxxxxx_x_x_____x_(_x___xx__x_____x__xxxxxx.GetText(Decode("GtklGJQ\u0015\u0007-9#p&\u0003\u001D\u000EäðûÕòÔÒæÑ¯²©½¨", ""),
                        new[] { ((__xx_xxxxxxxxx_xxxx_xxxx)_x__x____x____x_xx___x).Name }), _x_xx____xxx__xx___x__xx.____x_xxxx_____xxx_xxxx_,
                        _x_xx____xxx__xx___x__xx._x_x___xx__x__x__xxx__x._x_x_x__x_xx____xx__xxx_,
                        _x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x.Attention, _x_x___xxxx__xx____xx_x_.Copy);
                    _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__._xxx______xxx_____xxxxx_(message);
                }
                catch (Exception ex)
                {
                    // The exception is logged before it is shown, so the log keeps it even if the
                    // display step fails.
                    Logger._____xx___xx_x_x_xx_x_x_(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("BvvyS^XWQf:<2\u000E\u000CP\u0014\u0011õõúôÆ\u0092\u008FÍ\u008D¹", ""), new object[] { ex }), 42);
                    _xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_(_x___xx__x_____x__xxxxxx.GetText(Decode("", "x\u0019§\u009C>úØ"), 0, false), ex.Message);
                }
            }
        }

        /// <summary>
        /// This is the same char-wise XOR with (seed + i * 7) % 255 used by the other commands.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
