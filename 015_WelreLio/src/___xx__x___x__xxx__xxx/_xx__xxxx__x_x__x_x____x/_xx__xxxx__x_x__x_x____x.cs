/*
 * Defines commands, each tagged by the attribute with a string id, that act on a container taken
 * from the static _xx_xx___xx_x_______x__x object. Each command pairs an availability test with an
 * action that opens a dialog or window or starts a background job. Six of the eight commands
 * derive from _x_xxxx___x_x____xxx__xx, which resolves that container and supplies the presence
 * and Created-state checks their tests combine. Actions that need a brain instance resolve one
 * from the shared service and bind it with ___________x_xxxx_____ before any other call. They then
 * call __x_xxxxxx_x____xx____x when done, either at once or, for the statistics window, only when
 * that window closes. Several string literals pass through a private DecodeString, an XOR
 * transform, before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio.Client.Api;
using WelreLio.Data.__xxx__xx_x__xx__xxxx_x;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x;

/// <summary>
/// Available only when the static ___x__x____x_x_xxxxx__x_ flag is set and the inherited check
/// passes: the container is present, not flagged by __xxx_x_xxxxxx___x___xx_, and in the Created
/// state.
/// </summary>
[___x_________xxxx______x("Brain.AddNotesBOM")]
public class __x____xx___xx____x_x__x : _x_xxxx___x_x____xxx__xx
{
    protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
    {
        // The dialog is built on the static object itself, not on the inherited container, and is
        // shown through ____xx_______xxx_xxx_xx_ with ___x__x___x__xx_xxx.
        _x_x____x___xxxxx______x dialog = new(_x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x);
        dialog.____xx_______xxx_xxx_xx_(_x___xx_x_xx__xxx___xx_x.___x__x___x__xx_xxx);
    }

    public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context)
    {
        return _x___xx_x_xx__xxx___xx_x.___x__x____x_x_xxxxx__x_ && ______xxx__x_xx__xx_xx__;
    }
}

/// <summary>
/// Derives directly from _x___xx_x_xx__xxx___xx_x, so it has none of the inherited container
/// checks; its availability rests on static flags and on which floating windows are open.
/// </summary>
[___x_________xxxx______x("Brain.AiGeneration")]
public class ___xxx_x__x__x_xx_xx__x : _x___xx_x_xx__xxx___xx_x
{
    public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context)
    {
        // Any open floating window of type ___xxxx_x___x__xxx_xx_xx makes the command unavailable
        // before the static flags are read.
        foreach (_xxx_xxxxx____xxxxx___ i in OpenFloatingWindows._xxx_xxx_xx____x_xx_())
        {
            switch (i)
            {
                case ___xxxx_x___x__xxx_xx_xx:
                    return false;
            }
        }

        // All three static flags must be true; the && chain stops at the first false one.
        return _x___xx_x_xx__xxx___xx_x._x_x_x_x_xxx_xxxxx____x_ && _xx_____xx_xxxx_xx__xxx_._x____x_xxxx___xx_____x &&
               _xx_____xx_xxxx_xx__xxx_.___xx_x_xx____xx_xxx_x_x;
    }

    protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
    {
        // Reuses the stored ___x_x_xx_______xx___xx settings when present; otherwise it builds new
        // settings seeded with two values read from the static object cast to __xx__xxx__xx__xxx.
        WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x_______xxx__xx_xx settings = _xx_____xx_xxxx_xx__xxx_.___x_x_xx_______xx___xx ?? new WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x_______xxx__xx_xx
        {
            ___xxxx_xxx__x____xxxxxx = ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x)
                !.__xx_x____x_x_xxx__x__.__x_xx_x__x_x_xx__x___x,
            _xxx_x_xxxxxxxx_xx__x___ = ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x).__xx_x____x_x_xxx__x__
        };
        // Reused settings are refreshed with the same two values from the current object. Their
        // __xxxxxxx_xxxxx_x____x_ is set to null and _x___x_x__x_xx_xxx_xxx to false, so values
        // left from an earlier run are not carried into this dialog. Freshly built settings skip
        // this block.
        if (_xx_____xx_xxxx_xx__xxx_.___x_x_xx_______xx___xx != null)
        {
            settings.___xxxx_xxx__x____xxxxxx =
                ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x).
                    __xx_x____x_x_xxx__x__.__x_xx_x__x_x_xx__x___x;
            settings._xxx_x_xxxxxxxx_xx__x___ =
                ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x).
                    __xx_x____x_x_xxx__x__;
            settings.__xxxxxxx_xxxxx_x____x_ = null;
            settings._x___x_x__x_xx_xxx_xxx = false;
        }

        // Built on the screen of the ___x__x___x__xx_xxx window frame, with two further static
        // values, the static object and the chosen settings.
        _xxx_x____xxx__x__xx_ dialog = new(((WindowFrame)_x___xx_x_xx__xxx___xx_x.___x__x___x__xx_xxx).Screen,
            _x___xx_x_xx__xxx___xx_x._x__x_x___x_xxxx_xxxx_.___x__x_____xx_xx_x__x_,
            _x___xx_x_xx__xxx___xx_x._xxx_xx_xxx__x__x_x_xx_x, _x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x, settings);
        
        // Centers the dialog on the screen bounds of _x____xx_xx__x_xx_xx___x: position equals
        // center minus half the dialog size. For a center of (960, 540) and a 400 by 300 dialog,
        // it is (760, 390).
        Point center = _x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____._x____xx_xx__x_xx_xx___x.ScreenBounds.Center;
        Point position = new(center.X - ((WindowFrame)dialog).Width / 2, center.Y - ((WindowFrame)dialog).Height / 2);
        
        // Position and the screen call both come before Show, so the dialog is placed before it
        // appears.
        dialog._x_xx_xxx___xxx_x_xxxxx_(position);
        dialog.___x_xxx__xx__xx_xxx_x(((WindowFrame)_x___xx_x_xx__xxx___xx_x.___x__x___x__xx_xxx).Screen);
        dialog.Show();
    }
}

/// <summary>
/// Runs an operation on the container's __xx__xx__x_x_xxx___x__x member on a background task after
/// a dialog, reporting progress through the shared tracker. It is available only for containers of
/// kind File or Folder that pass the inherited Created check.
/// </summary>
[___x_________xxxx______x("Brain.AssignGuid")]
public class __xxxxxxx_xxxxx__x__x__x : _x_xxxx___x_x____xxx__xx
{
    protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
    {
        // Read once into a local, because the inherited property recomputes its value on every
        // access. The background lambda below must keep working on this same container.
        ___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___ container = ____x_____x___xxxxxxx_x;

        _xx_____xx_xxxx_xx__xxx_._x___xxxxx__xxxxx_xxxxx_.__xx________xx___xx___x();

        // If the query on __xx__xx__x_x_xxx___x__x yields at least one item, a message is shown
        // against the container and the command returns without opening the dialog. Count()
        // enumerates the whole sequence to decide this.
        if (_xx_____xx_xxxx_xx__xxx_._xx_xx___x___xxxx_xx._xx_____xx___x_x_x___xxx(
                container.__xx__xx__x_x_xxx___x__x).Count() > 0)
        {
            _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(
                container._xxx__x__x_x____xxxx_xx_
                , WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString(
                    "ò£¾§º\u0085\u008CÞµ\u008CgdzRL|CR"
                    , "ë¯4ïÓ÷h\u0087\u0016r="), 0, false));
            return;
        }

        // The second argument tells the dialog whether the container's kind is Folder.
        __xx_x__xx__xx__x__x__ dialog = new(
            container._xxx__x__x_x____xxxx_xx_
            , container._xx___x__x____xx_x__x_ == WelreLio.___x__xx_xxx__x__xx_xx_.__xx_xxx_x_xxxxxx____x.Folder);

        // The job starts only when the value returned by the dialog equals this localized text;
        // any other value leaves everything unchanged.
        if (dialog.____xx_______xxx_xxx_xx_(_x___xx_x_xx__xxx___xx_x.___x__x___x__xx_xxx) ==
            WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString(
                "Âäõ÷ÍÎ\u009EöÍ¶¥´´£\u009A\u008E\u009F\u0093Byz~\u000Fi\\ET#%",
                ""), 0, false))
        {
            // The task is not awaited; it is handed to EnableExceptionLogging, so the action
            // returns at once while the work continues in the background.
            WelreLio.___x_xx_x___xx__x__x._xxxx_____x__x_x_xx_x___.EnableExceptionLogging(
                Task.Run(() =>
                    {
                        // Starts a tracked operation whose id is passed back at the end of the
                        // task, after the using block has been left.
                        Guid operationId = _xx_____xx_xxxx_xx__xxx_._x__x___xx__________x__._x__xx_x_____x____x_xx_x(
                            WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString(
                                ""
                                , "È4¹\\\u0087ýÀo"), 0, false));
                        // The work runs inside the scope returned by
                        // __x_xx_x___x_x_x_xxxx_xx(null) on a resolved __xxxxxxx__xxx_x_x__x__x.
                        // That scope is disposed when the block exits, before the operation is
                        // ended.
                        using (_xx_____xx_xxxx_xx__xxx_.__xxx_x__xx__x__xx___x__.___xxxxx___xxx_____x_<
                                   WelreLio.___x__xx_xxx__x__xx_xx_.__xxxxxxx__xxx_x_x__x__x>().__x_xx_x___x_x_x_xxxx_xx(null))
                        {
                            WelreLio._x_x___xxx_xx___xxx__x_._xx_____x_x_xxxx_x__xx__ tracker = _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__;
                            // A single progress args object is created with InProgress status,
                            // Percentage mode, and a text formatted with the container's
                            // _xxx__x__x_x____xxxx_xx_. The same object is reused for every report
                            // below.
                            WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_ progressArgs = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_._x_x____x_xx___x___x___x(
                                WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString(
                                    "\u001D\t\u0006\u0002\u001A\u001B\u00ADËâëöÁÃöÉ£\u00A0¾\u0090«\u008C\u0088Ý»qzyppLBT"
                                    , "±Îhp"), new[] { container._xxx__x__x_x____xxxx_xx_ }),
                                WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.InProgress,
                                WelreLio._x_x___xxx_xx___xxx__x_._xxxx_xx__xx_xx__xx__xx_.Percentage);
                            
                            // Reported once before the work starts.
                            tracker._xx_____xx__xx_xx__xxxxx(
                                progressArgs);
                            
                            // The callback stores each progress value, such as 40, in
                            // __x____xx_xx_xx_____x_xx and reports the same args object again.
                            WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx
                                result =
                                _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__.__x___xx_x___xxx__xx_x(
                                    container.__xx__xx__x_x_xxx___x__x,
                                    new Action<int>((int progress) =>
                                    {
                                        progressArgs.__x____xx_xx_xx_____x_xx =
                                            progress;
                                        _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(progressArgs);
                                    }));

                            // Status becomes Succeeded as soon as the call returns, before the
                            // result is inspected; errors are surfaced separately as a message
                            // below.
                            progressArgs.____xxxxxxx_xxx__x__x___ =
                                WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_.____xxx_x__xx__xxx_xxx_.
                                    Succeeded;
                            
                            tracker._xx_____xx__xx_xx__xxxxx(progressArgs);

                            // When this check on the result is true, only Errors[0] decides the
                            // text. Each of the two known codes selects its own text, and any
                            // other code keeps the default.
                            if (result._xx__xx_xxxxx__x__x__x_())
                            {
                                string message = DecodeString(
                                    "eANZR#e\u0013*\u0013\u000E\t\u001B>ñëøöØÓÄÐ\u0095\u0097§»¹±\u0092\u0082¶\u0088pfb",
                                    "jÔ\u0005ÜM\u0090ýÉ¹ÃR\u00A0");

                                if (result.Errors[0] ==
                                    WelreLio.___x__xx_xxx__x__xx_xx_.__x_x___x_x_x__xx___x_xx._xx_________xx_x____x_x)
                                {
                                    message = DecodeString("",
                                        "\u0085\u0080zi%xªJí");
                                }
                                else if (result.Errors[0] ==
                                         WelreLio.___x__xx_xxx__x__xx_xx_.__x_x___x_x_x__xx___x_xx
                                             ._x___xx__x_xxxx___xxxx_)
                                {
                                    message = DecodeString(
                                        "\"\u0004\u0015\u0017íî¾ÖíÖÅÔÔ\u0083º®¿³£\u009E\u009B\u009D/NfzxmEgJ%",
                                        "¥mÍ\u0085¶A%+");
                                }

                                // Shown against the container's _xxx__x__x_x____xxxx_xx_, the same
                                // member used for the early-exit message.
                                _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(
                                    container._xxx__x__x_x____xxxx_xx_,
                                    WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                                        message, 0, false));
                            }
                        }

                        _xx_____xx_xxxx_xx__xxx_._x__x___xx__________x__._xxxx___xx_xxxxx_x_xxx__(operationId);
                    }));
        }
    }

    /// <summary>
    /// Requires the inherited Created check, a present container, and a kind of File or Folder; any
    /// other kind makes the command unavailable.
    /// </summary>
    public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context) =>
        ______xxx__x_xx__xx_xx__ && __x_____xxxxx__xxx__x_x_ &&
        (____x_____x___xxxxxxx_x._xx___x__x____xx_x__x_ == WelreLio.___x__xx_xxx__x__xx_xx_.__xx_xxx_x_xxxxxx____x.File ||
         ____x_____x___xxxxxxx_x._xx___x__x____xx_x__x_ == WelreLio.___x__xx_xxx__x__xx_xx_.__xx_xxx_x_xxxxxx____x.Folder);

    public override bool __xx_xx_x__x_____xx_x_x_ => false;
    public override bool _xxx_x__xx__xxxx_xx_x_x => false;

    /// <summary>
    /// XORs each char with (mask + i * 7) % 255, where mask is the sum of the first four chars of
    /// key cast to char and i is the position. Because % binds tighter than ^, the XOR value stays
    /// between 0 and 254; with mask 300, the first two chars get 45 and 52. Running the result
    /// through again with the same key restores the input.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
        char mask = (char)(key[0] + key[1] +
                           key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] =
                (char)(chars[i] ^ (mask + i * 7) % 255);
        }

        return new string(chars);
    }
}

/// <summary>
/// Opens the dialog built on the inherited container through ____xx_______xxx_xxx_xx_. It is
/// available when the container passes the Created check and is not flagged; the second test needs
/// only a present container.
/// </summary>
[___x_________xxxx______x("Brain.BackupToBrainArchive")]
public class _xx___x_x__x__xx_xx___ : _x_xxxx___x_x____xxx__xx
{
    public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context) =>
        ______xxx__x_xx__xx_xx__ && __x_____xxxxx__xxx__x_x_ && !____x_____x___xxxxxxx_x.__xxx_x_xxxxxx___x___xx_;

    public override bool ___x_x___xxxx__xxx_____(_x__x__x__xxxx__x_x__xx context) =>
        __x_____xxxxx__xxx__x_x_;

    protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
    {
        _______xxx_x___x__xxxxxx dialog = new(____x_____x___xxxxxxx_x);
        dialog.____xx_______xxx_xxx_xx_(_x___xx_x_xx__xxx___xx_x.___x__x___x__xx_xxx);
    }
}

/// <summary>
/// Base for commands on one container, resolved on every access from the static object's
/// _x_x_xxx_x__xxxx__x____. The ?. and ?? fall back to
/// __x______xx_xx__x___x_x_.__x___xxxxxxx_x___x_x___ when the static object or that member is null.
/// </summary>
public abstract class _x_xxxx___x_x____xxx__xx : _x___xx_x_xx__xxx___xx_x
{
    protected WelreLio.___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___ ____x_____x___xxxxxxx_x
    {
        get => ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x)?
            ._x_x_xxx_x__xxxx__x____ ?? __x______xx_xx__x___x_x_.__x___xxxxxxx_x___x_x___;
    }

    protected bool __x_____xxxxx__xxx__x_x_ => ____x_____x___xxxxxxx_x != null;

    /// <summary>
    /// Checks presence first, so the container's members are only read when it is non-null. It then
    /// requires __xxx_x_xxxxxx___x___xx_ to be false and the state of __xx__xx__x_x_xxx___x__x to
    /// be Created.
    /// </summary>
    protected bool ______xxx__x_xx__xx_xx__ =>
        __x_____xxxxx__xxx__x_x_ && !____x_____x___xxxxxxx_x.__xxx_x_xxxxxx___x___xx_ &&
        ____x_____x___xxxxxxx_x.__xx__xx__x_x_xxx___x__x._xx_x_xx__x___xx__xxxx_ ==
        WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx___xxx_____x__x__x_xx.Created;
}

/// <summary>
/// Lets the user pick one file through an Xwt open dialog and applies it to the container through a
/// resolved brain instance.
/// </summary>
[___x_________xxxx______x("Brain.SetBrainIcon")]
public class __x____xx__x__xx__xx_x_x : _x_xxxx___x_x____xxx__xx
{
    public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context) =>
        __x_____xxxxx__xxx__x_x_ && !____x_____x___xxxxxxx_x.__xxx_x_xxxxxx___x___xx_ && ______xxx__x_xx__xx_xx__;

    public override bool ___x_x___xxxx__xxx_____(_x__x__x__xxxx__x_x__xx context) =>
        __x_____xxxxx__xxx__x_x_;

    protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
    {
        WelreLio.___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___ container = ____x_____x___xxxxxxx_x;
        OpenFileDialog fileDialog = new(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__
            .GetText(DecodeString("mYVR*+}\t\u0004\u0004\n\u0015\tÆùóðÎîÍÚÒí\u009E¸¬³\u0083",
                ""), 0, false));
        fileDialog.Multiselect = false;

        // The filter set depends on the static _xxx_xxxxxxxxx_x____xxxx flag. In both cases, the
        // first string is the Xwt filter label and the other three are its patterns.
        FileDialogFilter filter = WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.
            _xxx_xxxxxxxxx_x____xxxx
            ? new FileDialogFilter(DecodeString("9\u001A\u001Fâéà", ""),
                DecodeString("7\u0014\u000C", "\u0003p\u008FZ")
                , DecodeString("²¯\u0083\u008A", "Q9rÛg²`")
                , DecodeString("ctF", "\u008BÌËî\u009F¾.8zp65Ç])"))
            : new FileDialogFilter(DecodeString("\t*/29\u0010", "å¸¶êØ\t"),
                DecodeString("\u0087\u009AÑ²®", "\u009DüCÏæÜú'kr\u00996\u000C")
                , DecodeString("\u0011l# 29", "ÆÇ\t£ÅÛèL¼µ\u0004ä")
                , DecodeString("¢¡æóÃ", ""));

        // Added and also made active, so the dialog opens with this filter selected.
        fileDialog.Filters.Add(filter);
        fileDialog.ActiveFilter = filter;

        string fileName = null;
        // Run returns true only when the user accepts a file; otherwise fileName stays null and
        // the block below is skipped.
        if (fileDialog.Run())
        {
            fileName = fileDialog.FileName;
        }

        if (!string.IsNullOrEmpty(fileName))
        {
            // Resolved by type __x_x__x___xxx_x__ and cast to __xx__xxx__xx__xxx. It is bound to
            // the container before the file is applied and receives __x_xxxxxx_x____xx____x
            // afterwards.
            WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx brain =
                (WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_xx_____xx_xxxx_xx__xxx_.__xxx_x__xx__x__xx___x__
                .___xxxxx___xxx_____x_<WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__>();
            brain.___________x_xxxx_____(container);
            brain._x_x_xx_xx_x__xx_(fileName);
            brain.__x_xxxxxx_x____xx____x();
        }
    }

    /// <summary>
    /// Same transform as the DecodeString in the class above: XOR with (mask + i * 7) % 255.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
        char mask = (char)(key[0] + key[1] +
                           key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] =
                (char)(chars[i] ^ (mask + i * 7) % 255);
        }

        return new string(chars);
    }
}

