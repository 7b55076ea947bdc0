/*
 * Editor widget, a vertical box, that tracks one capture object per id in a dictionary keyed by
 * the current Guid field and restores scroll and selection from it. It also keeps a zoom value
 * clamped to 0.5–1.5, mirrored to global settings, that drives two derived integers. It answers
 * selection-state questions by scanning the lines from selection start to selection end. It sorts
 * a text position into file, note, URL or other and acts on that kind. Widget changes are posted
 * to the application thread.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Ixlerio;
using Ixlerio._x_xx__xxxx_x__x__x___;
using Ixlerio._xx__xx___x___xx__x_xx_x;
using SkiaSharp;
using WelreLio;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio.__x__x_xx____x______x_x_;
using WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x;
using Xwt;


namespace WelreLio._x_x_x_________xx_____x;


public partial class _xx__x_x_x__xx__xxx___xx : VBox, IIxlerioNotesEditor
{
    /// <summary>
    /// Stores a new capture object for the current id, replacing any earlier entry. It does nothing
    /// if the timestamp field is under one second old, if the field checked on the next lines is
    /// set, or if the id is Guid.Empty.
    /// </summary>
    private void _x__x___xx__xx____x__xxx()
    {
        if ((DateTime.UtcNow - __xx__xxx_xx_xxx_x__x_).TotalSeconds < 1) return; // Don't do this too often
        if (_xx_xxx_x__xx__xx_x___ != null) return;
        if (___xx__xxx_x_xx_xxx__x == Guid.Empty) return;

        Application.ExecuteOnApplicationThread(() =>
        {
            // Built on the application thread from the document, two values from the view (one is
            // the current visible width) and the current selection, so it records the view as it
            // is at this moment.
            var screenshotTaker = new __xxx_xx_xx_xx___x__x_x_(_xxxx__xxx__xxxx_xx___xx._x____xx_____x_x___xx_xx
                , _xx___xxx__xx__x__x____x.____x__x_x_xxxx_x_xxx___
                , _xx___xxx__xx__x__x____x.___x_x_________x_x__x__x().Width
                , _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_);

            _x_xx_xxxxx_xxx_xx__xx_x[___xx__xxx_x_xx_xxx__x] = screenshotTaker;
        }, true);
    }


    /// <summary>
    /// Passes the same computed value as both arguments, so the position collapses to a single
    /// point and no stored view state is reused.
    /// </summary>
    private void ___x____x___x__xxxx_x_x()
    {
        _xxxx__xxx__xxxx_xx___xx.__x_x_x__x_x_xx_xx____(__xxxx_x__xx_xx_x_____x_.______xx___xxx__xx______(_x__x____xxxxxxx_xxxxxx), __xxxx_x__xx_xx_x_____x_.______xx___xxx__xx______(_x__x____xxxxxxx_xxxxxx), false);
    }

    /// <summary>
    /// Restores the vertical offset and selection for the current id. Because &amp;&amp; binds
    /// tighter than ||, a non-null field always takes the fallback path, even with
    /// forceRegeneration. The setting only matters when that field is null.
    /// </summary>
    public void _xxx__x_xx_x_x____x__x_x(bool forceRegeneration = false)
    {
        float topPosition;
        if (_xx_xxx_x__xx__xx_x___ != null || !__x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx._xxxx_x_xxxxxx_xxx__xx_x && !forceRegeneration)
        {
            ___x____x___x__xxxx_x_x();
            topPosition = 0;
        }
        else
        {

            // The stored top offset is valid only when the visible width still equals the width
            // recorded at capture time. Otherwise the stored line is mapped to a new screen
            // region.
            SKRect rect = _xx___xxx__xx__x__x____x.___x_x_________x_x__x__x();
            if (_x_xx_xxxxx_xxx_xx__xx_x.ContainsKey(___xx__xxx_x_xx_xxx__x))
            {
                var screenshotTaker = _x_xx_xxxxx_xxx_xx__xx_x[___xx__xxx_x_xx_xxx__x];

                if (rect.Width == screenshotTaker._xxxxxxxx_x__x_x___xx__x)
                    topPosition = screenshotTaker._xxxx_x____x_xx_xx__xx_;
                else if (screenshotTaker._x_xx___x_xx__x_x_xx_x_ == 0)
                    topPosition = 0;
                else
                {
                    // Maps column 0 of the stored line to a screen rectangle. An empty rectangle
                    // means the line could not be placed, so the collapsed fallback and offset 0
                    // are used.
                    var brainScreenRegion = _xxxx__xxx__xxxx_xx___xx.__xxx___x_xx_________x_(new _x______x_xx____x_x_x_xx(screenshotTaker._x_xx___x_xx__x_x_xx_x_, 0));
                    if (brainScreenRegion == SKRect.Empty)
                    {
                        ___x____x___x__xxxx_x_x();
                        topPosition = 0;
                    }
                    else
                        topPosition = brainScreenRegion.Top;
                }

                // The stored selection is applied only when this predicate is false for its start
                // and end. Otherwise the fallback replaces it.
                if (!__xxxx_x__xx_xx_x_____x_._x___x__xx_____xxxx__xx_(screenshotTaker._____xxxx____x_x___xxxxx._x______x___x_x__x_x___x, screenshotTaker._____xxxx____x_x___xxxxx.__x___x___x_x_xx_x_x____, false, false))
                    _xxxx__xxx__xxxx_xx___xx._x_x_____x_xx__x_x_x__x_(screenshotTaker._____xxxx____x_x___xxxxx, false);
                else
                    ___x____x___x__xxxx_x_x();
            }
            else
            {
                // No capture exists for this id, so the view starts at the top with the fallback
                // position.
                ___x____x___x__xxxx_x_x();
                topPosition = 0;
            }
        }

        Application.ExecuteOnApplicationThread(() =>
        {
            if (_xx_x_xxx___xx____xx._______xxx__x___x___xxx_(_xx_x_xx_xx___xxxx_xx__x))
            {
                _xxxx__xxx__xxxx_xx___xx.__x__x__x_x______x__xx_x = true;
                // Scrolls to a one-unit-wide rectangle spanning the widget's height from the
                // chosen offset. For example, offset 120 and height 400 give (0, 120, 1, 520). The
                // flag is set just before this call.
                _xx___xxx__xx__x__x____x._x__xx_x_x_x__xx_xx_____(new SKRect(0, topPosition, 1, topPosition + (float)_xx_x_xx_xx___xxxx_xx__x.ScreenBounds.Height));
            }
        }, true);
    }

    internal void __x____x_____x_xx_x____x(int height)
    {
        _xxxx__xxx__xxxx_xx___xx.__xx_x_xxxx__xxxx_xx_xxx(height);
    }


    /// <summary>
    /// Attaches a handler to the wrapper's event. The popup variable is captured per wrapper, so a
    /// popup that still reports the checked flag blocks a second one. The popup shows the zoom
    /// minus 0.5 and adds 0.5 back on change. Zoom 1.0 shows as 0.5, and a returned 1.2 becomes
    /// 1.7, which the setter clamps to 1.5.
    /// </summary>
    public static void _x__x__xx_xxx_______xxxx(_______xx__xx_xx____xx_x wrapper)
    {
        ____x___xx__xxxx__xxxxx? popup = null;
        wrapper._x_xx_xx_xxx____x_x_xx += (sender, e) =>
        {
            if (popup != null && popup.__xx__xxxxx_x_x_x__x__x_) return;

            _xx__x_x_x__xx__xxx___xx editor = _x__xx_xxxxx__x_x_xx_xx_(wrapper);
            if (editor == null) return;

            popup = new ____x___xx__xxxx__xxxxx(editor
                  , editor._xxx_xxx_____x_x__x__x__ - .5
                  , value => editor._xxx_xxx_____x_x__x__x__ = value + .5);

            Point location = __x_xxx_xx_x_xxxxxxxx_.NativeUtilities.___xxx___xx_xx____x___x(wrapper);
            // Places the popup just below the wrapper by adding the wrapper's screen height to its
            // native location.
            location.Y += ((Widget)wrapper).ScreenBounds.Height;
            popup.Location = location;

            popup.Show();
        };
    }

    /// <summary>
    /// Expects this editor three parents above the wrapper. The as cast yields null for any other
    /// type there, and a missing ancestor makes a Parent access throw.
    /// </summary>
    private static _xx__x_x_x__xx__xxx___xx _x__xx_xxxxx__x_x_xx_xx_(_______xx__xx_xx____xx_x wrapper)
    {
        return ((Widget)wrapper).Parent.Parent.Parent as _xx__x_x_x__xx__xxx___xx;
    }

    /// <summary>
    /// Reads the per-object value when that object exists and the value is nonzero, and otherwise
    /// the global setting. Writes are clamped to 0.5–1.5 and stored in both places, but only when
    /// the object exists. The derived values are refreshed either way. Setting 2.0 stores 1.5.
    /// </summary>
    public double _xxx_xxx_____x_x__x__x__
    {
        get => _x_xx_x__xxx__xx__x__x_ != null && _x_xx_x__xxx__xx__x__x_.______xx_x______xxx__x__ != 0 ? _x_xx_x__xxx__xx__x__x_.______xx_x______xxx__x__ : __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x_____x_x___x__x___x_;
        set
        {
            if (_x_xx_x__xxx__xx__x__x_ != null)
            {
                double newVal = value;
                if (newVal < .5) newVal = .5;
                if (newVal > 1.5) newVal = 1.5;
                _x_xx_x__xxx__xx__x__x_.______xx_x______xxx__x__ = newVal;
                __x_xxx_xx_x_xxxxxxxx_.__xx_____x_x_x_x__x___xx.__x_____x_x___x__x___x_ = newVal;
            }
            _xxxxx__xx_xx___xx__x__x();
        }
    }

    public bool _xxx_____x_xx_xxxxx_xx
    {
        get
        {
            // Scans every line from selection start to end inclusive and returns true on the first
            // line that passes the test. A single-line selection tests just that line.
            for (int i = _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx; i <= _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____.__x_xxx__x____xxx_x_xxx; i++)
                if (__xxxx_x__xx_xx_x_____x_._xxx_x_____xx_x_x_x_x_x(i))
                    return true;
            return false;
        }
    }

    public bool ___x__xxxx_____x_xx_xx
    {
        // Compares the value read at the selection start with one field, so only the start
        // position decides.
        get => __xxxx_x__xx_xx_x_____x_._x__x__x___x___x_xx_____(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x) == _xxxx___xx_xxxxxx___xx;
    }

    public bool _x_xxxx_xxx____xxx____
    {
        // Same comparison at the selection start, against a different field.
        get => __xxxx_x__xx_xx_x_____x_._x__x__x___x___x_xx_____(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x) == ____xxx_xx____xxxx__xxx_;
    }

    public bool _x_____x____x____xx___
    {
        get
        {
            // The same predicate that decides whether a stored selection is restored, here applied
            // to the live selection.
            return __xxxx_x__xx_xx_x_____x_._x___x__xx_____xxxx__xx_(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x, _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____, false, false);
        }
    }

    public bool _x_x__x___xx___x_x_x_xxx
    {
        get
        {
            // Only the first line that passes the outer test decides the answer: it returns false
            // if the start/end check holds, otherwise a value from the selection's flag and a
            // check on the whole selection. With no such line the result is false.
            for (int i = _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx; i <= _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____.__x_xxx__x____xxx_x_xxx; i++)
                if (__xxxx_x__xx_xx_x_____x_._x____x_xx___x____xxxx(i))
                    if (__xxxx_x__xx_xx_x_____x_._xx__x_xx_xxx_xx__x__(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x, _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____))
                        return false;
                    else
                        return !_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x_xx_xx___x_x_xx____ || !_xxxx__xxx__xxxx_xx___xx.__xxx_____x___xx_____xxx(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_);
            return false;
        }
    }

    public bool _x__x_x___x__xx_x_xx__xx
    {
        get
        {
            // Parses the start and end lines separately. A selection on one line parses that line
            // twice.
            string line1 = __xxxx_x__xx_xx_x_____x_.___xx_x__xx_xx_xxxx_x_xx(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx);
            string line2 = __xxxx_x__xx_xx_x_____x_.___xx_x__xx_xx_xxxx_x_xx(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____.__x_xxx__x____xxx_x_xxx);

            __xxx___xxx_xx___xx_x__._x__x__x__xx__xx_xxx__x routeItemStatus1 = __xxx___xxx_xx___xx_x__._____xxx_xxx_xxxxx_x__(line1);
            __xxx___xxx_xx___xx_x__._x__x__x__xx__xx_xxx__x routeItemStatus2 = __xxx___xxx_xx___xx_x__._____xxx_xxx_xxxxx_x__(line2);

            // Backward looks at the start line, at the start column and one column before it.
            // Forward looks at the end line, at the end column and one column after it. Both
            // markers must be present.
            bool backwardPortalChildExists = routeItemStatus1._x_____xx_xx__x_x___xx(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x._x__x__xxx__x__xx__xx_x_) && routeItemStatus1._x_____xx_xx__x_x___xx(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x._x__x__xxx__x__xx__xx_x_ - 1);
            bool forwardPortalChildExists = routeItemStatus2._x_____xx_xx__x_x___xx(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____._x__x__xxx__x__xx__xx_x_) && routeItemStatus2._x_____xx_xx__x_x___xx(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____._x__x__xxx__x__xx__xx_x_ + 1);
            return backwardPortalChildExists || forwardPortalChildExists;
        }
    }

    public bool _x_xx_xx___x___xxx_x_xx_
    {
        get
        {
            // Each match index from the extracted text, shifted by the selection's start column, is
            // tested as a column on the selection's first line, so any line-by-line match there counts.
            if (__xxxx_x__xx_xx_x_____x_.__x_xxxx_x___xxx_xxx___x(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x, out _) || __xxxx_x__xx_xx_x_____x_.__x_xxxx_x___xxx_xxx___x(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____, out _)) return true;

            // Text between start and end, of which only the first line's matches are used below.
            string out_firstLineNoteText = __xxxx_x__xx_xx_x_____x_._xxxx__x_xx_x_xxx___(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x, _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_.__x___x___x_x_xx_x_x____, false);
            MatchCollection outs_lineByLine = Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.__x___x_xx_x__x__xx__xx.Matches(out_firstLineNoteText);
            foreach (Match match in outs_lineByLine)
                if (__xxxx_x__xx_xx_x_____x_.__x_xxxx_x___xxx_xxx___x(new _x______x_xx____x_x_x_xx(_xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x.__x_xxx__x____xxx_x_xxx, _xxxx__xxx__xxxx_xx___xx.__x___xx__x______xxx_._x______x___x_x__x_x___x._x__x__xxx__x__xx__xx_x_ + match.Index), out _))
                    return true;
            return false;
        }
    }

    void _xxxxx__xx_xx___xx__x__x()
    {
        // Maps zoom linearly: 0.5 gives 50, 1.0 gives 150 and 1.5 gives 250. The int cast
        // truncates.
        _xxxx__xxx__xxxx_xx___xx.__x_xxxx__x_xx_x___ = (int)((_xxx_xxx_____x_x__x__x__ - .25) * 200);

        int brightness = _xxx__x_x_xxxxx_x____x_;

        // The same derived value is passed for all four arguments.
        _xxxx__xxx__xxxx_xx___xx._x__xx_xxxxx_xxxx_x__xx_(brightness, brightness, brightness, brightness);
    }

    int _xxx__x_x_xxxxx_x____x_
    {
        get
        {
            // Zoom times 40, truncated: 0.5 gives 20, 1.0 gives 40 and 1.5 gives 60.
            int mult20 = (int)(_xxx_xxx_____x_x__x__x__ * 40);
            return mult20;
        }
    }

    public ____xxxxx___x_xx__x_xxx _x___xx__xx_xxxx_xx__xxx { get; internal set; }

    /// <summary>
    /// Checks in a fixed order. First it returns file when the column lies at or before the last
    /// index parsed from the line, or when the line is a live or note file and the position is
    /// neither a note nor a URL. Then it tries note, then URL, then the default.
    /// </summary>
    internal ___xxxxxx_xx__x_xxxxx_x __xx______x__xx_xxx___(_x______x_xx____x_x_x_xx position)
    {
        bool isThisANote = ____x_x_x_x_xx__xxxxx__x(position, out _);
        bool isLiveOrNoteFile = _xx_x_x_x_xxxx__xx__x__(position);
        bool isUrl = _xxxx__xxx__xxxx_xx___xx.__x____xxx__x_x_x____(position) != null;
        bool isProbablyFile = false;
        if (isLiveOrNoteFile)
        {
            __xx_____x____xx_x_x_xxx typeLive = default;
            string typeString = default;
            // The parse is done only for live or note file lines. Otherwise isProbablyFile stays
            // false. The two ref outputs are not used here.
            int lastIndex = __xxx___xxx_xx___xx_x__._xxxxx___xxx_______xx__(__xxxx_x__xx_xx_x_____x_.___xx_x__xx_xx_xxxx_x_xx(position.__x_xxx__x____xxx_x_xxx), ref typeLive, ref typeString);
            isProbablyFile = position._x__x__xxx__x__xx__xx_x_ <= lastIndex;
        }

        if (isProbablyFile || isLiveOrNoteFile && !isThisANote && !isUrl)
            return ___xxxxxx_xx__x_xxxxx_x._x_x__x____xxxx_xx___xx;

        if (isThisANote)
            return ___xxxxxx_xx__x_xxxxx_x.__x__x____x__xx___xx___;

        if (isUrl)
            return ___xxxxxx_xx__x_xxxxx_x.________x____xxxx___x___;

        return ___xxxxxx_xx__x_xxxxx_x._x__xxxx_x___xxxx__xx_;
    }

    internal bool ____x_x_x_x_xx__xxxxx__x(_x______x_xx____x_x_x_xx position, out _x______x_xx____x_x_x_xx targetPosition)
    {
        // A non-null note text means the position lies in a note. The target position comes from
        // the same lookup.
        _xxxx__xxx__xxxx_xx___xx._x___xxx_x_x_x_x_xxx_x_x(position, out _, out string noteText, out targetPosition, out _, out _);
        return noteText != null;
    }

    internal bool __xx_x_xxxx_xxxxx_xxx_x_(_x______x_xx____x_x_x_xx position)
    {
        _xxxx__xxx__xxxx_xx___xx._x___xxx_x_x_x_x_xxx_x_x(position, out string titleText, out string noteText, out _, out _, out _);
        // Requires note text that begins with the shared prefix, compared case-insensitively. The
        // title is read but not used.
        return noteText != null && noteText.StartsWith(_x_xx__xxx__x__x___x__._x_xx__xx_xxxxx_xx____x_, StringComparison.OrdinalIgnoreCase);
    }

    internal bool _xx_x_x_x_xxxx__xx__x__(_x______x_xx____x_x_x_xx position)
    {
        // All three request positions are the same point, so the read looks only at that single
        // spot.
        _xx__xxx_xx_x___xx_xxx__ request = new(new ___xx_x_x_x__xx__xxx__xx()
        {
            _xxxx________x_x_xxx__xx = position,
            _x__x_xxx__x_xxx___x_xx_ = position,
            _xxx_xx_x_x_x___xx_xx_x_ = position,
        });
        _xxxxx____xxxxx_x_x_xx_ satus;
        _xx__xx_xxxx__xxx_xxx__x note;
        _xxxx__xxx__xxxx_xx___xx.___xxx_xx_x__xx_x___._____x_xx___x___x___x_x_(request, out satus, out note);
        return satus._x__x_xxxx___x__xx__x;
    }

    internal void _xxxxx__x_xx_xxxx_xx__xx()
    {
        _x__xx_x_x_x___xxx_xx__x(_xx___x_x____x__xx__x_);
    }

    /// <summary>
    /// Acts according to the kind returned by the classifier, so its order of precedence applies
    /// here too.
    /// </summary>
    internal void __x_xxxx____xxx_____x_(_x______x_xx____x_x_x_xx position)
    {
        var status = __xx______x__xx_xxx___(position);
        switch (status)
        {
            case ___xxxxxx_xx__x_xxxxx_x.__x__x____x__xx___xx___:
                _xxxx__xxx__xxxx_xx___xx._x___xxx_x_x_x_x_xxx_x_x(position, out _, out string noteText, out _, out _, out _);
                // Wraps the note text with zero offsets and a static position, then hands it with
                // this editor to the handler.
                _xx___xx___xx_xxxx___xx_ charToAdd = new _xx___xx___xx_xxxx___xx_(noteText, 0, 0, _x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x, false);
                _xx_xx_xxxxxx_xx___x__(this, charToAdd);
                break;
            case ___xxxxxx_xx__x_xxxxx_x.________x____xxxx___x___:
                // The result of the lookup is discarded. The registered callback forwards each
                // Guid it receives to the object's method with true.
                _xxxx__xxx__xxxx_xx___xx.__x____xxx__x_x_x____(position);
                ___x___xxx_xxx_x_x_x___x(new Action<Guid>((thoughtId) =>
                {
                    _x_xx_x__xxx__xx__x__x_._x__x__xxx__x____xxxxxxx(thoughtId, true, null);
                }));
                break;
            case ___xxxxxx_xx__x_xxxxx_x._x_x__x____xxxx_xx___xx:
                // Re-reads the status at the single point to choose between the external and
                // internal note kinds.
                _xx__xxx_xx_x___xx_xxx__ readRequest = new(new ___xx_x_x_x__xx__xxx__xx()
                {
                    _xxxx________x_x_xxx__xx = position,
                    _x__x_xxx__x_xxx___x_xx_ = position,
                    _xxx_xx_x_x_x___xx_xx_x_ = position
                });
                _xxxx__xxx__xxxx_xx___xx.___xxx_xx_x__xx_x___._____x_xx___x___x___x_x_(readRequest, out _xxxxx____xxxxx_x_x_xx_ readStatus, out _);
                // Any value other than External is treated as an internal note.
                if (readStatus.____x_xxx__x__xxxx_x__ == __x__x___x__xx_x_xxxx_x.External)
                {
                    _xxxx__xxx__xxxx_xx___xx._xx__xx_xx__xxxxxxxxxxxx(__xx_____x____xx_x_x_xxx.ExternalNote);
                }
                else
                {
                    _xxxx__xxx__xxxx_xx___xx._xx__xx_xx__xxxxxxxxxxxx(__xx_____x____xx_x_x_xxx.InternalNote);
                }
                break;
            case ___xxxxxx_xx__x_xxxxx_x._x__xxxx_x___xxxx__xx_:
            default:
                // Anything unclassified produces a warning message. It is built from a decoded
                // string and a value from the object, and is shown as a popup through the global
                // notifier.
                ___xx_x_xx_xxx__x_xx_xxx message = ___xx_x_xx_xxx__x_xx_xxx._xx___xxx_x___x_xx_xx__x(
                    _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(_xx_xx___xx__xxxx_x_x__("ãÛÏ§º\u0095³·\u0091\u0083\u0081ÔLfQtjLC]j.;<??\u0008\u000E", "?>§\u0088\u008E;^"), 0, false)
                    , _x_xx_x__xxx__xx__x__x_.__x_x__xxx_xx_x_xx__x_x_
                    , ___xx_x_xx_xxx__x_xx_xxx.____x_x_____xx_xx__x_xx.Warning
                    , ____x_x_x_x____x_x___xx.Popup);
                __x_xxx_xx_x_xxxxxxxx_.__xxx__x__xxxxx_x__xx__x._xx__xx_xxxx_xx_x___x_x(message);
                break;
        }
    }
}
