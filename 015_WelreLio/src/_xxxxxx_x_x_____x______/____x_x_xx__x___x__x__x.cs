/*
 * Builds and lays out an item-driven formatting toolbar, plus hidden search/replace,
 * style-property and three-choice mode rows, and keeps their pressed and enabled states in step
 * with the organizer's current selection. Layout requests come from bounds changes, the container
 * pane's event and setting toggles. They pass through updateThrottle, are moved to the UI thread
 * and end in ___xxx_xxx__x___x_xx_xxx. That method builds every widget once, picks a widget group
 * that fits the available width and wraps it into rows. Formatting and selection events end in
 * UpdateBottomBarImpl, which reads hint and info for the selection and sets toggles, color icons,
 * style images and sensitivity. Deferred layouts and the style menu items are static and shared by
 * every bar.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using Xwt;
using Xwt.Drawing;
using Ixlerio._xxxxxx_xxxxx_xx_xx;
using Attachments = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using FormatColor = WelreLio._x__xx___x_xx___xx_x____._xxx__x___xxxx__xxxxx_x_;
// using Localizer = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____; (joined: the global alias Localizer names the built class WelreLio.___xx_xxx_________xx_x__.Localization)
using PlatformInfo = WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public class ____x_x_xx__x___x__x__x : VBox
    {
        /// <summary>
        /// Supplies the wrapper view, the values passed to organizer calls and the flags checked
        /// for button sensitivity; assigned once in the constructor.
        /// </summary>
        private readonly _xx__x_x__xxx___x_xxxxxx host;
        /// <summary>
        /// Built in the constructor with updateDelay and OnThrottledUpdate; every layout request
        /// from _____x_x_xx_xx__x_xx_xxx passes through it with a force flag instead of laying out
        /// directly.
        /// </summary>
        private WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x__xx_xxxx___x_xxx__xx<bool> updateThrottle;
        /// <summary>
        /// Negation of the constructor's isInternal; most widgets copy it into Sensitive, and
        /// StyleMenuButton yields null when it is false.
        /// </summary>
        private readonly bool interactive;
        /// <summary>
        /// Backing value for _x_x___x__xxx_xx_xx_x__x, kept apart from the button so that a value
        /// set before CreateWidgets still applies when the button is first built.
        /// </summary>
        private bool fileButtonVisible;
        private const double MinimumSpacing = 0d;
        private const double ColorIconSize = 20d;
        private Label statusLabel;
        /// <summary>
        /// Set as the first step of CreateWidgets, so the widgets are built once, by the first
        /// layout that gets past the deferral check.
        /// </summary>
        private bool widgetsCreated;
        /// <summary>
        /// Colors last shown on the text and background buttons by SetColorIcon; ShowColorPicker
        /// offers them to the picker as the current choice.
        /// </summary>
        private FormatColor? selectedTextColor;
        private FormatColor? selectedBackgroundColor;
        private HBox searchRow;
        private _x__x_xxxx___x___xx_x_._x____xxxx_xxx____x_x__ searchEntry;
        private _x_x__xx__x__x__xxxxxx__ findNextButton;
        private _x_x__xx__x__x__xxxxxx__ findPreviousButton;
        private _x_x__xx__x__x__xxxxxx__ closeSearchButton;
        private HBox replaceRow;
        private _x__x_xxxx___x___xx_x_._x____xxxx_xxx____x_x__ replaceEntry;
        private Button replaceButton;
        private Button replaceAllButton;
        private VBox searchSeparator;
        private HBox styleRow;
        private _x_x__xx__x__x__xxxxxx__ kindSelector;
        private _x_xxx_x______x___x__xxx propertySelector2;
        private _x_xxx_x______x___x__xxx propertySelector1;
        private _x_xxx_x______x___x__xxx propertySelector3;
        private _x_xxx_x______x___x__xxx propertySelector4;
        private _x_xxx_x______x___x__xxx propertySelector5;
        private VBox styleSeparator;
        /// <summary>
        /// Row holding the centered mode label, selector and three buttons; null until
        /// CreateWidgets, and its Visible flag is what ____x_____xx_xxx_x_x__xx reports and what
        /// the selector handler checks before acting.
        /// </summary>
        public HBox _x_xxx______xxx__x__xx_;
        private VBox modeSeparator;
        private ___x__xxxx_x_x___xxx_xx_ acceptButton;
        private ___x__xxxx_x_x___xxx_xx_ redoButton;
        private ___x__xxxx_x_x___xxx_xx_ dismissButton;
        /// <summary>
        /// Search text of the last search started or continued; compared with the entry to tell
        /// whether a new search must begin, and reset to null by CloseSearch so that the next find
        /// starts over.
        /// </summary>
        private string lastSearchText;
        /// <summary>
        /// Nearest ancestor of type _xx__xxx_x_x_x___xxx__xx and the direct child beneath it, found
        /// once by GetAvailableWidth and reused to ask the pane for this bar's width.
        /// </summary>
        private _xx__xxx_x_x_x___xxx__xx containerPane;
        private Widget containerChild;
        /// <summary>
        /// False until a layout reaches its end; while false, a layout whose parent fails the
        /// helper check is handed to ScheduleDeferredUpdate instead of running.
        /// </summary>
        private bool hasBeenLaidOut;
        /// <summary>
        /// Width used by the last layout; a non-forced request at the same width returns early
        /// without rebuilding rows.
        /// </summary>
        private double lastWidth;
        /// <summary>
        /// Makes _xx__xx_xxxxxxx__x___x__ load style formats only once per bar.
        /// </summary>
        private bool formatsLoaded;
        /// <summary>
        /// Style name last passed to ApplyCurrentStyle; ShowStylePopup marks the menu entries whose
        /// format equals it.
        /// </summary>
        private string currentStyle;
        /// <summary>
        /// Open color picker and link window; a new request is ignored while the existing one
        /// reports its open flag.
        /// </summary>
        private ________x__x_____x_xx_ colorPicker;
        private __x_x_x__x_x_x_x__xxx_x linkWindow;
        private const double ReservedWidth = 250d;
        private const double Gap = 10d;
        private const double UnitSize = 25d;
        /// <summary>
        /// Pulse state for the background of _x_xxx______xxx__x__xx_: pulseStep counts ticks within
        /// one pulse (0 up to UnitSize), pulsesLeft counts the remaining pulses, and pulseBaseColor
        /// holds the color that StopPulse restores.
        /// </summary>
        private System.Timers.Timer pulseTimer;
        private int pulseStep;
        private Color pulseBaseColor;
        private const int PulseRepeats = 3;
        private int pulsesLeft;

        /// <summary>
        /// Read through the host on every access, so it follows whatever wrapper view the host
        /// currently exposes.
        /// </summary>
        private IIxlerioWrapperView WrapperView
        {
            get
            {
                return host._x_xxxxxxx_xxxxxx__x_;
            }
        }

        /// <summary>
        /// Organizer taken from the wrapper view on each access; nearly every search, formatting
        /// and selection call in this class goes through it.
        /// </summary>
        public IIxlerioOrganizer _x_xx____x__x_xxx__x
        {
            get
            {
                return WrapperView.______xxx____xxxx_xx_x_;
            }
        }

        public Ixlerio.__x__x_xx__xx___x_x__xx._xxxxx_x_x_____xx__x_xx ___xxxx__xxx___xx_xx___
        {
            get
            {
                return _x_xx____x__x_xxx__x.__xx___x_xxx__x_____;
            }
        }

        /// <summary>
        /// Delay handed to updateThrottle: 50 on Windows, 500 elsewhere.
        /// </summary>
        private readonly int updateDelay = PlatformInfo.IsWindows ? 50 : 500;
        /// <summary>
        /// Maps a button key to the format string that button stands for; filled by CreateWidgets
        /// and _xx__xx_xxxxxxx__x___x__, and scanned by ApplyCurrentStyle to press the matching
        /// buttons.
        /// </summary>
        private Dictionary<string, string> formatsByKey = new Dictionary<string, string>();
        /// <summary>
        /// Row boxes built by the last layout; cleared and rebuilt on every layout pass that gets
        /// past the width check.
        /// </summary>
        private List<HBox> rows = new List<HBox>();
        /// <summary>
        /// Item lists taken from the file-button item and the 65-wide button item in CreateWidgets;
        /// they are reassigned on every occurrence of those items, so the last occurrence wins.
        /// </summary>
        public List<___x_x_xx_xx_x____xx__x> _x___x_x_xxxx____xx_xxxx = new List<___x_x_xx_xx_x____xx__x>();
        public List<___x_x_xx_xx_x____xx__x> _xx____x_x_xx__xxx_x__xx = new List<___x_x_xx_xx_x____xx__x>();
        /// <summary>
        /// Parallel to groupWidths and to the groups array in CreateWidgets: widgetGroups[i] holds
        /// group i's widgets in order, and groupWidths[i] holds the summed width used to choose a
        /// group.
        /// </summary>
        private readonly List<List<Widget>> widgetGroups = new List<List<Widget>>();
        private readonly List<double> groupWidths = new List<double>();
        /// <summary>
        /// Maps a button key to its widget, for FindButton; the same widget object may sit in
        /// several groups, because CreateWidgets reuses widgets by key.
        /// </summary>
        private readonly Dictionary<string, Widget> widgetsByKey = new Dictionary<string, Widget>();
        /// <summary>
        /// Fallback colors for the color icons when the selection has none; replaced from the
        /// organizer's palette near the end of each UpdateBottomBarImpl run.
        /// </summary>
        private FormatColor defaultTextColor = FormatColor.___xx___x__x_xxx___x__;
        private FormatColor defaultBackgroundColor = FormatColor.___xx_xxxxx_xxx_x__x_xx;
        /// <summary>
        /// Snapshot of a global setting taken when the bar is built; the mode selector and the
        /// accept, redo and dismiss handlers write it back before changing mode.
        /// </summary>
        public bool __xx__x_x__x_x_xx__xxxx_ = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x__x_xx_x__xx____xxxxx;

        /// <summary>
        /// Subscribes to its own bounds and button presses, to the organizer's formatting event and
        /// to the formatting and selection events of ___xxxx__xxx___xx_xx___; Dispose removes the
        /// organizer and ___xxxx__xxx___xx_xx___ subscriptions. Widgets are not built here but on
        /// the first layout.
        /// </summary>
        public ____x_x_xx__x___x__x__x(_xx__x_x__xxx___x_xxxxxx host, bool isInternal)
        {
            this.host = host;
            // Internal bars get interactive set to false, which leaves most of their buttons
            // insensitive.
            interactive = !isInternal;
            Spacing = 0d;
            BoundsChanged += OnBoundsChanged;
            _x_xx____x__x_xxx__x._xxx___xx_xxx____xxx_ += OnOrganizerFormattingChanged;
            ___xxxx__xxx___xx_xx___._xx_xxxxx_xx__x___xx_xx += OnCurrentFormattingChanged;
            ___xxxx__xxx___xx_xx___._xx____x____xxxx___ += OnSelectionChanged;
            updateThrottle = new WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x__xx_xxxx___x_xxx__xx<bool>(updateDelay, OnThrottledUpdate, false);
            ButtonPressed += OnButtonPressed;
        }

        /// <summary>
        /// A double press (MultiplePress of 2) on the bar calls a method on the main window's
        /// _xx______x_x_x__xx_x___ when that object exists; single presses do nothing.
        /// </summary>
        private void OnButtonPressed(object sender, ButtonEventArgs e)
        {
            if (e.MultiplePress == 2 && _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___ != null)
            {
                _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___._xx_x_x_x__xx___x_xx_x_();
            }
        }

        protected override void Dispose(bool disposing)
        {
            _x_xx____x__x_xxx__x._xxx___xx_xxx____xxx_ -= OnOrganizerFormattingChanged;
            ___xxxx__xxx___xx_xx___._xx_xxxxx_xx__x___xx_xx -= OnCurrentFormattingChanged;
            ___xxxx__xxx___xx_xx___._xx____x____xxxx___ -= OnSelectionChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Selection changes reuse the formatting handler; that handler ignores its arguments, so
        /// passing nulls is enough.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            OnCurrentFormattingChanged(null, null);
        }

        /// <summary>
        /// The body runs on the UI thread through Application.Invoke. It first schedules the toggle
        /// refresh, then rewrites the status label. While the organizer flag
        /// ___xx_xx_______xx__x_xx is set, the label shows the match text with the style text as
        /// tooltip; otherwise it shows the style text with the style tooltip.
        /// </summary>
        private void OnCurrentFormattingChanged(object sender, Ixlerio.__x__x_xx__xx___x_x__xx._xx_x__x____x_xx_xxx e)
        {
            Xwt.Application.Invoke(() =>
            {
                _x___xx_xx___xxx_xx___x_();

                // The label exists only after CreateWidgets has met its item, so early events stop
                // after the toggle refresh.
                if (statusLabel == null)
                    return;
                if (_x_xx____x__x_xxx__x.___xx_xx_______xx__x_xx)
                {
                    statusLabel.Text = GetMatchText();
                    statusLabel.TooltipText = GetStyleText();
                    return;
                }
                statusLabel.Text = GetStyleText();
                statusLabel.TooltipText = GetStyleTooltip();
            },
            true);
        }

        /// <summary>
        /// Counts through ___xxxx__xxx___xx_xx___ for the host's value. Any count other than 1,
        /// including 0, picks the localized form with index 1 and passes the count formatted as its
        /// one argument; exactly 1 picks the plain form. For a count of 3, the first branch runs
        /// with the formatted 3 as its argument.
        /// </summary>
        private string GetStyleText()
        {
            if (___xxxx__xxx___xx_xx___._x_xx__x____x_xxxx_x_xx(host.____xx__x_x__xx____xx__) != 1)
            {
                return Localizer.GetText(Decode(";\u0013÷ïâÝûÏÙÛÉì\u009E¿¥º²\u0083\u0081\u009Eq", ""), 1, new string[] { ___xxxx__xxx___xx_xx___._x_xx__x____x_xxxx_x_xx(host.____xx__x_x__xx____xx__).ToString(Decode("\u001Ci", "»PÍx\u008AQñ³;Zô")) });
            }
            return Localizer.GetText(Decode("Og{snaO[M/5`\u00023\u0011\u000E&\u0017\râþ", "D\u00A0n\u00ADk\u001C_"), 0, false);
        }

        /// <summary>
        /// Same singular-or-plural choice as GetStyleText, driven by a different count from
        /// ___xxxx__xxx___xx_xx___ for the same host value.
        /// </summary>
        private string GetStyleTooltip()
        {
            if (___xxxx__xxx___xx_xx___.______x_xxxx_x_xx___xx_x(host.____xx__x_x__xx____xx__) != 1)
            {
                return Localizer.GetText(Decode("ÌæäòíàÈÚÎ®ºá\u0095µ\u0085\u0099\u0093\u009Aum}UuEYSZ4\"<&", ""), 1, new string[] { ___xxxx__xxx___xx_xx___.______x_xxxx_x_xx___xx_x(host.____xx__x_x__xx____xx__).ToString(Decode("W\u0010", "")) });
            }
            return Localizer.GetText(Decode("ØòÐÎÁü¤®ºº®Í©\u0099\u0099rfmayQiYYM'. >\u0010\u001A", "0Ò}\u0016ÄM«+Àz\u008C"), 0, false);
        }

        /// <summary>
        /// Same singular-or-plural choice, driven by the organizer's match count.
        /// </summary>
        private string GetMatchText()
        {
            if (_x_xx____x__x_xxx__x.___xx___x__x_xxxx_x____x != 1)
            {
                return Localizer.GetText(Decode("²k\u007FwjeCGAS1d\u0003=,\u0013\u0001\0)çúåûêÖ", "Æ+à*\u00130)"), 1, new string[] { _x_xx____x__x_xxx__x.___xx___x__x_xxxx_x____x.ToString(Decode("+\\", "")) });
            }
            return Localizer.GetText(Decode("", "6\t\"åÊ\u0002\u001B"), 0, false);
        }

        /// <summary>
        /// XORs each character with a mask derived from the key. The seed is the sum of the key's
        /// first four characters, cast to char (so it wraps at 65536), and character i is XORed
        /// with (seed + 7·i) mod 255. With a seed of 300, character 0 is XORed with 45 and
        /// character 2 with 59. Applying it twice with the same key returns the input.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; ++i)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Tolerates null, so buttons whose items are absent from the groups are simply skipped.
        /// </summary>
        private void SetPressed(_x_x__xx__x__x__xxxxxx__ button, bool value)
        {
            if (button == null)
                return;
            button.__x_x___xxxx_xxxxx___xx_ = value;
        }

        /// <summary>
        /// Answers whether an inline command is active at the selection. It returns false when the
        /// selection start equals the fixed position _xxxxx_x__xx_x_xx_xx_xx_. Otherwise it reads
        /// info for the selection and returns the flag matching the command; any other command
        /// throws with the command appended to the message.
        /// </summary>
        internal bool _x___x_x_x___x__x_x____(Ixlerio._x_x___xx_xx___xx___x command)
        {
            if (_x_xx____x__x_xxx__x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_ == Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___._xxxxx_x__xx_x_xx_xx_xx_)
            {
                return false;
            }

            Ixlerio.__x__x_xx__xx___x_x__xx._x___x__x__xxx_xxxx__x_x info;
            Ixlerio.__x__x_xx__xx___x_x__xx.__xxx__x____x______xx__x hint;
            // Fills hint and info for the organizer's current selection; only info is used here.
            _x_xx____x__x_xxx__x._xx____x___x__x__xx__xx_._xx_xx____xxxxx_xx_x__x(_x_xx____x__x_xxx__x._x_____xx____xxxx_xx_, out hint, out info);

            switch (command)
            {
                case Ixlerio._x_x___xx_xx___xx___x.Italic:
                    return info._x____xxxxx___x_xxx____x;
                case Ixlerio._x_x___xx_xx___xx___x.Bold:
                    return info.__xx_xxxxx_____xx__x__;
                case Ixlerio._x_x___xx_xx___xx___x.Underline:
                    return info.__xx_____xx____xxxxx__x_;
                case Ixlerio._x_x___xx_xx___xx___x.Code:
                    return info._xxxx_x_x_xx___xxx_x_x;
                case Ixlerio._x_x___xx_xx___xx___x.Strikethrough:
                    return info.____xxxx_xxx______xx____;
                case Ixlerio._x_x___xx_xx___xx___x.Superscript:
                    return info._xxxxxxxx_x___x_xx_xx___;
                case Ixlerio._x_x___xx_xx___xx___x.Subscript:
                    return info.___xx____x_xxxxxxxxxxxx;
                default:
                    throw new Exception(Decode("®moihzEYQ_b/<691\u0015\u0003\u001F¡", "") + command);
            }
        }

        /// <summary>
        /// Posts UpdateBottomBarImpl to the UI thread through Application.Invoke rather than
        /// running it in place.
        /// </summary>
        public void _x___xx_xx___xxx_xx___x_()
        {
            Xwt.Application.Invoke(UpdateBottomBarImpl, true);
        }

        private void OnOrganizerFormattingChanged(object sender, __x_xx_xx________x____x e)
        {
            _x___xx_xx___xxx_xx___x_();
        }

        /// <summary>
        /// Setting it updates the file button at once if that button exists; CreateWidgets also
        /// applies the stored value when it builds the button.
        /// </summary>
        public bool _x_x___x__xxx_xx_xx_x__x
        {
            get
            {
                return fileButtonVisible;
            }
            set
            {
                fileButtonVisible = value;
                if (____xxxxx_xxx_x_____x_x != null)
                {
                    ____xxxxx_xxx_x_____x_x.Visible = fileButtonVisible;
                }
            }
        }

        /// <summary>
        /// Every bounds change requests a non-forced layout, which the width comparison in
        /// ___xxx_xxx__x___x_xx_xxx drops when the available width is unchanged.
        /// </summary>
        private void OnBoundsChanged(object sender, EventArgs e)
        {
            _____x_x_xx_xx__x_xx_xxx(false);
        }

        /// <summary>
        /// Set by CreateWidgets from the items of the file-button kind; null until then.
        /// </summary>
        public ___x___xx___xx__xxxx__x ____xxxxx_xxx_x_____x_x
        {
            get;
            private set;
        }

        /// <summary>
        /// Set by CreateWidgets from the items of the 65-wide button kind; null until then.
        /// </summary>
        public ___x___xx___xx__xxxx__x _xx__xx_xxx__x___x__x___
        {
            get;
            private set;
        }

        /// <summary>
        /// Builds every group widget once from six item groups and fills widgetGroups and
        /// groupWidths with matching indices. It then builds the hidden search, replace, style and
        /// mode rows and wires their handlers. Items that yield the same key share one widget
        /// object, so a widget can belong to several groups. createdWidgets tracks that sharing
        /// within this call, while widgetsByKey and formatsByKey keep keyed widgets and formats for
        /// later lookups.
        /// </summary>
        private void CreateWidgets()
        {
            widgetsCreated = true;
            // On macOS, item widgets get a top margin of 5; on other platforms, 0.
            var topMargin = PlatformInfo.IsMac ? 5 : 0;
            // Group order matters: the layout chooses among indices 0 to 4 by width for rich text
            // and uses the last group for any other content type.
            IReadOnlyCollection<___x_x_xx_xx_x____xx__x>[] groups = {
                ___xxxxx_xx___x_x____x_x.___xxxxxx__xxx_____x_x_x,
                ___xxxxx_xx___x_x____x_x._xxx__x__x_xxxx_xx__xxxx,
                ___xxxxx_xx___x_x____x_x._x_____xx__x_x_xxx_,
                ___xxxxx_xx___x_x____x_x._xxxx_x__xxxx_x_xx____,
                ___xxxxx_xx___x_x____x_x._xx_x_xx_x_x____xx___xx_,
                ___xxxxx_xx___x_x____x_x.___xxxxx_xxx____xx__xxxx
            };
            var createdWidgets = new Dictionary<string, Widget>();
            for (var i = 0; i < groups.Length; i++)
            {
                var group = groups[i];
                widgetGroups.Add(new List<Widget>());
                double groupWidth = 0;
                foreach (var item in group)
                {
                    // The key starts from the text of the item's kind; a null ToString result
                    // becomes an empty string.
                    var itemKey = item._x_x__xx_x_____x___x_x__.ToString() ?? "";

                    // Except for two kinds, the key gets a separator plus the item's id when
                    // present, or else the item's other string when it is not empty. Items of one
                    // kind with different ids therefore get distinct widgets.
                    if (itemKey != Decode("\u00ADc}uiC]_E", "") && itemKey != Decode("HWK}RP0", "óP\u001B»\u0081pÃðiý\u0007"))
                    {
                        if (item.__x___x_xxx__xx__x_x__x != null && item.__x___x_xxx__xx__x_x__x._x___xx__x_xx___x___xxx != null)
                        {
                            itemKey += Decode("û", ";É\u0083\u001Cö$") + item.__x___x_xxx__xx__x_x__x._x___xx__x_xx___x___xxx;
                        }
                        else if (item.__x__x__x__x___xxx_x__x != "")
                        {
                            itemKey += Decode("ð", "\u0017Q' C©Ý") + item.__x__x__x__x___xxx_x__x;
                        }
                    }

                    // These three kinds build their widget through _xxxxxx_xxxxx___xx_x___x and
                    // share it by key across groups.
                    if (item._x_x__xx_x_____x___x_x__ == default(_x_x_x___x___x_xx_x_x) || item._x_x__xx_x_____x___x_x__ == _x_x_x___x___x_xx_x_x._x_x__xx_x____xx_xx__xx || item._x_x__xx_x_____x___x_x__ == _x_x_x___x___x_xx_x_x._x___xxx_xxxx_x_xxxxxxx_)
                    {
                        Widget widget = null;
                        if (createdWidgets.ContainsKey(itemKey))
                        {
                            widget = createdWidgets[itemKey];
                        }
                        else
                        {
                            var factory = new _xxxxxx_xxxxx___xx_x___x(item);
                            widget = factory._x____________xx_x____xx;
                            // Recording the widget here is what lets a later group reuse it
                            // instead of creating a duplicate.
                            createdWidgets[itemKey] = widget;

                            if (item.__x___x_xxx__xx__x_x__x != null && item.__x___x_xxx__xx__x_x__x._x___xx__x_xx___x___xxx != null)
                            {
                                // Only items with an id are reachable through FindButton; their
                                // non-empty format string is also recorded for ApplyCurrentStyle.
                                widgetsByKey[item.__x___x_xxx__xx__x_x__x._x___xx__x_xx___x___xxx] = widget;

                                string format = item.__xxx__x__x_xx__x_x_x_;
                                if (format != null && format != "")
                                {
                                    string key = item.__x___x_xxx__xx__x_x__x._x___xx__x_xx___x___xxx;
                                    formatsByKey[key] = format;
                                }
                            }

                            // Margins are set only on creation, so a shared widget keeps the same
                            // margins in every group.
                            widget.Margin = 1;
                            widget.MarginTop = topMargin;
                        }

                        // Sensitivity is set on every occurrence: items whose id equals one
                        // particular value stay sensitive even on internal bars, and all others
                        // follow interactive.
                        if (item.__x___x_xxx__xx__x_x__x?._x___xx__x_xx___x___xxx == Decode("", "ÉXG°"))
                            widget.Sensitive = true;
                        else
                            widget.Sensitive = interactive;

                        widgetGroups[i].Add(widget);

                        // The group width adds left margin, right margin and requested width; with
                        // Margin 1 and a WidthRequest of 24, an item adds 26.
                        double width = widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
                        groupWidth += width;
                    }
                    else if (item._x_x__xx_x_____x___x_x__ == _x_x_x___x___x_xx_x_x._xx_x_xx_xx__xxxxx_x_xx)
                    {
                        // This kind gets a fresh widget at each occurrence, with no sharing by key
                        // and no entry in widgetsByKey, so FindButton cannot return it.
                        var factory = new _xxxxxx_xxxxx___xx_x___x(item);
                        var widget = factory._x____________xx_x____xx;

                        widget.Margin = 1;
                        widget.MarginTop = topMargin;

                        widgetGroups[i].Add(widget);

                        double width = widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
                        groupWidth += width;
                    }
                    else if (item._x_x__xx_x_____x___x_x__ == _x_x_x___x___x_xx_x_x._____x____x__xxx_xxxx___)
                    {
                        // Dividers are always new and add a fixed 3 to the group width.
                        widgetGroups[i].Add(new ___xx_xx___xxx__xxxx__x_()
                        {
                            MarginTop = PlatformInfo.IsMac ? 4 : 0,
                            MarginBottom = PlatformInfo.IsMac ? 2 : 2,
                        });
                        var width = 3d;
                        groupWidth += width;
                    }
                    else if (item._x_x__xx_x_____x___x_x__ == _x_x_x___x___x_xx_x_x._x_xxxxx_x_xx_xxxx__x_x_)
                    {
                        // Style menu button: on first creation it is registered by id, loads
                        // format strings from the item's list, and gets the style popup wired when
                        // that list is not null.
                        ___x___xx___xx__xxxx__x styleButton;

                        if (createdWidgets.ContainsKey(itemKey))
                        {
                            styleButton = createdWidgets[itemKey] as ___x___xx___xx__xxxx__x;
                        }
                        else
                        {
                            var icon = string.Format(Decode("", "cù\u001DÙæüõ"), item.__x__x__x__x___xxx_x__x);

                            styleButton = new ___x___xx___xx__xxxx__x(Localizer.GetText(Decode("j_ZS$\"7t", "\u001B¿+#ÓÑwf®ã0yw%\u0014") + item.__x__x__x__x___xxx_x__x, 0, false), icon, 24, true)
                            {
                                WidthRequest = 150,
                                MarginTop = PlatformInfo.IsMac ? 6 : 2,
                                MarginBottom = PlatformInfo.IsMac ? 2 : 4,
                            };

                            createdWidgets[itemKey] = styleButton;
                            widgetsByKey[item.__x___x_xxx__xx__x_x__x._x___xx__x_xx___x___xxx] = styleButton;
                            _xx__xx_xxxxxxx__x___x__(item.__x_xxx__x__x__x_xx_x_x_);
                            if (item.__x_xxx__x__x__x_xx_x_x_ != null)
                            {
                                __xx___x_____x____x_x(styleButton, item.__x_xxx__x__x__x_xx_x_x_);
                            }
                        }

                        styleButton.Sensitive = interactive;
                        widgetGroups[i].Add(styleButton);

                        // These buttons count a fixed 150 regardless of margins, matching their
                        // WidthRequest.
                        const double width = 150;
                        groupWidth += width;
                    }
                    else if (item._x_x__xx_x_____x___x_x__ == _x_x_x___x___x_xx_x_x._xxx__x___xx__x_x__xx_)
                    {
                        // File button: kept in ____xxxxx_xxx_x_____x_x and given an attachment
                        // menu with a localized tooltip when the item has a list; its visibility
                        // follows fileButtonVisible.
                        if (createdWidgets.ContainsKey(itemKey))
                        {
                            ____xxxxx_xxx_x_____x_x = createdWidgets[itemKey] as ___x___xx___xx__xxxx__x;
                        }
                        else
                        {
                            var icon = string.Format(Decode("ÀóÇëÂÖ×«â\u0097¿\u0092\u0083\u009B\u0099\u008D+E~{FM\\\u0018s+?7*N&\n\u0011=÷þðû÷ËÈÚÏì¹¾°", "ÍU`\u0011Öú\u009C¤pW"));
                            ____xxxxx_xxx_x_____x_x = new ___x___xx___xx__xxxx__x(Localizer.GetText(Decode("ßÌÇÜÙÑ¢ã", "") + item.__x__x__x__x___xxx_x__x, 0, false), icon, 24, true)
                            {
                                WidthRequest = 70,
                                MarginTop = PlatformInfo.IsMac ? 5 : 2,
                                MarginBottom = PlatformInfo.IsMac ? 1 : 4,
                            };

                            createdWidgets[itemKey] = ____xxxxx_xxx_x_____x_x;
                            widgetsByKey[item.__x___x_xxx__xx__x_x__x._x___xx__x_xx___x___xxx] = ____xxxxx_xxx_x_____x_x;
                            if (item.__x_xxx__x__x__x_xx_x_x_ != null)
                            {
                                var tooltip = Localizer.GetText(Decode("\u009C\u0089\u0080\u0099\u009Amn?YkRLWS/,>#p$\u0008\u0017;õüîõõÉÎÜÍ", ""), 1, false);
                                ___x____x_x____xx__xxx__(____xxxxx_xxx_x_____x_x, item.__x_xxx__x__x__x_xx_x_x_, tooltip);
                            }
                        }

                        // Assigned even when the item's list is null, overwriting any earlier
                        // value.
                        _x___x_x_xxxx____xx_xxxx = item.__x_xxx__x__x__x_xx_x_x_;

                        ____xxxxx_xxx_x_____x_x.Sensitive = interactive;
                        widgetGroups[i].Add(____xxxxx_xxx_x_____x_x);

                        const double width = 70;
                        ____xxxxx_xxx_x_____x_x.Visible = fileButtonVisible;
                        groupWidth += width;
                    }
                    else if (item._x_x__xx_x_____x___x_x__ == _x_x_x___x___x_xx_x_x.__xxx_xxx___x_xx__xx)
                    {
                        // Same pattern as the file button, with width 65 and the result kept in
                        // _xx__xx_xxx__x___x__x___.
                        if (createdWidgets.ContainsKey(itemKey))
                        {
                            _xx__xx_xxx__x___x__x___ = createdWidgets[itemKey] as ___x___xx___xx__xxxx__x;
                        }
                        else
                        {
                            var icon = string.Format(Decode("", ""));
                            _xx__xx_xxx__x___x__x___ = new ___x___xx___xx__xxxx__x(Localizer.GetText(Decode("Af}z\u007FKH\u001D", "4\u0091\u009A¡¤Ô«÷npweðK") + item.__x__x__x__x___xxx_x__x, 0, false), icon, 24, true)
                            {
                                WidthRequest = 65,
                                MarginTop = PlatformInfo.IsMac ? 5 : 2,
                                MarginBottom = PlatformInfo.IsMac ? 1 : 4,
                            };

                            createdWidgets[itemKey] = _xx__xx_xxx__x___x__x___;
                            widgetsByKey[item.__x___x_xxx__xx__x_x__x._x___xx__x_xx___x___xxx] = _xx__xx_xxx__x___x__x___;

                            if (item.__x_xxx__x__x__x_xx_x_x_ != null)
                            {
                                var tooltip = Localizer.GetText(Decode("@e|u~HI\u001Au-=5$p,\u0002\0\u001Fóü", ""), 1, false);
                                ___x____x_x____xx__xxx__(_xx__xx_xxx__x___x__x___, item.__x_xxx__x__x__x_xx_x_x_, tooltip);
                            }
                        }

                        _xx____x_x_xx__xxx_x__xx = item.__x_xxx__x__x__x_xx_x_x_;

                        _xx__xx_xxx__x___x__x___.Sensitive = interactive;
                        widgetGroups[i].Add(_xx__xx_xxx__x___x__x___);

                        const double width = 65;
                        groupWidth += width;
                    }
                    else if (item._x_x__xx_x_____x___x_x__ == _x_x_x___x___x_xx_x_x._x___xx_xx___x_xxx_x_x__)
                    {
                        // Status label: created empty, right-aligned, with a right margin of 5;
                        // OnCurrentFormattingChanged fills in its text.
                        if (createdWidgets.ContainsKey(itemKey))
                        {
                            statusLabel = createdWidgets[itemKey] as Label;
                        }
                        else
                        {
                            statusLabel = new __x_xx_x_x__xxxxxxxx___x("");
                            statusLabel.MarginRight = 5;
                            statusLabel.TextAlignment = Alignment.End;
                            statusLabel.TextColor = _x_x_xx_x__xx___x_xxx_._x___xx_x__xxxxx__xxx_x_;
                            createdWidgets[itemKey] = statusLabel;
                        }

                        widgetGroups[i].Add(statusLabel);

                        // A fixed 55 is counted, although the label's real width depends on its
                        // text.
                        const double width = 55;
                        groupWidth += width;
                    }
                }

                // One entry per group, even for an empty group, so groupWidths stays index-aligned
                // with widgetGroups.
                groupWidths.Add(groupWidth);
            }

            // The search and replace rows start hidden; _xxx_x_xx_x____xx__x__x shows them and
            // CloseSearch hides them.
            searchRow = new HBox()
            {
                Spacing = 0d,
                Visible = false,
            };
            searchEntry = new _x__x_xxxx___x___xx_x_._x____xxxx_xxx____x_x__(Ixlerio.__x__x_xx__xx___x_x__xx._x_x__x_xxxxx_xxxxx_x__x.PlainText, true, false, true)
            {
                MarginTop = PlatformInfo.IsMac ? 5 : 2,
                MarginBottom = PlatformInfo.IsMac ? 2 : 0,
                MarginLeft = 5,
                MarginRight = 2,
                ___xxx_xxxxx__x_xx_xxx__ = Localizer.GetText(Decode("q)91('\r\u0019\u0003\u0011÷¢ÕóÏÌ", "J\u009Csä\u001E2é"), 0, false),
            };
            findNextButton = new _x_x__xx__x__x__xxxxxx__(Decode("Z}yaXPQQh\t1(\t\u001D\u001F\u0007PÌáòýÄÛ\u0081øÒ°®¡÷®\u0088\u009A\u0090\u008F*EwaT\t^[[", "\u0084*cûw"), Decode("\r%%=,#\t\u001D\u000Fíû¾ÙûÝØ", ""))
            {
                MarginTop = PlatformInfo.IsMac ? 2 : 0,
            };
            findPreviousButton = new _x_x__xx__x__x__xxxxxx__(Decode("", "Þ|½ªÀî©"), Decode("", "8à\u0088CbMk\u0082"))
            {
                MarginTop = PlatformInfo.IsMac ? 2 : 0,
            };
            closeSearchButton = new _x_x__xx__x__x__xxxxxx__(Decode("", "æÀ\u0081 bt."), Decode("", "J[QÇQ>\u0016"))
            {
                MarginRight = 2,
                MarginTop = PlatformInfo.IsMac ? 2 : 0,
            };
            // The entry expands to fill the row, followed by the previous, next and close buttons
            // in that order.
            searchRow.PackStart(searchEntry, true);
            searchRow.PackStart(findPreviousButton);
            searchRow.PackStart(findNextButton);
            searchRow.PackStart(closeSearchButton);

            replaceRow = new HBox()
            {
                Spacing = 0d,
                Visible = false,
            };
            replaceEntry = new _x__x_xxxx___x___xx_x_._x____xxxx_xxx____x_x__(Ixlerio.__x__x_xx__xx___x_x__xx._x_x__x_xxxxx_xxxxx_x__x.PlainText, true, false, true)
            {
                MarginTop = PlatformInfo.IsMac ? 5 : 2,
                MarginLeft = 5,
                MarginRight = 2,
            };
            replaceEntry.___xxx_xxxxx__x_xx_xxx__ = Localizer.GetText(Decode("QIYQH\u0007-9#1\u0017B!\u001Fñäîõø", "ð\u00185àQî"), 0, false);
            replaceButton = CreateButton(Localizer.GetText(Decode("¤\u009E\u008CetKquWEC\u0016m#=8:\u0001\u000C", ""), 0, false));
            replaceAllButton = CreateButton(Localizer.GetText(Decode("", ""), 0, false));
            replaceRow.PackStart(replaceEntry, true);
            replaceRow.PackStart(replaceButton);
            replaceRow.PackStart(replaceAllButton);

            // One-pixel colored line; each separator is shown and hidden together with the row it
            // precedes.
            searchSeparator = new VBox()
            {
                BackgroundColor = _x_x_xx_x__xx___x_xxx_._xx__x__x_xxxxxxx__x_x,
                HeightRequest = 1,
                Visible = false,
            };

            closeSearchButton._xx_xxxxxxx_x__xxx__ += (sender, e) =>
            {
                CloseSearch();
            };
            findNextButton._xx_xxxxxxx_x__xxx__ += (sender, e) =>
            {
                _x__xxx_x__xxxxxx_____xx(true);
            };
            findPreviousButton._xx_xxxxxxx_x__xxx__ += (sender, e) =>
            {
                _x__xxx_x__xxxxxx_____xx(false);
            };
            replaceButton.Clicked += (sender, e) =>
            {
                _xx_x_xx_xxxx__xxx___xxx(true);
            };
            // When the organizer flag ___xx_xx_______xx__x_xx is off, or the entry text changed
            // since the last search, replace-all first runs a forward search. The replacement then
            // uses the current entry text's results.
            replaceAllButton.Clicked += (sender, e) =>
            {
                if (!_x_xx____x__x_xxx__x.___xx_xx_______xx__x_xx || lastSearchText != searchEntry._xx____x___xx_x_xxx_x_x)
                {
                    _x__xxx_x__xxxxxx_____xx(true);
                }
                _x_xx____x__x_xxx__x._xx_x__x__x_x____x_xx_(replaceEntry._xx____x___xx_x_xxx_x_x);
            };
            // Enter or keypad Enter searches forward and Escape closes search; both mark the key
            // as handled.
            searchEntry.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    _x__xxx_x__xxxxxx_____xx(true);
                    e.Handled = true;
                    return;
                }
                if (e.Key == Key.Escape)
                {
                    CloseSearch();
                    e.Handled = true;
                }
            };
            // Enter here replaces and moves forward; Escape closes search, as in the search entry.
            replaceEntry.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    _xx_x_xx_xxxx__xxx___xxx(true);
                    e.Handled = true;
                    return;
                }
                if (e.Key == Key.Escape)
                {
                    CloseSearch();
                    e.Handled = true;
                }
            };

            // Hidden until ____x_____xx_xxx_x_x__xx is set; its height (30 on Windows, 45
            // elsewhere) enters the rectangle offset applied when it is shown or hidden.
            _x_xxx______xxx__x__xx_ = new HBox()
            {
                BackgroundColor = _x_x_xx_x__xx___x_xxx_._xx__xxxxxx_x__xxxxx_xx_,
                HeightRequest = PlatformInfo.IsWindows ? 30 : 45,
                Visible = false,
            };

            // Two expanding fillers on either side keep the label, selector and buttons centered.
            var leftFiller = new HBox()
            {
                ExpandHorizontal = true,
            };
            var rightFiller = new HBox()
            {
                ExpandHorizontal = true,
            };
            var modeContent = new HBox()
            {
                Spacing = Gap,
                MarginTop = PlatformInfo.IsWindows ? 0 : 2,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center,
                ExpandHorizontal = true
            };
            var modeLabel = new __x_xx_x_x__xxxxxxxx___x(Localizer.GetText(Decode("\u0084¾¬º\u0095Ãµ\u0092Wb~mxNYs^,,\"6*\u000C\u0003\u001D9îæéÿïÉïÛØ¬¨©û\u008A\u008A\u008F\u0086", "rµ\u008B\u0017)¤9("), 0, false) + Decode("\"", "\u009EÞEUÐÒ"));
            modeLabel.MarginBottom = PlatformInfo.IsWindows ? 0 : 5;
            var modeSelector = new __xx_xx_x___x__x_xxx__
            {
                MarginTop = 5,
                MarginBottom = 5,
                MarginRight = 24,
                WidthRequest = 92,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };
            modeSelector.Items.Add(Localizer.GetText(Decode("\r%%=,H,\u001D/êæåðöÑëÖÔ¤º®¢´\u008B\u0085±\u0096onfdp`BSU/ `\u001A.\n\r\u0018\u0016\u001Eê", ""), 0, false));
            modeSelector.Items.Add(Localizer.GetText(Decode("VpRHG\u0015\u0003 \u0004?1\u0010\u000B\u001B\u000EÆíáóïÅßÛÖ®\u0084¡»º\u008A\u0098\u009C¼ifbz{\rdTO", ""), 0, false));
            modeSelector.Items.Add(Localizer.GetText(Decode("ÓËß×Êî\u0086§\u0081´\u008C\u009F\u0096\u0090t@k{yQKEQP(\u000E;5\u0004\0\u0002\u001A:ìíÿõÆ\u0086âÓÏ£®¶", ""), 0, false));
            // Index 1 is the starting choice, and the accept, redo and dismiss handlers set it
            // back.
            modeSelector.SelectedIndex = 1;

            modeSelector.SelectionChanged += (sender, e) =>
            {
                // If setting SelectedIndex after the bar is hidden raises this event, the guard
                // returns before any mode is applied.
                if (!____x_____xx_xxx_x_x__xx)
                    return;

                // Each handled change re-enables all three buttons and restores the captured
                // setting before the chosen case adjusts them.
                acceptButton.Sensitive = true;
                redoButton.Sensitive = true;
                dismissButton.Sensitive = true;
                ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x__x_xx_x__xx____xxxxx = __xx__x_x__x_x_xx__xxxx_;
                switch (modeSelector.SelectedIndex)
                {
                    // Index 0 applies host._xxx_xx_xx___x_______ and disables the accept button.
                    case 0:
                        _x_xx____x__x_xxx__x.__xx___x_xxx__x_____._xxxxxx_xxx___xxxx_xx_x(host.____xx__x_x__xx____xx__, host._xxx_xx_xx___x_______);
                        acceptButton.Sensitive = false;
                        break;
                    // Index 1 and any unexpected index apply host._x_x___xx___xx__x______x.
                    case 1:
                    default:
                        _x_xx____x__x_xxx__x.__xx___x_xxx__x_____._xxxxxx_xxx___xxxx_xx_x(host.____xx__x_x__xx____xx__, host._x_x___xx___xx__x______x);
                        break;
                    // Index 2 applies host._x__x_x_x___x_x_x_x_xxx_ and turns on both the global
                    // setting and the organizer flag.
                    case 2:
                        _x_xx____x__x_xxx__x.__xx___x_xxx__x_____._xxxxxx_xxx___xxxx_xx_x(host.____xx__x_x__xx____xx__, host._x__x_x_x___x_x_x_x_xxx_);
                        ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x__x_xx_x__xx____xxxxx = true;
                        _x_xx____x__x_xxx__x._x____x__xx_x__x_x_x___ = true;
                        break;
                }

                // Syncs the inverse toggle with the global setting, which the switch may have
                // changed.
                __x_xx__x__x___xxxx_____();
            };

            acceptButton = new ___x__xxxx_x_x___xxx_xx_(Localizer.GetText(Decode("", ""), 0, false))
            {
                MarginTop = 5,
                MarginBottom = 5,
                WidthRequest = PlatformInfo.IsWindows ? 60 : 80,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };
            // Accept restores the setting and applies host._x_x___xx___xx__x______x, the index 1
            // choice. It then hides the mode bar and clears the pending state on
            // ___xxxxx_xx___x_x____x_x and the organizer before resetting the selector.
            acceptButton.Clicked += (sender, e) =>
            {
                ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x__x_xx_x__xx____xxxxx = __xx__x_x__x_x_xx__xxxx_;
                __x_xx__x__x___xxxx_____();
                _x_xx____x__x_xxx__x.__xx___x_xxx__x_____._xxxxxx_xxx___xxxx_xx_x(host.____xx__x_x__xx____xx__, host._x_x___xx___xx__x______x);
                _x_xx____x__x_xxx__x.__xx___x_xxx__x_____._xx_x___x_xx_____x___x_(host.____xx__x_x__xx____xx__, true);
                host.__xx____x___x_x_xxxx__(false);
                // Hiding comes before the selector reset, so the SelectionChanged guard ignores
                // that reset.
                ____x_____xx_xxx_x_x__xx = false;
                ___xxxxx_xx___x_x____x_x._xx___x__xx______x_x___ = null;
                _x_xx____x__x_xxx__x._xx__xxx___xxxxx__xxxx__ = false;
                ___xxxxx_xx___x_x____x_x.IsNoteGenerationPendingConfirmation = false;
                _x_xx____x__x_xxx__x.___xx____x_xx__xx_______ = false;
                modeSelector.SelectedIndex = 1;
            };

            redoButton = new ___x__xxxx_x_x___xxx_xx_(Localizer.GetText(Decode("", "]b\u001Bê1\u0006,Ôº¿\r6&l\u0005"), 0, false))
            {
                MarginTop = 5,
                MarginBottom = 5,
                WidthRequest = PlatformInfo.IsWindows ? 60 : 80,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };
            // Redo applies host._xxx_xx_xx___x_______ like index 0 and makes an extra organizer
            // call with host._x_xxxxx_____xx__x__x__x. It clears the same state as accept, sets
            // another global flag and sends a new ____x__x_xx_x____xxx___x through the static
            // dispatcher.
            redoButton.Clicked += (sender, e) =>
            {
                ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x__x_xx_x__xx____xxxxx = __xx__x_x__x_x_xx__xxxx_;
                __x_xx__x__x___xxxx_____();
                _x_xx____x__x_xxx__x.__xx___x_xxx__x_____._xxxxxx_xxx___xxxx_xx_x(host.____xx__x_x__xx____xx__, host._xxx_xx_xx___x_______);
                _x_xx____x__x_xxx__x.__xx___x_xxx__x_____._xx_x___x_xx_____x___x_(host.____xx__x_x__xx____xx__, true);
                _x_xx____x__x_xxx__x._xx_xx__xx_xx___x_xxx_(host._x_xxxxx_____xx__x__x__x, false);
                host.__xx____x___x_x_xxxx__(false);
                ____x_____xx_xxx_x_x__xx = false;
                ___xxxxx_xx___x_x____x_x._xx___x__xx______x_x___ = null;
                _x_xx____x__x_xxx__x._xx__xxx___xxxxx__xxxx__ = false;
                ___xxxxx_xx___x_x____x_x.IsNoteGenerationPendingConfirmation = false;
                _x_xx____x__x_xxx__x.___xx____x_xx__xx_______ = false;
                ___xxxx_x_x_xx__x_____x._x___xxx_x_xxx__xx__xxxx = true;
                ___xxxxx_xx___x_x____x_x._x_xx_______x__xxxx___._xx_xx__x_x__xx___xxx_xx(new ____x__x_xx_x____xxx___x(_xxxxxx_____xx__xxx__._x_xxx___xx__xx____xxxx_));
                modeSelector.SelectedIndex = 1;
            };

            dismissButton = new ___x__xxxx_x_x___xxx_xx_(Localizer.GetText(Decode("", "à\u001BÑÙÍ\u0018 "), 0, false))
            {
                MarginTop = 5,
                MarginBottom = 5,
                WidthRequest = PlatformInfo.IsWindows ? 60 : 80,
                VerticalPlacement = WidgetPlacement.Center,
                HorizontalPlacement = WidgetPlacement.Center
            };
            // Dismiss resets the source and state like redo, but makes no extra organizer call and
            // sends no message.
            dismissButton.Clicked += (sender, e) =>
            {
                ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x__x_xx_x__xx____xxxxx = __xx__x_x__x_x_xx__xxxx_;
                __x_xx__x__x___xxxx_____();
                _x_xx____x__x_xxx__x.__xx___x_xxx__x_____._xxxxxx_xxx___xxxx_xx_x(host.____xx__x_x__xx____xx__, host._xxx_xx_xx___x_______);
                _x_xx____x__x_xxx__x.__xx___x_xxx__x_____._xx_x___x_xx_____x___x_(host.____xx__x_x__xx____xx__, true);
                host.__xx____x___x_x_xxxx__(false);
                ____x_____xx_xxx_x_x__xx = false;
                ___xxxxx_xx___x_x____x_x._xx___x__xx______x_x___ = null;
                _x_xx____x__x_xxx__x._xx__xxx___xxxxx__xxxx__ = false;
                ___xxxxx_xx___x_x____x_x.IsNoteGenerationPendingConfirmation = false;
                _x_xx____x__x_xxx__x.___xx____x_xx__xx_______ = false;
                modeSelector.SelectedIndex = 1;
            };
            // Fillers go first and last so the content between them stays centered as the row
            // widens.
            modeContent.PackStart(leftFiller, true, true);
            modeContent.PackStart(modeLabel);
            modeContent.PackStart(modeSelector);
            modeContent.PackStart(acceptButton);
            modeContent.PackStart(redoButton);
            modeContent.PackStart(dismissButton);
            modeContent.PackStart(rightFiller, true, true);
            _x_xxx______xxx__x__xx_.PackStart(modeContent, true, true);

            modeSeparator = new VBox()
            {
                BackgroundColor = _x_x_xx_x__xx___x_xxx_._xx__x__x_xxxxxxx__x_x,
                HeightRequest = 1,
                Visible = false,
            };

            // Style property row, 30 high and hidden until ___xxx__x_x_x_xx_xx___ is set;
            // UpdateBottomBarImpl hides it again for selections spanning more than one paragraph.
            styleRow = new HBox()
            {
                Spacing = 1,
                HeightRequest = 30,
                Visible = false,
                MarginLeft = 5,
                MarginRight = 2,
            };
            var styleLabel = new __x_xx_x_x__xxxxxxxx___x(Localizer.GetText(Decode("", "òÜaÓ¶ú\u0093\u0083x©"), 0, false) + Decode("î", ""));
            // Each selector is built from the static item list for its own type plus two literal
            // strings, and is UnitSize (25) wide.
            kindSelector = new _x_xxx_x______x___x__xxx(___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_._xxxx___x_xxxx__xx____xx>(), Decode("{^X\u0006930\u000EI*\u0010\u000Fèþþè±ïÀÕÜ§ºþ\u0099±\u0091\u0089\u0080ÔLfdrm\u000BxRX--\u001B>8\t\u000E\\\tîà", "îË\u001CX\u0016WX"), Decode("©\u009E\u0095mf`q2mEE]L\u0012,67\u0007G$\u0016\u001CééÇòÄÅÊ", "\"¯ì,èyoK\u0016\u0015º¡.Ç¯"))
            {
                MarginTop = 2,
                MarginLeft = 5,
                WidthRequest = UnitSize,
            };
            styleRow.PackStart(styleLabel);
            styleRow.PackStart(kindSelector);
            var firstDivider = new ___xx_xx___xxx__xxxx__x_()
            {
                MarginTop = PlatformInfo.IsMac ? 4 : 2,
                MarginBottom = 2,
            };
            styleRow.PackStart(firstDivider);
            propertySelector1 = new _x_xxx_x______x___x__xxx(___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_._x_xx_x__x_x_xxxx___x_x>(), Decode("@sGkBVW+b\u0017?\u0012\u0003\u001B\u0019\rªÂÿøÇÂÝ\u009Bò¬¾´«ñ¨\u0082\u0080\u009Ep$\\wiCnQW.\u000551*K\u001C\u001D\u001D", "Ó]jxÌí\u0001"), Decode("", "\u0006¨f8\u0012jâè;\u00A0"))
            {
                MarginTop = 2,
                WidthRequest = UnitSize,
            };
            propertySelector2 = new _x_xxx_x______x___x__xxx(___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_.__xxxx__xxxxx___x_x__xx_>(), Decode("\u0018;?#\u001A\u000E\u001F\u0013ªÏ÷êËÓÁÅ\u0092\u008A§°¿º\u0095Ãº\u0094wob6QIYQHl\u0004?!;&\t\u001F\u0016Óáèþé\u008AÛÜÞ", ""), Decode("ÞËÆßØ®£à\u009B³\u0097\u008F\u0082¬aebp2nEG]m/*</", "WR\u0005î\u0090"))
            {
                MarginTop = 2,
                WidthRequest = UnitSize,
            };
            propertySelector3 = new _x_xxx_x______x___x__xxx(___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_.__x_x__xxxx_xxxx__x>(), Decode("µ\u0080\u008A´\u008Fde}4eM\\]I+;|\u0010\r\u0006\t\u0010\u000F\u00ADÄþìúÕ\u0083úÔ¶¬£ù\u0093\u008A\u009A\u0096¹ge|Bn\u000B\\]]", ""), Decode("ÅâùöÃÇÔ\u0099ðª¸¶©µ\u0089\u008D\u009A\u0098+A|lD}_", "ìÅ\u0003Ðl\rU\u0005©Ujá{"))
            {
                MarginTop = 2,
                WidthRequest = UnitSize,
            };
            propertySelector4 = new _x_xxx_x______x___x__xxx(___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_.___xx__xxx_x__xx____xx>(), Decode("", "#\u007F¸=Ó#ü \u0014\u000Cyek"), Decode("õÒ©¦³·\u0084É\u00A0\u009A\u0088axFxBKK\u001Bq,<4\u001C0\u0011\u0003", "µ\u0083Ú¢^`Í"))
            {
                MarginTop = 2,
                WidthRequest = UnitSize,
            };
            styleRow.PackStart(propertySelector1);
            styleRow.PackStart(propertySelector2);
            styleRow.PackStart(propertySelector3);
            styleRow.PackStart(propertySelector4);
            var secondDivider = new ___xx_xx___xxx__xxxx__x_()
            {
                MarginTop = PlatformInfo.IsMac ? 4 : 2,
                MarginBottom = 2,
            };
            styleRow.PackStart(secondDivider);
            propertySelector5 = new _x_xxx_x______x___x__xxx(___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_._x__xx__x_x______x___xx_>(), Decode("Pcw[RFG[\u0012\u0007/\"3+\t\u001DZ2ïè÷òí\u008BâÜÎ¤»á\u0098²\u0090\u008E\u0081×E}\u007FztGJF\\\u0003(\" 1\r%\u0003*\u0010ñ£äõÅ", ""), Decode("", "³\u001FC:\u001B\u0093>Ü"))
            {
                MarginTop = 2,
                WidthRequest = UnitSize,
            };
            styleRow.PackStart(propertySelector5);

            styleSeparator = new VBox()
            {
                BackgroundColor = _x_x_xx_x__xx___x_xxx_._xx__x__x_xxxxxxx__x_x,
                HeightRequest = 1,
                Visible = false,
            };
        }

        /// <summary>
        /// On Windows, plain buttons get a margin of 2.
        /// </summary>
        private Button CreateButton(string label)
        {
            Button button = new ___x__xxxx_x_x___xxx_xx_(label);
            if (PlatformInfo.IsWindows)
            {
                button.Margin = 2;
            }
            return button;
        }

        /// <summary>
        /// Shows an attachment menu either anchored at anchor or at a computed point. sourceMatches
        /// compares the current attachment source with the main window's current item; other source
        /// types count as matching. The anchored menu is used only when anchor passes the helper
        /// check, the bar is wider than Gap (10) and the main window's property is null. Otherwise
        /// the menu opens at the mouse or at a position taken from the source.
        /// </summary>
        public void _x_x__x_xx_x__x_xx__x_x_(___x___xx___xx__xxxx__x anchor, List<___x_x_xx_xx_x____xx__x> attachments)
        {
            bool sourceMatches = true;
            Attachments.IAttachmentSource source = _x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_._____x_x__x__x____x_x___;
            // A map source matches when its id equals the main window's current id and
            // __xxxxxxx__x_xx_xx_x is null.
            if (source is Attachments._xx_xxx_x_xxxxxxx__x_x_ mapSource)
            {
                sourceMatches = mapSource.Id == _x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_.__x______xx_xx__xxx_x_ && _x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_.__xxxxxxx__x_xx_xx_x == null;
            }
            else if (source is Attachments._x______x__x_x_xx_x_xxx_ thoughtSource)
            {
                // A thought source matches when __xxxxxxx__x_xx_xx_x is set with the same id and
                // its related object is absent or reports Ready.
                sourceMatches = _x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_.__xxxxxxx__x_xx_xx_x != null
                    && thoughtSource.Id == _x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_.__xxxxxxx__x_xx_xx_x.Id
                    && (_x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_.__xxx__xxxx_x__x________ == null
                        || _x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_.__xxx__xxxx_x__x________._____xx___xxxxx_x_x_xxxx == Attachments._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.Ready);
            }

            bool showAtAnchor = ____xx___x_x__xxxxx_xx__._x_xx__x_xx__xx_xx_x_xxx(anchor)
                && Size.Width > Gap
                && _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___.__xxx_x________xxxxx_x_._xx_x____xxx_xx________x == null;

            if (showAtAnchor && sourceMatches)
            {
                var menu = ___xxxxx_xx___x_x____x_x.__x_________xx_x__x___xx();
                ___xxxxx_xx___x_x____x_x._x_x__x_x_xx_xxx_x_xx__x(null, menu, attachments, anchor.ParentWindow as _x_xxx_xxx___xx___xxxxx_, true, true);
                ____xx___x_x__xxxxx_xx__._x_xxxxxxxxxx____x____x(menu, anchor);
                return;
            }

            // The mouse position is the default; the source branches below replace it.
            float x = (float)Desktop.MouseLocation.X;
            float y = (float)Desktop.MouseLocation.Y;
            if (source is Attachments._xx_xxx_x_xxxxxxx__x_x_)
            {
                var bounds = _x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_.___xxxx_____xxx_xxxxxxx;
                if (bounds == null)
                    return;
                // For a map source, y lies below the second corner by twice the vertical span:
                // with the second corner's Y at 100 and the first's at 130, offset is 60 and the
                // menu opens at Y 160 on the second corner's X. Without bounds, no menu is shown.
                float offset = (bounds.__x___x__x__x_xxx___x_x.Y - bounds._x__xx___xxx_xxx_xx_x_x.Y) * 2f;
                x = bounds._x__xx___xxx_xxx_xx_x_x.X;
                y = bounds._x__xx___xxx_xxx_xx_x_x.Y + offset;
            }
            else if (source is Attachments._x______x__x_x_xx_x_xxx_ linkedThought)
            {
                WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____._x_xx_xx_x_xx_xx_______x view;
                // For a linked thought, the menu opens at its view's position; if no view is
                // found, nothing is shown.
                _x_xxx_xxx___xx___xxxxx_.__x_xx__x___xxxxx__xxxx_._xx_xx____x__xx_xx____x(linkedThought.Id, out view);
                if (view == null)
                    return;
                x = view._xx___x__xx__xx__xx__xx.X;
                y = view._xx___x__xx__xx__xx__xx.Y;
            }

            // The fallback menu is parented to the main window rather than to the anchor's window.
            var popupMenu = ___xxxxx_xx___x_x____x_x.__x_________xx_x__x___xx();
            ___xxxxx_xx___x_x____x_x._x_x__x_x_xx_xxx_x_xx__x(null, popupMenu, attachments, _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx, true, true);
            popupMenu.Popup(_x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___.__x___xxx__x_xxx_x_xx_, x, y);
        }

        /// <summary>
        /// After the text changes, the first press only searches. When ___xx_xx_______xx__x_xx is
        /// set and the text matches lastSearchText, it replaces the current match (only if
        /// __xx_xx______xxxxxxx_xx_ is true) and then moves to the next match in the chosen
        /// direction.
        /// </summary>
        public void _xx_x_xx_xxxx__xxx___xxx(bool forward)
        {
            if (!_x_xx____x__x_xxx__x.___xx_xx_______xx__x_xx || lastSearchText != searchEntry._xx____x___xx_x_xxx_x_x)
            {
                _x__xxx_x__xxxxxx_____xx(forward);
                return;
            }
            if (_x_xx____x__x_xxx__x.__xx_xx______xxxxxxx_xx_)
            {
                _x_xx____x__x_xxx__x._x_xx__xx_x___x_x___xx(replaceEntry._xx____x___xx_x_xxx_x_x);
            }
            _x_xx____x__x_xxx__x._xxxxxxx_x_xx_xxx__xxx_(forward ? Ixlerio._xx_xxxx_x__x__x_x_x_xx.Forward : Ixlerio._xx_xxxx_x__x__x_x_x_xx.Backward);
        }

        /// <summary>
        /// Ends the organizer's search and forgets lastSearchText so the next find starts over. It
        /// then hides the three search widgets, calls the wrapper view, and refreshes the status
        /// label back to style text.
        /// </summary>
        private void CloseSearch()
        {
            _x_xx____x__x_xxx__x._x_xxxxx_xxxxxx_x___x_();
            lastSearchText = null;
            searchRow.Visible = false;
            replaceRow.Visible = false;
            searchSeparator.Visible = false;
            WrapperView.__xx_xxxxxxxxxxx__x__xx();
            OnCurrentFormattingChanged(null, null);
        }

        /// <summary>
        /// Empty text does nothing. Changed text first starts a new search in the organizer with
        /// all three options false. The step then moves forward or backward, the text is
        /// remembered, and the label is refreshed to show the match count.
        /// </summary>
        public void _x__xxx_x__xxxxxx_____xx(bool forward)
        {
            if (searchEntry._xx____x___xx_x_xxx_x_x.Length == 0)
                return;
            if (lastSearchText != searchEntry._xx____x___xx_x_xxx_x_x)
            {
                _x_xx____x__x_xxx__x._xx_x___x_x_xxxx_x_xx_x_(searchEntry._xx____x___xx_x_xxx_x_x, false, false, false);
            }
            _x_xx____x__x_xxx__x._xxxxxxx_x_xx_xxx__xxx_(forward ? Ixlerio._xx_xxxx_x__x__x_x_x_xx.Forward : Ixlerio._xx_xxxx_x__x__x_x_x_xx.Backward);
            lastSearchText = searchEntry._xx____x___xx_x_xxx_x_x;
            OnCurrentFormattingChanged(this, null);
        }

        /// <summary>
        /// Shows the search and replace rows and sets the focus in a callback scheduled through
        /// DistribHelpers with 10. Text left from a previous search is searched again at once, and
        /// the entry method is called on it.
        /// </summary>
        public void _xxx_x_xx_x____xx__x__x()
        {
            searchRow.Visible = true;
            replaceRow.Visible = true;
            searchSeparator.Visible = true;
            DistribHelpers._x_x____x__xxx_xx_x_x__x(10, () =>
            {
                searchEntry.SetFocus();
                return false;
            });
            if (searchEntry._xx____x___xx_x_xxx_x_x.Length > 0)
            {
                _x_xx____x__x_xxx__x._xx_x___x_x_xxxx_x_xx_x_(searchEntry._xx____x___xx_x_xxx_x_x, false, false, false);
                lastSearchText = searchEntry._xx____x___xx_x_xxx_x_x;
                OnCurrentFormattingChanged(this, null);
                searchEntry._x____xx__x__x_xx_x_x__();
            }
        }

        /// <summary>
        /// The getter is false until CreateWidgets builds the row. The setter ignores an unchanged
        /// value, toggles the row and its separator, and shifts the wrapper view's rectangle by the
        /// height change. That change is 30 + 1 + 1 = 32 on Windows and 45 + 1 + 1 = 47 elsewhere,
        /// negated when hiding. Showing also schedules a toggle refresh.
        /// </summary>
        public bool ____x_____xx_xxx_x_x__xx
        {
            get
            {
                return _x_xxx______xxx__x__xx_ != null && _x_xxx______xxx__x__xx_.Visible;
            }
            set
            {
                if (_x_xxx______xxx__x__xx_ == null || value == _x_xxx______xxx__x__xx_.Visible)
                    return;
                _x_xxx______xxx__x__xx_.Visible = value;
                modeSeparator.Visible = value;
                int delta = (int)(_x_xxx______xxx__x__xx_.HeightRequest + modeSeparator.HeightRequest) + 1;
                if (!_x_xxx______xxx__x__xx_.Visible)
                {
                    delta *= -1;
                }
                SKRect rect = WrapperView._xx_x____x_xxxx__xxxx__x();
                rect.Offset(0f, delta);
                WrapperView.___xx_x_xxxxx_xx_x_x_x__(rect);
                if (value)
                {
                    _x___xx_xx___xxx_xx___x_();
                }
            }
        }

        /// <summary>
        /// Same pattern for the style row: the rectangle moves by 30 + 1 + 1 = 32, or by -32 when
        /// hiding.
        /// </summary>
        public bool ___xxx__x_x_x_xx_xx___
        {
            get
            {
                return styleRow != null && styleRow.Visible;
            }
            set
            {
                if (styleRow == null || value == styleRow.Visible)
                    return;
                styleRow.Visible = value;
                styleSeparator.Visible = value;
                int delta = (int)(styleRow.HeightRequest + styleSeparator.HeightRequest) + 1;
                if (!styleRow.Visible)
                {
                    delta *= -1;
                }
                SKRect rect = WrapperView._xx_x____x_xxxx__xxxx__x();
                rect.Offset(0f, delta);
                WrapperView.___xx_x_xxxxx_xx_x_x_x__(rect);
                if (value)
                {
                    _x___xx_xx___xxx_xx___x_();
                }
            }
        }

        /// <summary>
        /// Returns the width the container pane grants this bar. The first call walks up from
        /// Parent to the nearest _xx__xxx_x_x_x___xxx__xx, caches it with the child directly
        /// beneath it, and subscribes to its event with a non-forced layout request. Without such
        /// an ancestor nothing is cached: the result is Parent's screen width, or 0 with no parent,
        /// which makes the layout return with an empty bar.
        /// </summary>
        private double GetAvailableWidth()
        {
            if (containerPane == null)
            {
                Widget parent = Parent;
                Widget child = this;
                // child trails one level behind parent, ending as the ancestor's direct child,
                // which is what the pane measures.
                while (parent != null && !(parent is _xx__xxx_x_x_x___xxx__xx))
                {
                    child = parent;
                    parent = parent.Parent;
                }
                if (parent == null)
                {
                    if (Parent == null)
                        return 0d;
                    return Parent.ScreenBounds.Width;
                }
                containerPane = parent as _xx__xxx_x_x_x___xxx__xx;
                containerChild = child;
                containerPane._x___xx_xxx_xxxx__x__ += (sender, e) =>
                {
                    _____x_x_xx_xx__x_xx_xxx(false);
                };
            }
            return containerPane._xxx____xx___xxx____xx__(containerChild).Width;
        }

        /// <summary>
        /// Collects bars whose first layout must wait. The HashSet ignores a bar added twice, and
        /// updateScheduled keeps only one scheduled callback (with 50) in flight. That callback
        /// forces a layout for each bar that is not disposed and whose parent now passes the helper
        /// check. It then empties the set, so bars that still fail wait for their next layout
        /// request.
        /// </summary>
        private static void ScheduleDeferredUpdate(____x_x_xx__x___x__x__x bar)
        {
            pendingUpdates.Add(bar);
            if (updateScheduled)
                return;
            updateScheduled = true;
            DistribHelpers._x_x____x__xxx_xx_x_x__x(50, () =>
            {
                foreach (var pending in pendingUpdates)
                {
                    if (!pending.IsDisposed && ____xx___x_x__xxxxx_xx__._x_xx__x_xx__xx_xx_x_xxx(pending.Parent))
                    {
                        pending._____x_x_xx_xx__x_xx_xxx(true);
                    }
                }
                pendingUpdates.Clear();
                updateScheduled = false;
                return false;
            });
        }

        /// <summary>
        /// Entry point for layout requests: passes a fixed key and force to updateThrottle rather
        /// than laying out directly.
        /// </summary>
        public void _____x_x_xx_xx__x_xx_xxx(bool force)
        {
            updateThrottle.____x_xxx_xx_xx__x____x_(Decode("ôþßÂÁÏ", "ä¸$ÖQ\u001E"), force);
        }

        /// <summary>
        /// Throttle callback; moves the layout onto the UI thread.
        /// </summary>
        private void OnThrottledUpdate(bool force)
        {
            Xwt.Application.Invoke(() =>
            {
                ___xxx_xxx__x___x_xx_xxx(force);
            }, true);
        }

        /// <summary>
        /// Rebuilds the bar and throws when called off the UI thread. Steps: defer until the parent
        /// passes the helper check, build widgets once, measure width, and stop if the width is
        /// unchanged and force is false. Then empty all rows, choose a widget group, wrap it into
        /// rows, place the status label, repack rows and hidden rows in fixed order, and refresh
        /// toggles.
        /// </summary>
        public void ___xxx_xxx__x___x_xx_xxx(bool force)
        {
            if (Xwt.Application.InvokeRequired)
            {
                throw new Exception(Decode("", "DN*çÑ\u0013xw:"));
            }

            // Deferral applies only until a layout reaches its end and sets hasBeenLaidOut.
            if (!hasBeenLaidOut && !____xx___x_x__xxxxx_xx__._x_xx__x_xx__xx_xx_x_xxx(Parent))
            {
                ScheduleDeferredUpdate(this);
                return;
            }

            if (!widgetsCreated)
            {
                CreateWidgets();
            }

            double width = GetAvailableWidth();

            // Force bypasses this check, which is how setting toggles and deferred layouts rebuild
            // at an unchanged width.
            if (lastWidth == width && !force)
                return;

            lastWidth = width;

            // Removes every child and empties the old rows, so shared widgets are free before they
            // are repacked.
            Clear();

            foreach (var row in rows)
            {
                row.Clear();
            }

            rows.Clear();

            // Too narrow (for example 0 when there is no parent): the bar stays empty, and
            // lastWidth already holds this value, so only a width change or force rebuilds it.
            if (width <= 2)
                return;

            List<Widget> widgets;
            // Group choice: rich text with the global flag on takes the first of groups 0 to
            // Count-2 whose summed width is below the available width, falling back to Count-2.
            // Rich text with the flag off takes group 0, and any other content type takes the last
            // group. With six groups of widths 900, 700, 500, 400, 300 and 200, a width of 650
            // takes group 2 and a width of 250 takes group 4.
            if (___xxxx__xxx___xx_xx___._xxxxx_x_xxx__xxx_x_x == Ixlerio.__x__x_xx__xx___x_x__xx._x_x__x_xxxxx_xxxxx_x__x.RichText)
            {
                if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____x__x___x___x_x__x_)
                {
                    var fittingGroupIndex = -1;
                    var lastGroupIndex = groupWidths.Count - 2;
                    for (var i = 0; i <= lastGroupIndex; i++)
                    {
                        var groupWidth = groupWidths[i];
                        if (width > groupWidth)
                        {
                            fittingGroupIndex = i;
                            break;
                        }
                    }

                    if (fittingGroupIndex < 0)
                        fittingGroupIndex = lastGroupIndex;

                    widgets = widgetGroups[fittingGroupIndex];
                }
                else
                {
                    widgets = widgetGroups[0];
                }
            }
            else
            {
                widgets = widgetGroups[widgetGroups.Count - 1];
            }

            // Wrapping: the first widget opens row 0, and each later widget joins the current row
            // if the row's preferred width plus its own is at most width; otherwise it opens a new
            // row. At width 300, a row of 250 and a widget of 60 make 310, so that widget starts a
            // new row.
            var rowIndex = 0;
            for (var i = 0; i < widgets.Count; ++i)
            {
                var widget = widgets[i];
                // A shared widget may still sit in a row from an earlier layout, so it is detached
                // first and ends up in one row only.
                DetachFromParent(widget);

                if (i == 0)
                {
                    rows.Add(new HBox()
                    {
                        Margin = 0,
                        Spacing = 0,
                    });
                    rows[rowIndex].PackStart(widget);
                }
                else if (rows[rowIndex].Surface.GetPreferredSize(true).Width + widget.Surface.GetPreferredSize(true).Width + 0 <= width)
                {
                    rows[rowIndex].PackStart(widget);
                }
                else
                {
                    ++rowIndex;
                    rows.Add(new HBox()
                    {
                        Margin = 0,
                        Spacing = 0,
                    });
                    rows[rowIndex].PackStart(widget);
                }
            }

            // The status label is detached every time but repacked only when the global flag
            // ____x__x_x_x__x_xx is set. It goes at the end of the last row if it fits, or alone
            // in a new row otherwise.
            if (statusLabel != null)
            {
                DetachFromParent(statusLabel);
                if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____x__x_x_x__x_xx)
                {
                    if (rows[rowIndex].Surface.GetPreferredSize(true).Width + statusLabel.Surface.GetPreferredSize(true).Width + 0 <= width)
                    {
                        rows[rowIndex].PackEnd(statusLabel);
                    }
                    else
                    {
                        ++rowIndex;
                        rows.Add(new HBox());
                        rows[rowIndex].PackEnd(statusLabel);
                    }
                }
            }

            // On Windows, a spacer 2 high sits above the rows.
            if (PlatformInfo.IsWindows)
            {
                PackStart(new VBox() { HeightRequest = 2 });
            }

            for (var i = 0; i < rows.Count; ++i)
            {
                PackStart(rows[i]);
            }

            // Fixed order below the rows: search separator, search row, replace row, style
            // separator, style row, mode separator, mode bar, and a closing one-pixel line.
            PackStart(searchSeparator);
            PackStart(searchRow);
            PackStart(replaceRow);
            PackStart(styleSeparator);
            PackStart(styleRow);
            PackStart(modeSeparator);
            PackStart(_x_xxx______xxx__x__xx_);
            PackStart(new VBox() { HeightRequest = 1, BackgroundColor = _x_x_xx_x__xx___x_xxx_._xx__x__x_xxxxxxx__x_x });
            // Reapplies color icons and toggle states to widgets that may now sit in new rows.
            RefreshToggleStates();
            // Below 50, the width is logged and a forced layout is requested again through a
            // callback scheduled with 500.
            if (width < 50)
            {
                Log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decode("»\u0093pna9THAY^\"8q/6\u0002\u0019\u001C[ëú°áû×Õ\u0093Ô\u00A0º½¹ªÞË", "ÏÒ<\u0017&úÀÆ") + width + Decode("", "Ç-àr¯vCàÈ"), new object[0]), 1146);
                DistribHelpers._x_x____x__xxx_xx_x_x__x(500, () =>
                {
                    _____x_x_xx_xx__x_xx_xxx(true);
                    return false;
                });
            }
            // From here on, layouts no longer wait for the parent check.
            hasBeenLaidOut = true;
        }

        /// <summary>
        /// Flips the global flag ____x__x_x_x__x_xx, mirrors it on the setting toggle and forces a
        /// layout, because that flag decides in the layout whether the status label is packed.
        /// </summary>
        internal void _x_xxx_x_xxxx___x_x_()
        {
            ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____x__x_x_x__x_xx = !___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____x__x_x_x__x_xx;
            if (SettingToggleButton != null)
            {
                SettingToggleButton.__x_x___xxxx_xxxxx___xx_ = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____x__x_x_x__x_xx;
            }
            _____x_x_xx_xx__x_xx_xxx(true);
        }

        /// <summary>
        /// Hold the instances created by the two static methods below: ____x_xxx_x_x_x_x_____xx
        /// always clears its own before returning, while __xx_x__x_x_x_______xx_ keeps its own on a
        /// match.
        /// </summary>
        public static ___x_x_x____x___xx_xxx_x ____xxxx____xxxxx_x__xxx
        {
            get;
            private set;
        }

        public static _x___x_x_____xx___x__x__ __x__x__x____xx_xx_xxx_x
        {
            get;
            private set;
        }

        /// <summary>
        /// Creates ____xxxx____xxxxx_x__xxx from a statically reached object and compares its
        /// result for the main window with a localized string. Only on a match does it call a
        /// static host method, read a value from the instance and store it under the
        /// FormattingToolbar brain setting. It then calls a method on the settings' member and
        /// returns true.
        /// </summary>
        internal static bool ____x_xxx_x_x_x_x_____xx()
        {
            ____xxxx____xxxxx_x__xxx = new ___x_x_x____x___xx_xxx_x(___xxx_x_xx_xx__xxxx_x_.__xx_xxx__xxx_x_xx_x_x._x__x_x_x_x___x_x__x._x_x_xx__x_xxx___xx____x());
            if (____xxxx____xxxxx_x__xxx._x__xx__x_x___x_____x_(_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx) == Localizer.GetText(Decode("GygnNF\u0001wM4'+", ""), 0, false))
            {
                var settings = (WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.Brain._x_xx__xx__x_xxx_xx_x_x_;
                _xx__x_x__xxx___x_xxxxxx._xx_____xx__x__x___x_x__();
                string value = ____xxxx____xxxxx_x__xxx._____x_x___xx_x___xx__x._x___xxxxxxx_x__x__x_x__();
                settings.__xxx_xx_xxx_x_xxxxxx_x(Attachments.BrainSettingKey.FormattingToolbar, value);
                settings._x_x_xx_xx_x__x_____x_x_._xx__x_x__x__x_xx_xxxxx();
                ____xxxx____xxxxx_x__xxx = null;
                return true;
            }
            ____xxxx____xxxxx_x__xxx = null;
            return false;
        }

        /// <summary>
        /// Same pattern with __x__x__x____xx_xx_xxx_x: on a match it returns the instance's value
        /// and sets hidden when the instance's flag is set; otherwise it clears the property and
        /// returns null. hidden is false unless that flag is set.
        /// </summary>
        internal static Ixlerio.__x__x_xx__xx___x_x__xx._x___xx_x_xx_xx_x_xxxx__ __xx_x__x_x_x_______xx_(out bool hidden)
        {
            hidden = false;
            __x__x__x____xx_xx_xxx_x = new _x___x_x_____xx___x__x__(___xxx_x_xx_xx__xxxx_x_.__xx_xxx__xxx_x_xx_x_x._x__x_x_x_x___x_x__x._x_x_xx__x_xxx___xx____x());
            if (__x__x__x____xx_xx_xxx_x._x__xx__x_x___x_____x_(_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx) == Localizer.GetText(Decode("", "©«\u000F|\r\t"), 0, false))
            {
                if (__x__x__x____xx_xx_xxx_x._xxx__x______xxx_)
                {
                    hidden = true;
                }
                return __x__x__x____xx_xx_xxx_x._xx____xx_xx___x_x_xxxx_;
            }
            __x__x__x____xx_xx_xxx_x = null;
            return null;
        }

        /// <summary>
        /// Casts the parent to HBox; within this class, group widgets are packed only into row
        /// boxes.
        /// </summary>
        private static void DetachFromParent(Widget widget)
        {
            if (widget.Parent != null)
            {
                ((HBox)widget.Parent).Remove(widget);
            }
        }

        /// <summary>
        /// Runs at the end of each layout: resets both color icons to the default colors, syncs two
        /// toggles with global flags, and syncs the inverse toggle through
        /// __x_xx__x__x___xxxx_____.
        /// </summary>
        private void RefreshToggleStates()
        {
            if (TextColorButton != null) SetColorIcon(TextColorButton, defaultTextColor);
            if (BackgroundColorButton != null) SetColorIcon(BackgroundColorButton, defaultBackgroundColor);
            if (SettingToggleButton != null) SettingToggleButton.__x_x___xxxx_xxxxx___xx_ = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____x__x_x_x__x_xx;
            if (_____xxxx__xx__x_x_xx_ != null) _____xxxx__xx__x_x_xx_.__x_x___xxxx_xxxxx___xx_ = ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx_xx_x___xx_xxx_xxx_;
            __x_xx__x__x___xxxx_____();
        }

        /// <summary>
        /// Button ___x__x__x__x_xx__x_x__ is pressed exactly when the global flag
        /// __x__x_xx_x__xx____xxxxx is off, so its state shows the inverse of the flag.
        /// </summary>
        internal void __x_xx__x__x___xxxx_____()
        {
            if (___x__x__x__x_xx__x_x__ != null)
                ___x__x__x__x_xx__x_x__.__x_x___xxxx_xxxxx___xx_ = !___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__x__x_xx_x__xx____xxxxx;
        }

        /// <summary>
        /// Handles only the text and background color buttons: each gets a colored icon of size
        /// ColorIconSize, and its color is remembered for ShowColorPicker. Other buttons are left
        /// unchanged.
        /// </summary>
        private void SetColorIcon(_x_x__xx__x__x__xxxxxx__ button, FormatColor color)
        {
            if (button == TextColorButton)
            {
                button._x_xxx_xxxx__xx___x__xx_ = new _xxx_x_x_xxx_xxx_x__x__x(Decode("\u0090£·\u009B\u0092\u0086\u0087\u009BÒ@narTH^\u001Bu.+6=,H#\u001B\u000Fçú¾ÙñÑÉÀ\u0094\u0082§£¹¯¢\u0084\u0080\u009C/xaq", ":\u008Ay\u0086Ä©AôX"), color).WithSize(ColorIconSize);
                selectedTextColor = color;
                return;
            }

            if (button == BackgroundColorButton)
            {
                button._x_xxx_xxxx__xx___x__xx_ = new _xxx_x_x_xxx_xxx_x__x__x(Decode("", ""), color).WithSize(ColorIconSize);
                selectedBackgroundColor = color;
            }
        }

        /// <summary>
        /// Returns null when the key is absent or the widget is not a _x_x__xx__x__x__xxxxxx__.
        /// </summary>
        private _x_x__xx__x__x__xxxxxx__ FindButton(string key)
        {
            if (widgetsByKey.ContainsKey(key))
            {
                return widgetsByKey[key] as _x_x__xx__x__x__xxxxxx__;
            }

            return null;
        }

        /// <summary>
        /// Each of these properties looks its key up in widgetsByKey on every access, so it stays
        /// null until CreateWidgets runs, and for items absent from the groups.
        /// </summary>
        private _x_x__xx__x__x__xxxxxx__ ItalicButton => FindButton(Decode("nHZPOm\u0008>4;", "L2àÀÔÚò/"));

        private _x_x__xx__x__x__xxxxxx__ StrikethroughButton => FindButton(Decode("g_C[6b\u00105\u0005\r", "óN³3I\u0010E"));

        private _x_x__xx__x__x__xxxxxx__ ExtraFormatButton => FindButton(Decode("f@BX7e\0<\r\u0008\u0018\u00105íæøöú", ""));

        private _x_x__xx__x__x__xxxxxx__ BlockButton4 => FindButton(Decode("D~lzU\u0003}U&,>#", "Æl÷Þ\u009Cæ\n][n"));

        private _x_x__xx__x__x__xxxxxx__ BlockButton3 => FindButton(Decode("ÅýíÅÔ\u0080úÉ·®´¶«", "Ç\u0083:\u0006v"));

        private _x_x__xx__x__x__xxxxxx__ BlockButton1 => FindButton(Decode("", "!,ÎÓ®\u0086"));

        private _x_x__xx__x__x__xxxxxx__ BlockButton2 => FindButton(Decode("", "ÑNù\u000E¬\u0093×Qæäõ"));

        private _x_x__xx__x__x__xxxxxx__ BlockButton5 => FindButton(Decode("t.<*%s-\u0005\u0001\u001CòóÂüòÈ", "ðdì÷x\n\u0093"));

        private _x_x__xx__x__x__xxxxxx__ BlockButton6 => FindButton(Decode("ÁùéÁØ\u009Cð®´«§¨·\u008B\u0093\u0094e", "=º9^í-ôsxêî\u001DÇ9Ø"));

        private _x_x__xx__x__x__xxxxxx__ BlockButton7 => FindButton(Decode("", "v\u0003nö\u0097Û{"));

        private _x_x__xx__x__x__xxxxxx__ BlockButton8 => FindButton(Decode("", ""));

        private _x_x__xx__x__x__xxxxxx__ BoldButton => FindButton(Decode("\u0002<.\u0004\u001BA?\tåçûú", ""));

        private _x_x__xx__x__x__xxxxxx__ UnderlineButton => FindButton(Decode("", "Ù\u0089q×;-"));

        private _x_x__xx__x__x__xxxxxx__ CodeButton => FindButton(Decode("\u00A0\u009A\u0088ax<JTUG^Y7\"#7*\u0001\u0005", "=è\u000B½\u0019Ýd>Ý"));

        private _x_x__xx__x__x__xxxxxx__ SuperscriptButton => FindButton(Decode("g_C[6b\0/\u0011\r\u001D\u0005\u001Eöââí", "7¿wº\u0095âl\u000B=~õsÖ"));

        private _x_x__xx__x__x__xxxxxx__ SubscriptButton => FindButton(Decode("", ""));

        private _x_x__xx__x__x__xxxxxx__ ParagraphToggle1 => FindButton(Decode("PJXVIo\u0004&%)*\u001E\u001F\u001Båõý", "H\u008AýMg´±\u0094@¢Q"));

        private _x_x__xx__x__x__xxxxxx__ ParagraphToggle2 => FindButton(Decode("", "p4Ùª\u00A0ë5\u000BVå"));

        private _x_x__xx__x__x__xxxxxx__ ParagraphToggle3 => FindButton(Decode("ó«¿·ªÎ«\u0087\u0086\u0088GcwzKEAM", "vj\u0093I\u001Bî§\u0085"));

        private _x_x__xx__x__x__xxxxxx__ BulletsButton => FindButton(Decode("", "]Ú:Y\u0084\u008CÏ"));

        private _x_x__xx__x__x__xxxxxx__ NumbersButton => FindButton(Decode("\u00AD\u0085\u0085\u009Ds)D`oWiTVK#?", "S²gv7yX\t\u0012"));

        private _x_x__xx__x__x__xxxxxx__ CheckboxesButton => FindButton(Decode("", ""));

        private _x_x__xx__x__x__xxxxxx__ SettingToggleButton => FindButton(Decode("lFDRMk\u0018<=\u0006\u0004\n%\u0015ëüÅöÒÃíÚÉ\u00AD¾", "¬t¥[Æé°*["));

        public _x_x__xx__x__x__xxxxxx__ _____xxxx__xx__x_x_xx_ => FindButton(Decode("^hkOBZHl\u001D?09\t\t \nääãõõÁÈÙ", "XO45\u0007V%kF=itï"));

        public _x_x__xx__x__x__xxxxxx__ ___x__x__x__x_xx__x_x__ => FindButton(Decode("v03':2\u0010D%\u0017\u0018ááñÈÊÆÇúß·§·µ\u0096\u0086", "§ãÈä8"));

        private _x_x__xx__x__x__xxxxxx__ LinkButton => FindButton(Decode("", "\u00A0âMð&\u000Cb8\u001Dì"));

        private _x_x__xx__x__x__xxxxxx__ TextColorButton => FindButton(Decode("", "Î\u0091ìJ_/o\u0087"));

        private _x_x__xx__x__x__xxxxxx__ BackgroundColorButton => FindButton(Decode("0êøöé\u008FëÀÚÒ¶\u0089³º\u008B", ""));

        /// <summary>
        /// Returns null when its key is missing from widgetsByKey.
        /// </summary>
        private _x_x__xx__x__x__xxxxxx__ StyleImageButton
        {
            get
            {
                if (widgetsByKey.ContainsKey(Decode("¹\u0091rhg5vF@[[3)?\t\u0015\u0011\u0003\u00139öäâýÏÐÀÿÉ°¾\u0093\u00AD«\u0092\u0082\u009A", "")))
                {
                    return widgetsByKey[Decode("", "\u0091ÄÞ%Èý\u0008/ï")] as _x_x__xx__x__x__xxxxxx__;
                }
                return null;
            }
        }

        /// <summary>
        /// Null on non-interactive bars, so ApplyCurrentStyle and UpdateBottomBarImpl leave their
        /// style menu button alone.
        /// </summary>
        private ___x___xx___xx__xxxx__x StyleMenuButton
        {
            get
            {
                if (widgetsByKey.ContainsKey(Decode("¡\u0099\u0089`\u007F=NNXCSK!'\u0001-\u0019\u000B\u000B1\u000Eìúõ÷èÈ", "\n\u008E=\u001AÔÌ\u000F½;{X¡8")) && interactive)
                {
                    return widgetsByKey[Decode("", "3FÊt_\u00921\u008B")] as ___x___xx___xx__xxxx__x;
                }
                return null;
            }
        }

        /// <summary>
        /// Sets a localized tooltip on widget, builds the static style menu items once, and hooks a
        /// click that opens the style popup. styleMenuItems is static, so the styles passed by the
        /// first call serve every later widget and bar.
        /// </summary>
        public static void __xx___x_____x____x_x(Widget widget, List<___x_x_xx_xx_x____xx__x> styles)
        {
            widget.TooltipText = Localizer.GetText(Decode("ÔñÈÁÒÔ¥æ\u0081¹©\u0081\u0098Ü¸qxcoNPR^\\", "\u0097á¸eß"), 1, false);
            if (styleMenuItems == null)
            {
                styleMenuItems = new List<_xx_xxxxx_xx___x_xx__>();
                foreach (var style in styles)
                {
                    // Each entry's _x_xx___x_x__x___x__x_x takes the style's format string, which
                    // ShowStylePopup compares with currentStyle; its colors come from the popup
                    // theme.
                    var entry = new _xx_xxxxx_xx___x_xx__(_xx___xx__x__xxxx_xx_x_._xxxxxx__x_x_x___x__x__, _x_x_x_x__x_x_xxxxx_xx_._x___xxxxxx___xx_xxx__x_, ____xxx_____x_xxx_xx_x.__x_xx_____x_x__xx__x_xx, default(Attachments._xxxx_x___xxx_x__x_xx__));
                    entry._xxxx__x_x__xxxxx_xx_xxx = string.Format(Decode("", "ÓüB$ï"), style.__x___x_xxx__xx__x_x__x._x___xx__x_xx___x___xxx);
                    entry._x_x___xxx__xxxxxx_x_x_ = true;
                    entry.__x__x_xxx_xx_xxxxx___ = style._xx_xxx_xx__x__x_x_xx___;
                    entry._x_xx___x_x__x___x__x_x = style.__xxx__x__x_xx__x_x_x_;
                    entry._xxx__xx____x_x___xx__ = _x_x_xx_x__xx___x_xxx_.PopupBackground;
                    entry._xx_x_xx_xx_xxx_x__x_xx = _x_x_xx_x__xx___x_xxx_.Text;
                    styleMenuItems.Add(entry);
                }
            }

            // Menu buttons and tool buttons expose different events. In both cases the handler
            // calls ShowStylePopup on the bar reached through the static chain, not on a captured
            // instance.
            if (widget is ___x___xx___xx__xxxx__x menuButton)
            {
                menuButton.__xx_x_x_x_____xxxx_x_ += (sender, e) =>
                {
                    ___xxx_x_xx_xx__xxxx_x_.__xx_xxx__xxx_x_xx_x_x._x__x_x_x_x___x_x__x._x_x__x__x__x_xxxx_xx___.ShowStylePopup(widget, 0d);
                };
                return;
            }

            if (widget is _x_x__xx__x__x__xxxxxx__ toolButton)
            {
                toolButton._xx_xxxxxxx_x__xxx__ += (sender, e) =>
                {
                    ___xxx_x_xx_xx__xxxx_x_.__xx_xxx__xxx_x_xx_x_x._x__x_x_x_x___x_x__x._x_x__x__x__x_xxxx_xx___.ShowStylePopup(widget, 0d);
                };
            }
        }

        /// <summary>
        /// Sets fileMessage as the tooltip and hooks the button to build a fresh menu from
        /// attachments on each press, shown anchored at the widget.
        /// </summary>
        public static void ___x____x_x____xx__xxx__(Widget widget, List<___x_x_xx_xx_x____xx__x> attachments, string fileMessage)
        {
            widget.TooltipText = fileMessage;
            if (widget is ___x___xx___xx__xxxx__x menuButton)
            {
                menuButton.__xx_x_x_x_____xxxx_x_ += (sender, e) =>
                {
                    var menu = ___xxxxx_xx___x_x____x_x.__x_________xx_x__x___xx();
                    ___xxxxx_xx___x_x____x_x._x_x__x_x_xx_xxx_x_xx__x(null, menu, attachments, widget.ParentWindow as _x_xxx_xxx___xx___xxxxx_, true, true);
                    ____xx___x_x__xxxxx_xx__._x_xxxxxxxxxx____x____x(menu, widget);
                };
                return;
            }

            if (widget is _x_x__xx__x__x__xxxxxx__ toolButton)
            {
                toolButton._xx_xxxxxxx_x__xxx__ += (sender, e) =>
                {
                    var menu = ___xxxxx_xx___x_x____x_x.__x_________xx_x__x___xx();
                    ___xxxxx_xx___x_x____x_x._x_x__x_x_xx_xxx_x_xx__x(null, menu, attachments, widget.ParentWindow as _x_xxx_xxx___xx___xxxxx_, true, true);
                    ____xx___x_x__xxxxx_xx__._x_xxxxxxxxxx____x____x(menu, widget);
                };
            }
        }

        /// <summary>
        /// Opens the style popup under anchor, 150 wide and shifted down by yOffset. Picking an
        /// entry maps its NameForSearch to a paragraph or list formatting, applies it to the
        /// organizer, schedules a toggle refresh and disposes the popup; an unknown name throws.
        /// </summary>
        private void ShowStylePopup(Widget anchor, double yOffset = 0)
        {
            if (styleMenuItems == null)
                return;

            Rectangle rect = _xxxx__xxxx_x__xx__xxx__._x_xx___x_x___x___xx_(anchor);
            rect.Width = 150;
            rect.Top += yOffset;

            var popup = new StylePopup(this, rect, _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx, false, null, true, false);

            popup.__x__xx_xxxxx__x_x__xxx += (sender, e) =>
            {
                var formatting = Ixlerio._x__xx__xxx___x_xx__xx_x.Paragraph;
                // h1 to h6 map to headings, p to paragraph, bullets, numbers and checkboxes to the
                // list kinds, and pre to preformatted text.
                switch (e._______x_xxxx_x_x_xx__x_.__xx__xxx__xx_x__xxx_xx.NameForSearch)
                {
                    case "h1":
                        formatting = Ixlerio._x__xx__xxx___x_xx__xx_x.Heading1;
                        break;
                    case "h2":
                        formatting = Ixlerio._x__xx__xxx___x_xx__xx_x.Heading2;
                        break;
                    case "h3":
                        formatting = Ixlerio._x__xx__xxx___x_xx__xx_x.Heading3;
                        break;
                    case "h4":
                        formatting = Ixlerio._x__xx__xxx___x_xx__xx_x.Heading4;
                        break;
                    case "h5":
                        formatting = Ixlerio._x__xx__xxx___x_xx__xx_x.Heading5;
                        break;
                    case "h6":
                        formatting = Ixlerio._x__xx__xxx___x_xx__xx_x.Heading6;
                        break;
                    case "p":
                        formatting = Ixlerio._x__xx__xxx___x_xx__xx_x.Paragraph;
                        break;
                    case "bullets":
                        formatting = Ixlerio._x__xx__xxx___x_xx__xx_x.ListBullet;
                        break;
                    case "numbers":
                        formatting = Ixlerio._x__xx__xxx___x_xx__xx_x.ListNumber;
                        break;
                    case "checkboxes":
                        formatting = Ixlerio._x__xx__xxx___x_xx__xx_x.ListCheckbox;
                        break;
                    case "pre":
                        formatting = Ixlerio._x__xx__xxx___x_xx__xx_x.PreformattedText;
                        break;
                    default:
                        throw new Exception(Decode("^||XWKVH&.q,0\u0016M\u0018\u001Eôìü·íÑÕßßá", "") + e._______x_xxxx_x_x_xx__x_.__xx__xxx__xx_x__xxx_xx.NameForSearch);
                }

                _x_xx____x__x_xxx__x._xxx_xxx_xxxx__x____x_(formatting);

                _x___xx_xx___xxx_xx___x_();

                if (popup != null)
                {
                    popup.Dispose();
                }
            };

            // Entries whose format equals currentStyle are marked and all others cleared before
            // the popup receives the list.
            foreach (var entry in styleMenuItems)
            {
                entry.___xx__xx_x___xxx__xx = currentStyle == entry._x_xx___x_x__x___x__x_x;
            }

            popup.__x__xx___x_xxxx_xx__(styleMenuItems);
        }

        /// <summary>
        /// A null list leaves formatsLoaded false, so a later call can still load; a repeated key
        /// keeps the last format.
        /// </summary>
        public void _xx__xx_xxxxxxx__x___x__(List<___x_x_xx_xx_x____xx__x> styles)
        {
            if (formatsLoaded || styles == null)
                return;

            formatsLoaded = true;

            foreach (var style in styles)
            {
                var key = style.__x___x_xxx__xx__x_x__x._x___xx__x_xx___x___xxx;
                var value = style.__xxx__x__x_xx__x_x_x_;
                formatsByKey[key] = value;
            }
        }

        /// <summary>
        /// Presses every keyed button whose format equals style and releases the others, then
        /// updates the images of the menu button and the image button. For both, the key is the
        /// last entry in formatsByKey with that format; when there is none, one of two fixed keys
        /// is used, depending on whether style equals one particular value.
        /// </summary>
        private void ApplyCurrentStyle(string style)
        {
            currentStyle = style;
            foreach (var key in formatsByKey.Keys)
            {
                var button = FindButton(key);
                if (button != null)
                {
                    var format = formatsByKey[key];
                    button.__x_x___xxxx_xxxxx___xx_ = format == style;
                }
            }

            // The menu button takes its image and localized label from the key; the second
            // fallback also disables it, while the first re-enables it.
            if (StyleMenuButton != null)
            {
                var menuButton = StyleMenuButton;
                string styleKey = null;
                foreach (var key in formatsByKey.Keys)
                {
                    if (formatsByKey[key] == style)
                    {
                        styleKey = key;
                    }
                }
                if (styleKey != null)
                {
                    Image image = DistribHelpers._xx_x__x___xxxx_x___xx_(string.Format(Decode("^y}]TL]Ul\r5$5\u0011\u0003\u0003TÈåîñø×\u0085üÖ´¢½û§Ó\u0097ß\u0088n`", "Ìß\u00AD¯\u00A0U8|º\u008E\u0094"), styleKey), true);
                    menuButton.Sensitive = true;
                    menuButton._x__x_x_xxxxx_x_x___xxx_ = image;
                    menuButton.__xx_x___xxx__xx_xx__xxx = Localizer.GetText(Decode("\\I@YZ,-~", "÷\nÆVQÓ2\u008A\u0087!S") + styleKey, 0, false);
                }
                else
                {
                    if (style == Decode("", "Á\u009E\u000BT\u000F2½"))
                    {
                        styleKey = Decode("\u00191\u0011\t\0TÌýãâôÔÇ×ê´¾¢°¯", "");
                        menuButton.Sensitive = true;
                    }
                    else
                    {
                        styleKey = Decode("º\u0094wob6QI_YZ.\u00191%?\u0002\u001E\u0012\né", "î¦jô\u0011\u0007Iuû");
                        menuButton.Sensitive = false;
                    }
                    Image image = DistribHelpers._xx_x__x___xxxx_x___xx_(string.Format(Decode("Epzd_UR,g\u00142-\u000E\u0018\u001C\n¯Áâ÷úÁØ\u009C÷¯³«¦ò\u0098Ú\u008CÖpii", "l&²Ë\u001DÏ\u0006¨`¥3"), styleKey), true);
                    menuButton._x__x_x_xxxxx_x_x___xxx_ = image;
                    menuButton.__xx_x___xxx__xx_xx__xxx = Localizer.GetText(Decode("ûÐ«\u00A0µµ\u0086Ç", "\\«ÌãY7»") + styleKey, 0, false);
                }
            }

            // The image button only changes its image and is enabled here; UpdateBottomBarImpl may
            // disable it afterwards.
            if (StyleImageButton != null)
            {
                var imageButton = StyleImageButton;
                string styleKey = null;
                foreach (var key in formatsByKey.Keys)
                {
                    if (formatsByKey[key] == style)
                    {
                        styleKey = key;
                    }
                }
                if (styleKey == null)
                {
                    if (style == Decode("íòâáõÓÆÔËË¿¡±¨", "6$\u0085\u00A0\u0082#´®òíä\u00137"))
                    {
                        styleKey = Decode("\u0086\u00A0¢¸\u0097Å¿\u008Cm|ffqAxF@,\"=", "");
                    }
                    else
                    {
                        styleKey = Decode("\u000F';3.J%\u001D\u000BíæâÅýÑËÖÊÞ¶¥", "");
                    }
                }
                Image image = DistribHelpers._xx_x__x___xxxx_x___xx_(string.Format(Decode(";\u001E\u0018ÆùóðÎ\u0089êÐÏ¨¾¾¨ñ¯\u0080\u0095\u009Cfy?VpRHG\u00159y-y.\u000B\u000B", "½û;zä¸\u001DPe¸l"), styleKey), true);
                imageButton.Sensitive = true;
                imageButton._x_xxx_xxxx__xx___x__xx_ = image;
            }
        }

        /// <summary>
        /// Opens the color picker for the background button; the method below does the same for the
        /// text button.
        /// </summary>
        public void __x_x_xxx___x_x____x_xx()
        {
            ShowColorPicker(BackgroundColorButton);
        }

        public void ___x___xxxx_x__xx_x_x__()
        {
            ShowColorPicker(TextColorButton);
        }

        /// <summary>
        /// Does nothing while a picker is open. The current color is passed as null when it equals
        /// the default. When the picker reports a choice, the icon is updated, and the organizer
        /// either clears the color (no value) or applies the converted value. The picker is then
        /// hidden on Windows and disposed.
        /// </summary>
        private void ShowColorPicker(_x_x__xx__x__x__xxxxxx__ button)
        {
            if (colorPicker != null && colorPicker._____x_xx___x__xxxx__)
                return;

            FormatColor? current;
            FormatColor fallback;
            if (button == TextColorButton)
            {
                current = selectedTextColor;
                fallback = defaultTextColor;
            }
            else if (button == BackgroundColorButton)
            {
                current = selectedBackgroundColor;
                fallback = defaultBackgroundColor;
            }
            else
            {
                // Only the two color buttons are supported; any other button throws.
                throw new Exception(Decode("", "H±Ï¯É\u0016¿"));
            }

            if (current == fallback)
            {
                current = null;
            }

            colorPicker = new ________x__x_____x_xx_(button, current, fallback, true, 0, 0);
            colorPicker._xx__x__xxxx_x_x_xx_xx_x += () =>
            {
                SetColorIcon(button, colorPicker._xxx_____x_xxxxxxxx__x_x);
                if (button == TextColorButton)
                {
                    if (!colorPicker._xxx_____x__x____xxx_xx_.HasValue)
                        _x_xx____x__x_xxx__x._x_x_xx__x__x__xx___xx();
                    else
                        _x_xx____x__x_xxx__x.__xx_xxxx__xx___x__xxx_(DistribHelpers.__xxx_x__x_____xx__xxxxx(colorPicker._xxx_____x__x____xxx_xx_.Value));
                }
                else if (button == BackgroundColorButton)
                {
                    if (!colorPicker._xxx_____x__x____xxx_xx_.HasValue)
                        _x_xx____x__x_xxx__x.____x__xxxx_xx();
                    else
                        _x_xx____x__x_xxx__x._x_xx_x_x____xxx_x_x_x__(DistribHelpers.__xxx_x__x_____xx__xxxxx(colorPicker._xxx_____x__x____xxx_xx_.Value));
                }
                else
                {
                    throw new Exception(Decode("", "vÁ\u0016\u0013VÎ²dÖ@"));
                }

                if (PlatformInfo.IsWindows)
                {
                    colorPicker.Hide();
                }
                colorPicker.Dispose();
            };
            colorPicker.Show();
        }

        /// <summary>
        /// Opens the link window at LinkButton. Without a handler, OnLinkChosen applies the result
        /// to this bar's organizer, not to the organizer argument.
        /// </summary>
        public void ___x____xx_x_____x_xxxxx(IIxlerioOrganizer organizer, EventHandler<__xxx__xxx___x__x_x__> handler)
        {
            if (handler == null)
            {
                handler = OnLinkChosen;
            }
            ShowLinkWindow(organizer, LinkButton, null, handler);
        }

        /// <summary>
        /// Prefills the link window with text from the selection. When the helper check on the
        /// selection ends succeeds, the text comes from a helper along with an offset. A non-empty
        /// selection then cuts it to the selected range: with offset 10, start 14 and end 20, the
        /// result is Substring(4, 6). Otherwise a range selection gives the trimmed range text, cut
        /// at a marker, and an empty selection gives the text of the block at start.
        /// </summary>
        private void ShowLinkWindow(IIxlerioOrganizer organizer, object anchor, EventArgs args, EventHandler<__xxx__xxx___x__x_x__> handler)
        {
            // A second call while the window is open does nothing.
            if (linkWindow != null && linkWindow._____x_xx___x__xxxx__)
                return;

            Ixlerio.__x__x_xx__xx___x_x__xx._xxxx__xxxx_x_xxx_xxx___ start = organizer._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_;
            string text;
            if (___xxxx__xxx___xx_xx___._xx_xxx_x__xx_xxxxxxxxx(organizer._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_, organizer._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x))
            {
                int offset;
                string extra;
                text = ___xxxx__xxx___xx_xx___._x_x_x_xxx_______x_xx_x(organizer._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_, true, out offset, out extra);
                if (_x_xx____x__x_xxx__x._x_____xx____xxxx_xx_.___x______xx__xxx____xx_)
                {
                    int from = _x_xx____x__x_xxx__x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_x_xxx__xx__xx___x____ - offset;
                    int to = _x_xx____x__x_xxx__x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x._x_x_xxx__xx__xx___x____ - offset;
                    text = text.Substring(from, to - from);
                }
            }
            else if (organizer._x_____xx____xxxx_xx_.___x______xx__xxx____xx_)
            {
                text = organizer.__xx___x_xxx__x_____._xx___x_______x____x__(organizer._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_, organizer._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x, false).Trim();
                if (text.IndexOf(Decode("_", "á\u00A0ÞóðVë¢\u0010ûþÃ²Å\u0085")) != -1)
                {
                    text = text.Substring(0, text.IndexOf(Decode("S", "Ü\u0004¿¸nÐÚl$"))).Trim();
                }
            }
            else
            {
                text = organizer.__xx___x_xxx__x_____._x__xx_x_xx_x_____xxx_x(start._x_____x_xxxxxxxxx____xx).Trim();
            }
            text = text.Trim();
            // The window gets the anchor as a widget, an organizer value for start, and the
            // prepared text at offset zero.
            linkWindow = new __x_x_x__x_x_x_x__xxx_x(anchor as Widget, organizer.__x__x__xxxxx_xx_x___xxx(start), text, Point.Zero);
            linkWindow.____x_xxx_x_x_xxxx_x__xx += handler;
            linkWindow.Show();
        }

        /// <summary>
        /// Applies the chosen link through this bar's organizer.
        /// </summary>
        private void OnLinkChosen(object sender, __xxx__xxx___x__x_x__ e)
        {
            _x_xx____x__x_xxx__x.___x_xxx_x_x_______xx(e._x_xxx_x_______x_xxxx_x);
        }

        /// <summary>
        /// Starts three pulses of the mode bar background on a timer with interval Gap (10), first
        /// stopping a pulse that is already running. pulseBaseColor keeps the color to blend from
        /// and to restore.
        /// </summary>
        public void __x_xxx_xx__xxx_xx_xx_xx()
        {
            if (pulseTimer != null)
            {
                StopPulse();
            }
            pulseTimer = new System.Timers.Timer();
            pulseTimer.Interval = Gap;
            pulseTimer.Elapsed += OnPulseTick;
            pulsesLeft = PulseRepeats;
            pulseBaseColor = _x_xxx______xxx__x__xx_.BackgroundColor;
            pulseTimer.Start();
        }

        /// <summary>
        /// Runs on a timer thread, so the work is posted to the UI thread. One pulse lasts UnitSize
        /// (25) ticks, and amount rises from 0 to 1 and falls back: step 5 gives 0.4, step 12 gives
        /// 0.96 and step 20 gives 0.4. After three pulses (75 ticks), StopPulse restores the base
        /// color.
        /// </summary>
        private void OnPulseTick(object sender, System.Timers.ElapsedEventArgs e)
        {
            Xwt.Application.Invoke(() =>
            {
                double progress = pulseStep / UnitSize;
                double amount = progress <= 0.5 ? 2d * progress : 2d * (1d - progress);
                Color highlight = GetPulseColor(pulseBaseColor);
                _x_xxx______xxx__x__xx_.BackgroundColor = Blend(pulseBaseColor, highlight, amount);
                pulseStep++;
                if (pulseStep >= UnitSize)
                {
                    pulseStep = 0;
                    pulsesLeft--;
                    if (pulsesLeft <= 0)
                    {
                        StopPulse();
                    }
                }
            }, true);
        }

        /// <summary>
        /// Brightens by a factor of 3 when the flag ____xx_____xxx___xxx_xx is set and darkens by
        /// 0.7 otherwise, clamping each channel to 0..1. A red of 0.2 becomes 0.6 or 0.14, and 0.5
        /// brightened becomes 1. Alpha is kept.
        /// </summary>
        private Color GetPulseColor(Color baseColor)
        {
            double factor = ___xxxx_x_x_xx__x_____x.____xx_____xxx___xxx_xx ? 3d : 0.7;
            double red = baseColor.Red * factor;
            double green = baseColor.Green * factor;
            double blue = baseColor.Blue * factor;
            return new Color(Clamp(red), Clamp(green), Clamp(blue), baseColor.Alpha);
        }

        private double Clamp(double value)
        {
            return Math.Max(0d, Math.Min(1d, value));
        }

        /// <summary>
        /// Per-channel linear blend that keeps from's alpha: amount 0 yields from, 1 yields to, and
        /// 0.5 the midpoint.
        /// </summary>
        private Color Blend(Color from, Color to, double amount)
        {
            double red = (to.Red - from.Red) * amount + from.Red;
            double green = (to.Green - from.Green) * amount + from.Green;
            double blue = (to.Blue - from.Blue) * amount + from.Blue;
            return new Color(red, green, blue, from.Alpha);
        }

        /// <summary>
        /// Stops and disposes the timer, resets the step and restores the base background;
        /// pulsesLeft is reset by the next start.
        /// </summary>
        private void StopPulse()
        {
            if (pulseTimer != null)
            {
                pulseTimer.Stop();
                pulseTimer.Elapsed -= OnPulseTick;
                pulseTimer.Dispose();
                pulseStep = 0;
                _x_xxx______xxx__x__xx_.BackgroundColor = pulseBaseColor;
            }
        }

        /// <summary>
        /// Logger for this class, used for narrow widths and host-state errors.
        /// </summary>
        private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Log = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(Decode("2\u0005\u00119ðèùù°áÉÀÑµ§¿ø\u0096\u0081\u0091\u0093\u00ADngct|V", "nÓNÕ\u009Ft\u009C"));

        /// <summary>
        /// Static, so all bars share one set and one scheduled callback.
        /// </summary>
        private static HashSet<____x_x_xx__x___x__x__x> pendingUpdates = new HashSet<____x_x_xx__x___x__x__x>();

        private static bool updateScheduled = false;

        /// <summary>
        /// Built once by __xx___x_____x____x_x and shared by every bar.
        /// </summary>
        private static List<_xx_xxxxx_xx___x_xx__> styleMenuItems = null;

        /// <summary>
        /// Reads hint and info for the selection and syncs the whole bar with them: inline toggles,
        /// color icons, paragraph and list toggles, and the style buttons through
        /// ApplyCurrentStyle. Next come sensitivity from host state and, last, hiding the style row
        /// for multi-paragraph selections. Sensitivity is set after ApplyCurrentStyle, so
        /// host-based disabling overrides the enabling done there.
        /// </summary>
        private void UpdateBottomBarImpl()
        {
            Ixlerio.__x__x_xx__xx___x_x__xx.__xxx__x____x______xx__x hint;
            Ixlerio.__x__x_xx__xx___x_x__xx._x___x__x__xxx_xxxx__x_x info;
            _x_xx____x__x_xxx__x._xx____x___x__x__xx__xx_._xx_xx____xxxxx_xx_x__x(_x_xx____x__x_xxx__x._x_____xx____xxxx_xx_, out hint, out info);
            SetPressed(ItalicButton, info._x____xxxxx___x_xxx____x);
            SetPressed(BoldButton, info.__xx_xxxxx_____xx__x__);
            SetPressed(UnderlineButton, info.__xx_____xx____xxxxx__x_);
            SetPressed(StrikethroughButton, info.____xxxx_xxx______xx____);
            SetPressed(CodeButton, info._xxxx_x_x_xx___xxx_x_x);
            SetPressed(SubscriptButton, info.___xx____x_xxxxxxxxxxxx);
            SetPressed(SuperscriptButton, info._xxxxxxxx_x___x_xx_xx___);

            // An empty SKColor means the selection has no explicit color; the icon then uses the
            // defaults from the previous run, because the defaults are refreshed further down.
            if (TextColorButton != null)
            {
                if (info._xx_xx__xx_x_____x__xx != SKColor.Empty)
                    SetColorIcon(TextColorButton, DistribHelpers.__xxxx__xxx____x_x__xxxx(____xx___x_x__xxxxx_xx__.___xxxxxxxx___x_x__xxxx_(info._xx_xx__xx_x_____x__xx)));
                else
                    SetColorIcon(TextColorButton, defaultTextColor);
            }
            if (BackgroundColorButton != null)
            {
                if (info._xxxxxx___x_xxxxx_xxx_x_ != SKColor.Empty)
                    SetColorIcon(BackgroundColorButton, DistribHelpers.__xxxx__xxx____x_x__xxxx(____xx___x_x__xxxxx_xx__.___xxxxxxxx___x_x__xxxx_(info._xxxxxx___x_xxxxx_xxx_x_)));
                else
                    SetColorIcon(BackgroundColorButton, defaultBackgroundColor);
            }

            // New defaults come from the organizer's palette and take effect in the next run and
            // in RefreshToggleStates.
            defaultTextColor = DistribHelpers.__xxxx__xxx____x_x__xxxx(____xx___x_x__xxxxx_xx__.___xxxxxxxx___x_x__xxxx_(_x_xx____x__x_xxx__x._x_x_xxxx____x__xx_x___x._x_x__x__x_xxxx__xx_x_x_));
            defaultBackgroundColor = DistribHelpers.__xxxx__xxx____x_x__xxxx(____xx___x_x__xxxxx_xx__.___xxxxxxxx___x_x__xxxx_(_x_xx____x__x_xxx__x._x_x_xxxx____x__xx_x___x._xxx__xx__x___xxx__x___));
            SetPressed(ParagraphToggle1, hint.____x_x__x___xx_xxxx___x);
            SetPressed(ParagraphToggle2, hint._x_xxxxx_____xx_xx__xx__);
            SetPressed(ParagraphToggle3, hint.__xx_x__x___xx_xxx__xxx);

            // When hint carries no list type, one is derived: from the organizer at the selection
            // start when the helper check on both ends succeeds, otherwise by mapping the range's
            // paragraph format.
            if (hint._x__xxxxx_xxxx__xxx___x == Ixlerio._x__xxxxxx___xxxx___xxxx.Unknown)
            {
                if (___xxxx__xxx___xx_xx___._xx_xxx_x__xx_xxxxxxxxx(_x_xx____x__x_xxx__x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_, _x_xx____x__x_xxx__x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x))
                {
                    hint._x__xxxxx_xxxx__xxx___x = _x_xx____x__x_xxx__x._x_xx_xx___xxxx_xx____(_x_xx____x__x_xxx__x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_);
                }
                else
                {
                    Ixlerio._x__xxxxxx___xxxx___xxxx listType = default;
                    Ixlerio._x__xx__xxx___x_xx__xx_x paragraphFormat = ___xxxx__xxx___xx_xx___._xxxxxx_x_______xx______(_x_xx____x__x_xxx__x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_, _x_xx____x__x_xxx__x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x, ref listType, false);
                    hint._x__xxxxx_xxxx__xxx___x = _x_xx____x__x_xxx__x.___x_xx_x_xx___xx_xxx._xxx_xx__xx_______xxx(paragraphFormat);
                }
            }

            // Bullets also shows as pressed when the list type is still Unknown after derivation.
            SetPressed(BulletsButton, hint._x__xxxxx_xxxx__xxx___x == Ixlerio._x__xxxxxx___xxxx___xxxx.Unknown || hint._x__xxxxx_xxxx__xxx___x == Ixlerio._x__xxxxxx___xxxx___xxxx.Bullets);
            SetPressed(NumbersButton, hint._x__xxxxx_xxxx__xxx___x == Ixlerio._x__xxxxxx___xxxx___xxxx.Numbers);
            SetPressed(CheckboxesButton, hint._x__xxxxx_xxxx__xxx___x == Ixlerio._x__xxxxxx___xxxx___xxxx.Checkboxes);

            // The style name derived from hint drives both the pressed format buttons and the
            // style images.
            string styleName = Ixlerio._____xx_xxxx__xxxx_xxx._xxx_x_xxx_x__x_xx__x_x_(hint);
            ApplyCurrentStyle(styleName);

            // All three flags start false, so if reading host state throws
            // ArgumentOutOfRangeException, the exception is logged and every block, list and text
            // button is disabled.
            bool canEditBlocks = false;
            bool canEditLists = false;
            bool canEditText = false;
            try
            {
                // Blocks need all eight host conditions, text seven of them and lists only four.
                canEditBlocks = !host.______x___x__x_x__x_x__ && !host.___xxx___x___xxx_x_x_x_ && !host._xx_x_x_xxxxx_xxx_xx_xxx && !host.___xxx__xxx__x__x___x_xx && !host.__xxx__xxx____x____ && !host.__x____x_____x_xx__x_x._xx____x_x___x_____x_xxx(host.__x____x_____x_xx__x_x._x_____xx____xxxx_xx_) && !host._xxx_____x_xxx_xxxxx__x && !host.___x__x___xxxxxxx_x_xx;
                canEditLists = !host.______x___x__x_x__x_x__ && !host.___xxx___x___xxx_x_x_x_ && !host._xx_x_x_xxxxx_xxx_xx_xxx && !host.___xxx__xxx__x__x___x_xx;
                canEditText = !host.______x___x__x_x__x_x__ && !host.___xxx___x___xxx_x_x_x_ && !host._xx_x_x_xxxxx_xxx_xx_xxx && !host.___xxx__xxx__x__x___x_xx && !host.__xxx__xxx____x____ && !host._xxx_____x_xxx_xxxxx__x && !host.___x__x___xxxxxxx_x_xx;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Log._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decode("i@@ZN*$6x:\u001E\u000E\u0011\u000Böàÿù¾ÒÄÚÖ¤è®¢©\u0081\u0086\u0082\u008Dhfh6iK\u000BU\\4g';:\u000C\u0018\u001C\u0019\u000Bïâú»ÄÆÂ\u0097Í\u00A0¸§³\u008F\u008FÏ\u0082\u0092j`q{S\u0008MCI0$<y\u0013\u0002\0\u0006\u0015÷ãçñëß\u0097\u0094", "") + ex, new object[0]), 210);
            }

            // Null entries (items absent from the groups) are skipped, and interactive must also
            // be true for any button to be enabled.
            _x_x__xx__x__x__xxxxxx__[] blockButtons = { BlockButton1, BlockButton2, BlockButton3, BlockButton4, BlockButton5, BlockButton6, BlockButton7, BlockButton8 };
            _x_x__xx__x__x__xxxxxx__[] listButtons = { BulletsButton, NumbersButton, CheckboxesButton };
            _x_x__xx__x__x__xxxxxx__[] textButtons = { ItalicButton, BoldButton, UnderlineButton, CodeButton, SuperscriptButton, SubscriptButton, TextColorButton, BackgroundColorButton, LinkButton, ParagraphToggle2, ParagraphToggle1, ParagraphToggle3, StrikethroughButton, ExtraFormatButton };

            foreach (var button in blockButtons)
            {
                if (button != null)
                    button.Sensitive = interactive && canEditBlocks;
            }
            foreach (var button in listButtons)
            {
                if (button != null)
                    button.Sensitive = interactive && canEditLists;
            }
            foreach (var button in textButtons)
            {
                if (button != null)
                    button.Sensitive = interactive && canEditText;
            }

            // These host states disable the style menu and image buttons even after
            // ApplyCurrentStyle enabled them.
            if (host.___xxx__xxx__x__x___x_xx || host.___xxx___x___xxx_x_x_x_ || host._xx_x_x_xxxxx_xxx_xx_xxx || host.__xxx__xxx____x____)
            {
                if (StyleMenuButton != null)
                    StyleMenuButton.Sensitive = false;
                if (StyleImageButton != null)
                    StyleImageButton.Sensitive = false;
            }

            // The style row stays only for a selection within one paragraph. Both ends must pass
            // the helper check, and either there is no range or the helper reports the same block
            // for start and end. Otherwise the setter hides the row and shrinks the wrapper
            // rectangle.
            if (___xxx__x_x_x_xx_xx___)
            {
                bool singleParagraph = false;
                if (___xxxx__xxx___xx_xx___.___xxxxx_x__x__x_xx__(_x_xx____x__x_xxx__x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx) && ___xxxx__xxx___xx_xx___.___xxxxx_x__x__x_xx__(_x_xx____x__x_xxx__x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x._x_____x_xxxxxxxxx____xx))
                {
                    if (!_x_xx____x__x_xxx__x._x_____xx____xxxx_xx_.___x______xx__xxx____xx_)
                    {
                        singleParagraph = true;
                    }
                    else
                    {
                        // scratchA and scratchB only receive the helper's other outputs;
                        // startBlock and endBlock are compared.
                        int startBlock = 0, endBlock = 0, scratchA = 0, scratchB = 0;
                        ___x_xxx__xxxxxx_xx___xx.____x____xxx____xx___(___xxxx__xxx___xx_xx___, _x_xx____x__x_xxx__x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx, ref startBlock, ref scratchA, ref scratchB);
                        ___x_xxx__xxxxxx_xx___xx.____x____xxx____xx___(___xxxx__xxx___xx_xx___, _x_xx____x__x_xxx__x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x._x_____x_xxxxxxxxx____xx, ref endBlock, ref scratchB, ref scratchA);
                        if (startBlock == endBlock)
                        {
                            singleParagraph = true;
                        }
                    }
                }
                if (!singleParagraph)
                {
                    ___xxx__x_x_x_xx_xx___ = false;
                }
                // Still visible: each property selector refreshes itself.
                if (___xxx__x_x_x_xx_xx___)
                {
                    propertySelector1._xxxxxx____x__xxxxxx__x_();
                    propertySelector2._xxxxxx____x__xxxxxx__x_();
                    propertySelector3._xxxxxx____x__xxxxxx__x_();
                    propertySelector4._xxxxxx____x__xxxxxx__x_();
                    propertySelector5._xxxxxx____x__xxxxxx__x_();
                }
            }
        }

        /// <summary>
        /// Requests a forced layout and returns false.
        /// </summary>
        private bool ForceUpdateOnce()
        {
            _____x_x_xx_xx__x_xx_xxx(true);
            return false;
        }

        /// <summary>
        /// Popup whose two color pairs are the theme's popup background and text colors; grab,
        /// caption, autoClose and framed come from the caller, and the last base flag is fixed at
        /// false.
        /// </summary>
        private class StylePopup : __x__x______xxx_xxxxxx__
        {
            public StylePopup(Widget owner, Rectangle bounds, WindowFrame window, bool grab = false, string caption = null, bool autoClose = true, bool framed = true)
                : base(owner, bounds, window, null, null, grab, caption, autoClose, framed, false)
            {
                _x_xxx_xxxx__xx__xxxx_xx = _x_x_xx_x__xx___x_xxx_.PopupBackground;
                _x___xxxx_______x__xxx_ = _x_x_xx_x__xx___x_xxx_.Text;
                __xxx__x_x____x_xxxxx_x_ = _x_x_xx_x__xx___x_xxx_.PopupBackground;
                ___x_xx___x_x___x_x_x_xx = _x_x_xx_x__xx___x_xxx_.Text;
            }
        }
    }
}