/// <summary>
/// Clears the container's setting through a resolved brain instance; it is offered only while
/// _xx_xxx_x_xxxx_x__x_x__ reports a non-empty value.
/// </summary>
[___x_________xxxx______x("Brain.RemoveBrainIcon")]
public class __x__xxxxx___x__xxxxxxx_ : _x_xxxx___x_x____xxx__xx
{
    public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context) =>
        __x_____xxxxx__xxx__x_x_ && !____x_____x___xxxxxxx_x.__xxx_x_xxxxxx___x___xx_ && ______xxx__x_xx__xx_xx__;

    /// <summary>
    /// Re-runs the availability test first, so no brain is resolved when the command is
    /// unavailable. It then returns true only for a non-empty value from _xx_xxx_x_xxxx_x__x_x__.
    /// </summary>
    public override bool ___x_x___xxxx__xxx_____(_x__x__x__xxxx__x_x__xx context)
    {
        if (!_xx_x_xx_____xx_x__xxx_x(context))
        {
            return false;
        }

        WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx brain =
            (WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)_xx_____xx_xxxx_xx__xxx_.__xxx_x__xx__x__xx___x__
                .___xxxxx___xxx_____x_<WelreLio.___x__xx_xxx__x__xx_xx_.__x_x__x___xxx_x__>();
        brain.___________x_xxxx_____(____x_____x___xxxxxxx_x);
        bool iconIsSet = !string.IsNullOrEmpty(brain._xx_xxx_x_xxxx_x__x_x__());
        // Called before returning, so this query follows the same resolve, bind and finish order
        // as the actions.
        brain.__x_xxxxxx_x____xx____x();
        return iconIsSet;
    }

    protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
    {
        // Resolved directly as __xx__xxx__xx__xxx here, while the icon-setting command resolves
        // __x_x__x___xxx_x__ and casts.
        WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx brain =
            _xx_____xx_xxxx_xx__xxx_.__xxx_x__xx__x__xx___x__.___xxxxx___xxx_____x_<
                WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx>();
        brain.___________x_xxxx_____(____x_____x___xxxxxxx_x);
        brain._xxxx_xx_xxxx_x___x___xx();
        brain.__x_xxxxxx_x____xx____x();
    }
}

