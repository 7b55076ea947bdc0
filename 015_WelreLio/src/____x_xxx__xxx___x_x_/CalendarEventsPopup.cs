/*
 * Builds a borderless 550x300 popup that lists calendar events fetched from the owner's component
 * for the current UTC time. Its footer holds a combo of minute durations and a button that applies
 * the chosen duration to every listed event and then refreshes the list. Refreshing disposes the
 * window when the fetched list is empty. Header, labels, footer and layout act as drag handles: a
 * press records start points, moving past a small threshold relocates the window, and release ends
 * the drag. These handlers are attached only when a ClientInfo flag is false; when it is true,
 * OnShown hands the window and handles to a helper instead.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;

// ReSharper disable once CheckNamespace
namespace WelreLio.____x_xxx__xxx___x_x_;

/// <summary>
/// Popup window with settings for calendar events.
/// </summary>
public class CalendarEventsPopup : _xxxxx_xxx_xxxx____x_x_
{
    /// <summary>
    /// Durations in minutes, from 5 up to 24 * 60 = 1440. Each combo entry's index equals its index
    /// here, so SelectedIndex maps straight back to a value.
    /// </summary>
    private int[] _ignoreMinutes = new int[] { 5, 10, 15, 30, 60, 120, 240, 480, 24 * 60 };

    private ______xx_x_x_xx_x__xx _background;
    private __xxx_xxxx_x_x__x__x_x_x _owner;
    private _xx___x____xxxxx__x_x_x _eventList;
    private ComboBox _ignoreCombo;
    private Button _ignoreButton;

    // These are the widgets that allows you to drag the window
    private List<Widget> _dragWidgets = new List<Widget>();
    /// <summary>
    /// Sender of the last accepted press, cleared to null on release. Moves and releases from any
    /// other widget are ignored.
    /// </summary>
    private object _dragSource;
    private Point _dragStart;
    private Boolean _dragging;
    /// <summary>
    /// Window location at press time. Each move is computed from this and _dragStart rather than
    /// added step by step.
    /// </summary>
    private Point _windowStart;

    /// <summary>
    /// Initialize the window.
    /// </summary>
    /// <param name="owner">The component that we are popup for.</param>
    public CalendarEventsPopup(__xxx_xxxx_x_x__x__x_x_x owner)
    {
        _owner = owner;

        // Order matters: WireEvents iterates _dragWidgets and subscribes to _ignoreCombo and
        // _ignoreButton, which exist only after BuildLayout.
        BuildLayout();
        WireEvents();
        RefreshEvents();
    }

    /// <summary>
    /// Populate calendar event components.
    /// </summary>
    internal void RefreshEvents()
    {
        // The query uses DateTime.UtcNow. If the response did not succeed, the list is left
        // unchanged.
        var event_cache = ((____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_owner.__x_x_xx__xx____x_xx_xxx)._x_xxxxxx__xx_xx___x___x(DateTime.UtcNow);
        if (((_xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<_xxxxxx___xxx____xx_x__x.BrainLogicResponses.___x_x___xx__x___xxxx_>)event_cache).Succeeded())
        {
            // List changes and Dispose run on the application thread, not the caller's.
            Application.ExecuteOnApplicationThread(() =>
            {
                if (event_cache.CalendarEvents.Count > 0)
                {
                    _eventList._x____xxxxxx_x_x_x_x_x = event_cache.CalendarEvents;
                }
                else
                {
                    // An empty result closes the popup. After the button applies the duration and
                    // refreshes, the popup is dismissed if no events remain.
                    Dispose();
                    return;
                }
            }, true);
        }
    }

    /// <summary>
    /// Handlers are removed under the same flag test used when attaching them in WireEvents, so
    /// each subscription made is also undone.
    /// </summary>
    protected override void Dispose(Boolean disposing)
    {
        base.Dispose(disposing);

        // Remove the events
        if (!_xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___) 
        {
            foreach (var comp in _dragWidgets) 
            {
                comp.ButtonPressed -= OnButtonPressed;
                comp.ButtonReleased -= OnButtonReleased;
                comp.MouseMoved -= OnMouseMoved;
            }      
        }
    }

    private void BuildLayout()
    {
        ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__x__xxxx__x___xx_xxx__x(this);

        ShowInTaskbar = false;
        Decorated = false;
        Resizable = false;
        Width = 550;
        Height = 300;

        _background = new ______xx_x_x_xx_x__xx(DrawBackground);

        Content = _background;

        VBox layout = new VBox();
        _background.Content = layout;

        HBox header = new HBox()
        {
            MarginLeft = 10,
            MarginTop = 10
        };
        // Only the header, labels, footer and layout become handles. The combo, button and
        // scrolled list are not added, so presses on them act normally.
        _dragWidgets.Add(header);

        Label event_lbl = new _x____xxx__x_x__x__x_xx(((____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_owner.__x_x_xx__xx____x_xx_xxx)._xxxxxx_x__xxxxxxxx_xxx_.__x_x_xx__x_xxx_x____xx_ + DecodeText("\u007F", "Ãª\u001FÑ=#\u007FL2¹Á") + _xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeText("", ""), 0, false));
        _dragWidgets.Add(event_lbl);
        event_lbl.Font = event_lbl.Font.WithWeight(FontWeight.Bold);
        header.PackStart(event_lbl);

        layout.PackStart(header);

        _eventList = new _xx___x____xxxxx__x_x_x(null, _owner, true) 
        { 
            BackgroundColor = ___xx_xx_____x_x__x_x.________xx_xxxxxxx_x_xx,
            __x_xx__x_xx___x_x_xxx_ = true,
            _x___xx_x_xxxx________ = true 
        };

        ScrollView content_scroller = new __x_x_xxxxx_xx_xxxx()
        {
            MarginLeft = 10,
            MarginRight = 10,
            HorizontalScrollPolicy = ScrollPolicy.Never,
            VerticalScrollPolicy = ScrollPolicy.Automatic,
            BorderVisible = true
        };
        content_scroller.Content = _eventList;
        layout.PackStart(content_scroller, true);

        HBox footer = new HBox()
        {
            MarginLeft = 10,
            MarginRight = 10,
            MarginBottom = 5,
        };
        _dragWidgets.Add(footer);

        Label remindFrequencyLabel = new _x____xxx__x_x__x__x_xx(_xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeText("ÁõÎÏÝÑÑ£ã\u0087µ\u008D\u0086\u008A\u0092¿kbauV", "Ð_:+Þ\u0097"), 0, false))
        {
            TextAlignment = Alignment.End
        };
        _dragWidgets.Add(remindFrequencyLabel);
        footer.PackStart(remindFrequencyLabel, true);

        _ignoreCombo = new ______xxxxxxx__xxxxxx_();
        // Items are added in _ignoreMinutes order, which keeps indices aligned with the array.
        foreach (int mins in _ignoreMinutes)
        {
            String fmt_tm = ____xx_x_xxxxx_xxxxx___.__xxx_x_xx_xx_x__x_xx._xxxxx__xx___x___x__x__x.__x__x____x_xxx____xx_x(TimeSpan.FromMinutes(mins));
            _ignoreCombo.Items.Add(fmt_tm);
        }

        // Preselects the entry equal to the stored minutes. If the stored value is not in the
        // array, no entry is selected.
        for (int i = 0; i < _ignoreMinutes.Length; i++)
        {
            if (_ignoreMinutes[i] == _x_x_x__xxx__x______x__.__xxxxx_x___xxxx_xxx___._x___x____x__x___x_xxxx)
            {
                _ignoreCombo.SelectedIndex = i;
                break;
            }
        }

        footer.PackStart(_ignoreCombo);

        _ignoreButton = new _x____x__x_x__xxx____x_(_xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeText("½\u0099\u009A\u009Bjdz~\u000Cz^XQ?)\u00126\r", "\u007F`É@Pg\u001FB±"), 0, false));
        footer.PackStart(_ignoreButton);

        layout.PackStart(footer);

        _dragWidgets.Add(layout);
    }

    private void WireEvents()
    {
        // We are ready to show the window
        Shown += OnShown;

        // Add the window drag events
        if (!_xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___) 
        {
            foreach (var comp in _dragWidgets) 
            {
                comp.ButtonPressed += OnButtonPressed;
                comp.ButtonReleased += OnButtonReleased;
                comp.MouseMoved += OnMouseMoved;
            }
        }

        _ignoreCombo.SelectionChanged += (sender, e) => 
        {
            // Writes the chosen minutes back to the shared static value. The button handler reads
            // that value, and so does the preselection the next time a popup is built.
            _x_x_x__xxx__x______x__.__xxxxx_x___xxxx_xxx___._x___x____x__x___x_xxxx = _ignoreMinutes[_ignoreCombo.SelectedIndex];
        };

        _ignoreButton.Clicked += (sender, e) => 
        {
            // For each listed event, its Id is passed together with the local time now plus the
            // stored minutes. For example, with 30 selected at 14:00 the value is 14:30.
            foreach (_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__ evnt in _eventList._x____xxxxxx_x_x_x_x_x)
            {
                ((____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)_owner.__x_x_xx__xx____x_xx_xxx)._xxxxx_x____x_xxxx_x_x__(((_xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)evnt).Id, DateTime.Now + TimeSpan.FromMinutes(_x_x_x__xxx__x______x__.__xxxxx_x___xxxx_xxx___._x___x____x__x___x_xxxx));
            }
            RefreshEvents();
        };
    }

    private void OnButtonPressed(object sender, ButtonEventArgs e)
    {
        // Presses arriving from child widgets (IsFromSource false) are ignored, so a drag starts
        // only on the handle itself.
        if (!e.IsFromSource)
            return;

        e.Handled = true;

        _dragSource = sender;
        // The press point is converted by the same helper used in OnMouseMoved, so the two points
        // are comparable.
        _dragStart = __x_x_x_xx__xxx___xx_x._x__x_xxxxx_xxxx_xxx((Widget)sender, e.Position);
        _windowStart = Location;

        ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.___x__x_xx__xxxx__((Widget)sender);
    }

    private void OnMouseMoved(object sender, MouseMovedEventArgs e)
    {
        if (_dragSource != sender)
            return;

        Point pos = __x_x_x_xx__xxx___xx_x._x__x_xxxxx_xxxx_xxx((Widget)sender, e.Position);
        Double x_diff = _dragStart.X - pos.X;
        Double y_diff = _dragStart.Y - pos.Y;

        // The threshold is a Euclidean distance of 4. Moving 3 right and 3 down gives sqrt(18) ≈
        // 4.24, which starts dragging; moving 2 and 2 gives 2.83, which does not.
        if (!_dragging && Math.Sqrt((x_diff * x_diff) + (y_diff * y_diff)) > 4)
        {
            _dragging = true;
        }

        if (_dragging)
        {
            // Subtracting (start − current) adds the pointer's displacement. If the pointer moves
            // +20, +10, the window moves from _windowStart by +20, +10.
            var scrnPos = _windowStart;
            scrnPos.X -= x_diff;
            scrnPos.Y -= y_diff;

            Location = scrnPos;
        }
    }

    private void OnButtonReleased(object sender, ButtonEventArgs e)
    {
        if (_dragSource != sender) 
            return;
         
        _dragSource = null;
        ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._x__xxxxx__x___x____xx__((Widget)sender);
    }

    /// <summary>
    /// XORs each char with (sum of the first four key chars + 7 * i) mod 255. Applying it twice
    /// with the same key restores the input. For example, with a key sum of 100 and i = 2, the mask
    /// is (100 + 14) % 255 = 114.
    /// </summary>
    private static String DecodeText(String text, String key)
    {
        Char kf0 = (Char)(key[0] + key[1] + key[2] + key[3]);
        Char[] the_chars = text.ToCharArray();
        for (Int32 i = 0; i < the_chars.Length; i++)
        {
            the_chars[i] = (Char)(the_chars[i] ^ ((kf0 + i * 7) % 255));
        }
        return new String(the_chars);
    }

    /// <summary>
    /// Rendering routine for the popup box.
    /// </summary>
    protected virtual void DrawBackground(Context ctx, Rectangle dirtyRect, Rectangle bounds)
    {
        // Make room for the edge
        bounds.X += 0.5;
        // Together with the size reduction below, the rectangle stays inside the original area:
        // 550x300 at (0,0) becomes 549x299 at (0.5,0.5).
        bounds.Y += 0.5;
        bounds.Width -= 1;
        bounds.Height -= 1;

        // Passes 5 or 0 depending on the same ClientInfo flag that chooses how dragging is
        // handled.
        _x___x_xx_xxx___xx__xx__._xxx___x_____x___x_x_xxx(ctx, bounds, _xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ? 5f : 0f, Colors.Transparent, __x_x_x_xx__xxx___xx_x.__x_xxxxx_x__x_xxx_x_x_.__x_xx___x__x__xx_______);
    }

    public override Boolean _x___xx_x____x_xxxxxxxx => false;

    public override Boolean __x__x_x_xx_x__xxx_x__x_ => false;

    /// <summary>
    /// Handles the window being shown.
    /// </summary>
    private void OnShown(object sender, EventArgs e)
    {
        // When the flag is set, no local drag handlers were attached. Instead, the window and each
        // handle widget are passed to the helper here, after the window is shown.
        if (_xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___)
        {
            ___xx__x_x__x_______x._xx____x__xx_xx__xx__x._xxx______x_xx_________(this);

            foreach (Widget widg in _dragWidgets)
                ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__x_______xxx_x__xx_xx(widg, true);
        }
    }
}
