/*
 * Holds static startup and account-state routines of a partial class. A copy routine copies a
 * source file into a target directory and leaves an empty marker file, so later calls skip the
 * copy unless the source is newer. The startup sequence first passes a machine-dependent text
 * check. It then runs an initialization path that can copy account fields from the first matching
 * entry of a shared state collection into static properties, writes a version banner and exits the
 * application. Per-state account details come from a result wrapper whose success check gates any
 * use of its Item, and exceptions there are caught and reported rather than rethrown. A dialog
 * handler builds a button dialog on the UI thread from event data and stores the chosen result
 * back on the event.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio.________x___xx_x___x___.__x____;
using WelreLio.____xxxxx_x_x__x_x___.__xx_x____;
using WelreLio.____xxxxx_x_x__x_x___.___x_xxxxxx__xx_x__;
using WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_;
using WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using Xwt;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_.___xxxxxxx_xxxxxxx___x_x;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using static WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xx____xxx__xxxxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_;
using WelreLio.______;
using WelreLio.__x_xxxx_x___x_xx___x;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using ValviDex.Internals;
using _x__xxx__x_x___xxxx_x__x;

namespace WelreLio._xxxxxx_x_x_____x______;

public partial class ___xxxx_x_x_xx__x_____x : IAllowProProvider
{
    /// <summary>
    /// The target directory is created first, so it exists even when the method returns early for a
    /// null source; the marker's name is the source file's name plus a static suffix.
    /// </summary>
    private static void _xxx_xxxx_xx__xx____xx__(string targetDirectory, string sourceFile)
    {
        Directory.CreateDirectory(targetDirectory);
        if (sourceFile == null)
        {
            // With no source file, a message built from the helper's string and targetDirectory is
            // passed with code 432, and nothing is copied.
            _x___x_x___xx___x_xx___.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(__x_x_x__x_xx____x__x__("º¿¢¬\u0086\u0089±\u008Flm|rNDX[\u001A(;o8(\u0008\u0007R\u001Fïõ®", "º\u009DÞ\u0092") + targetDirectory, Array.Empty<object>()), 432);
            return;
        }
        // Example: for a sourceFile ending in "pkg.zip", the marker is "pkg.zip" followed by the
        // suffix field, placed inside targetDirectory.
        string markerPath = Path.Combine(targetDirectory, Path.GetFileName(sourceFile) + _xxx_xx_x_____x_xx_xx_x_);
        if (File.Exists(markerPath))
        {
            // The copy is skipped only when the marker is newer than the source and also newer
            // than a fixed cutoff, so markers written on or before that cutoff count as stale and
            // force a fresh copy.
            DateTime lastWriteTime = File.GetLastWriteTime(markerPath);
            DateTime cutoffDate = new DateTime(2024, 5, 25);
            if (lastWriteTime > File.GetLastWriteTime(sourceFile) && lastWriteTime > cutoffDate)
            {
                return;
            }

            // A stale marker is deleted before copying, so if the copy throws, no marker is left
            // and the next call tries again.
            File.Delete(markerPath);
        }

        if (File.Exists(sourceFile))
        {
            try
            {
                // The marker is created only after this call returns without throwing, so a marker
                // means a completed copy.
                WelreLio.__xxx__x_x_xxx__xx_xx_xx._x_xxx__xx_xx____x____x_.__x___x_xxxx____x__xx__x(sourceFile, targetDirectory, true);
                // File.Create returns an open stream; disposing it at once releases the handle and
                // leaves an empty file whose write time is what the freshness check later
                // compares.
                File.Create(markerPath).Dispose();
                _x___x_x___xx___x_xx___.______x_x_____x____x___x(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(__x_x_x__x_xx____x__x__("o6)2=,\u0015\u000B\u0001\u0017îð°òæÑÞÒÙµ\u00AD«ö", "") + sourceFile + __x_x_x__x_xx____x__x__("\u0010CQe", "\u0091ÐûÑc") + targetDirectory, Array.Empty<object>()), 453);
            }
            catch (Exception ex)
            {
                // On failure the source, target and exception message are passed as format
                // arguments with code 456; no marker exists, so the next call retries.
                _x___x_x___xx___x_xx___.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(__x_x_x__x_xx____x__x__("æÀ\u0095ù»©´¨«\u008F\u0082\u009AÛlirmmTHP\u001B5!9;;E\u001E\u0016\tõçýÿóÃ\u008BÆÑ¥çµå¡Ã\u009E\u009EØ{6s/<X\u0018L", "6,Ã\u0081\u0014H"), new object[3] { sourceFile, targetDirectory, ex.Message }), 456);
            }
        }
        else
        {
            // A source path that does not exist is reported with code 460, and only the target
            // directory is left behind.
            _x___x_x___xx___x_xx___._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(__x_x_x__x_xx____x__x__("mCS '7y\u0006\u000E\u0002\u0010\\çåôë¿ÈÂÀ\u009B§±¹¤ªËÌ¶\u0082rlsc{A\u000CRNa3\u007F+", "}(\u0005\u0084íf³]{÷ì"), new object[1] { sourceFile }), 460);
        }
    }

    /// <summary>
    /// The body runs through Application.Invoke, so the dialog is built and shown on the UI thread
    /// rather than the thread raising the event.
    /// </summary>
    private static void _x___xx_xx___x_xx__x_x_x(object sender, __x__xxxx_xx____x_____x e)
    {
        Application.Invoke(delegate
        {
            // When the event's title field equals this localized text, the message field goes to a
            // separate routine with false, and no dialog is built.
            if (e._xxxx____xx_xxx__x__x___ == _xxxx_x_x__xx_x___x____.GetText(__x_x_x__x_xx____x__x__("", "\u009FugåìÞ"), 0, false))
            {
                _xx_xxxxxx_xxxxxx_x_x_x(e._______xxx__xxx___x_x_x, false);
                return;
            }

            using _x_xx____x_xxx_____xxx__ dialog = new _x_xx____x_xxx_____xxx__();
            ((WindowFrame)dialog).Title = e._xxxx____xx_xxx__x__x___;
            // The message is shown as word-wrapped content, 500 wide with a margin of 10.
            dialog.Content = new __x_xx_x_x__xxxxxxxx___x(e._______xxx__xxx___x_x_x)
            {
                Margin = 10.0,
                Wrap = WrapMode.Word,
                WidthRequest = 500.0
            };
            // The first entry of the list becomes the first button and the rest follow in order;
            // an empty list throws at this index.
            string firstButton = e._x_____x_____xx_x_x__xx[0];
            dialog.SetButtons(firstButton, e._x_____x_____xx_x_x__xx.Skip(1).ToArray());
            // The dialog's result is written back onto the event object, where the raiser can read
            // it.
            e.______x_xx_xx___xx_x_ = dialog._x__xx__x_x___x_____x_(_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx);
        }, false);
    }

    /// <summary>
    /// When the flag and the second condition are both already true, only the final state step
    /// runs. Otherwise the flag is set, account info is loaded if asked, the initializer runs if
    /// asked, a prompt may be shown, and the final step runs.
    /// </summary>
    public static void __x_xxx___x__x___xx___xx(bool runInitializer, bool markState, bool refreshStates, bool loadAccountInfo, bool allowPrompt)
    {
        if (_x_x___xxxxx__xx_x___xxx && _x_x_x_xx__x__x___x_x_.__xxx__xxx__x_x__xxxxxx_)
        {
            _xx__xxxxx_xx_x_x____xxx(markState, refreshStates);
            return;
        }

        // The flag is set before any loading, so a later call where the second condition also
        // holds takes the short path.
        _x_x___xxxxx__xx_x___xxx = true;
        if (loadAccountInfo && __x_x_______x_x_xxx_x__x.____xxxxxx_______xxx____ != null)
        {
            // The current key is assigned before the lookup, so it is updated even when no account
            // info is found.
            __x__x_x__x_x__x_x._xx_xx___xxxxxx__ = __xx__xxx_xx_x___x___;
            // Picks the first state whose key equals the current key and whose boolean flag is
            // true; gives null when none matches.
            WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__xxx infoFromStates = __x_x_______x_x_xxx_x__x.____xxxxxx_______xxx____.FirstOrDefault((WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__xxx state) => state.__xxx_x___xx__xxxxx_x_xx == __xx__xxx_xx_x___x___ && state.__xx_x__xxxxxxxxxx_x_x_);
            _x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_.___xxxxxxx_xxxxxxx___x_x? accountInfo = __x_x__xx_xx_xx_xxx__x(infoFromStates);
            // Fields are copied only on a successful lookup; otherwise the earlier static values
            // remain.
            if (accountInfo != null)
            {
                __x__x_x__x_x__x_x._xx__x_x_xxx___x___xx_ = accountInfo.LVer;
                __x__x_x__x_x__x_x.___xxx___xx_xx__x___x = accountInfo.LVUntil;
                __x__x_x__x_x__x_x.__xx__xxx____xxxx_x__xx_ = accountInfo.LHCheck;
                __x__x_x__x_x__x_x._x__xx_x_xx_x__xx_x__ = accountInfo.ServicesExpiration;
                __x__x_x__x_x__x_x.____x_xx_x__x_xxx_x_x___ = accountInfo.AccountType;
                __x__x_x__x_x__x_x._x_xxxxx_xxxxxxxx__xxx_ = accountInfo.Message;
            }
        }

        if (runInitializer)
        {
            __x_xxx_xx_xx__x___x___x._x__xx__x__xxx_x__x__x();
        }

        _x_xxx_xxx___xx___xxxxx_.__xxx_____xxx_x_x_x__x(firstUserInit: true);
        // The prompt runs only when markState, allowPrompt and the static flag are all true; the
        // non-short-circuit & gives the same result here as && would.
        if (markState & allowPrompt && _xxx___x___xx_x_______xx)
        {
            _x_x_x_xx__x__x___x_x_.__x__xx______x_xxxxx____();
        }

        _xx__xxxxx_xx_x_x____xxx(markState, refreshStates);
    }

    /// <summary>
    /// Calls a method on an instance fetched by type, clears one static flag and stores markState,
    /// then refreshes the state collection only when refreshStates is true.
    /// </summary>
    public static void _xx__xxxxx_xx_x_x____xxx(bool markState, bool refreshStates)
    {
        _x_x__x_xx_x_x__x_____x._______xxx_x_x_xx_x__<____xxxxx_x_x__x_x___.___xxx_x_x______xx_x__xx>().___xxxxxxxxxxx_xxx__x___();
        __x__x_x__x_x__x_x.___xx___xxx____xx_xx__x = false;
        __x__x_x__x_x__x_x.__xx_x___xxx__x_xx_x___x = markState;
        if (refreshStates)
        {
            __x_x_______x_x_xxx_x__x.__xx_x____x__xxxxxxxx__();
        }
    }

    /// <summary>
    /// Returns true unless the check at its start is true and the resulting value then differs from
    /// the expected text.
    /// </summary>
    public static bool ___xx_x_x_xx__x_____x__()
    {
        if (_x___x___xx_x_x_xx_x_.____x_xx___xxx_x_xxxxxx())
        {
            string expected = _xxxx_x_x__xx_x___x____.GetText(__x_x_x__x_xx____x__x__("", ""), 0, false);
            string machineValue = _x___x___xx_x_x_xx_x_.___x_x___xxxx__xx_x____();
            // The call receives a text, a formatted string that embeds machineValue, and two
            // choices starting with the expected text; any result other than expected makes the
            // method return false.
            if (expected != (_x_xx______x_xx_xxxxxxx_.____x_xx_x_x_xx_x__x__x(_xxxx_x_x__xx_x___x____.GetText(__x_x_x__x_xx____x__x__("", ""), 0, false), string.Format(_xxxx_x_x__xx_x___x____.GetText(__x_x_x__x_xx____x__x__("", "anb0\u0085çñ"), 0, false), machineValue), new string[2]
            {
                expected,
                _xxxx_x_x__xx_x___x____.GetText(__x_x_x__x_xx____x__x__("mCI0$<w#\u0006\0\u0016\u0019ï", ""), 0, false)
            })))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns false before any initialization when the text check fails; otherwise it initializes,
    /// writes the banner, exits the application and returns true.
    /// </summary>
    public static bool _x_xx__x__x_xx_x__xxx_x(bool runInitializer, bool markState, bool refreshStates, bool loadAccountInfo = true, bool allowPrompt = false)
    {
        // Both calls use null-conditional access, so each runs only when its static reference is
        // set.
        _xxxxxxx_xx_x__x____x?.___x_xxx_xx___x_xx____();
        _x_x___x_xxxx__x__xx_x?._xxx__x_xxx_xx__x_xxx_xx();
        if (!___xx_x_x_xx__x_____x__())
        {
            return false;
        }

        Platform._xx_xx__x_xxx___x_xxx__();
        __x_xxx___x__x___xx___xx(runInitializer, markState, refreshStates, loadAccountInfo, allowPrompt);
        // Disposed only if the reference is non-null; this runs after initialization and before
        // the banner is written.
        ___x________xxx___xx___?.Dispose();
        // The suffix is empty when markState is true and otherwise comes from the helper's string.
        string suffix = (markState ? "" : __x_x_x__x_xx____x__x__("*wy|CI\u0014Z,i5%,\n\u001E_Zééë¶éË\u008BÐÜà¤¢º¯\u0086\u008EÑ\u0099nc", ""));
        string banner = __x_x_x__x_xx____x__x__("", "") + $"{Assembly.GetEntryAssembly().GetName().Version}" + __x_x_x__x_xx____x__x__("ï", "") + suffix + __x_x_x__x_xx____x__x__("I\u0007\u0016\r¥ÿæùÂÍÜÅÛ±§¾\u00A0À\u0084\u0082\u009A\u008Fao<", "«\u008AQáÄ1\u0002û");
        StringBuilder underline = new StringBuilder();
        // The helper's string is appended once per character of banner, so the underline repeats
        // it banner.Length times.
        for (int i = 0; i < banner.Length; i++)
        {
            underline.Append(__x_x_x__x_xx____x__x__("\0", "ß2³]ËkåzeÜ\u0085"));
        }

        _x___x_x___xx___x_xx___.______x_x_____x____x___x(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(__x_x_x__x_xx____x__x__("\u008C", "") + banner + __x_x_x__x_xx____x__x__("ñ", "\u0005\u0081}÷ñ£Û\u0098v0ÊKe«") + underline.ToString() + __x_x_x__x_xx____x__x__("90K", "§¯7¤0ÒS\u007F"), Array.Empty<object>()), 571);
        // Application.Exit is called after the banner is written; the method still returns true
        // afterwards.
        Application.Exit();
        return true;
    }

    public static bool _xx__x_xxx_x__x_____x_xx
    {
        get;
        private set;
    }

    /// <summary>
    /// Returns the looked-up account type, or the enum value 5 when state is null or the lookup
    /// yields nothing.
    /// </summary>
    public static WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xx____xxx__xxxxx_ ______xx_xx__xxxxxx_x_(WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__xxx state)
    {
        if (state != null)
        {
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_.___xxxxxxx_xxxxxxx___x_x? accountInfo = __x_x__xx_xx_xx_xxx__x(state);
            if (accountInfo != null)
            {
                return accountInfo.AccountType;
            }
        }

        return (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xx____xxx__xxxxx_)5;
    }

    /// <summary>
    /// Gives null for a null state, a failed result or any exception, so callers only have to check
    /// for null.
    /// </summary>
    private static WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_.___xxxxxxx_xxxxxxx___x_x? __x_x__xx_xx_xx_xxx__x(WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__xxx state)
    {
        if (state == null)
        {
            return null;
        }

        try
        {
            // Account details are requested per state key, with the same static argument used in
            // the apply routine below.
            WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_.___xxxxxxx_xxxxxxx___x_x> result = __x_x_______x_x_xxx_x__x._x_xxxxx___xxxx_x_____(state.__xxx_x___xx__xxxxx_x_xx)._xxx_x__x_xx__x_x__xxxx(_xxx__x_x___x__xxxx_xx_x.__xx__xx_x______xxx__xxx);
            // Item is read only after the wrapper's success check passes.
            if (((WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_.___xxxxxxx_xxxxxxx___x_x>>)result).___xxx___xxx__xx______x())
            {
                return result.Item;
            }
        }
        catch (Exception ex)
        {
            // The state's key and the full exception text are passed with code 609, and then null
            // is returned.
            _x___x_x___xx___x_xx___.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(__x_x_x__x_xx____x__x__("\u009D§\u0085\u0088\u0084\u008Fje\u007F8|GXSS6i'?7\t\tS\u000Eóñæøú\u0084ßÝ\u0099µ·ª´¨\u0086Ê\u0090\u009Bch{{h\u0003C_^Pf+;)B\u001C\u0003\u0012\u000C¥Å×º", "") + $"{state.__xxx_x___xx__xxxxx_x_xx}" + __x_x_x__x_xx____x__x__("TU", "Kµl\u0001èj\u008Ar") + $"{ex}", Array.Empty<object>()), 609);
        }

        return null;
    }

    /// <summary>
    /// The details are always fetched, but they are applied, together with the state's other field
    /// and force, only when apply is true and the fetch succeeded.
    /// </summary>
    public static void ___x______x_x____xx__xx_(WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_._____x__x_________x__xxx state, bool force = false, bool apply = false)
    {
        try
        {
            WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_.___xxxxxxx_xxxxxxx___x_x> result = __x_x_______x_x_xxx_x__x._x_xxxxx___xxxx_x_____(state.__xxx_x___xx__xxxxx_x_xx)._xxx_x__x_xx__x_x__xxxx(_xxx__x_x___x__xxxx_xx_x.__xx__xx_x______xxx__xxx);
            if (apply && ((WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_.___xxxxxxx_xxxxxxx___x_x>>)result).___xxx___xxx__xx______x())
            {
                _x_xxxx_x___x____x_xxx_x.___x__x_xxx___x_xx__xx_x(result.Item, state.____x_____xxx_xxx___x, force);
            }
        }
        catch (Exception ex)
        {
            // An exception from fetching or applying is passed with the state key and exception
            // text under code 630, and it is not rethrown.
            _x___x_x___xx___x_xx___.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(__x_x_x__x_xx____x__x__("¼ykjfiMD\\\u0019#&;24\u0017J\u0006\u0010\u0016êè´ïÐÐÙÙÙå¸¼ú\u0094\u0098\u008B\u0097\u0089`,ryBGZXId\"<?\u000FG\u0008\u001A\u000E£ÿâýí\u0086äð\u009B", "M\u007F³yz\u0092º¨") + $"{state.__xxx_x___xx__xxxxx_x_xx}" + __x_x_x__x_xx____x__x__("¤\u0085", "Uºå¨") + $"{ex}", Array.Empty<object>()), 630);
        }
    }
}
