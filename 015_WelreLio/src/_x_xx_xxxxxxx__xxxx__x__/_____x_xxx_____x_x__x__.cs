/*
 * Builds a vertical panel that shows one result, either from a result item or from plain text.
 * Each constructor stores its inputs and calls Build. Build makes a header row of icon buttons and
 * a title, adds a query view when there is an item, picks the source to load, and then calls
 * CreateContentView, which makes one viewer based on the view type. The copy, preview and browser
 * icons store their action in _pendingAction and dispose the panel. Dispose runs that action once
 * and then disposes every child viewer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Bb;
using Ixlerio.Files;
using Ixlerio.Search.Model;
using Microsoft.Win32;
using WelreLio;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.Search.Parser;
using Xwt;
using Xwt.Backends;
using Xwt.Drawing;
using Xwt.Engine;
using Xwt.Motion;
using Exception = System.Exception;
using Math = System.Math;
using ResultKind = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx;
using ViewType = WelreLio._xx__xx___xxxx_x___x____._x___x_x_x_xx_xx_____x_x.____xx___x_x_xxx_xxxx__x;
using ExportFileType = Ixlerio.___xxx________xx_xxx___.___xxxxxxx_x_x___x__xx;
using OperatingSystemKind = Ixlerio.DocumentKind;

#nullable enable
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__;

using _xx__xx___xxxx_x___x____;
using _____x_xxx_____x_x___;

public class _____x_xxx_____x_x__x__ : VBox
{
    private static readonly _x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Logger =
        _x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(Unscramble("", "\u0012ô>\tk»\u009D"));
    /// <summary>
    /// The item constructor sets this field and leaves the text field null. The text constructor
    /// does the reverse, so code checks this field to tell the two modes apart.
    /// </summary>
    public readonly WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____? ____x_x_xxxxx_xx_xx_____;
    public readonly string? ____x_x_xx_xxxxxxx_xx___;
    private readonly string _title;
    private ViewType _viewType;
    private readonly ___x_x__x___x_x__xx___xx _host;
    private _xx___xx________xxxxx_xx? _queryView;
    private _x__xxxx_x____xx_____x? _detailsIconView;
    private _x__xxxx_x____xx_____x? _commandIconView;
    private readonly int _pageIndex;
    private readonly int _pageCount;
    private readonly Action _copyAction;
    private readonly Action _previewDefinitionAction;
    private readonly Action _showInBrowserAction;
    private readonly Action _showInAppAction;
    /// <summary>
    /// An action chosen by an icon click. It is held here instead of being called at once, so that
    /// Dispose can run it exactly once before the panel's children are torn down.
    /// </summary>
    private Action? _pendingAction;
    /// <summary>
    /// What the content view loads. It is the raw text, one of two item values, or the path of a
    /// temporary file written for bookmarks.
    /// </summary>
    private string? _source;
    private Label? _titleLabel;

    public ____xxx_xx___xx___x_xxx_? ____x____xx__x_x__xx__xx { get; private set; }
    public _x____x________xx_x_x_x? _xx_xx_x_x_x_xxxx_x_xx_x { get; private set; }
    public _x__xxxxxx_xxxx__x_xxx__? __xx____x_xx__xxx_x__x_x { get; private set; }
    public _______xxxxx___x_x__xx? _x_x_xxxx___x_x_x_xxx { get; private set; }
    public _x_xx___xx_xxxx_x__x__? _xxxx_xx__xx_xx_x___xx { get; private set; }
    public __xx_xxx_____xx___xxxxxx? _x_x____xxx_xx___x_x_x_ { get; private set; }
    /// <summary>
    /// Turns each character into its XOR with a mask that depends on the key and the position.
    /// Because XOR undoes itself, calling this again with the same key gives back the input.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        // Only the first four key characters matter. Their sum, truncated to a char, is the base
        // of the mask.
        var t = (char)(key[0] + key[1] + key[2] + key[3]);
        var cs = text.ToCharArray();

        for (var i = 0; i < cs.Length; i++)
        {
            // The mask grows by 7 per position, modulo 255. For example, if the four key
            // characters sum to 300, index 0 uses 300 % 255 = 45 and index 1 uses 307 % 255 = 52.
            cs[i] = (char)(cs[i] ^ ((t + i * 7) % 255));
        }

        return new string(cs);
    }

    /// <summary>
    /// Null whenever the panel was built from text, because the item is null then.
    /// </summary>
    public Guid? _x__xx__x__x_x__xxx_xx_x => ____x_x_xxxxx_xx_xx_____?.__xxx_xxxx_x_x_xxxx_;

    public _____x_xxx_____x_x__x__(
        ___x_x__x___x_x__xx___xx host,
        string title,
        WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____ item,
        int pageIndex,
        int pageCount,
        ViewType viewType,
        Action copyAction,
        Action previewDefinitionAction,
        Action showInBrowserAction,
        Action showInAppAction)
    {
        _host = host;
        _title = title;
        ____x_x_xxxxx_xx_xx_____ = item;
        ____x_x_xx_xxxxxxx_xx___ = null;
        _viewType = viewType;
        _copyAction = copyAction;
        _previewDefinitionAction = previewDefinitionAction;
        _showInBrowserAction = showInBrowserAction;
        _showInAppAction = showInAppAction;
        _pageIndex = pageIndex;
        _pageCount = pageCount;
        Build();
    }

    public _____x_xxx_____x_x__x__(
        ___x_x__x___x_x__xx___xx host,
        string title,
        string text,
        ViewType viewType,
        Action copyAction,
        Action previewDefinitionAction,
        Action showInBrowserAction,
        Action showInAppAction)
    {
        _host = host;
        _title = title;
        ____x_x_xxxxx_xx_xx_____ = null;
        ____x_x_xx_xxxxxxx_xx___ = text;
        _viewType = viewType;
        _copyAction = copyAction;
        _previewDefinitionAction = previewDefinitionAction;
        _showInBrowserAction = showInBrowserAction;
        _showInAppAction = showInAppAction;
        // Setting both to -1 makes the _pageCount > 0 test in Build fail, so text panels never get
        // a page suffix.
        _pageIndex = -1;
        _pageCount = -1;
        Build();
    }
    /// <summary>
    /// Text panels always count as queries. Item panels count as queries only when their result
    /// kind is Search.
    /// </summary>
    private bool IsQuery => ____x_x_xx_xxxxxxx_xx___ != null || ____x_x_xxxxx_xx_xx_____._x_x_____xx___x___xxx___ == ResultKind.Search;

    public HBox? ___xxxxx_x___x_x_xxx____ { get; private set; }

    /// <summary>
    /// The order matters because a VBox stacks children top to bottom. The header row goes first,
    /// then the query view, then the content view that CreateContentView adds last.
    /// </summary>
    private void Build()
    {
        // The host's query-editor flag changes the title format and hides most of the icons below.
        var isQueryEditor = _host._xxx_x__x_xx___xx_x_____;

        Spacing = 0;
        ___xxxxx_x___x_x_xxx____ = new HBox()
        {
            Spacing = 0,
            MarginLeft = 2,
            MarginRight = 2
        };

        PackStart(___xxxxx_x___x_x_xxx____);

        CreateQueryView();

        string content;

        if (____x_x_xxxxx_xx_xx_____ != null)
        {
            content = ____x_x_xxxxx_xx_xx_____._xxxx_____xxxxxx____xxx;
            // Bookmark items show fixed localized text in the title instead of their own text.
            if (____x_x_xxxxx_xx_xx_____._x_x_____xx___x___xxx___ == ResultKind.Bookmark)
            {
                content = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(
                    Unscramble("ñ¦¹¢¹¸\u0083Ã½\u0096bmtQqhB@^1", ""), 0, false);
            }
        }
        else
        {
            content = ____x_x_xx_xxxxxxx_xx___;
        }

        var page = "";
        // A suffix appears only when there is more than one page. The index is shown 1-based:
        // index 0 of 3 pages displays 1 and 3.
        if (_pageCount > 0)
        {
            page = _pageCount > 1
                ? Unscramble("DC", "³NC\u001FsV_") + $"{_pageIndex + 1}" + Unscramble("N", "") + $"{_pageCount}" + Unscramble("¦", "Ï>\u0097é;")
                : "";
        }

        if (!isQueryEditor)
        {
            _titleLabel = new ____xx_x______x_xx__x_(
                _title +
                Unscramble("ÒÇ!", "aS\u001B#MFðZ") + content + page);
        }
        else
        {
            // In the query editor the title leaves out the page suffix and uses a different
            // separator.
            _titleLabel = new ____xx_x______x_xx__x_(_title + Unscramble("\u0097\u0080å", "") + content);
        }

        _titleLabel.Ellipsize = EllipsizeMode.Middle;
        // The handler marks the press as handled, so the press does not reach other handlers.
        _titleLabel.ButtonPressed += OnTitleButtonPressed;
        _titleLabel.WidthRequest = 200;

        var copyIconView = CreateIconView(Unscramble("ÖðÌÙÔ", ""));
        // Copying closes the panel. Dispose then calls the stored copy action.
        copyIconView._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) =>
        {
            _pendingAction = _copyAction;
            Dispose();
        };

        var showInAppIconView = CreateIconView(Unscramble("", "õ(jQ¥\u0005²úï]"), Unscramble("\u0081¦½º¿\u008B\u0088Ý»v}qtvHI]No\u0007?33%\u001F\u0006\u0018ãïãðò×", ">aÏS\u0090¼*ûø\u0007"));
        // Showing in the app runs the action right away and keeps the panel open.
        showInAppIconView._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) =>
        {
            _showInAppAction();
        };

        var previewDefinitionIconView = CreateIconView(Unscramble("w%?:", ""));
        previewDefinitionIconView.MarginRight = 5;
        // When the action is null, the icon is disabled and no click handler is attached. A click
        // therefore can never set a null pending action.
        previewDefinitionIconView.Sensitive = _previewDefinitionAction != null;

        if (_previewDefinitionAction != null)
        {
            previewDefinitionIconView._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) =>
            {
                _pendingAction = _previewDefinitionAction;
                Dispose();
            };
        }

        var showInBrowserIconView = CreateIconView(Unscramble("¤\u0089f|xwjU", "{ãHM©N\u0084\u000BæÙ?5"));
        showInBrowserIconView.Sensitive = _showInBrowserAction != null;

        if (_showInBrowserAction != null)
        {
            showInBrowserIconView._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) =>
            {
                _pendingAction = _showInBrowserAction;
                Dispose();
            };
        }

        // Both icons are shown only for item panels outside the query editor.
        previewDefinitionIconView.Visible = showInBrowserIconView.Visible = ____x_x_xxxxx_xx_xx_____ != null && !isQueryEditor;

        _detailsIconView = CreateIconView(Unscramble("ÁéçûÈÄÜ", "\u0097 þÎ,\u009CX<ht¹#\u0085"));
        _detailsIconView._x__x__x__x_xxx_xxx__xx_ = true;
        _detailsIconView.___xxx_xx__xxx__xxxx_xx_ = true;
        _detailsIconView.Visible = ____x_x_xxxxx_xx_xx_____ != null;
        // Restores the saved details state. The setter ignores the value when there is no item.
        DetailsVisible = _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x_xx_xxxxxx_xx_x__x_xx;
        _detailsIconView._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) =>
        {
            __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<_xxx_xxxx_xxxxx_x__x___.__xxxxx_xxxx__x_xxx___>()._____x_x__xxx___x___x(new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x._x_x__x___x_x_____xx__x));
        };

        _commandIconView = CreateIconView(Unscramble("BieqpH^", "L\tù³~²"), Unscramble("", ""));
        _commandIconView.MarginRight = 5;
        _commandIconView.Visible = ____x_x_xxxxx_xx_xx_____ != null;
        _commandIconView._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) =>
        {
            __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<_xxx_xxxx_xxxxx_x__x___._x____x_xx__xxxx___xx_>()._____x_x__xxx___x___x(new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x._x_x__x___x_x_____xx__x));
        };

        // Bookmarks and the query editor hide the command, details and copy icons, and force the
        // details area closed.
        if (____x_x_xxxxx_xx_xx_____?._x_x_____xx___x___xxx___ == ResultKind.Bookmark || isQueryEditor)
        {
            _commandIconView.Visible = false;
            _detailsIconView.Visible = false;
            DetailsVisible = false;
            copyIconView.Visible = false;
        }

        ___xxxxx_x___x_x_xxx____.PackStart(copyIconView);

        ___xxxxx_x___x_x_xxx____.PackStart(showInAppIconView);
        ___xxxxx_x___x_x_xxx____.PackStart(_titleLabel);

        if (previewDefinitionIconView != null)
        {
            // PackEnd places items from the right edge inward in call order. From the right, the
            // order is preview, browser, command, details.
            ___xxxxx_x___x_x_xxx____.PackEnd(previewDefinitionIconView);
            ___xxxxx_x___x_x_xxx____.PackEnd(showInBrowserIconView);
        }

        ___xxxxx_x___x_x_xxx____.PackEnd(_commandIconView);
        ___xxxxx_x___x_x_xxx____.PackEnd(_detailsIconView);

        // Text panels load the text itself. Query items load one item value, and other items load
        // another.
        _source = ____x_x_xx_xxxxxxx_xx___ != null
            ? ____x_x_xx_xxxxxxx_xx___
            : IsQuery
                ? ____x_x_xxxxx_xx_xx_____.__x_x____x___xxx___x_
                : ____x_x_xxxxx_xx_xx_____._x____xx__xxxx;

        if (_viewType == ViewType.Bookmark)
        {
            // For bookmarks, a path is derived from the item value. When a path exists, _source
            // becomes a temporary file holding a document built around that path.
            var path = WelreLio._xx__xx___xxxx_x___x____._x___x_x_x_xx_xx_____x_x._xx________xxxxx_xx__(____x_x_xxxxx_xx_xx_____.__x_x____x___xxx___x_);
            if (path != null)
            {
                var finalContent =
                    BuildDocument(
                        path,
                        _xxxxx_x_x_xx___xxxx._xxxx_xx_xxx___xx_xxxxxx);
                _source = WriteTempFile(finalContent);
            }
        }

        CreateContentView();
    }

    /// <summary>
    /// Forwards to the document viewer. It does nothing unless CreateContentView made that viewer.
    /// </summary>
    public void ___xxx_xxxx__x______x___() => ____x____xx__x_x__xx__xx?._x___xx_xx____xx_____x_();

    private void OnTitleButtonPressed(object sender, ButtonEventArgs e)
    {
        e.Handled = true;
        // When the helper accepts the press and there is an item, the host's current item is set.
        // Then one of two calls is made, depending on a host flag. A double press that the helper
        // does not accept goes to the other branch instead.
        if (__x__xxxxxx_xxxx__xx._xx__x__x_xxx_x__xxxx_x(e))
        {
            if (____x_x_xxxxx_xx_xx_____ != null)
            {
                _host.___x_xxx_x__xxxx_x_x_xxx = ____x_x_xxxxx_xx_xx_____;

                if (_host._x_xx_xx_xxx_xxxx_x_xx)
                {
                    __x___xxxxxxxxx___xxx_xx.___x___xxxx_x__x_xxx_x(null);
                }
                else
                {
                    __x___xxxxxxxxx___xxx_xx._x_x___x____x_xx_xx_____(null, true);
                }
            }
        }
        else if (e.MultiplePress == 2 && _xxxx__x__x___xx_xxx____.___x________x____xxx__x_ != null)
        {
            _xxxx__x__x___xx_xxx____.___x________x____xxx__x_._x_x_x_x_xx__xx______x__();
        }
    }

    private _x__xxxx_x____xx_____x CreateIconView(string iconName, string? tooltip = null)
    {
        // Callers that pass no tooltip get one built from a fixed prefix plus the icon name.
        tooltip ??= Unscramble("'\u0004\u001F\u0014áéê»Ý×ÞÐÛ×«¨º¯Ì", "Å\u00ADG©ý,h") + iconName;

        // The image name is a fixed prefix, the icon name and a fixed suffix. The icon never takes
        // keyboard focus.
        return new _x__xxxx_x____xx_____x(Unscramble("ÖáõÕìÄÅÝ\u0094\u0085\u00AD¼½©\u008B\u009BÜ°lihsn\njFM!$&89\r\u001E!\n\u001Aðäñì\u008C", "§ÊÕ:»\u001B\u0010") + iconName + Unscramble("i>;;", "q\u009D\u000E*[xÀ"), tooltip) { CanGetFocus = false };
    }

    /// <summary>
    /// Does the same as a click on the title, but only after Build has created the command icon.
    /// </summary>
    public void ____xxx____xxxxxx_____x_()
    {
        if (_commandIconView != null)
        {
            _host.___x_xxx_x__xxxx_x_x_xxx = ____x_x_xxxxx_xx_xx_____;

            if (_host._x_xx_xx_xxx_xxxx_x_xx)
            {
                __x___xxxxxxxxx___xxx_xx.___x___xxxx_x__x_xxx_x(null);
            }
            else
            {
                __x___xxxxxxxxx___xxx_xx._x_x___x____x_xx_xx_____(null, true);
            }
        }
    }

    public void _x_xxxx_x_x______xx_xxx()
    {
        // Flips the details state and saves it, so the next panel's Build restores it.
        DetailsVisible = !DetailsVisible;
        _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x_xx_xxxxxx_xx_x__x_xx = DetailsVisible;
    }

    private bool DetailsVisible
    {
        // Always false without an item, so panels built from text never report details as shown.
        get => ____x_x_xxxxx_xx_xx_____ != null && _queryView.Visible;
        set
        {
            if (____x_x_xxxxx_xx_xx_____ == null)
            {
                return;
            }

            // Keeps the query view's visibility and the details icon's toggled state in step.
            _queryView.Visible = value;
            _detailsIconView.___xxx_xx__xxx__xxxx_xx_ = value;
        }
    }

    private string BuildDocument(string path, string style)
    {
        // Joins fixed text pieces with the style, a shared value and the path, in that order.
        return Unscramble("\u001D@[[Qzw06\u0004\u001EN\u001A\u0012àåÿìúÞÙÙÞ¬¼íð¬\u0080\u0098\u0086\u0088l)vvrVI\u0008\u001Da;;/1\u0001VU\u001BáäåòîÌßßÜ\u0085æ", "") + style + Unscramble("", "2Cw{_v)") + WelreLio._xx__xx___xxxx_x___x____._x___x_x_x_xx_xx_____x_x._________x__x__xx____x__ + Unscramble("\u007FMPR\u001BáäåòîÌßßÜ\u0092µ¤®¾ØÉÂÇ\u008E~-&+RQ\u000B\u0017\\$/8=\u0013\u0007\u001A\u0018\u0019©ù÷éÅÆÚ\u008F\u009C\u00AD¥üªº\u0096\u0088\u0095\u008F8*sy|MJFT7'4z.\n\u001F\u001A\u000Eèçá¬½ÇÎÜÍ¥µî¶¹\u008D\u009E\u0094\u008A;'ctnDC_\u0002\u001Fv=,`EW", "") + path + Unscramble("", "0ë\u0005|feÛ×Í-êÈ");
    }

    private string WriteTempFile(string content)
    {
        // The file name is fixed, so each call replaces the file written by the one before.
        var tempFileName = Unscramble("\u00A0¥¿¬º\u0088\u0099¢\u0092f}tj1NYY", "®ñÙI£\u0003Ïï/");
        var path = _x__x_x__x_xxxx________x.___xx___x__xxxx____x__xx._x______xxxxxx_x_xx_xx_x(tempFileName);

        // FileMode.Create truncates any existing file. Disposing the writer flushes the text
        // before the path is returned.
        using (var fs = File.Open(path, FileMode.Create))
        using (var sw = new StreamWriter(fs))
        {
            sw.WriteLine(content);
        }

        return path;
    }

    protected override void OnReallocate()
    {
        base.OnReallocate();
        // Runs the width recalculation after reallocation as well as after bounds changes.
        OnBoundsChanged();
    }

    protected override void OnBoundsChanged()
    {
        base.OnBoundsChanged();

        if (________xxxxx_x__xx__xx.___xxxx_xxxx___x_x_x_x(this))
        {
            // The title gets the screen width minus 190 or 150, clamped at zero. For example, a
            // width of 500 with the smaller margin gives 350, and a width of 100 gives 0.
            _titleLabel.WidthRequest = Math.Max(0, ScreenBounds.Width - (WelreLio.Common.PlatformInfo.SupportsAccessibleText ? 190 : 150));
        }
    }

    // ReSharper disable once UnusedParameter.Local
    private void OnPdfViewFailed(object sender, EventArgs e)
    {
        // Fallback when the PDF viewer fails. The host picks the view type again, the source
        // becomes the item value, and the failed viewer is removed and disposed before a new
        // viewer is built.
        _viewType = _host._x_xx_xxxx__x_x__x_x(____x_x_xxxxx_xx_xx_____, _host._xxx_x__x_xx___xx_x_____);
        _source = ____x_x_xxxxx_xx_xx_____._x____xx__xxxx;
        base.Remove(_xxxx_xx__xx_xx_x___xx);
        _xxxx_xx__xx_xx_x___xx.Dispose();
        CreateContentView();
    }

    /// <summary>
    /// Creates exactly one viewer for _viewType, loads _source into it, and packs it to expand and
    /// fill the remaining space. Any type without a branch throws.
    /// </summary>
    private void CreateContentView()
    {
        if (____x_x_xxxxx_xx_xx_____ == null)
        {
            // Text panels have no details to show, so the details icon is disabled.
            _detailsIconView.Sensitive = false;
        }

        if (_viewType == ViewType.Pdf)
        {
            _xxxx_xx__xx_xx_x___xx = new _x_xx___xx_xxxx_x__x__();
            _xxxx_xx__xx_xx_x___xx._x_x_x__x_xxxxx_x___xx__(_source);
            // Failures are routed to OnPdfViewFailed, which swaps in another viewer.
            _xxxx_xx__xx_xx_x___xx.__xx___xx___x_xx____xx_ += OnPdfViewFailed;
            PackStart(_xxxx_xx__xx_xx_x___xx, true, true);
        }
        else if (_viewType == ViewType.Document)
        {
            ____x____xx__x_x__xx__xx = new ____xxx_xx___xx___x_xxx_();
            // Queries and plain sources use different load methods on the same viewer. The same
            // pattern appears in the Server and FileSystem branches.
            if (IsQuery)
            {
                ____x____xx__x_x__xx__xx.__xx__xxx_x__xxxx_x_xxx(_source);
            }
            else
            {
                ____x____xx__x_x__xx__xx.__xx__xxxxx____x__x__x_x(_source);
            }
            PackStart(____x____xx__x_x__xx__xx, true, true);
        }
        else if (_viewType == ViewType.LocalSearch)
        {
            _xx_xx_x_x_x_xxxx_x_xx_x = new _x____x________xx_x_x_x();
            _xx_xx_x_x_x_xxxx_x_xx_x.__x____xxxx_xx_xx_xx_x__(_source, IsQuery, ___x_x____xxxx___x_xxx_x._x____x__x__x_xxxxx_x_);
            PackStart(_xx_xx_x_x_x_xxxx_x_xx_x, true, true);
        }
        else if (_viewType == ViewType.Server)
        {
            __xx____x_xx__xxx_x__x_x = new _x__xxxxxx_xxxx__x_xxx__();
            if (IsQuery)
            {
                __xx____x_xx__xxx_x__x_x.__x__x_x__xx_x___xx(_source);
            }
            else
            {
                __xx____x_xx__xxx_x__x_x._xx__x_x__x__xxxxx____x_(_source);
            }
            PackStart(__xx____x_xx__xxx_x__x_x, true, true);
        }
        else if (_viewType == ViewType.Logs || _viewType == ViewType.DataFile)
        {
            // A source ending in one fixed suffix is treated as Json, compared without regard to
            // case. Every other source is treated as Csv.
            var fileType = _source.EndsWith(Unscramble("\rGU", ""), StringComparison.OrdinalIgnoreCase) ? ExportFileType.Json : ExportFileType.Csv;
            // Any operating system other than Windows is passed as Mac.
            var operatingSystem = _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_____xxxx__xxxxx__xxxx == OperatingSystemKind.Windows ? OperatingSystemKind.Windows : OperatingSystemKind.Mac;

            _x_x____xxx_xx___x_x_x_ = new __xx_xxx_____xx___xxxxxx(_host._xxx___xx___x_xxxxx_x__x, null, fileType, operatingSystem, !((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_host._xxx___xx___x_xxxxx_x__x).___x_x__x____xx_x_x_x(), false, !_host._xxx_x__x_xx___xx_x_____);
            // This viewer gets the item itself rather than _source.
            _x_x____xxx_xx___x_x_x_._xxx_xx_xx____xxxxx__x_x(____x_x_xxxxx_xx_xx_____);
            PackStart(_x_x____xxx_xx___x_x_x_, true, true);
        }
        else if (_viewType == ViewType.FileSystem)
        {
            _x_x_xxxx___x_x_x_xxx = new _______xxxxx___x_x__xx();
            if (IsQuery)
            {
                _x_x_xxxx___x_x_x_xxx._xxx___xx_xx_x_xx_xx__xx(_source);
            }
            else
            {
                _x_x_xxxx___x_x_x_xxx._x_xx_x____xx__x__xxxx__(_source);
            }
            // A saved setting decides whether the file-system viewer runs an extra call before it
            // is packed.
            if (_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x______x__x_xx_xxx_x___)
            {
                _x_x_xxxx___x_x_x_xxx.___xxx___xx__xxxx_x_xxxx._x_x___x____x__x___xx_x_();
            }
            PackStart(_x_x_xxxx___x_x_x_xxx, true, true);
        }
        else if (_viewType == ViewType.Bookmark)
        {
            _xx_xx_x_x_x_xxxx_x_xx_x = new _x____x________xx_x_x_x();
            // Bookmarks reuse the local-search viewer but never load in query mode. They load
            // either the temporary file path or the item value.
            _xx_xx_x_x_x_xxxx_x_xx_x.__x____xxxx_xx_xx_xx_x__(_source, false, ___x_x____xxxx___x_xxx_x._x____x__x__x_xxxxx_x_);
            PackStart(_xx_xx_x_x_x_xxxx_x_xx_x, true, true);
        }
        else if (_viewType == ViewType.Unknown || _viewType == ViewType.Browser)
        {
            // These types show the details area with its toggle disabled. The fetch below runs
            // only when a setting allows it, and never for Browser.
            DetailsVisible = true;
            _detailsIconView.Sensitive = false;
            if (_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xx__x_xx___xxxxxx_____ && _viewType != ViewType.Browser)
            {
                string? path = null;
                // The fetch blocks on .Result inside Task.Run, so the UI thread does not wait. The
                // result reaches the continuation through the captured path variable.
                Task.Run(() => { path = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.____xx_____xxxxxx(____x_x_xxxxx_xx_xx_____._x____xx__xxxx, 1024, 500).Result; }).ContinueWith(task =>
                {
                    // A faulted fetch is logged. Path stays null, so nothing is shown.
                    if (task.IsFaulted)
                    {
                        Logger.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(task.Exception.ToString(), Array.Empty<object>()), 381);
                    }
                    if (path != null && File.Exists(path))
                    {
                        // Viewer creation is moved to the application thread. The file is deleted
                        // after it has been loaded and the viewer packed.
                        Application.ExecuteOnApplicationThread(() =>
                        {
                            __xx____x_xx__xxx_x__x_x = new _x__xxxxxx_xxxx__x_xxx__();
                            __xx____x_xx__xxx_x__x_x._xx__x_x__x__xxxxx____x_(path);
                            PackStart(__xx____x_xx__xxx_x__x_x, true, true);
                            File.Delete(path);
                        }, true);
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }
        else
        {
            // The message names the view type that had no branch.
            throw new Exception(Unscramble("\u009C¾²¦\u0095\u0089\u0090\u008Egm0Gl@ZZ_6\t,\"4\u000B\u0005HY", "\u0087ýiÚ¶") + $"{_viewType}");
        }
    }

    private void CreateQueryView()
    {
        // Only item panels get a query view. Its fixed height of 100 places it between the header
        // and the content.
        if (____x_x_xxxxx_xx_xx_____ != null)
        {
            _queryView = new _xx___xx________xxxxx_xx(_host);
            _queryView._xxxxxx_x__xx___x_____xx(____x_x_xxxxx_xx_xx_____);
            _queryView.HeightRequest = 100;
            PackStart(_queryView);
        }
    }

    protected override void Dispose(bool disposing)
    {
        // The action is cleared before it is called, so a second Dispose cannot run it again. It
        // also runs before any child is disposed.
        if (_pendingAction != null)
        {
            var t = _pendingAction;
            _pendingAction = null;
            t();
        }

        base.Dispose(disposing);
        // Each viewer is disposed only if its branch in CreateContentView created it. Most are
        // null.
        ____x____xx__x_x__xx__xx?.Dispose();
        _xx_xx_x_x_x_xxxx_x_xx_x?.Dispose();
        __xx____x_xx__xxx_x__x_x?.Dispose();
        _x_x____xxx_xx___x_x_x_?.Dispose();
        _x_x_xxxx___x_x_x_xxx?.Dispose();
        _xxxx_xx__xx_xx_x___xx?.Dispose();
        _queryView?.Dispose();
    }
}
