/*
 * Static helpers for this partial class that update flags on a shared static type, gate and
 * perform application shutdown, and resolve an account record from an entry's identifier. The
 * shutdown method runs the confirmation check first and stops when it returns false. Otherwise it
 * forwards its five options, logs a banner over a separator line of matching length, and exits the
 * Xwt application. The account-type lookup and the entry action run the same two-step query on the
 * entry's identifier. Both catch every exception and log it with that identifier instead of
 * rethrowing.
 */
using System;
using System.Linq;
using System.Text;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.__xx__x___x_xxxx____x_x;
using Xwt;
using WelreLio;
using static WelreLio.__xxxx_x__xx_x_xx_x_x___._xx_xxxx__x____x___xx_xxxx;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.SLog;
using WelreLio.__xx__x___x_xxxx____x_x._xx_x_x_xxx__x_xxxx_xxx_;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public partial class __x____x__x_xx_xxxx_xxx
    {
        public static bool _xx___x_x_xxx_x____xxxxx { get; private set; }

        /// <summary>
        /// Calls a method on the instance resolved for the generic type argument, then clears one
        /// static flag and stores state in another. The optional follow-up call therefore runs only
        /// after both fields hold their new values.
        /// </summary>
        public static void __x____xxxx_x_x__x___xx(bool state, bool runFollowUp)
        {
            _xxxxx__xx_x___x_xxx__x_._x__x_xxxxx___x_x__xx_xx<WelreLio.__xx__x___x_xxxx____x_x.__x_xxx__xx_x__x_x__xxx>()._xxx_xxx_x_x_xx__x___x_();
            ____xx____xx_x__xxx_x.__x_x_xxx_x_x_________xx = false;
            ____xx____xx_x__xxx_x._x__xx_xxxxxx_xx_x_x___x = state;
            if (runFollowUp)
            {
                ________x__xx_x_xx__xx_.__xx_x__x___x_xxxxx_____();
            }
        }

        /// <summary>
        /// Returns true straight away when the condition is false. Otherwise it returns true only
        /// when the call at the inner if returns exactly the first label, so any other result
        /// counts as a refusal.
        /// </summary>
        public static bool _x__xx_x____x__xxxxx__()
        {
            if (__xx____xx_x_x____xxx_x._xxx_x_x_xxxxxxxxxxx_xx_())
            {
                // The first label is kept in a variable because it is both offered as a choice and
                // used as the value the result is compared against with string equality.
                string GetValue = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xxx_xx_x_xxx_xxxxx_xx_x("絁縩繁繿縨緬絤絫緦緸", ";9uÜcfg\u0013I\u0007E"), 0, false);
                string Message = __xx____xx_x_x____xxx_x._xx_x_xxxx___x_xx_x__x_();
                if (__xxxx_x_xxx_xxxx____x_.__xxxx_x___x__x___xx_xxx(
                        WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xxx_xx_x_xxx_xxxxx_xx_x("]IFBZ[m\u001A#7<\u0003\u001E\u00077ëïõðëÄÞ×\u0094\u0095¡»º¸", "òk\u009B\u001F'"), 0, false),
                        string.Format(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xxx_xx_x_xxx_xxxxx_xx_x("O{xLHI\u001Bl1%2=,\u0015!\u001D\u001DçîåöìÁ\u0082ãÈ®¥¿¢", "\u001DJ_DìÝ(6Ü!(L\u009E"), 0, false), (object)Message),
                        new string[] { GetValue, WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_xxx_xx_x_xxx_xxxxx_xx_x("", "ÙËµú¦1Kv2"), 0, false) }) != GetValue)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false and leaves the application running when the confirmation check fails. The
        /// null-conditional call above still runs first, and is skipped only when that field is
        /// null.
        /// </summary>
        public static bool ___xx_x_x__xxxxxxx___x(bool option1, bool omitSuffix, bool option3, bool option4 = true, bool option5 = false)
        {
            ____x__xx_xxxxx___x_x_?._xx____xx__xx__x_x___x_();
            if (!_x__xx_x____x__xxxxx__())
            {
                return false;
            }
            __xxxx__x__x_x___x__xxxx(option1, omitSuffix, option3, option4, option5);
            string suffix, banner;
            // With omitSuffix true the suffix is empty, so the banner, and the separator line
            // built from its length, are shorter.
            suffix = omitSuffix ? "" : _xxx_xx_x_xxx_xxxxx_xx_x("－：：－偟傕伣笇久歨仜阡攳攼", "\u0004ôÇYØaa\u0013Êµq");
            // The banner embeds the entry assembly's version, formatted through string.Format.
            banner = _xxx_xx_x_xxx_xxxxx_xx_x("筥筦筣筽簗簦簨箙筏", "̹p") + string.Format("{0}", System.Reflection.Assembly.GetEntryAssembly().GetName().Version) + _xxx_xx_x_xxx_xxxxx_xx_x("\u0002", "õ\rÃd¹\u009CúÖ") + suffix + _xxx_xx_x_xxx_xxxxx_xx_x("J\u0006\u0019\u000C¦þáøÁÌÃÄØ°\u00A0¿£Á\u008B\u0083\u0099\u008E`h=", "\u009Bu\u009C¼\u001BeÛ");
            System.Text.StringBuilder StringBuilder = new System.Text.StringBuilder();
            // Appends the separator once per banner character. If the separator is one character,
            // a 30-character banner yields a 30-character line under it.
            for (int i = 0; i < banner.Length; i++)
            {
                StringBuilder.Append(_xxx_xx_x_xxx_xxxxx_xx_x("/", "ûhXOðu\u0098\u009DË÷g6\u007F"));
            }
            // Logs the banner and the separator line as one message, passing the trailing integer
            // through unchanged, before the exit below.
            _x_x__xxx____xxxxx_x_xx._xx__x__x__xx_xx_xxxx_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(_xxx_xx_x_xxx_xxxxx_xx_x("ì", "D.ô\u007F\u0012löª") + banner + _xxx_xx_x_xxx_xxxxx_xx_x("3", "") + StringBuilder.ToString() + _xxx_xx_x_xxx_xxxxx_xx_x("}t\u008F", "{¹@\u0002Lv"), System.Array.Empty<object>()), 461);
            // Exit is requested only after the log call returns. The method then reports true to
            // its caller.
            Xwt.Application.Exit();
            return true;
        }

        /// <summary>
        /// Maps to Unknow both for a null argument and for any case where FindAccount yields null,
        /// which includes lookups that threw.
        /// </summary>
        public static WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_x_x_xx__x___xxxx_xxx_ _xx__x_xxx___xxx__xxxx(WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x.___xx___xxx__x___xxxxx_x HeyPaser)
        {
            if (HeyPaser != null)
            {
                var Plase = FindAccount(HeyPaser);
                if (Plase != null)
                {
                    return Plase.AccountType;
                }
            }
            return WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_x_x_xx__x___xxxx_xxx_.Unknow;
        }

        /// <summary>
        /// A null argument returns null without querying. An exception is logged with the
        /// identifier and also ends in null, so callers cannot tell a failure from a miss.
        /// </summary>
        private static WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.__xxx_xx_x_xxxx_xx_xx FindAccount(WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x.___xx___xxx__x___xxxxx_x SaveID)
        {
            if (SaveID == null)
            {
                return null;
            }
            try
            {
                // Queries by the entry's identifier and then applies a second call with a static
                // argument. Item is read only after the predicate on the result returns true.
                var Tmp = ________x__xx_x_xx__xx_._xxx_x_xx_xx_xxx__x__x(SaveID._xx__x_x_x___x_xx_x___x_)._xx_x_xxxxx__x_x_x__xxx_(_x_x___xxxxxx_x_x____xx_._x________xx_x__xx_x);
                if (Tmp._x__xxxx___x_xxx__xxx__())
                {
                    return Tmp.Item;
                }
            }
            catch (Exception exception)
            {
                _x_x__xxx____xxxxx_x_xx.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(_xxx_xx_x_xxx_xxxxx_xx_x("$\u0010\u000C\u0013\rðâý÷\u0080ÄÏÀÛ«¾ñ¯·\u008F\u0081\u0091ÛwxhqqA\r@Tb< 3?\u0011\tS\u001BâëàãóÐ\u008BÛ×¦¨î³³\u0091Ê\u0084\u008Beu.\\X\u0003", "ZÄèYw1(gÍ.5") + string.Format("{0}", SaveID._xx__x_x_x___x_xx_x___x_) + _xxx_xx_x_xxx_xxxxx_xx_x("½®", "egÈ°") + string.Format("{0}", exception), System.Array.Empty<object>()), 499);
            }
            return null;
        }

        /// <summary>
        /// Runs the same lookup as FindAccount, but hands the found item, a second field of the
        /// entry and option to AppServices. Nothing happens when the predicate fails.
        /// </summary>
        public static void __x_x__xxx_x_____xxxx_xx(WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x.___xx___xxx__x___xxxxx_x entry, bool option = false)
        {
            try
            {
                var Tmp = ________x__xx_x_xx__xx_._xxx_x_xx_xx_xxx__x__x(entry._xx__x_x_x___x_xx_x___x_)._xx_x_xxxxx__x_x_x__xxx_(_x_x___xxxxxx_x_x____xx_._x________xx_x__xx_x);
                if (Tmp._x__xxxx___x_xxx__xxx__())
                {
                    AppServices.__x______xxx___xx_xx___(Tmp.Item, entry._x__xxx_xxx_xx_x_x____x, option);
                }
            }
            catch (Exception exception)
            {
                // Exceptions from the lookup or the handoff are logged with the entry's identifier
                // and not rethrown, so the caller gets no signal of failure.
                _x_x__xxx____xxxxx_x_xx.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(_xxx_xx_x_xxx_xxxxx_xx_x("8üè÷éÔÎÁÛ\u009C\u00A0«¤¿·\u0092Í\u0083\u0093jft8kTT]U%i$8~\u0010\u001C\u0017\u001Bõí¯÷þÇÄÇ×´ç§»º\u008CÊ\u0097\u0097r'{fyQ\nx|\u001F", "ÍW\u008EÉô7Ñ") + string.Format("{0}", entry._xx__x_x_x___x_xx_x___x_) + _xxx_xx_x_xxx_xxxxx_xx_x("hy", "6\u000B\u0019÷\r¶gJ\n") + string.Format("{0}", exception), System.Array.Empty<object>()), 520);
            }
        }
    }
}
