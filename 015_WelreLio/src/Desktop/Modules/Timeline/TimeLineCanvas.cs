/*
 * Hosts the native timeline stage view and docks a strip of navigation buttons in its bottom-right
 * corner, and implements TimelineUiHelper so the shared TimelineLogic can call back into the
 * canvas for balloons, hovering and drag-drops. The constructor takes the logic from the main
 * window's engine, registers the canvas as its helper, then builds the stage widget, the button
 * bar and a ControlBar2 date picker whose changes are forwarded to the logic. A background task
 * refreshes the logic's current point in time once a minute until the canvas is disposed. Button
 * icons and tooltips are passed either as resource names or through Decode.
 */
using System;
using System.Linq;
using WelreLio.Core.Data;
using Xwt;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Sys;
using WelreLio.Client;
using WelreLio.Client.UI.Timelines;
using DayOfWeek = System.DayOfWeek;

namespace WelreLio.Desktop.Modules.Timeline
{
    public class TimeLineCanvas : Canvas, TimelineUiHelper
    {
        IStageView _stageView;
        Widget _stageWidget;

        private TimelineLogic _logic;

        HBox _controlBar;

        float _controlBarWidth;
        const int PADDING = 8;

        private readonly Engine _engine;

        private ControlBar2 _controlBar2;

        public ControlBar2 ControlBar => _controlBar2;

        public TimelineLogic Logic => _logic;

        protected override void Dispose(bool disposing)
        {
            _stageView.Dispose();
            base.Dispose(disposing);
        }

        public TimeLineCanvas(MainWindow mainWindow)
        {
            _engine = mainWindow._Engine;
            _logic = _engine._TimelineLogic;
            // The helper is assigned before BeginLoading so the logic already has this canvas to
            // call back into when loading starts.
            _logic.UiHelper = this;
            _logic.BeginLoading(_engine, false);

            _stageView = App.Container.CreateView(_logic);
            // External sizing means the native widget takes its size from the bounds set in
            // HandleBoundsChanged.
            _stageWidget = Xwt.Toolkit.CurrentEngine.WrapWidget(_stageView, NativeWidgetSizing.External, true);
            _stageWidget.ButtonPressed += (_, e) =>
            {
                // Every press on the stage is marked handled; a left press also moves keyboard
                // focus to the main window's _Lv3Test.
                e.Handled = true;
                if (e.Button == PointerButton.Left)
                {
                    mainWindow._Lv3Test.SetFocus();
                }
            };
            AddChild(_stageWidget);

            UpdateControlBar();
            // The bar width is set after UpdateControlBar has built the bar, and the same 192 is
            // given to the logic as UtcRangeWidth.
            _controlBarWidth = 192;
            _logic.UtcRangeWidth = _controlBarWidth;
            BoundsChanged += HandleBoundsChanged;

            _controlBar2 = new ControlBar2((DayOfWeek)(App.Configuration.UseEuropeanCalendar ? DayOfWeek.Monday : DayOfWeek.Sunday)) { BackgroundColor = Styles.Background, DisplayFullDays = true, UseDetailedProperty = true, UseLocalTime = true, DateTime = DateTime.Now };
            // Each date change is sent to the logic twice: as a view shift to eight hours past the
            // picked time, then as a current-point window spanning one day from that time.
            _controlBar2.TimelineInvalidated += (_, e) =>
            {
                _logic.ViewChangeDelta(e.DateTime + TimeSpan.FromHours(8), 1);
                _logic.SetCurrentPointInTime(e.DateTime, e.DateTime + TimeSpan.FromDays(1), 4);
            };
            // The loop checks IsDisposed only once a minute, so it can run up to a minute after
            // disposal, and it updates the logic only while the main window reports the timeline
            // as shown.
            _ = Task.Run(() =>
            {
                while (!IsDisposed)
                {
                    if (mainWindow.DidTimelineShown)
                        _logic.UpdateCurrentPointInTime();
                    Thread.Sleep(TimeSpan.FromMinutes(1));
                }
            });
        }

        internal void EditDate()
        {
            _engine.Shell.DateNavigator.EditDate();
            // The current point in time is recomputed after the date navigator's edit returns.
            Logic.UpdateCurrentPointInTime();
        }

        private NavigationButton _CreateNavigationButton(string icon, string text)
        {
            var button = new NavigationButton(icon, null) { TooltipText = Strings.Get(text, 0, false), VerticalPlacement = WidgetPlacement.Center };
            // The 24-pixel minimum matches the 24-pixel bar height used in HandleBoundsChanged.
            button.MinWidth = button.MinHeight = 24;
            return button;
        }

