/*
 * Stacks a toolbar above a content widget built by a factory in an Xwt VBox, and gives access to
 * the organizer and notes view reached through the wrapper view that the factory returns. The
 * constructor wires things in a fixed order: build the content and wrapper view, force a locked
 * state, create the notes bridge, toolbar and frame controller, pack both widgets, then attach
 * wrapper-view and organizer events and delegates to handlers of this class. IsLocked derives
 * several organizer flags from the lock and from static settings, and an organizer event later
 * reapplies the requested lock. Static members find the current instance through a static holder
 * and start a single process-wide background task that polls every ten seconds. ResolveNotesText
 * and ParseDropData turn notes text and dropped bytes into plain strings.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;

using Xwt;

using Ixlerio._xx__xxxx_xxxxx_xxx_____;
using Ixlerio._x__xx__xx__x_x___xx_x_x;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___.__xxx____xx_x_____xx___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using Ixlerio;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public partial class IxlerioWrapperWidget : VBox, IIxlerioNotesEditor
    {

        /// <summary>
        /// Sleep between two passes of the background loop in StartBackgroundLoop, so each pass
        /// starts about ten seconds after the previous one ends.
        /// </summary>
        private const int PollingIntervalMilliseconds = 10000;

        private const int DefaultDelayMilliseconds = 100;

        private readonly IIxlerioWrapperView _wrapperView;

        public readonly _x_xxxx_xxxx_xxx__xxx_x_ Brain;
        public readonly _xxxxx_x_x_x_xx__xx__xxx NotesBridge;

        private ____xxx_xx__x_x__xxx____ _overrideTarget;
        private _____x_xx_xxx__xx__x_ _editorState;

        private ListItemBase _helper;

        private _____x___x_x__xx_x____xx _frameController;
        private ___xxx_xxxx____xx__x_x_ _inputState;

        /// <summary>
        /// Backing field of IsLocked; assign it through the property so that the organizer and
        /// toolbar flags stay in step with it.
        /// </summary>
        private bool _isLocked;

        public readonly _xxxx__x__x_x_xxxx_x_x__ Toolbar;

        private _x___xxxxxx__xx_x_xx_x_x _host;

        private readonly WelreLio._xxxxxx___xxx____xx_x__x._xx_x_xxxx_x_x__x_xx_._x_xx__x_x__x__xx_x___ _service;

        private ____xxx_xx__x_x__xxx____ _previousTarget;
        private ____xx_x_x_xx_x__x__x _pendingState;

        private const int SecondaryDelayMilliseconds = 100;

        private List<__x__xxxxx_xx__x__x_x___> _items;
        private Guid _currentId;

        private bool _isUpdating;

        private _____xx_xx__x_x_xx__x__ _currentItem;
        private bool _isDirty;

        private DateTime _lastChange;

        public Widget ContentWidget { get; private set; }

        public event EventHandler<____x__x__x____xxxx_xx> Navigated;
        public event EventHandler<TextRangeChangeEventArgs> TargetChanged;

        public event EventHandler<KeyEventArgs> KeyPressed;

        /// <summary>
        /// Each option property reads the static settings object on every access instead of
        /// caching, so a settings change shows up on the next read.
        /// </summary>
        public bool OptionFlag1 => ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___xxx__xx__xxxx;
        public bool OptionFlag2 => ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xxx_xx__________x_xx_;
        public bool OptionFlag3 => ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxx__xx_x_x___x_x_x_xx;
        public bool OptionFlag4 => ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x_xx__xxx_____x__xxxx_x;
        public bool OptionFlag5 => ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x___xxxx__x_xxx__xx__x_;
        public bool OptionFlag6 => ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x_xxxxx_x__xx______x_;
        public bool OptionFlag7 => ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxxx__x___x_x_xxx_xx;
        public bool OptionFlag8 => ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxx__xxx___xx___x_xx_x_;
        public bool OptionFlag9 => ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x___xxx_xxx___x_x_x_x_;
        public bool OptionFlag10 => ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx__xx__xxx_x_x_____xxx;

        public __x__x__x_xx_xxxx__x_x__ OptionMode => ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___x__x_xx__xx_x_x_xx__x;
        public int OptionValue => ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__xx_xx__xx_x_xx__x___x;

        public bool OptionFlag11 => ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxxx___x_xx__xx_xxx__x_;

        /// <summary>
        /// The cast throws InvalidCastException if Brain is not a _xxx__xxx__x____x____x__; the
        /// constructor makes the same cast when it builds the frame controller.
        /// </summary>
        public _xxxxx___x__xx__x___x___ CurrentSettings => ((_xxx__xxx__x____x____x__)Brain)._x_x_x_____xx_xxxx_xxxxx.__xxx_xxxx__xx_xxx__;

        public SelectionStateSnapshot PrimaryLink { get; set; }

        private static string Decode(string encoded, string key)
        {
            // The key needs at least four characters, and the seed is the char formed by their
            // sum. For example, "abcd" gives 97+98+99+100 = 394.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            return new string(chars);
        }

        public SelectionStateSnapshot SecondaryLink { get; set; }

        public string PrimaryText { get; set; }

        public string SecondaryText { get; set; }

        public string ExtraText { get; set; }

        /// <summary>
        /// Returns the override when one is set, otherwise the Start of the organizer's current
        /// value.
        /// </summary>
        public ____xxx_xx__x_x__xxx____ EffectiveTarget =>
            _overrideTarget != null ? _overrideTarget : Organizer.____x_x______xxx____x_xx.Start;

        public string GetDisplayText(__xx___xxxx__xx__xxxxxx item)
            => _x__x_xx____xxxxxx___x_._x__xxx__xxx_x__xxx__x__(Brain._xx_x_x_xx_xxxxxxxx__xx_(item));


        public bool PlatformFlag => WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___;

        public string ExternalLink
        {
            get
            {
                // A link is returned only when the lookup succeeds and the link begins with the
                // shared prefix followed by the ExternalUrl or the ExternalFile name. Any other
                // link, or a failed lookup, gives an empty string and never null.
                if (Organizer._x__x_x____xxxx__x_xxxxx.__xx__x_xxxx_xx_xxxxx_x_(Organizer.____x_x______xxx____x_xx, out var link)
                    && (link.StartsWith(__xx__xx__x_xxxx___xx__x.____x__xx_____x_x_xx_x_x + _x_x___xx_xx_____xxxx_.ExternalUrl.ToString()) || link.StartsWith(__xx__xx__x_xxxx___xx__x.____x__xx_____x_x_xx_x_x + _x_x___xx_xx_____xxxx_.ExternalFile.ToString())))
                {
                    return link;
                }
                return "";
            }
        }

        internal void RefreshIfVisible()
        {
            // The bridge call runs only while this flag is true; otherwise the method does
            // nothing.
            if (___x_xxxxx______x__x___)
            {
                NotesBridge._xx_xx_xx_xx_x_x_____x(_x___x_xxxx____xxxx__x__, _x__xxx___xxxxxxxx_xxx);
            }
        }

        private static void StartBackgroundLoop()
        {
            // The static flag makes every constructor call after the first return here, so one
            // loop serves all instances.
            if (_x__xx__xx_x__xxxx_x_xxx)
            {
                return;
            }
            _x__xx__xx_x__xxxx_x_xxx = true;
            Task.Run(() =>
            {
                while (true)
                {
                    // An exception from one pass is caught and reported, so the loop keeps
                    // running; it never exits and keeps its pool thread for the life of the
                    // process.
                    try
                    {
                        ___xx____xxxxxx_xx_x__x.__xx_x_xxx___xx_x_xx__xx();
                    }
                    catch (Exception ex)
                    {
                        _x_xxx_x_xx_xxxx_x_x__x.__xx__x_xxxxx_x_xxx__x_(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_($"{Decode("\u009A\u009E\u008E\u0091\u008Bwc~v?ELA\\*=p 6\u000C\0\u0016Zñúàõø×ØÛ×§ç¯\u00A0¨\u008CÇ\u0082\u0099vb.{sWOB\u0002\u001F", "")}{ex}"));
                    }
                    Thread.Sleep(PollingIntervalMilliseconds);
                }
            });
        }

        public static bool IsMainWindowReady
        {
            get
            {
                var main = ___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__;
                // Ready means the holder has an object and that object reports its flag as true.
                return main is not null && main.___xxx__xxxxx_x____xx_;
            }
        }

        public event EventHandler<___xxxxxxx_x__xx__x___> ChromeChanged;

        public IIxlerioOrganizer Organizer => _wrapperView.__xxxxxx__x_xx_x_x___x_;

        public _xx_xx_x_x__x__xx_xx_xx NotesView => Organizer._x__x_x____xxxx__x_xxxxx;

        public IIxlerioWrapperView WrapperView => _wrapperView;

        public bool IsLocked
        {
            get => _isLocked;

            set
            {
                // The field is set first because every organizer flag below is computed from it.
                _isLocked = value;

                if (___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xx_xxxxx_x___x_x_xx_x_)
                {
                    Organizer.__xx_____xxxx_x_xxx___x_ = true;
                }
                else
                {
                    // With the first setting off, this organizer flag follows the lock only when
                    // the second setting is on; otherwise it is false.
                    Organizer.__xx_____xxxx_x_xxx___x_ = ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.____x_xx__x_xx__xxx__ ? _isLocked : false;
                }

                // The setting can enable this flag only while unlocked. The constructor later
                // forces it to false, and IsLocked sets it again when the requested lock is
                // reapplied.
                Organizer.__xx_xx_xxx_xxx_x_x__x_x = !_isLocked && ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.____xxx_x__xxxx_x___;
                Organizer._xxxxxx__x_xxx____x_xx_ = !_isLocked;

                // The null check is needed because the constructor sets IsLocked before the
                // Toolbar exists.
                if (_isLocked && Toolbar is not null)
                {
                    Toolbar._xxx_x__x_x__x____x___xx = false;
                }
            }
        }

        public static void ScaleCurrent(float factor)
        {
            var current = Current;
            if (current is not null)
            {
                // For example, a factor of 1.25 turns 0.8 into 1.0. Nothing happens when there is
                // no current instance.
                current.____x_x_xx__x__xxxxx__xx *= factor;
            }
        }

        /// <summary>
        /// All three checks must pass, in this order, so the later member accesses never run on a
        /// null object.
        /// </summary>
        protected static bool HasCurrent => ___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__ is not null
                                                        && ___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__._x_x__x_xxxx__x__xx_ is not null
                                                        && ___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__._x_x__x_xxxx__x__xx_._xx____xxx_xx__x_xxx__x_;

        protected static IxlerioWrapperWidget Current
            => HasCurrent ? ___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__.___xx_x_xx____x_xxx_xx : null;

        public IxlerioWrapperWidget(_x_xxxx_xxxx_xxx__xxx_x_ brain, _x___xxxxxx__xx_x_xx_x_x host, TextEditingMode notesSource, Ixlerio.___x___x_x___xx__xx_xxx factory, bool isLocked, bool fullOpacity, bool showToolbar)
        {
            _inputState = new ___xxx_xxxx____xx__x_x_();

            Brain = brain;

            _host = host;

            _service = ___xx__x_x__x_______x.__x__xx_x_x_x_xxxxx___.__x_xxxx_xxxx__xxx__x__<WelreLio._xxxxxx___xxx____xx_x__x._xx_x_xxxx_x_x__x_xx_._x_xx__x_x__x__xx_x___>();

            // This must run before any use of Organizer or NotesView, because both read
            // _wrapperView, which is assigned through the out argument here.
            ContentWidget = ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__xxxxx_xx_x__xx_xx__xx(factory, true, out _wrapperView);

            // The widget starts locked. The caller's isLocked value is applied only when the
            // organizer raises the event handled below.
            IsLocked = true;

            Organizer._xx__x___xx___xxx__xxx_x += delegate (object sender, EventArgs e)
            {
                IsLocked = isLocked;

                ___x_x__x_x_xxxx___x_xx_._xx__x__xx__x____xxxx_x(this);
            };

            if (isLocked)
            {
                // When locked is requested, this organizer call is made right away rather than
                // waiting for that event.
                Organizer._x___x__x__x___x____xxx_();
            }

            NotesView.Mode = notesSource;
            // Mode is set before Reset so the notes view resets under the requested source.
            NotesView.Reset();

            // The bridge gets Brain and this widget, so it must be created after Brain is
            // assigned.
            NotesBridge = new _xxxxx_x_x_x_xx__xx__xxx(Brain, this);

            _xxxx____x_____x__x__x();

            Organizer._xxxx_x_xx__x____x____ =
                ___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x___xx__xx_xx___xx_xx_;
            Organizer._x__x_x_x_x_x_x_xx__x_x = 100;

            // The organizer calls ResolveNotesText through this delegate to turn notes text into
            // plain text.
            Organizer.__x_____xx_x_____xxx____ = ResolveNotesText;

            // Toolbar is created only now, which is why the earlier IsLocked call skipped its
            // toolbar step.
            Toolbar = new _xxxx__x__x_x_xxxx_x_x__(this, isLocked);
            Toolbar.__xx_xx_xx__xx_x_x___x__ = true;

            _frameController = new _____x___x_x__xx_x____xx((_xxx__xxx__x____x____x__)brain, ___xx__x_x__x_______x.__x__xx_x_x_x_xxxxx___.__x_xxxx_xxxx__xxx__x__<Ixlerio.__xx__xx_xx__x_x_xx_xxxx>(), WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___);
            Organizer._x_xx__x__x__x__xxx_xx = (Ixlerio._x____x_x___xxx___x__xxx)_frameController;

            // vbox
            Spacing = 0;
            // Only ContentWidget is packed with expand set, so the toolbar keeps its natural
            // height and the content takes the rest.
            PackStart((Widget)Toolbar, false);
            PackStart(ContentWidget, true);

            if (fullOpacity)
            {
                _wrapperView.__x_xx_xx_x_xx_xxxxx_x = 1;
            }

            if (!showToolbar)
            {
                ((Widget)Toolbar).Visible = false;
            }

            // chrome (path etc.)
            _wrapperView._x_xxxx___x__xx_xxx_x += delegate (object sender, ___xxxxxxx_x__xx__x___ e)
            {
                ChromeChanged?.Invoke(this, e);
            };

            // browser
            NotesView._____xx_xx__x___xx___x_ += ________xxxxxx_xx_x_x__x;

            _wrapperView._x__x__xxx_x__x___xxxx_ += delegate (object sender, _xx___x___x__x_xxxxx_xx_ e)
            {
                // A new argument object is built from three values of the wrapper-view event, and
                // this widget is the sender.
                Navigated?.Invoke(this, new ____x__x__x____xxxx_xx(e._x_______x__xxx__xx_xxx, e.___xxxx_xxxxxx_xxx_x____, e.___xx_x_x_x__xx_____x_x_));
            };

            _wrapperView._xx_x___x_xx____xx_xx__ += _xx_xxx__xxxx_xx__xxx_x;

            // actions
            Organizer._x_xxx_x____xxx__xxxx___ += _x__xx__x_x_xxxxxx_____;
            Organizer.__xxx_x__x___xx_x___x_xx = __xx___xxx___xxx___x__x_;

            _wrapperView._xxxxx_x___x_xx__x_xx__x = _xxxx_x_____x___x_xx_x;
            WrapperView.___x_xx___xx_xx___xx_xx += _x__x__x_xx_xxxx__xxx_x;
            _wrapperView.___x_xx__xxxx_xxx______ += _xxxxx_x_xx__x_x_x_xx___;
            _wrapperView._x_xx____xx_xx_____x_xx_ += _x__xxxxx_xx___xxx___;
            // The same handler is also attached to an organizer event below, so it runs for
            // notifications from both sources.
            _wrapperView._xxx_xxx____xxxxx___x_x_ += _x___x_x_xx__x__xxxx_x__;

            Organizer._xx_x_____x___xxxx___ += ___xxxx__x_xx_xx_x____x;
            Organizer._x___x_xxx__x_xxx_xx_x += __x__x_x_____xx__x_x_x_x;
            Organizer._xx_x__x_x______x_xx__x += ___x_x_xx_xx_x_xxx____xx;
            Organizer._xxx___x_x_x__x____x_x = ____xxx___x_xx____xx_xx_;
            Organizer._x____x__x_xxxx_x_x_xx = ______x___xx_xxxx___x;
            Organizer.___x_xx_xx_x__xxx__ = ___xxx_xxx___x__xx_x_;
            Organizer.__xxx__xx_x_x_x__xx__x = _x____x__x__xxxxx_x_xxx_;
            Organizer._x_xx_x___x__xxxx___xx__ = ParseDropData;
            Organizer._____x__x___x_xxx_____x = NotesBridge._x_xxx_____x_xxxx_xxx_xx;
            Organizer.___xxx_xxxxxx__xxx___x_ += _x___x_x_xx__x__xxxx_x__;
            Organizer._xxxx_x__x____xx_xxxxx = _xxxx_x___xx__xx_xx___x_;

            ____xxxxx_xx__xx__();

            // Overrides the value the earlier IsLocked call gave this flag; IsLocked recomputes it
            // when the lock is reapplied.
            Organizer.__xx_xx_xxx_xxx_x_x__x_x = false;

            __xxxxx_x_xxx__x___xxxxx();

            // Safe to call on each construction; only the first call starts the loop.
            StartBackgroundLoop();
        }

        private string ResolveNotesText(string notesText)
        {
            while (true)
            {
                // Each pass rescans the whole text, because a replacement can change which matches
                // exist.
                var grammarResults = ImageMarkupFinder.FindMatches(notesText);
                if (grammarResults.Count == 0)
                {
                    break;
                }

                var succ = false;
                for (int i = 0; i < grammarResults.Count; i++)
                {
                    var result = grammarResults[i];

                    // Index 2 means the result must hold at least three entries. Only results
                    // whose entry 2 starts with the shared prefix are rewritten.
                    if (result._xx_xxx_x_xxxxxxx_x___xx[2].__xxxx___xx_x_x_x_xx__xx.StartsWith(__xx__xx__x_xxxx___xx__x.____x__xx_____x_x_xx_x_x))
                    {
                        // string.Replace swaps every occurrence of this text for entry 1, not just
                        // the matched spot. Then the loop breaks to rescan. For example, two
                        // identical matches whose entry 1 is "cat" both become "cat" in one pass.
                        notesText = notesText.Replace(result._____xx__xx___xxx__x_x_, result._xx_xxx_x_xxxxxxx_x___xx[1].__xxxx___xx_x_x_x_xx__xx);
                        succ = true;
                        break;
                    }
                }
                // The loop ends when no result qualifies, as well as when there are no results at
                // all.
                if (!succ)
                {
                    break;
                }
            }

            // After the matches are rewritten, every copy of the notes-view constant is deleted
            // and then the markdown markers are removed.
            notesText = notesText.Replace(_xx_xx_x_x__x__xx_xx_xx._x__x_x__xxxx_x__xxxx__x, "");

            notesText = MarkdownMarkerCharacters.RemoveMarkers(notesText);

            return notesText;
        }

        private string[] ParseDropData(byte[] data)
        {
            // With this client flag set, the bytes are first deserialized as a wrapped byte array.
            // The cast throws InvalidCastException if the payload holds something else.
            if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x)
            {
                using (var stream = new MemoryStream(data))
                {
                    var formatter = new BinaryFormatter { Binder = new PrimitiveOnlyBinder() };
                    data = (byte[])formatter.Deserialize(stream);
                }
            }

            var parsed = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.__x_xx_xx_xxx___xxx__xx_.___x__x_____xx_____x(data);
            string[] ids = null;
            // Returns null when parsing yields nothing; otherwise it returns one string per parsed
            // item, in item order.
            if (parsed is not null)
            {
                ids = parsed._xx_x___xxxx_x_x___xx__x.Select(item => item._x_xx_xx_x_xxx_xx_xx__).ToArray();
            }
            return ids;
        }

        private sealed class PrimitiveOnlyBinder : SerializationBinder
        {
            /// <summary>
            /// Every request to bind a type throws, so deserialization fails for any payload that
            /// makes the formatter ask this binder for a type.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
                => throw new SerializationException($"Type {typeName} is not allowed in drop data.");
        }
    }
}
