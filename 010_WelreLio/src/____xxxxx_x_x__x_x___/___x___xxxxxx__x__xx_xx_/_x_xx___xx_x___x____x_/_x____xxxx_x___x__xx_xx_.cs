/*
 * Repairs an item's TypeId reference. Items without a TypeId are skipped, and for the rest the
 * first matching branch decides the outcome. A Kind other than Normal or Type, or a typeId
 * rejected by the context lookup, clears TypeId and marks the item for saving. If the lookup keyed
 * by both typeId and the item's Id returns null, the injected service is called instead. The
 * changed and save flags carry the outcome to a shared tail, which saves when asked, calls two
 * members of context._xxxxx_____x__x____xxx with the item's Id and adds a message to
 * context._xxx_x___x_____x__xx_.
 */
using System;
using System.Collections.Generic;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using Validation = WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;

namespace WelreLio.____xxxxx_x_x__x_x___.___x___xxxxxx__x__xx_xx_._x_xx___xx_x___x____x_
{
    sealed class _x____xxxx_x___x__xx_xx_ : _x__x_x___xxxxxx_xxx__<_xx_xxx_x_xxxxxxx__x_x_>
    {
        /// <summary>
        /// Set by the constructor and used only when the lookup by typeId and item Id returns null.
        /// </summary>
        private readonly __x_x__x_xx_______xxx_ _service;
        public _x____xxxx_x___x__xx_xx_(__x_x__x_xx_______xxx_ service)
        {
            _service = service;
        }
        public override void _xx_x_xxx__xxxx_xx_xx___(_xx_xx_x_xx__x_xxxx__x_ context, _xx_xxx_x_xxxxxxx__x_x_ item)
        {
            // Items with no TypeId have nothing to check and leave the context untouched.
            if (!item.TypeId.HasValue) return;
            Guid typeId = item.TypeId.Value;
            // changed triggers the closing steps, and save also writes the item first. The
            // service-failure path leaves both flags false.
            bool changed = false;
            bool save = false;
            // Checked first: a Kind other than Normal or Type drops the TypeId whatever the type
            // lookup would return.
            if (item.Kind != ___x_xxxx_x_xx_xx__x____.Normal && item.Kind != ___x_xxxx_x_xx_xx__x____.Type)
            {
                Logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x($"{DecodeString("D\u007FqPK[Na", "Ô·\u0017l\u008A¯")}{((___x___xxx__xx___x__xx_)item).Id}{DecodeString("\0OOF\u001C\u00173!=\u007F/)T", "\r`,\u0086\u000E&")}{typeId}{DecodeString(";>GYG\u001A(<o?.D\u0005\u001D\r\u00A0èèµ×ÊÄÕ\u0098ñ©¿¹º\u008EÉ\u009F\u0085ÞRtd~\u000C\tdNN l\u001A\u001EA\u001F\u0006\u001A\u0011¤é÷¹ÓÂÚ\u0095È¬ê¿\u00AD³\u008AÃ", "")}"), 39);
                item.TypeId = null;
                changed = true;
                save = true;
            }
            else if (!context._x_x____x_xxxx____x___x_.__x_x__x__x____x__xx__<_xx_xxx_x_xxxxxxx__x_x_>(typeId))
            {
                // Reached for Normal or Type items whose typeId fails the context lookup, and
                // handled the same way as the Kind case.
                Logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x($"{DecodeString("", "")}{((___x___xxx__xx___x__xx_)item).Id}{DecodeString("Újhc7J\\\\V\u001A\u0008\u000Co", "d#>5f÷\u0085Fi")}{typeId}{DecodeString("\u0098\u009B\u00A0¼¤÷ª\u008D\u0089Ó®{yu7}DB]U5h-3}\u0002\u0004\u0007\u0017ä©®ÁåÓÏ\u0091ñûæº½·\u008EÉ\u0092\u0092Þuh`;VF\u0010YK) }", "Äz\u0089ëâU.a\u0095")}"), 52);
                item.TypeId = null;
                changed = true;
                save = true;
            }
            else if (context._x_x____x_xxxx____x___x_._x_xxx__x_x_xxx_xx__xx__(typeId, ((___x___xxx__xx___x__xx_)item).Id) == null)
            {
                // Reached when typeId passes the first lookup but the lookup by typeId and item Id
                // returns null.
                Logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x($"{DecodeString("z]S6-9,\u007F", "")}{((___x___xxx__xx___x__xx_)item).Id}{DecodeString("", "æÒ\u0093h~°7\u0011")}{typeId}{DecodeString("ni2\"*E\u0018\u001B\u001Fóí¯ÿî\u0084ÅÝ\u0099\u008C®\u00A0¾ü\u0097\u0085Ñ\u008Chb.AeSO\u001F\u0018~f\u0001=5\tI\u0004\u0018^ñäöºõÑßÓ\u009D³¢¾µÀ\u0085\u008BÕ\u009FvnsmEC\0", ">Ç1\u000B\u001A\u0005\\)~")}"), 65);
                // The service gets a one-element list holding typeId, plus the item's Id and
                // _xx___x_xxx_xxxx_x__xx.Type. The explicit cast throws if the returned object is
                // not the list-typed validation result.
                var validationResult = (Validation._xx__x__xx_xx__xxxxxx_<Validation._xxxx_xx_x_x__xx_xx__x<List<Guid>>>)_service._____x__x_x_xxxx_xxx__xx(context.______xxx___xxx_xx_, new List<Guid> { typeId }, ((___x___xxx__xx___x__xx_)item).Id, _xx___x_xxx_xxxx_x__xx.Type);
                if (validationResult.___xxx___xxx__xx______x())
                {
                    // On success the item is not saved here, because its TypeId was not modified
                    // on this path, but the closing steps still run.
                    changed = true;
                    save = false;
                }
                else
                {
                    // On failure the errors are joined into one log entry and neither flag is set,
                    // so nothing further happens for this item.
                    Logger.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x($"{DecodeString("8=aY@V2}n", "6os\u0088Ã=\u0081g")}{((___x___xxx__xx___x__xx_)item).Id}{DecodeString("ni2\"*E\u0018\u0017\n\u001F¼¬î¤òèàÉñ¶®Ô\u008E\u0096\u008EÞþ\u0081¯ÕÎÆö\u0096¡¿ÍÈãÍÎ¸\u0093Ó¿P\0YABB&P[j^:-¸ÊÀáÓÐÔÄ¶µÀÂª¤§¥ÅÂ¸üÀ¯¡¶ÒÕÔßÔÚéÈý¨«ôÞð\u009F", "\u0013%Y<\u009A2y\u00ADH")}{typeId}{DecodeString("8=aY@V2}n", "Ö÷¢¤i(Ir¾h,")}{string.Join(DecodeString("¹Ü\u0087", "ââF\u008D\u008AS\u008Eö\r\u009DpÌàêè_<"), validationResult.Errors)}"), 76);
                }
            }
            if (changed)
            {
                if (save)
                {
                    // Writes the cleared TypeId back, passing true and false where the tombstone
                    // check passes false and false.
                    context._x_x____x_xxxx____x___x_.__xxxx______xx_xx_x_xx_<_xx_xxx_x_xxxxxxx__x_x_>(item, true, false);
                }
                // Gets an array holding only this item's Id, and the parameterless call on the
                // same member follows right after.
                context._xxxxx_____x__x____xxx.__x_x____x_____x_xxxxx_(new[] { ((___x___xxx__xx___x__xx_)item).Id });
                context._xxxxx_____x__x____xxx._xx__xx_xxxxx___xx_x_xx_();
                // One message is added for each changed item, whether or not it was saved.
                context._xxx_x___x_____x__xx_.Add(_xxxx_x_x__xx_x___x____.GetText(DecodeString("9åÿóÐÎÓËÒÎª¾¨ö\u0096\u0088\u009B\u0095\u0097jnEppSJ\\O\u00160 2", ""), 0, false));
            }
        }
        /// <summary>
        /// Same XOR routine as in the tombstone check: the seed comes from the first four key
        /// characters, and character i is XORed with (seed + 7i) % 255.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Static field initializers run before any instance method, so Logger is ready for every
        /// call even though it is declared last.
        /// </summary>
        private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Logger = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(DecodeString("", "'$ûªbªÂÓ\u0087c"));
    }
}