/// <summary>
/// Keeps at most one window per container id for this command instance; a repeated request shows
/// the existing window instead of opening another.
/// </summary>
[___x_________xxxx______x("Brain.Statistics")]
public class ___x____x_xx____x__xxx_x : _x_xxxx___x_x____xxx__xx
{
    protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
    {
        WelreLio.___x__xx_xxx__x__xx_xx_.__xxx___x_xxxx____xxx___ container = ____x_____x___xxxxxxx_x;

        // Keyed by the container's _xx_x____x_xx_xx_x_x____; the ContainsKey check keeps the Add
        // below from ever meeting a duplicate key.
        if (_statisticsWindows.ContainsKey(container._xx_x____x_xx_xx_x_x____))
        {
            _statisticsWindows[container._xx_x____x_xx_xx_x_x____].Show();
        }
        else
        {
            // The brain stays bound for the window's lifetime; its __x_xxxxxx_x____xx____x(false)
            // call is deferred to the Closed handler.
            WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx
                brain = _xx_____xx_xxxx_xx__xxx_.__xxx_x__xx__x__xx___x__.___xxxxx___xxx_____x_<WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx>();
            brain.___________x_xxxx_____(container);
            _____x_x___________x_xxx statisticsWindow =
                new(brain);
            _statisticsWindows.Add(container._xx_x____x_xx_xx_x_x____, statisticsWindow);

            // The handler uses the captured container, so it removes the exact entry it added,
            // even if the inherited property resolves to another container by then.
            statisticsWindow.Closed += (sender, e) =>
            {
                _statisticsWindows.Remove(container._xx_x____x_xx_xx_x_x____);
                brain.__x_xxxxxx_x____xx____x(false);
            };

            // Shown with the static __x_x_xxxxx_x____x_x__xx value, after the Closed handler is
            // attached.
            statisticsWindow.__xxx_xx___x_x___x_x_x_x(
                _x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx);
        }
    }

