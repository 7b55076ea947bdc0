/*
 * Runs a borderless popup that lists the calendar events due now and lets the user snooze all of
 * them at once. The constructor builds the widgets, then wires events, then loads data. This order
 * matters because RegisterEvents walks _dragWidgets and needs the combo and button to exist.
 * UpdateAppointments fills the events view, or disposes the popup when nothing is due. Snoozing
 * therefore ends with the window closing itself once every event is pushed out. Off macOS the
 * window is moved by hand through press, move and release handlers on the widgets in _dragWidgets.
 * On macOS, native drag regions are set instead once the window is shown.
 */
using System;
using System.Collections.Generic;
using WelreLio;
using WelreLio.core.helper;
using WelreLio.desktop.appointments;
using WelreLio.desktop.forms.core;
using WelreLio.desktop.forms.icons;
using WelreLio.search;
using Xwt;

namespace WelreLio.desktop.forms.popups;

public class PopupFrmCalendarAppointments : PopupWindowBase
{
    private CustomDrawCanvas _backgroundCanvas;
    
    /// <summary>
    /// The widget that received the current press; move and release events from any other widget
    /// are ignored.
    /// </summary>
    private object _dragSource;
    
    /// <summary>
    /// Becomes true only after the pointer travels more than 4 units from the press point, so plain
    /// clicks do not move the window.
    /// </summary>
    private bool _isDragging;

    private Point _dragStartPosition;

    private Point _windowStartLocation;
    
    private BrainContext _brainContext;

    private CalendarEventsView _calendarEventsView;
    
    
    private ComboBox _snoozeComboBox;
    private Button _snoozeButton;
    
    
    /// <summary>
    /// Index-aligned with the combo box items, so a selected index maps straight back to minutes
    /// (1440 is one day).
    /// </summary>
    private int[] _snoozeMinutes = new int[] { 5, 10, 15, 30, 60, 120, 240, 480, 1440 };
    
    
    /// <summary>
    /// Every widget added here gets drag handlers in RegisterEvents and loses them in Dispose, so
    /// it must be filled before RegisterEvents runs.
    /// </summary>
    private List<Widget> _dragWidgets = new List<Widget>();

    
    
    public PopupFrmCalendarAppointments(BrainContext brainContext)
    {
        this._brainContext = brainContext;

        InitializeComponents();

        RegisterEvents();
        
        UpdateAppointments();
    }

    internal void UpdateAppointments()
    {
        // If the query fails, the view and the window stay as they are.
        var dueEvents = _brainContext.Brain.GetDueCalendarEvents(DateTime.UtcNow);

        if (dueEvents.IsSuccess())
        {
            Application.ExecuteOnApplicationThread(() =>
            {
                if (dueEvents.CalendarEvents.Count > 0)
                {
                    _calendarEventsView.Events = dueEvents.CalendarEvents;
                }
                else
                {
                    // With no due events left, the popup removes itself; within this class this is
                    // the only place it is disposed.
                    Dispose();
                }
            }, true);
        }
    }

