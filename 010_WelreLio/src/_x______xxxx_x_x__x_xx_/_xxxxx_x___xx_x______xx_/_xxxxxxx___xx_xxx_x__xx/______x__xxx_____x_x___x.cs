/*
 * Checks one item that may point at a source by id and, when the source record cannot be found,
 * detaches the item from it. The item's SourceType picks which entity type is looked up through
 * the context's repository, and any other source type is logged and handled as orphaned. An
 * orphaned item gets SourceId set to null and is passed back to the repository. Its Id is handed
 * to another context member in a one-element array, and a localized text is added to a context
 * collection.
 */
using System;
namespace WelreLio._x______xxxx_x_x__x_xx_._xxxxx_x___xx_x______xx_._xxxxxxx___xx_xxx_x__xx
{
    internal sealed class ______x__xxx_____x_x___x : _xx__x__x__x_xx__xx_xx_x<global::WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxxx___xxx_x_xx___x__x>
    {
        /// <summary>
        /// Created once for the class from a masked name that Decrypt unmasks when the type is
        /// initialized.
        /// </summary>
        private static readonly global::WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger _logger =
            global::WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(Decrypt("¦\u0091dJ}wtJ\u0005qV2\"`\u0011=\u0017\u000B8\u0016\u000BãêæòÖÐ\u009Eãß¶§\u00A0ô¬\u0081\u009C\u0085\u0094kkP{MMAR\\6\u000E$<\u000E\u0013=\u001A\tñéôÜþÒÌýÕ¶¬·¥·\u0091\u0095§\u009Bqb", ""));
        public override void __xx____x_x_x_x___xx_xx_(_x_x_x__xx____xxxx_ context, global::WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxxx___xxx_x_xx___x__x item)
        {
            Guid? sourceId = item.SourceId;
            // Nothing is checked when SourceId is null, so items without a source never reach the
            // lookup or the update below.
            if (null != sourceId)
            {
                bool isOrphan;
                if (global::WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxxx___xxx_x_xx___x__x.__xxx_x__x_____xx____x_.Thought == item.SourceType)
                {
                    global::WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework._x_xx_x_xx_xx_xx__xx_x repository = context.____xx__x_x_____xx_x__x;
                    sourceId = item.SourceId;
                    // The cast cannot fail here because the outer check has already found SourceId
                    // to be non-null.
                    Guid sourceGuid = (Guid)sourceId;
                    // A null result from the lookup for this id marks the item as orphaned, and
                    // any returned record leaves it as it is.
                    isOrphan = null == repository.__x_xxxx_x_xx_xx___x_xx_<global::WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_>(sourceGuid);
                }
                else if (global::WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxxx___xxx_x_xx___x__x.__xxx_x__x_____xx____x_.Link ==
                         item.SourceType)
                {
                    global::WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework._x_xx_x_xx_xx_xx__xx_x repository =
                        context.____xx__x_x_____xx_x__x;
                    sourceId = item.SourceId;
                    Guid sourceGuid = (Guid)sourceId;
                    // Same test as the Thought branch, but against the link entity type, so each
                    // source type is only matched with records of its own kind.
                    isOrphan = null == repository.__x_xxxx_x_xx_xx___x_xx_<global::WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x___________x_x__x__xxx>(sourceGuid);
                }
                else
                {
                    // An unrecognized SourceType is logged with the item's Id and then counted as
                    // orphaned, so its reference is cleared as well.
                    _logger._x___x_x_xxx_xxx_xxx_x(global::WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decrypt("XzpLFGY\u001E\u0006-??\u000F\u000C\u000E\u0004]Áý÷÷Ô\u0087ÝÚÉ±©´ø«\u009F\u009D\u0091Õ#Og}qR\r}\u007Fxi", "cêº\u0004(Ù\"\u008F©{V") + string.Format("{0}", ((global::WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)item).Id) + Decrypt("µ", "æß|Xb(¿Â")));
                    isOrphan = true;
                }
                if (isOrphan)
                {
                    // The message carries both the item's Id and the old source id, which is why
                    // it is written before SourceId is cleared on the next line.
                    _logger._x___x_x_xxx_xxx_xxx_x(global::WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(Decrypt("DoyyMNPJ\u001F\u0003;15\u0016I", " RSAqÕ\u009E*¦nc\u0082¤ÖK") + string.Format(
                        "{0}",
                        ((global::WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)item).Id) + Decrypt("", "") +
                                                string.Format("{0}", ((Guid)item.SourceId)) + Decrypt("", "\u0081bI\u007F!A(¦î)\u0084>ÄC")));
                    // Clearing SourceId before the repository call means the repository receives
                    // the item already detached.
                    item.SourceId = null;
                    context.____xx__x_x_____xx_x__x._xx_x____xxxxxxx__x__xx(item, true, true, false);
                    // The array holds exactly one element, the Id of this item.
                    context.___xxxxxxx___xxxxx_____x.___x___x_xxx_xxxxxxxx_(new[]
                    {
                        ((global::WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)item).Id,
                    });
                    // One localized entry is added to this context collection for every item that
                    // was detached.
                    context._xxxxxx__x_x_xxx_xx____.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("\u001C>\u0012\u000C=\u0015öì÷å÷ÑÕ\u009D÷¨»¼¿³\u0083¨\u0093\u0095dfkwoa]WW4\u0014! .\0\u000F", "øî$LòU*½\u008DA9µÃ"), 0, false));
                }
            }
        }
        /// <summary>
        /// Unmasks a string by XORing each character with (seed + 7 × index) mod 255, where seed is
        /// the 16-bit sum of the key's first four characters. For example, with a seed of 100 the
        /// character at index 3 is XORed with 121. Applying it twice with the same key returns the
        /// input.
        /// </summary>
        private static string Decrypt(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int index = 0; index < chars.Length; index++) { chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255); } return new string(chars); }
    }
}