    public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context) =>
        __x_____xxxxx__xxx__x_x_ && !____x_____x___xxxxxxx_x.__xxx_x_xxxxxx___x___xx_;

    public override bool ___x_x___xxxx__xxx_____(_x__x__x__xxxx__x_x__xx context) =>
        __x_____xxxxx__xxx__x_x_;

    /// <summary>
    /// Per-instance map from container id to its open window; an entry is added on open and removed
    /// on Closed.
    /// </summary>
    private Dictionary<Guid, _____x_x___________x_xxx> _statisticsWindows = new();
}

/// <summary>
/// Offered while any floating window is a _____x_x___________x_xxx. It copies the ToString of that
/// window's _xxxx___xx___xxx__x_xxx to the clipboard.
/// </summary>
[___x_________xxxx______x("Brain.CopyId")]
public class ___x_xx_________xxx___xx : _x___xx_x_xx__xxx___xx_x
{
    public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context) =>
        OpenFloatingWindows.GetFloatingWindows().Any(item =>
            item is _____x_x___________x_xxx);

    protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context) => Clipboard.SetText(((_____x_x___________x_xxx)
            OpenFloatingWindows.GetFloatingWindows().Single(item =>
                item is _____x_x___________x_xxx)
        )._xxxx___xx___xxx__x_xxx.ToString());
}