    protected override void Dispose(bool v)
    {
        base.Dispose(v);

        // Handlers were attached only off macOS, so there is nothing to detach here on macOS.
        if (PlatformInfo.IsMacOS)
            return;

        foreach (var widget in _dragWidgets) // remove events
        {
            widget.ButtonPressed -= OnWidgetButtonPressed;
            widget.ButtonReleased -= OnWidgetButtonReleased;
            widget.MouseMoved -= OnWidgetMouseMoved;
        }
    }

    
    private void InitializeComponents()
    {
        DesktopApp.WindowManager.PreparePopup(this);
        
        ShowInTaskbar = false;
        Decorated = false;
        Resizable = false;
        Width = 550;
        Height = 300;

        
        _backgroundCanvas = new CustomDrawCanvas(DrawBackground);
        Content = _backgroundCanvas;
        // __________ Content _________

        var content = new Xwt.VBox();
        _backgroundCanvas.Content = content;
        
        // _______________________ Header _______________________
        
        var headerBox = new Xwt.HBox
        {
            MarginLeft = 10,
            MarginTop = 10
        };
        _dragWidgets.Add(headerBox);
        
        var labelTitle = new ThemedLabel(_brainContext.Brain.Info.Name +
                                         Decrypt("ô", "T\u0087:¾~") + Localization.Translate(Decrypt("\u001c", "x?\u00A0;v{\u00ADH#"), 0, false));
        _dragWidgets.Add(labelTitle);
        labelTitle.Font = labelTitle.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
        headerBox.PackStart(labelTitle);
        content.PackStart(headerBox);
        // _______________________ Header _______________________

        // _______________________ Content _______________________
        _calendarEventsView = new CalendarEventsView(null, _brainContext, true)
        {
            BackgroundColor = ThemeColors.PopupBackground,
            ShowDate = true,
            ShowTime = true
        };


        var scrollView = new ThemedScrollView
        {
            MarginLeft = 10,
            MarginRight = 10,
            HorizontalScrollPolicy = ScrollPolicy.Never,
            VerticalScrollPolicy = ScrollPolicy.Automatic,
            BorderVisible = true,
            Content = _calendarEventsView
        };
        
        content.PackStart(scrollView, true);
        // _______________________ Content _______________________

        // _______________________ Snooze _______________________
        var snoozeBox = new Xwt.HBox
        {
            MarginLeft = 10,
            MarginRight = 10,
            MarginBottom = 5
        };
        _dragWidgets.Add(snoozeBox);

        var snoozeLabel = new ThemedLabel(Localization.Translate(Decrypt("FpMBB\\R&d\u000260\t\u0017\u0011:ïæåùê", "rãû¿Tyß*v\u0011"), 0, false))
        {
            TextAlignment = Xwt.Alignment.End
        };
        _dragWidgets.Add(snoozeLabel);
        
        snoozeBox.PackStart(snoozeLabel, true);

        _snoozeComboBox = new ThemedComboBox();
        foreach (var snoozeTime in _snoozeMinutes)
        {
            var snoozeTimeText = DurationFormatter.Default.Format(TimeSpan.FromMinutes(snoozeTime));
            _snoozeComboBox.Items.Add(snoozeTimeText);
        }

        for (int i = 0; i < _snoozeMinutes.Length; i++)
        {
            // If the stored SnoozeMinutes matches none of the entries, no item is preselected.
            // SelectionChanged is attached later in RegisterEvents, so this initial selection does
            // not write back to the settings.
            if (_snoozeMinutes[i] == AppSettings.Default.SnoozeMinutes)
            {
                _snoozeComboBox.SelectedIndex = i;
                break;
            }
        }
        
        snoozeBox.PackStart(_snoozeComboBox);

        _snoozeButton = new ThemedButton(Localization.Translate(Decrypt("\n\u000C\u0001\u0016\u0016èæê¸ÎÊÄÝÃ¥\u0086¢¹", "%Æñ\u0080pÅ²\u0008"), 0, false));
        
        snoozeBox.PackStart(_snoozeButton);

        content.PackStart(snoozeBox);
        // _______________________ Snooze _______________________
        
        _dragWidgets.Add(content);
    }

    private void RegisterEvents()
    {
        Shown += OnShown;

        if (!PlatformInfo.IsMacOS)
        {
            foreach (var widget in _dragWidgets)
            {
                widget.ButtonPressed += OnWidgetButtonPressed;
                widget.ButtonReleased += OnWidgetButtonReleased;
                widget.MouseMoved += OnWidgetMouseMoved;
            }
        }
        
        
        _snoozeComboBox.SelectionChanged += (sender, _) =>
        {
            AppSettings.Default.SnoozeMinutes = _snoozeMinutes[_snoozeComboBox.SelectedIndex];
        };

        _snoozeButton.Clicked += (sender, _) =>
        {
            foreach (var calendarEvent in _calendarEventsView.Events)
            {
                // Every listed event gets the same new time: local now plus the chosen minutes,
                // for example now + 30 minutes for the "30" entry.
                _brainContext.Brain.SnoozeCalendarEvent(calendarEvent.Id, DateTime.Now + TimeSpan.FromMinutes(AppSettings.Default.SnoozeMinutes));
            }
            
            // Re-queries due events; once all are snoozed the list is empty and the popup disposes
            // itself.
            UpdateAppointments(); // update window
        };
    }

