/*
 * Keeps a file-based cache of unpacked content, shows event-driven dialogs on the Xwt UI thread,
 * and runs the application's re-initialization and exit steps. Re-initialization can restore
 * account values from a stored trial result, but only after its payload is parsed and passes a
 * verification check. The exit path first lets the user accept or decline a pending update, then
 * re-initializes, writes a versioned banner to the log and calls Xwt.Application.Exit. A shared
 * static flag lets later re-initialization calls skip the full sequence.
 */
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.__xxx_x_xxxx_____x_xxx_;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio.Data.Sqlite;
using AccountType = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_xxx__xxx__x_xx__x;
using PayloadContent = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x._x_xxxxxx_xxx_x__xx__xx;
using TrialRequestResult = WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_._xxxxxxx_xxxx__x_x___xx;
using PayloadVerification = WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___xxx_____xxxx___x_x_x<WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x._x_xxxxxx_xxx_x__xx__xx>>;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__;

public partial class _x__x_x__x_xxxx________x : IAllowProProvider {
    /// <summary>
    /// Processes sourcePath into targetDirectory at most once per change, using an empty marker
    /// file whose write time records the last successful run. A null sourcePath is logged as an
    /// error and a missing source file is logged through a separate logging call; neither case
    /// throws.
    /// </summary>
    static void __x_x_x__x__x__x_xx(string targetDirectory, string? sourcePath)
    {
        // Runs before the null check, so the target directory exists even when there is nothing to
        // process; it has no effect if the directory already exists.
        Directory.CreateDirectory(targetDirectory);
        if (sourcePath == null)
        {
            ____x_____x_x__x_x__xxx.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("¦³\u0096\u0098\u0092\u009DBr`qpFzPLWf$'{\u000C\u001C\u001C\u001B^ããáº", "vd8ÂMô\n\u0005") + targetDirectory, []), 433);
            return;
        }

        // For sourcePath "/in/data.zip" the marker is targetDirectory joined with "data.zip" plus
        // the suffix held in that field, so each source file name gets its own marker.
        var markerPath = Path.Combine(targetDirectory, Path.GetFileName(sourcePath) + _xxxx_x___xxx____xx__x);
        if (File.Exists(markerPath))
        {
            var markerTime = File.GetLastWriteTime(markerPath);
            var cutoffDate = new DateTime(2024, 5, 25);
            // Both tests must pass to skip: a marker older than the source means the source
            // changed, and a marker older than the fixed cutoff forces one more run.
            if (markerTime > File.GetLastWriteTime(sourcePath) && markerTime > cutoffDate)
            {
                return;
            }

            // The stale marker is removed before processing, so a failed attempt leaves no marker
            // and the next call tries again.
            File.Delete(markerPath);
        }

        if (File.Exists(sourcePath))
        {
            try
            {
                _x_x_x_xx____xx__x_xx___.___xx_x__xxx__xx_x_x.____xx_x___xx_x_____xxx_(sourcePath, targetDirectory, true);
                // The marker is written only after the helper returns without throwing; Dispose
                // releases the handle at once, and this file's write time is what the next call
                // compares.
                File.Create(markerPath).Dispose();
                ____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("R}luxWXTL,+7u9\u001B\u001E\u0003\u0019\u001Còèð»", "!Y\u008BúÁ\u0017´_Ü\u0013âÄHN5") + sourcePath + __x__x_xx_xx___x__x_xx_("Üpd2", "\u00AF>aª") + targetDirectory, []), 454);
            }
            catch (Exception ex)
            {
                // The failure is logged with the source, the target and the exception message and
                // is not rethrown; since no marker exists, the next call retries.
                ____x_____x_x__x_x__xxx.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("ùÑæ\u0088¬¸\u0087\u0099\u0084\u009E\u0091h-{xA\\BE[!l$2\u0008\u0004\nV\u000FáøæöÒÎÀÒ\u009C·¢´ø¤Ö\u0090Ô\u008Fl*j)b\u001C\rO\t?", "q\t.\u0010\u00ADY"), [sourcePath, targetDirectory, ex.Message]), 457);
            }
        }
        else
        {
            ____x_____x_x__x_x__xxx._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("È¸©\u009C½ñ|7¢S×³©ï¼@G½zEámáÅÐ´ù\u008E½Äð×Úâ\u009BÌ\u00874\u008Eíf7*PÁöÇ££¾\u0083Ý6¾áëîÜÊéè", "â\u0088ô®!bÞj/\u0010"), [sourcePath]), 461);
        }
    }

    /// <summary>
    /// Handles a dialog request by marshalling all UI work onto the Xwt UI thread and writing the
    /// user's choice back into the event arguments.
    /// </summary>
    static void _x______xx_xxx_x____x_x_(object? sender, ___x__x__xx_x__xxxx__x_x e)
    {
        Xwt.Application.Invoke(() =>
        {
            // A title equal to this localized text is not shown as a modal dialog; its text goes
            // to the other display method instead.
            if (e._x___xx___x_____xxxx_x__ == _xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("ºvnw\\DNZ\\S-d\u0004(8\u0014\u000C\u0010\u001EÖæÀåñ", "NÚåõ\u0087\u008FÕ\u0007"), 0, false))
            {
                _x___xx_x__x_x__x_x__xxx(e._x_xx__xx_x_xxx_x_xx____, false);
                return;
            }

            using var dialog = new _xx___xxx_xx____xx_x_xx();
            dialog.Title = e._x___xx___x_____xxxx_x__;
            dialog.Content = new ____xx_x______x_xx__x_(e._x_xx__xx_x_xxx_x_xx____)
            {
                Margin = 10,
                Wrap = Xwt.WrapMode.Word,
                WidthRequest = 500
            };
            // The options array must be non-null and hold at least one entry; the first option is
            // passed on its own and the rest follow it as a separate array.
            var firstOption = e._x_xx_x__xx__x_xx__x_xxx![0];
            dialog.__x_x____xxx_xxx_x__xx_(firstOption, e._x_xx_x__xx__x_xx__x_xxx!.Skip(1).ToArray());
            // The chosen result is stored on the event arguments so the code that raised the event
            // can read it.
            e.__xx__x__x__x_x_x_xx__x_ = dialog.___xx_xxxxx_________xx_x(_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_);
        }, false);
    }

    public static bool __xxxxx__x_xxxx_xx_x____ { get; private set; } = false;

    /// <summary>
    /// Re-initializes shared state; the flag set below makes later calls take a short path when the
    /// second condition also holds, running only the common final step.
    /// </summary>
    public static void _x__xxxx__xx_x_x__x_(bool reset, bool notify, bool refreshBrains, bool restoreFromBrains, bool checkUpdates)
    {
        if (____xx____xxx_x_xx_xxxx_ && ___xxxxxx__xx_xx___x__xx._x_xxx__x_x_xx__xxx_x_)
        {
            _xx_x___x__x__xx_______x(notify, refreshBrains);
            return;
        }
        ____xx____xxx_x_xx_xxxx_ = true;

        if (restoreFromBrains && ___xx__x___xxxxx__xx__._xx_x_xxxx__x_x__x_____x != null)
        {
            ____xx__x_x_xxx__x_xx_xx.__x_xxxx_____xxxxxx_x = __xx_xx_xx_x_xx___x____;

            // Takes the first stored result whose key matches the current value and whose boolean
            // flag is set; if none matches, no values are restored.
            var trialResult = ___xx__x___xxxxx__xx__._xx_x_xxxx__x_x__x_____x.FirstOrDefault(result =>
                                            result._x_x__x___x_x__x__xxxx_x == __xx_xx_xx_x_xx___x____ && result.____xx___xxxxx_x__x___);

            if (trialResult != null)
            {
                // The payload is null when verification fails or throws, in which case the six
                // values below keep their current contents.
                var payload = _x___xxxx___xxx___x_(trialResult);
                if (payload != null)
                {
                    ____xx__x_x_xxx__x_xx_xx._x_x__xxxxxx_x_xxxx_x = payload.LVer;
                    ____xx__x_x_xxx__x_xx_xx.__x_x_x____x_xxxxx_xxx = payload.LVUntil;
                    ____xx__x_x_xxx__x_xx_xx.__x__xxxxx_xxx_x_xxxx = payload.LHCheck;
                    ____xx__x_x_xxx__x_xx_xx._x_x_xx__x_x__x_xxxxxx__ = payload.ServicesExpiration;
                    ____xx__x_x_xxx__x_xx_xx.___x__x_x_xxx__xxx_x = payload.AccountType;
                    ____xx__x_x_xxx__x_xx_xx._xxxx_xxxx___x_x_xx____ = payload.Message;
                }
            }
        }

        if (reset)
        {
            __xxxxx__x_xxxx_xx_xxx_._xxxxx___xx_______xx_();
        }

        _xxxx__x__x___xx_xxx____._xx_x_xxxxx__x__x_____x(true);

        // The update check runs only when notify, checkUpdates and the static flag are all true.
        if (notify && checkUpdates && __xx_x_____xx___x____xx)
        {
            ___xxxxxx__xx_xx___x__xx._x__x_xxx__x_x__x_x__xxx();
        }

        _xx_x___x__x__xx_______x(notify, refreshBrains);
    }

    /// <summary>
    /// Common final step of re-initialization: resolves a service by type and calls it, clears one
    /// flag, stores notify, and refreshes only when refreshBrains is set.
    /// </summary>
    public static void _xx_x___x__x__xx_______x(bool notify, bool refreshBrains)
    {
        _xx___xxxxxxx_x__x___.___x_____xxx__xx_xx__xx<_x___xx_x___x___xxx_xxx>()._x___x____x_xxxx_x_x_();
        ____xx__x_x_xxx__x_xx_xx._xx_x__xxx_x_xx___xx_x = false;
        ____xx__x_x_xxx__x_xx_xx.___x_x_x_xx___x_x__x_x__ = notify;
        if (refreshBrains)
        {
            ___xx__x___xxxxx__xx__.___xxxx__xxxx_x_x_x_x_xx();
        }
    }

    /// <summary>
    /// Returns false only when an update is available and the user picks anything other than the
    /// update option; with no update it returns true without asking.
    /// </summary>
    public static bool __x_xx__xxx_x_xxxx____()
    {
        if (_x__xx__xxx_xx_x__x_x_.__xxxx_x_xxx_xxxx_xx_())
        {
            var updateOption = _xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("/~pwCI¼\"p¨£³ívßm+÷/¯.Ê", "ÝÍ\u001A¸ymHo\u009BRÔ"), 0, false);

            var newVersion =
                _x__xx__xxx_xx_x__x_x_._xx_x__xx_x_x__xxx__xx_x();

            // The choice is matched by string equality against the same localized update text that
            // was offered as the first option.
            if (__x___xx__xx_________x_.__xxx_xx_x___x_xx__xx(_xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("\u008C¦·±\u008B\u008CÜ©sglsnWg[_% ;4.\u0007D%\u0011\u000Bêè", "ä«ú=d*"), 0, false), string.Format(_xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("Ws@D@Q\u0013\u00149=:\u0005\u0014\u001D9\u0015åïöíþÔÉ\u009Aë°¦½§ª", "@Û\u0005ñÍ¿M"), 0, false), newVersion), [
                updateOption,
                _xxx_xxxx_x____xx_x____.GetText(__x__x_xx_xx___x__x_xx_("L`hWE_\u0016|'#7>\u000E", "é¯\u0086ä\u000A\u0081ÅÒµÙ·þ\u0094"), 0, false)
            ]) != updateOption)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Runs the exit sequence; if the user declines the update prompt it returns false before
    /// re-initializing, disposing or exiting.
    /// </summary>
    public static bool _xx_xxx__x_x____xx_x_x_(bool reset, bool notify, bool refreshBrains, bool restoreFromBrains = true, bool checkUpdates = false)
    {
        _xx_____x_xx_xxxxxx_xx_?._xxx____x___xxxx_x_x____();
        _x__xxxxx____xx____x__xx?._x_x__x_xx_x_x__x_xx____();
        if (!__x_xx__xxx_x_xxxx____())
        {
            return false;
        }

        __x___x_xxx__xx__xx_x_xx.___x_xx_x__x__x_____x__x();
        _x__xxxx__xx_x_x__x_(reset, notify, refreshBrains, restoreFromBrains, checkUpdates);
        ________x_x_x_x_xxx_xxx_?.Dispose();

        // The extra suffix is added to the banner only when notify is false.
        var suffix = notify ? "" : __x__x_xx_xx___x__x_xx_("c,0;:\u0002M\u0015\u0015¢ìâåñ×\u0080\u0093Ò\u00A0¬ï¢²Ä\u0089\u0097Ùbd`ex@\u000BSW$", "bÀKÔky\u0098AWâV\u0010");
        var banner = string.Concat(__x__x_xx_xx___x__x_xx_("", ""), $"{Assembly.GetEntryAssembly()!.GetName().Version}", __x__x_xx_xx___x__x_xx_("×", "×\u0088~ \u0088ñ6"), suffix, __x__x_xx_xx___x__x_xx_("", "ö\u008FþÝºî"));
        var underline = new StringBuilder();
        // Appends one piece per banner character, so a 20-character banner gets 20 pieces and the
        // underline matches its length.
        for (var i = 0; i < banner.Length; i++)
        {
            underline.Append(__x__x_xx_xx___x__x_xx_("M", "t¡*.QÊüý"));
        }

        ____x_____x_x__x_x__xxx.__x__x__xx_xx_xx___xx__(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(__x__x_xx_xx___x__x_xx_("3", "") + banner + __x__x_xx_xx___x__x_xx_("\u0016", "W^%A:\u0081V9Ò8G") + underline.ToString() + __x__x_xx_xx___x__x_xx_("ËÂÅ", "î\u000E×ìÕ"), []), 572);
        // Exit is requested only after the banner has been logged.
        Xwt.Application.Exit();
        return true;
    }

    /// <summary>
    /// Returns the account type from a verified payload, or AccountType.None when the result is
    /// null or its payload does not verify.
    /// </summary>
    public static AccountType _xx___x_________x_xx__x_(TrialRequestResult? trialResult)
    {
        if (trialResult != null)
        {
            var payload = _x___xxxx___xxx___x_(trialResult);
            if (payload != null)
            {
                return payload.AccountType;
            }
        }

        return AccountType.None;
    }

    /// <summary>
    /// Parses the result's key field, checks it against a fixed value, and returns the item only
    /// when the verification check passes. Null therefore covers a null input, a failed check and
    /// any exception; exceptions are logged with the key and the full exception text.
    /// </summary>
    private static PayloadContent? _x___xxxx___xxx___x_(TrialRequestResult? trialResult)
    {
        if (trialResult == null)
        {
            return null;
        }

        try
        {
            var verified = ___xx__x___xxxxx__xx__.___x___xxx___xxxxx____xx(trialResult._x_x__x___x_x__x__xxxx_x)._x__x_xx_xxx_______x_(__xxxxxxx_xxxxx________.___x_x__xx_xx_xx__x_x_x_);
            if (((PayloadVerification)verified)._x_x_xxxxx______xxxx____())
            {
                return verified.Item;
            }
        }
        catch (Exception ex)
        {
            ____x_____x_x__x_x__xxx.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(__x__x_xx_xx___x__x_xx_("3\u0005çîâíÉÈÀ\u0095ß¢¿¶°«Æ\u009A\u009C\u0092oo1lm_DZ\\b=?w+\u0015\u0008\u0012\u000Eä¨îõþËÞÜÍà®\u00A0³³Ã\u008C\u009E\u008A r}pn\u0003cu\u0018", "Ú¸\u000EÔ?"), $"{trialResult._x_x__x___x_x__x__xxxx_x}", __x__x_xx_xx___x__x_xx_("\u0011\u0012", "\u008A¯¡Ogú"), $"{ex}"), []), 610);
        }

        return null;
    }

    /// <summary>
    /// Repeats the parse and verification of the result's key, and applies the verified item
    /// together with another field of the result only when apply is true. With apply false only the
    /// verification runs, and any exception is logged rather than thrown.
    /// </summary>
    public static void _x_x_xxxx_x_____x_xxx_x_(TrialRequestResult? trialResult, bool overwrite = false, bool apply = false)
    {
        try
        {
            var verified = ___xx__x___xxxxx__xx__.___x___xxx___xxxxx____xx(trialResult!._x_x__x___x_x__x__xxxx_x)._x__x_xx_xxx_______x_(__xxxxxxx_xxxxx________.___x_x__xx_xx_xx__x_x_x_);
            if (apply && ((PayloadVerification)verified)._x_x_xxxxx______xxxx____())
            {
                _x_x_x__x__x__xx_x_xxxx._x_xx__xxx____x____x____(verified.Item, trialResult._x__xxx_xx_xxxx_x__xx_xx, overwrite);
            }
        }
        catch (Exception ex)
        {
            ____x_____x_x__x_x__xxx.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(__x__x_xx_xx___x__x_xx_("äÐÌÓÍ°¢½·À\u0084\u008F\u0080\u009Bl\u007F2nHNBP\u001C78(11\u0001M\0\u0014¢üàóÿÑÉ\u0093Û¢«\u00A0£³\u0090Ë\u009B\u0097gg/prV\u000BGJ%5n\u001C\u0018C", "\\\u0099\u00A6v\u0081ÑÁg"), $"{trialResult!._x_x__x___x_x__x__xxxx_x}", __x__x_xx_xx___x__x_xx_("ùê", "á:Äâµ"), $"{ex}"), []), 631);
        }
    }
}
