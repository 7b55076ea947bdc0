/*
 * A document view created in a Pdf mode is built lazily: Initialize stacks it, showing text read
 * from an embedded assembly resource, above a column of label-and-button pairs, and which pairs
 * appear depends on a static condition and on whether the panel is embedded. Each button routes to
 * one of four public Open methods. PointerTracker turns press and release positions into static
 * Pressed and Released events, first acting on a selection when a press lands outside it, and
 * remembers the press point so a release can report where the gesture began. MessageRegistry keeps
 * messages under generated Guid keys, and DeviceProfile maps a fixed list of model strings to an
 * edition whose value switches sizes, colors and file name suffixes. Resource, label, logger and
 * suffix strings pass through a private XOR transform, Decode, before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xwt;
using Xwt.Drawing;
using WelreLio.__x__x_xx_xxxx__________xxx._x___x_xxxxxxxxxx_____x._x____x_xx_x__xxxxx_x;
using WelreLio.__x__x_xx_xxxx__________xxx._x___x_xxxxxxxxxx_____x;
using CalsaVia.____xx__x_xxxx_xx___.___x_x_x____x_x_x____x;
using WelreLio._xx__xx___xxxx_x___x____;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    /// <summary>
    /// Content stays null until Initialize runs, so Initialize has to be called before Content is
    /// placed in a window.
    /// </summary>
    public class PdfExportWindow
    {
        /// <summary>
        /// Set once by Initialize and never cleared; it guards both the one-time build and Dispose,
        /// so Dispose before Initialize does nothing.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Created in Initialize and disposed by this object's Dispose.
        /// </summary>
        private ___xx_xx_xx_x_xxxx___x_x.___x____x____x_xxxxx_x_ _documentView;

        public Widget Content
        {
            get;
            private set;
        }

        /// <summary>
        /// Only the document view is disposed explicitly.
        /// </summary>
        public void Dispose()
        {
            if (_isInitialized)
            {
                _documentView.Dispose();
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + 7*i) % 255, where seed is the sum of the key's
        /// first four characters wrapped to 16 bits; for a key whose first four characters sum to
        /// 400, position 0 uses mask 145 and position 1 uses 407 % 255 = 152. The mask stays in
        /// 0..254, so only the low eight bits of each character change, and since it depends only
        /// on key and position, applying Decode twice with the same key returns the input. Only
        /// key[0] through key[3] are read.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Construction does no UI work; the widget tree is deferred to Initialize.
        /// </summary>
        public PdfExportWindow()
        {
            _isInitialized = false;
        }

        /// <summary>
        /// Repeat calls are no-ops because of the flag; isEmbedded matters only in the first
        /// branch, where true hides the current-document option.
        /// </summary>
        internal void Initialize(bool isEmbedded)
        {
            if (!_isInitialized)
            {
                _isInitialized = true;
                VBox root = new VBox
                {
                    BackgroundColor = global::Styling.UiColors.ControlBackground
                };
                Content = root;
                // The document view uses the control background and 60-unit left and right
                // margins, the same side margins as the options box below, so both line up.
                _documentView = new ___xx_xx_xx_x_xxxx___x_x.___x____x____x_xxxxx_x_(Ixlerio.___xxx________xx_xxx___.___xxxxxxx_x_x___x__xx.Pdf, false, true, false)
                {
                    BackgroundColor = global::Styling.UiColors.ControlBackground,
                    MarginLeft = 60.0,
                    MarginRight = 60.0,
                    MarginTop = 60.0
                };
                _documentView._xx_x_xx__x_xx_x__x_x.Organizer._x_x____xx_xxxx__xxx___(0, 0, 5f, 5f);
                root.PackStart(_documentView);
                string resourceName;
                bool showPrimaryOption = false;
                bool showDocumentOption = false;
                bool showSecondaryOption = false;
                bool showBasicOption = false;
                // This branch picks both the resource suffix and the options: when the condition
                // holds, the primary and secondary options show, plus the current-document option
                // unless embedded; otherwise only the basic button shows.
                if (_x__x_x__x_xxxx________x._x____x___xxxx____xxx)
                {
                    showPrimaryOption = true;
                    showSecondaryOption = true;
                    resourceName = Decode("", "\u0019ô\u0081Ö·");
                    if (!isEmbedded)
                    {
                        showDocumentOption = true;
                    }
                }
                else
                {
                    resourceName = Decode("", "\u009F\u00056ë®%");
                    showBasicOption = true;
                }

                string documentText;
                // The resource name is a decoded prefix joined with the branch's decoded suffix;
                // if no manifest resource matches, GetManifestResourceStream returns null and the
                // StreamReader constructor throws ArgumentNullException, so both parts must stay
                // in step with the resources built into the assembly.
                using (Stream stream = Assembly.GetAssembly(typeof(PdfExportWindow)).GetManifestResourceStream(Decode("`S'\u000B\"67\u000BB7\u001Fòãûùí\u008A", "©\u0096£P$") + resourceName))
                {
                    using (StreamReader streamReader = new StreamReader(stream))
                    {
                        documentText = streamReader.ReadToEnd();
                    }
                }
                // The whole text is read, and stream and reader are disposed by the using blocks,
                // before it is handed to the view.
                _documentView._xxxx_x_xxxxxxx__x_xx__x = documentText;
                // Packed after the document view, so the options sit beneath it in the root VBox.
                VBox optionsBox = new VBox
                {
                    MarginLeft = 60.0,
                    MarginRight = 60.0,
                    MarginTop = 30.0,
                    Spacing = 5
                };
                root.PackStart(optionsBox);
                if (showPrimaryOption)
                {
                    // Each option packs its label before its button, so the label sits above, and
                    // the 15-unit bottom margin on each button spaces one pair from the next.
                    ____xx_x______x_xx__x_ label = new ____xx_x______x_xx__x_(Decode("Îâëñ¼ËÏÝÈ\u009F¡¨\u00A0¯\u008B\u0087\u0097×\u008DrlfoGM\u000F", "\rç*avÏ*"));
                    _xxx____xx___x_xxx_x_x button = new _xxx____xx___x_xxx_x_x(Decode("°\u0088ghdr>D\u000CbO(+${\u000E\u0010\n\0\r\u00A0ÅüôõÍ", "¾I\u0010Û®gØü"))
                    {
                        MarginBottom = 15.0
                    };
                    // The handler only forwards to the public method, so the same action can be
                    // triggered from code without the button.
                    button.Clicked += delegate (object sender, EventArgs e)
                    {
                        OpenPrimaryExport();
                        return;
                    };
                    optionsBox.PackStart(label);
                    optionsBox.PackStart(button);
                }
                if (showDocumentOption)
                {
                    ____xx_x______x_xx__x_ label = new ____xx_x______x_xx__x_(Decode("", "\u0002Uj¯\u008E"));
                    _xxx____xx___x_xxx_x_x button = new _xxx____xx___x_xxx_x_x(Decode("", ""))
                    {
                        MarginBottom = 15.0
                    };
                    button.Clicked += delegate (object sender, EventArgs e)
                    {
                        OpenCurrentDocument();
                        return;
                    };
                    optionsBox.PackStart(label);
                    optionsBox.PackStart(button);
                }
                if (showSecondaryOption)
                {
                    ____xx_x______x_xx__x_ label = new ____xx_x______x_xx__x_(Decode("üÀÐÌ¤¨º´\u0086È\u0089\u0084\u0092h,GrDj]WT*kjf", ""));
                    _xxx____xx___x_xxx_x_x button = new _xxx____xx___x_xxx_x_x(Decode("âßÉ¯µºõ½Ã¨\u0083\u0099ii.snLG\u0011lW#\u000F&:\u000B\u0007PO", "[^\u0002ï\rÌç"))
                    {
                        MarginBottom = 15.0
                    };
                    button.Clicked += delegate (object sender, EventArgs e)
                    {
                        OpenSecondaryExport();
                        return;
                    };
                    optionsBox.PackStart(label);
                    optionsBox.PackStart(button);
                }
                // The basic option, used when the condition at the top is false, has a button but
                // no label.
                if (showBasicOption)
                {
                    _xxx____xx___x_xxx_x_x button = new _xxx____xx___x_xxx_x_x(Decode("", ";ú}\u0098\\k\u009Eô"))
                    {
                        MarginBottom = 15.0
                    };
                    button.Clicked += delegate (object sender, EventArgs e)
                    {
                        OpenBasicExport();
                        return;
                    };
                    optionsBox.PackStart(button);
                }
            }
        }

        /// <summary>
        /// The three export methods differ only in the type argument of the generic call; each
        /// passes a new object constructed from the same static value.
        /// </summary>
        public void OpenPrimaryExport()
        {
            __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<_xxx_xxxx_xxxxx_x__x___._x___xxx_x_x___x_x___>()._____x_x__xxx___x___x(new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x._x_x__x___x_x_____xx__x));
        }

        public void OpenSecondaryExport()
        {
            __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<_xxx_xxxx_xxxxx_x__x___._x_xxx_x__xx_x_x_x____x>()._____x_x__xxx___x___x(new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x._x_x__x___x_x_____xx__x));
        }

        /// <summary>
        /// Passes a value read from a static member chain straight to a static call, using no state
        /// from this panel.
        /// </summary>
        public void OpenCurrentDocument()
        {
            _xxxx__x__x___xx_xxx____._x_x_xx_x_x_xx_xxx__x__x(_x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__._x_xxxxx__x____xx__x__x());
        }

        public void OpenBasicExport()
        {
            __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<_xxx_xxxx_xxxxx_x__x___.__x___xxxx____xx__x_x_x_>()._____x_x__xxx___x___x(new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x._x_x__x___x_x_____xx__x));
        }

        /// <summary>
        /// Initialized once per type through the same Decode transform as the UI strings.
        /// </summary>
        private static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Logger = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(Decode("", "OTP§_6"));
    }

    /// <summary>
    /// Carries a pointer position and button number to Pressed handlers; Handled starts false and,
    /// as a public field, can be set by handlers.
    /// </summary>
    public class PointerEventArgs : EventArgs
    {
        public double X;

        public double Y;

        public int Button;

        public bool Handled;

        public PointerEventArgs(double x, double y, int button)
        {
            X = x;
            Y = y;
            Button = button;
            Handled = false;
        }
    }

    /// <summary>
    /// StartX and StartY hold the position recorded at the matching press, or -1 when no press was
    /// recorded since the last release.
    /// </summary>
    public class PointerReleasedEventArgs : PointerEventArgs
    {
        public double StartX;

        public double StartY;

        public PointerReleasedEventArgs(double x, double y, double startX, double startY, int button)
            : base(x, y, button)
        {
            X = x;
            Y = y;
            StartX = startX;
            StartY = startY;
        }
    }

    /// <summary>
    /// All state and subscribers are static and so shared by every caller; both events are raised
    /// with a null sender.
    /// </summary>
    public static class PointerTracker
    {
        public static event EventHandler<PointerEventArgs> Pressed;

        public static event EventHandler<PointerReleasedEventArgs> Released;

        /// <summary>
        /// Every path raises Pressed exactly once at the given position; the selection checks only
        /// decide what is acted on first. With checkSelection false or the static flag off, control
        /// goes straight to RaisePressed.
        /// </summary>
        public static void HandlePointerPressed(Point position, bool checkSelection)
        {
            if (checkSelection && __x__x_xx_x_xx__xxxxxx__._xxx__xx___x_x__x__x_x_)
            {
                List<__xx__xx__xx_x_x_xxx_xx> items = __x__x_xx_x_xx__xxxxxx__._x___xx_xxx__x__xx_xx__x();
                // Two-item case: when the second item is one of two specific types and the first
                // is a third type, a press outside both bounds calls the same method with false on
                // both and returns, skipping the single-item logic below.
                if (items.Count >= 2)
                {
                    __xx__xx__xx_x_x_xxx_xx first = items[0];
                    __xx__xx__xx_x_x_xxx_xx second = items[1];
                    if (second is _x_xx_x_x____x_xxx || second is ____x___x__x_xxxxxx_)
                    {
                        if (first is _xxx_x_xxxxxx__xx_____x_)
                        {
                            Rectangle bounds = first.___xxxx_____x___x__x___;
                            if (!bounds.Contains(position))
                            {
                                bounds = second.___xxxx_____x___x__x___;
                                if (!bounds.Contains(position))
                                {
                                    first.____x_x_xx_xx________x(false);
                                    second.____x_x_xx_xx________x(false);
                                    RaisePressed(position);
                                    return;
                                }
                            }
                        }
                    }
                }
                // Also reached when the two-item test fails. A press outside the first item's
                // bounds still counts as inside when it falls in any of the item's extra areas,
                // which raises and returns at once; only a press outside all of them calls the
                // false method on the item and, when the static object is non-null, invokes its
                // method.
                if (items.Count > 0)
                {
                    __xx__xx__xx_x_x_xxx_xx item = items[0];
                    Rectangle bounds = item.___xxxx_____x___x__x___;
                    // Both conditions are required: a press inside the bounds, or an item whose
                    // flag is false, leaves the item untouched.
                    if (!bounds.Contains(position) && item.___xxxxx_xxxxxxx_xxxx_x)
                    {
                        foreach (Rectangle area in item.__x_xx__xx_________)
                        {
                            if (area.Contains(position))
                            {
                                RaisePressed(position);
                                return;
                            }
                        }
                        item.____x_x_xx_xx________x(false);
                        if (_xxxx__x__x___xx_xxx____.___x________x____xxx__x_ != null)
                        {
                            _xxxx__x__x___xx_xxx____.___x________x____xxx__x_.________x_x__xx_x_xx_x__();
                        }
                    }
                }
            }
            RaisePressed(position);
        }

        /// <summary>
        /// checkSelection is ignored; every release raises Released.
        /// </summary>
        public static void HandlePointerReleased(Point position, bool checkSelection)
        {
            RaiseReleased(position);
        }

        /// <summary>
        /// The press position is stored even when no handler is attached, so a later release can
        /// still report it; the button number is always 0 here.
        /// </summary>
        private static void RaisePressed(Point position)
        {
            _pressX = position.X;
            _pressY = position.Y;
            if (Pressed != null)
            {
                PointerEventArgs e = new PointerEventArgs(position.X, position.Y, 0);
                Pressed(null, e);
            }
        }

        /// <summary>
        /// Start values are reset to -1 after raising: a press at (10, 20) then a release at (30,
        /// 40) reports X=30, Y=40, StartX=10, StartY=20, and a second release without a new press
        /// reports a start of (-1, -1).
        /// </summary>
        private static void RaiseReleased(Point position)
        {
            if (Released != null)
            {
                PointerReleasedEventArgs args = new PointerReleasedEventArgs(position.X, position.Y, _pressX, _pressY, 0);
                Released(null, args);
            }
            _pressX = -1.0;
            _pressY = -1.0;
        }

        /// <summary>
        /// The right button always counts; on GTK a left click with Control held counts too, and
        /// any other combination returns false.
        /// </summary>
        public static bool IsContextClick(ButtonEventArgs args)
        {
            if (args.Button == PointerButton.Right)
            {
                return true;
            }
            if (WelreLio.Common.PlatformInfo.IsGtk && args.Button == PointerButton.Left && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// -1 marks that no press is recorded; both fields are written by RaisePressed and reset by
        /// RaiseReleased.
        /// </summary>
        private static double _pressX = -1;

        private static double _pressY = -1;
    }

    /// <summary>
    /// Each Add creates a new Guid key, so adding identical text twice makes two entries, and
    /// removal works by key, not by text.
    /// </summary>
    public class MessageRegistry
    {
        private Dictionary<Guid, string> _messages = new Dictionary<Guid, string>();

        public bool HasMessages()
        {
            return _messages.Count > 0;
        }

        /// <summary>
        /// Every message, including the first, is preceded by the decoded separator, so messages a
        /// and b give separator+a+separator+b, and no messages give an empty result. Order follows
        /// Dictionary enumeration, which is not guaranteed to match insertion order.
        /// </summary>
        public string GetCombinedText()
        {
            string result = "";
            foreach (string value in _messages.Values)
            {
                result = result + Decode("£\u009D\u0097", "\u009Ct&r4\u0016i") + value;
            }
            return result;
        }

        /// <summary>
        /// Same transform as PdfExportWindow.Decode, kept as a private copy in this class.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public Guid Add(string message)
        {
            Guid guid = Guid.NewGuid();
            _messages[guid] = message;
            return guid;
        }

        /// <summary>
        /// Ids that are not present are ignored.
        /// </summary>
        public void Remove(Guid id)
        {
            if (_messages.ContainsKey(id))
            {
                _messages.Remove(id);
            }
        }
        /// <summary>
        /// Scans all values with default string equality, so the cost grows with the number of
        /// messages.
        /// </summary>
        public bool Contains(string message)
        {
            return _messages.ContainsValue(message);
        }
    }

    /// <summary>
    /// Each edition-dependent property compares CurrentEdition with SpecialEditionId by ordinal
    /// string equality, so a null or different edition yields the default values.
    /// </summary>
    public class DeviceProfile
    {
        public const string SpecialEditionId = "ACR-2020-1";

        private const string ModelGa401Ivc = "GA401IVC";

        private const string ModelGz301Vvc = "GZ301VVC";

        private const string ModelGz301Vuc = "GZ301VUC";

        private const string ModelGz301Vfc = "GZ301VFC";

        private const string ModelGz301Vjc = "GZ301VJC";

        private const string ModelGz301Vic = "GZ301VIC";

        /// <summary>
        /// Written by Configure; the properties in this class read CurrentEdition, which comes from
        /// another static member.
        /// </summary>
        public static string ActiveEdition
        {
            get;
            set;
        }

        public static string CurrentEdition
        {
            get
            {
                return _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xxx__xx_xxx__xx_xxx__;
            }
        }

        /// <summary>
        /// With edition ACR-2020-1, "a.b.pdf" splits at the last dot into "a.b" and ".pdf" and
        /// becomes "a.b" + separator + "ACR-2020-1" + ".pdf"; a name without a dot gets a different
        /// decoded separator and the edition appended; a null or empty edition returns the name
        /// unchanged.
        /// </summary>
        public static string ApplyEditionSuffix(string fileName)
        {
            if (string.IsNullOrEmpty(CurrentEdition))
            {
                return fileName;
            }
            int dotIndex = fileName.LastIndexOf('.');
            if (dotIndex == -1)
            {
                return fileName + Decode("u", "") + CurrentEdition;
            }
            string baseName = fileName.Substring(0, dotIndex);
            string extension = fileName.Substring(dotIndex);
            return baseName + Decode("®", "") + CurrentEdition + extension;
        }

        public static int LeftOffset
        {
            get
            {
                if (CurrentEdition == SpecialEditionId)
                {
                    return 23;
                }
                return 132;
            }
        }

        /// <summary>
        /// For other editions it returns LeftOffset, so both offsets are 132 there, while the
        /// special edition uses 23 left and 30 top.
        /// </summary>
        public static int TopOffset
        {
            get
            {
                if (CurrentEdition == SpecialEditionId)
                {
                    return 30;
                }
                return LeftOffset;
            }
        }

        public static int ButtonWidth
        {
            get
            {
                if (CurrentEdition == SpecialEditionId)
                {
                    return 220;
                }
                return 125;
            }
        }

        public static int PanelWidth
        {
            get
            {
                if (CurrentEdition == SpecialEditionId)
                {
                    return 670;
                }
                return 165;
            }
        }

        /// <summary>
        /// The special edition's accent equals SecondaryColor, white at 0.7 alpha; the default is
        /// RGB 33, 150, 243 scaled into 0..1, about 0.129, 0.588, 0.953.
        /// </summary>
        public static Color AccentColor
        {
            get
            {
                if (CurrentEdition == SpecialEditionId)
                {
                    return new Color(1.0, 1.0, 1.0, 0.7);
                }
                return new Color(33.0 / 255.0, 150.0 / 255.0, 243.0 / 255.0);
            }
        }

        public static Color SecondaryColor
        {
            get
            {
                return new Color(1.0, 1.0, 1.0, 0.7);
            }
        }

        public static Color ForegroundColor
        {
            get
            {
                return Colors.White;
            }
        }

        /// <summary>
        /// Returns one of two decoded names depending on the edition.
        /// </summary>
        public static string IconName
        {
            get
            {
                if (CurrentEdition == SpecialEditionId)
                {
                    return Decode("Á\u0090", "êëÏ\u0011Ø");
                }
                return Decode("?~", "á\u0082Ð\u0014Z=");
            }
        }

        public static int TitleFontSize
        {
            get
            {
                if (CurrentEdition == SpecialEditionId)
                {
                    return 24;
                }
                return 20;
            }
        }

        public static int BodyFontSize
        {
            get
            {
                return 12;
            }
        }

        public static bool UseLargeLayout
        {
            get
            {
                if (CurrentEdition == SpecialEditionId)
                {
                    return true;
                }
                return false;
            }
        }

        public static bool HideToolbar
        {
            get
            {
                if (CurrentEdition == SpecialEditionId)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Other editions get -1 here and in FixedHeight, while the special edition gets 368 by
        /// 698.
        /// </summary>
        public static int FixedWidth
        {
            get
            {
                if (CurrentEdition == SpecialEditionId)
                {
                    return 368;
                }
                return -1;
            }
        }

        public static int FixedHeight
        {
            get
            {
                if (CurrentEdition == SpecialEditionId)
                {
                    return 698;
                }
                return -1;
            }
        }

        /// <summary>
        /// Matching uses case-sensitive string equality, so "ga401ivc" does not match; an unmatched
        /// model leaves ActiveEdition and the flag as they were, and Configure never resets them.
        /// </summary>
        public static void Configure(string model)
        {
            if (SupportedModels.Contains(model))
            {
                ActiveEdition = SpecialEditionId;
                WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_xx_x____.__xxx__xxx_x____x_xxxxxx = true;
            }
        }

        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// The six model strings Configure accepts, set once with the class's static state.
        /// </summary>
        private static readonly string[] SupportedModels = new string[6] { "GA401IVC", "GZ301VVC", "GZ301VUC", "GZ301VFC", "GZ301VJC", "GZ301VIC" };
    }
}