    private static string Decrypt(string c, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = c.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }
    
    private void OnWidgetMouseMoved(object sender, MouseMovedEventArgs args)
    {
        if (_dragSource != sender)
            return;
        
        // The distance is measured in screen coordinates, because moving the window shifts
        // widget-relative positions under the pointer.
        var newMousePosition = UiHelper.ToScreenCoordinates((Widget)sender, args.Position);
        double xDistance = _dragStartPosition.X - newMousePosition.X;
        double yDistance = _dragStartPosition.Y - newMousePosition.Y;

        // Example: a move of (3, 3) gives about 4.24 and starts a drag, while (2, 3) gives about
        // 3.61 and does not.
        if (!_isDragging && Math.Sqrt(xDistance * xDistance + yDistance * yDistance) > 4d)
        {
            _isDragging = true;
        }
        
        if (_isDragging)
        {
            // The new location is the start location plus the pointer's offset, since subtracting
            // the start-minus-current distance adds the movement.
            Point windowLocation = _windowStartLocation;
            windowLocation.X -= xDistance;
            windowLocation.Y -= yDistance;
            Location = windowLocation;
        }
    }

    
    protected virtual void DrawBackground(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect,
        Xwt.Rectangle bounds)
    {
        // The rectangle is inset by half a unit on each side, so a one-unit border stroke stays
        // inside the bounds on pixel centres. Corners are rounded only on macOS, and the fill is
        // transparent.
        bounds.X += 0.5;
        bounds.Y += 0.5;
        bounds.Width -= 1;
        bounds.Height -= 1;
        
        DrawingHelper.DrawRoundedRectangle(context, bounds, PlatformInfo.IsMacOS ? 5f : 0f, Xwt.Drawing.Colors.Transparent, UiHelper.Palette.PopupBorder);
    }

    private void OnShown(object sender, EventArgs e)
    {
        // The drag regions are set here on Shown, the macOS counterpart of the manual handlers
        // registered off macOS.
        if (PlatformInfo.IsMacOS)
        {
            DesktopApp.WindowManager.EnableNativeDragging(this);
            foreach (var widget in _dragWidgets)
            {
                DesktopApp.WindowManager.SetDragRegion(widget, true);
            }
        }
    }
    
    private void OnWidgetButtonPressed(object sender, ButtonEventArgs args)
    {
        // Bubbled copies of the event are skipped, so only the widget actually pressed becomes the
        // drag source.
        if (!args.IsFromSource)
            return; // we are just in bubbling mode
        
        args.Handled = true;

        _dragSource = sender;

        _dragStartPosition = UiHelper.ToScreenCoordinates((Widget)sender, args.Position);
        // The press point and window location are kept as the baseline for all later moves of this
        // drag.
        _windowStartLocation = this.Location;
        
        DesktopApp.WindowManager.CaptureMouse((Widget)sender);
    }
    
    private void OnWidgetButtonReleased(object sender, ButtonEventArgs args)
    {
        if (_dragSource != sender)
            return;

        // Both fields are reset, so the next press starts a fresh drag that has to pass the 4-unit
        // threshold again.
        _dragSource = null;
        _isDragging = false;
        
        DesktopApp.WindowManager.ReleaseMouse((Widget)sender);
    }

    /// <summary>
    /// Returns false.
    /// </summary>
    public override bool CloseOnFocusLost
    {
        get { return false; }
    }

    /// <summary>
    /// Returns false.
    /// </summary>
    public override bool CloseOnEscape
    {
        get { return false; }
    }
}