        private void UpdateControlBar()
        {
            // Builds a new HBox and adds it as a child on every call, so calling this more than
            // once leaves earlier bars in place.
            _controlBar = new HBox() { Spacing = 0, BackgroundColor = Styles.Background };
            AddChild(_controlBar);
            var button = _CreateNavigationButton(Decode("lW#\u000F&:\u000B\u0007^3\u001BöççõÑ\u0086æÛÜ£®¡÷´\u008E\u0083\u0090\u0090mew7tHJTEm:??", "ÒM-ê\u008B|\u008Fí\u0001ÐKö¹"), Decode("]JA^[/,a\u00024\t\u000E\u001E\u0010îâ\u00A0ÆÿÑÅÝÔë©\u0083»¬", "À\riæ)"));
            _controlBar.PackStart(button);
            // Each button toggles its module view: a click opens it if hidden and closes it if
            // shown.
            button.Clicked += (_, _) =>
            {
                ModuleHost.Get<Views.Search>().Show(new ViewRequest(ViewOpenMode.Toggle));
            };

            button = _CreateNavigationButton(nameof(Res.Maps), Decode("±\u0096lenxy\n\u007F[T%+';9M9\u0012\n\u0010êáØþÄÝ", "ÞKqW\u0082Ï"));
            _controlBar.PackStart(button);
            button.Clicked += (_, _) =>
            {
                ModuleHost.Get<Views.Maps>().Show(new ViewRequest(ViewOpenMode.Toggle));
            };

            button = _CreateNavigationButton(Decode("~Y]}4,=5L-\u0015\u0004\u0015ñãã´èÅÎÑØ·å\u0086°\u008D\u0082\u0082\u009C\u0092a%TvRPOGXm:??", ")Îv»s{¼ñ"), Decode("ãÈÃØÝ\u00AD®ÿ\u008C¶\u008B\u0088\u0098\u0092mo?K|TBXW\u0010 7?*", "¼«4\u0004\\R\u0013"));
            _controlBar.PackStart(button);
            button.Clicked += (_, _) =>
            {
                ModuleHost.Get<Views.RssReader>().Show(new ViewRequest(ViewOpenMode.Toggle));
            };

            button = _CreateNavigationButton(Decode("VauUlDE]\u0014\u0005-<=)\u000B\u001B\\0íæéðï\u008DþØÕÚª¤º¾Ì\u00AD\u0091\u008EÐvcs", "%\u0091\u001E-³5ié3Ö"), nameof(Localization.VoiceAssistant));
            _controlBar.PackStart(button);
            button.Clicked += (_, _) =>
            {
                ModuleHost.Get<Views.VoiceAssistant>().Show(new ViewRequest(ViewOpenMode.Toggle));
            };

            button = _CreateNavigationButton(Decode("n)-\r$<\r\u0005\\=åôåáóÓ\u0084øÕÞ¡¨§õ¶\u0080\u009D\u0092\u0092ocq5uLU\\\u00105\"4", "\u0005\u0083êÆ$"), nameof(Localization.Weather));
            _controlBar.PackStart(button);
            button.Clicked += (_, _) =>
            {
                ModuleHost.Get<Views.Weather>().Show(new ViewRequest(ViewOpenMode.Toggle));
            };

            button = _CreateNavigationButton(nameof(Res.Image_Viewer), nameof(Localization.ImageViewer));
            _controlBar.PackStart(button);
            button.Clicked += (_, _) =>
            {
                ModuleHost.Get<Views.ImageViewer>().Show(new ViewRequest(ViewOpenMode.Toggle));
            };

            button = _CreateNavigationButton(Decode("æÑ¥\u0085¼´µ\u008DÄµ\u009Dslzzl\rc\\YX#>z\u000F\u000B\u0004\u0015\u001B\u0017ëé½ÃÄÉÝ\u0098Íª¬", "ôñ\u00AD\u001E¼ê¾"), Decode("EbyvCGT\u0019j,!66\u0008\u0006\nX$áêàÏÉÂÙ", "§¸w.¢j·"));
            _controlBar.PackStart(button);
            button.Clicked += (_, _) =>
            {
                ModuleHost.Get<Views.VideoPlayer>().Show(new ViewRequest(ViewOpenMode.Toggle));
            };

            // SingleOrDefault gives null when no default topic has the modules topic name, which
            // leaves out this button, and throws when more than one does.
            if (App.Session.DefaultTopics.SingleOrDefault(it => it.Name == App.ModulesTopicName) is { } defaultTopic)
            {
                var igniteButton = _CreateNavigationButton(Decode("ôÏË÷Î¢£¿ö\u009B\u0083\u009E\u009F\u008Flz?QrGJQHl\u000B%#*\n\u0002\0TÀëûÿòÊ\u0085Â×§", "\u0085¨ö{\u0001ö©Ä§"), defaultTopic.Topic);
                _controlBar.PackStart(igniteButton);
                igniteButton.Clicked += (_, e) =>
                {
                    var menu = ModuleHost.CreateMenu(igniteButton);
                    // On platforms that lock menu button backgrounds, the button stays highlighted
                    // until the menu closes.
                    if (Platform.LocksMenuButtonBackground)
                    {
                        igniteButton.BackgroundLocked = true;
                        menu.Closed += (_, e2) =>
                        {
                            igniteButton.BackgroundLocked = false;
                            menu = null;
                        };
                    }
                };
            }
            _controlBar.QueueForReallocate();
        }

