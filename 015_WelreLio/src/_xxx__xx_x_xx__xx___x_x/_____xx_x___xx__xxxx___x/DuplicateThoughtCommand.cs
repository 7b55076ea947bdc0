/*
 * Exports the active thought by its Id, passes the export to two helpers (the second also receives
 * the active thought), and then posts a transient Success notification. The command is offered
 * only when two base flags hold and the active thought's kind is neither Type nor Tag, and the
 * second check reuses the first. A failure anywhere in that sequence is logged and shown to the
 * user rather than thrown.
 */
namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
    using System;
    using System.Collections.Generic;

    [_x_xx_xxx____x__xxxx_xxx("Thought.DuplicateThought")]
    public class DuplicateThoughtCommand : _______xxxx____x_xxx____
    {
        private static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Logger =
            WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(DecodeString("", "\u0006M\u0018ÞQ"));

        public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x context)
        {
            // Both casts read Kind from the same active thought, so Type and Tag kinds are
            // excluded only after both flag checks pass.
            return _______xxxx____x_xxx____.___x_x_x_xxxxxx__xxxx__
                && _______xxxx____x_xxx____._x__x__xx_xxxxx__xx_
                && ((object)_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx as WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____).Kind != WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Type
                && ((object)_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx as WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____).Kind != WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Tag;
        }

        public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x context)
        {
            // Delegates to the first check so the two always agree.
            return ___x_x_x_xxx_xx_x_x__xx_(context);
        }

        public override string __xxxxxx_xx____xx__xxx_(____x____xx____x_x_xxx_x context)
        {
            return WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÉþõòÇÃÐ\u0095", "PÁ'Q{¡®_k÷Ç") + __x_xxx__xxx______xxx_xx, 0, false);
        }

        protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x context)
        {
            try
            {
                var thought = (WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____)(object)_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx;
                // The export takes a one-element Id list and a true flag, and only its Item is
                // kept for the steps below.
                var exportedThoughts = _______xxxx____x_xxx____._xx__x___xxxx_xx___x._xx___x_x___x_xxx__x____(new List<Guid> { ((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)thought).Id }, true).Item;
                _xx__x_xx_xx_xx___xxx_x_._xx__x_x__xxx___xxxx__x(exportedThoughts);
                // Needs the export from the line above, together with the active thought itself.
                ___xxx_x_xx__xx___xx__x_._xx__x___xx_xxxx_x_x_x_(_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx, exportedThoughts._x_xxxx_xxx__x_xxxx_xx__(), true);

                // Uses the same message value that SetKeepVisibleWhenParent stores as BrainId on
                // new records.
                var notification = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx.___xxx_xxxx_xx____x___xx(
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÒÃÞÇÚ¥¬þ\u0092º\u008C\u0098Ý¾wy|~}DXVn)':15\u0010", "Ñ\u0094²\u0086\nuEZ9ªä"), 0, false),
                    _______xxxx____x_xxx____._xx__x___xxxx_xx___x.___x_x______x_x__x,
                    _______xxxx____x_xxx____._xx__x___xxxx_xx___x._x_xxx___xxx_xx_xx_x___.__x__xxx__xxx__xxxx___x,
                    WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Success,
                    WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___xx_xx___x_x__.Transient);
                ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(notification);
            }
            catch (Exception ex)
            {
                // Logs with the exception as a format argument and the value 40, then shows the
                // exception message to the user; the exception is not rethrown.
                Logger._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("äÐÌÓÍ°¢½·À\u0090\u0086\u009C\u0090a+qvP^G[[yj*h\"", "\u0008ÔÆý\u0086"), new object[] { ex }), 40);
                ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "GUéËÒ>Ö"), 0, false), ex.Message);
            }
        }

        private static string DecodeString(string value, string key)
        {
            // The seed is the sum of the key's first four characters, so the key needs at least
            // four; each character is XORed with (seed + index * 7) % 255.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }
}