        private void HandleBoundsChanged(object sender, EventArgs e)
        {
            // The stage fills the whole canvas, and the bar is laid over it.
            CanvasLayout.SetChildBounds(this, _stageWidget, Bounds);
            var rect = Bounds;
            rect.Height = 24;
            rect.Width = _controlBarWidth;
            // Aligns the bar to the bottom-right corner; with Bounds at X=0, Y=0, width 800 and
            // height 600, the bar's rectangle is X=608, Y=576, 192 by 24.
            rect.Y = (Bounds.Height + Bounds.Y - rect.Height);
            rect.X = Bounds.Width + Bounds.X - rect.Width;
            CanvasLayout.SetChildBounds(this, _controlBar, rect);
        }

        #region TimelineUiHelper

        void TimelineUiHelper.DisplayItemInBalloonParams(float x, float y, DateTime dateTime, DateTime? endDateTime, bool isVirtual, Guid? sourceId)
        {
            var extendCalendar = false;

            // A virtual spot with no source item is a click on empty timeline, so a quick-create
            // event is made for it first.
            if (isVirtual && !sourceId.HasValue)
            {
                // Because && binds tighter than ||, this is true when bubbles span a full day
                // (1440 minutes) or when both start and end fall exactly on midnight.
                var multipleDays = _logic.BubbleMinutes == 1440 || dateTime.Date == dateTime && endDateTime.HasValue && endDateTime.Value.Date == endDateTime.Value;
                if (!endDateTime.HasValue)
                {
                    // With no end, the event gets a default length: a click at 14:00 with hour
                    // bubbles ends at 15:00, and with day bubbles it ends a day later.
                    if (!multipleDays)
                        endDateTime = dateTime + TimeSpan.FromHours(1);
                    else
                        endDateTime = dateTime + TimeSpan.FromDays(1);
                }
                else
                {
                    // A range dragged backwards is swapped so the start always comes first.
                    if (endDateTime < dateTime)
                    {
                        DateTime tmp = endDateTime.Value;
                        endDateTime = dateTime;
                        dateTime = tmp;
                    }
                }

                sourceId = _logic.CreateInsertionEvent(Strings.Get(DisplayItemOperations.QickCreateId, 0, false), null, dateTime, endDateTime.Value, multipleDays);

                // The new event becomes the hovered item, and extendCalendar makes the calendar
                // open for it below.
                _logic.HoveredRef = sourceId.Value;
                extendCalendar = true;
            }

            if (sourceId.HasValue)
            {
                // Real items that already carry an end time are skipped here; a new quick-create
                // event always passes because extendCalendar is set.
                if (extendCalendar || !endDateTime.HasValue)
                {
                    var shouldSetFocus = false;

                    var item = _engine.GetDisplayItem(sourceId.Value);
                    if (item.CalendarEvent != null)
                    {
                        if (item.CalendarEvent.SourceId.HasValue)
                        {
                            var brainRef = new BrainRef(item.CalendarEvent.SourceId.Value, item.CalendarEvent.SourceType, ThoughtKind.None);
                            if (_engine.IsBrainLoaded(brainRef))
                            {
                                // If the event comes from a loaded brain that is not the active
                                // one, that brain is activated and the calendar view is not
                                // opened.
                                if (_engine.ActiveSession.Brain.Id != brainRef.BrainId)
                                {
                                    _engine.ActivateBrain(brainRef);
                                    shouldSetFocus = true;
                                }
                            }
                        }
                    }

                    if (!shouldSetFocus && (item.CalendarEvent != null || extendCalendar))
                    {
                        ModuleHost.Get<Views.Calendar>().Show(new ViewRequest(ViewOpenMode.Show));
                    }
                }
            }
        }

        public void MouseHovering(float x, float y, DateTime dateTime, DateTime? endDateTime, bool isVirtual, Guid? sourceId)
        {
            if (sourceId.HasValue)
            {
                // A hint appears only over real items; empty spots have no sourceId and show
                // nothing.
                ModuleHost.ShowHint(this, x, y);
            }
        }

        public void DropItemAsNewEvent(Guid id, DateTime location, DateTime endLocation)
        {
            // Items that are not calendar events cannot be moved in time and are ignored.
            var calendarEvent = _engine.GetDisplayItem(id).CalendarEvent;
            if (calendarEvent == null)
                return;

            _engine.TimelineDateChange(calendarEvent, WelreLio.Core.Data.Events.TimelineChangeDates.Create(location, endLocation), WelreLio.Core.Data.Events.CalendarEventTypes.Normal);
        }

        #endregion

        /// <summary>
        /// Turns each char into its XOR with (seed + 7k) mod 255, where k is its index, so calling
        /// it again with the same key gives back the input; e.g. if the seed were 10, the char at
        /// index 3 would be XORed with 31.
        /// </summary>
        static string Decode(string value, string key)
        {
            // The seed is the sum of the first four key chars, wrapped to 16 bits by the char
            // cast; a key shorter than four chars throws IndexOutOfRangeException.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int k = 0; k < chars.Length; k++)
                chars[k] = (char)(chars[k] ^ (seed + k * 7) % 255);
            return new string(chars);
        }
    }
}
