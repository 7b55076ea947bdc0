/*
 * Builds a vertical Xwt panel that shows one item, which is either a ktp object or a plain text
 * string, under a row of header buttons and above one content view picked by ShowType. Both
 * constructors store the item and the callbacks and then call Build. Build packs the header row
 * and the optional detail box, sets each button's visibility, works out the content string and
 * calls ShowContent, which creates and packs the content view. OnClassified later swaps a classify
 * view for the view the app picks. The cancel and choice buttons store their callback in
 * actionOnDispose and dispose the panel, and Dispose runs that callback once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using WelreLio._xx__x_x__xx_x___x_xx_;
using ShowType = WelreLio._xx__x_x__xx_x___x_xx_._xxx_xxx__x_x_xx__xxxxx_.___xx_xxxx_xxxx____xx__x;
using KtpType = WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_;
#nullable enable
namespace WelreLio.___x__xx_xx____x___x_xx_ {
    /// <summary>
    /// Children are packed in the order Build adds them: the header row first, then the detail box
    /// if there is a ktp, then one content view, which ShowContent packs with expand and fill.
    /// </summary>
    public class _xx__xxxx__xxxx______xx : Xwt.VBox {
        /// <summary>
        /// Used only when the background picture task for a note fails.
        /// </summary>
        private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger logger = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger( Unscramble( "", "\u000Cy\"q3Îë\u008D" ) );
        private readonly ___x_xx_xx_x_x___x_xxx_ app;
        /// <summary>
        /// Null when the panel was built from plain text. Many members test this field to decide
        /// between the ktp and the text behaviour.
        /// </summary>
        public readonly ____x____x_xxxxxxxxx_xx __xx_xx_xx___xxxxx____xx;
        /// <summary>
        /// Set only by the text constructor. The ktp constructor leaves it null.
        /// </summary>
        public readonly string _x_xx_xx_xx_x___xx__;
        private readonly string titlePrefix;
        /// <summary>
        /// Not readonly because OnClassified replaces it with the app's choice after
        /// classification.
        /// </summary>
        private ShowType typeToShow;
        private __x_xx_x_x__xx__xx_x_? detailBox;
        /// <summary>
        /// Assigned in Build, which both constructors call, so later members can use it without a
        /// null check.
        /// </summary>
        private ___xxxxx_x_xx_xxx_xxxx__ bOptions = null!;
        private ___xxxxx_x_xx_xxx_xxxx__ bTools = null!;
        public ____x_x_x_x_xx_x_x_x_x__ _x_xx__x_xx_x__x_xxxx_x_ { get; private set; }
        public _xxxx__x___xx_x_xxxx ____x__x_x_xx_x___xx { get; private set; }
        public ___xx_x___xx_x_x_xx_ __x___xxx_xxxxxxx_x_____ { get; private set; }
        public Xwt.HBox _xxxxx__xx____xx__x_x_x { get; private set; }
        /// <summary>
        /// XORs each char with (seed + i * 7) % 255, where seed is the sum of the first four key
        /// chars, so the key needs at least four chars. For example, with a seed of 100, char 0 is
        /// XORed with 100, char 1 with 107 and char 40 with (100 + 280) % 255 = 125. The mask stays
        /// in 0..254, so only the low byte changes, and running the same text through twice with
        /// the same key gives back the input.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0;i < chars.Length;i++) {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new( chars );
        }
        public _x_xx_xxx_x__xxxxx_x__ ___xx__xxx_x_xxxxx__x_x_ { get; private set; }
        public __xxxxx__xxxx__xx_xxxxx _xxx_x_xx_xxxx___x___x__ { get; private set; }
        public _x_xx_xx____x_xxx_xx_xxx _x_xx_____________x_x__x { get; private set; }
        /// <summary>
        /// Null whenever there is no ktp.
        /// </summary>
        public System.Guid? ____xxxx______x___xx_x => __xx_xx_xx___xxxxx____xx?.____xxx______x___xxxxx;
        /// <summary>
        /// Zero-based index and count used for the counter suffix in the title. The text
        /// constructor sets both to -1, so no counter appears.
        /// </summary>
        private readonly int position;
        private readonly int total;
        private readonly System.Action? onCancel;
        private readonly System.Action? onInterested;
        private readonly System.Action? onNotInterested;
        private readonly System.Action? onNewTask;
        /// <summary>
        /// The callback that Dispose runs. Only the cancel and the two choice buttons set it.
        /// </summary>
        private System.Action? actionOnDispose;
        /// <summary>
        /// The string given to the content view. In code mode it becomes the path of the saved
        /// file, and OnClassified replaces it.
        /// </summary>
        private string content;
        private Xwt.Label? titleLabel;
        /// <summary>
        /// Used for ktp panels, which have a detail box, a counter in the title and the options and
        /// tools buttons.
        /// </summary>
        public _xx__xxxx__xxxx______xx(___x_xx_xx_x_x___x_xxx_ ownerApp, string prefix, ____x____x_xxxxxxxxx_xx ktp, int index, int count, ShowType showType, System.Action? cancelAction, System.Action? interestedAction, System.Action? notInterestedAction, System.Action? newTaskAction) {
            app = ownerApp;
            titlePrefix = prefix;
            __xx_xx_xx___xxxxx____xx = ktp;
            _x_xx_xx_xx_x___xx__ = null;
            typeToShow = showType;
            onCancel = cancelAction;
            onInterested = interestedAction;
            onNotInterested = notInterestedAction;
            onNewTask = newTaskAction;
            position = index;
            total = count;
            Build( );
        }
        /// <summary>
        /// Used for plain text panels, with no ktp, no detail box and no counter.
        /// </summary>
        public _xx__xxxx__xxxx______xx(___x_xx_xx_x_x___x_xxx_ ownerApp, string prefix, string text, ShowType showType, System.Action? cancelAction, System.Action? interestedAction, System.Action? notInterestedAction, System.Action? newTaskAction) {
            app = ownerApp;
            titlePrefix = prefix;
            __xx_xx_xx___xxxxx____xx = null;
            _x_xx_xx_xx_x___xx__ = text;
            typeToShow = showType;
            onCancel = cancelAction;
            onInterested = interestedAction;
            onNotInterested = notInterestedAction;
            onNewTask = newTaskAction;
            position = -1;
            total = -1;
            Build( );
        }
        /// <summary>
        /// Text panels always count as data type. Otherwise the result depends on the ktp's kind.
        /// </summary>
        private bool IsDataType => _x_xx_xx_xx_x___xx__ != null || __xx_xx_xx___xxxxx____xx.___x___x_x___x____xxxxx == KtpType.dataType;
        private void Build( ) {
            // Read once here, so the button visibility and title set below do not follow later
            // changes to this app flag.
            var appUnregistered = app.___xxxxxxx_x____x_xxx___;
            Spacing = 0;
            _xxxxx__xx____xx__x_x_x = new( ) { Spacing = 0, MarginLeft = 2, MarginRight = 2, };
            PackStart( _xxxxx__xx____xx__x_x_x );
            AddDetailBox( );
            string typeSubtype;
            if (__xx_xx_xx___xxxxx____xx != null) {
                typeSubtype = __xx_xx_xx___xxxxx____xx._x_x__x_____xx_x_____;
                if (__xx_xx_xx___xxxxx____xx.___x___x_x___x____xxxxx == KtpType.interest) {
                    // For the interest kind, a localized text replaces the subtype shown in the
                    // title.
                    typeSubtype = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText( Unscramble( "\01(\u0011\u0008\u0017\u0012PÌáòýÄáÁøÒ°®¡", "Ø-0\u0017«\u009Dúff·À" ), 0, false );
                }
            }
            else {
                typeSubtype = _x_xx_xx_xx_x___xx__;
            }
            var prefixSize = "";
            // A counter is added only when total is greater than 1. For example, position 2 and
            // total 5 give the numbers 3 and 5 placed between three fixed pieces.
            if (total > 0) {
                prefixSize = total > 1
                    ? Unscramble("QP", "À?\u008DãMuÐ½f\tI×\u00A0") + $"{position + 1}" + Unscramble("æ", "Cõ+eéðkü¥É£½") + $"{total}" + Unscramble("[", "ڟ")
                    : "";
            }
            // The counter suffix is shown only when the app flag is false.
            if (!appUnregistered) {
                titleLabel = new ___xx__x_xx__xxxx__x( titlePrefix + Unscramble( "èñö", "Q^JÎÆB\u008E÷\u001DÅ" ) + typeSubtype + prefixSize );
            }
            else {
                titleLabel = new ___xx__x_xx__xxxx__x( titlePrefix + Unscramble( "Z¿¨", "" ) + typeSubtype );
            }
            // The width of 200 is only a starting value. OnBoundsChanged recomputes it from the
            // panel's screen width.
            titleLabel.Ellipsize = Xwt.EllipsizeMode.Middle;
            titleLabel.ButtonPressed += OnTitleButtonPressed;
            titleLabel.WidthRequest = 200;
            ___xxxxx_x_xx_xxx_xxxx__ bCancel = CreateButton(Unscramble("ìÚÒ·®", "Ç\u0007$¼³Ft"));
            // The callback is stored before Dispose so that Dispose runs it. The button does not
            // call it directly.
            bCancel._xxxxx__xx_x__x_x___x__ += (sender, args) => {
                actionOnDispose = onCancel;
                Dispose( );
            };
            ___xxxxx_x_xx_xxx_xxxx__ bNewTaskGPT = CreateButton(Unscramble("\u001B+\u0007\u0007", "{ҊѨӲ"), Unscramble("íÚÑ®«¿¼ñ§\u0099\u0080\u009A`b|}qR\u0003{K''\u0011#*\u0004\u000F\u001B\u0017äæû", ""));
            // This button leaves the panel open and calls its callback on every click. Nothing
            // happens when the callback is null.
            bNewTaskGPT._xxxxx__xx_x__x_x___x__ += (sender, args) => {
                onNewTask?.Invoke( );
            };
            var boIntéressé = CreateButton(Unscramble("7åÿú", "Þ«Å)»;×Ç<"));
            boIntéressé.MarginRight = 5;
            // The button is enabled only when a callback exists, and the click handler is attached
            // only in that case.
            boIntéressé.Sensitive = onInterested != null;
            if (onInterested != null) {
                boIntéressé._xxxxx__xx_x__x_x___x__ += (sender, args) => {
                    actionOnDispose = onInterested;
                    Dispose( );
                };
            }
            var boNotIntéressé = CreateButton(Unscramble("=\u0006\u001Eôàÿâí", "uZ4i\u0095\u0007P)Å"));
            boNotIntéressé.Sensitive = onNotInterested != null;
            if (onNotInterested != null) {
                boNotIntéressé._xxxxx__xx_x__x_x___x__ += (sender, args) => {
                    actionOnDispose = onNotInterested;
                    Dispose( );
                };
            }

            // Both choice buttons show only on ktp panels and only when the app flag is false.
            boIntéressé.Visible = boNotIntéressé.Visible = __xx_xx_xx___xxxxx____xx != null && !appUnregistered;

            bOptions = CreateButton(Unscramble("kSI%\">*", "2.üÑ=ònþ{\u0093"));
            bOptions.__x_____xx_x_xx___xx__xx = true;
            bOptions.____x_x_xx______x____xx = true;
            bOptions.Visible = __xx_xx_xx___xxxxx____xx != null;

            // Starts from the stored setting that the toggle method writes. For text panels the
            // setter ignores the value.
            DetailVisible = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_______x_xxx__x__x_x_;
            bOptions._xxxxx__xx_x__x_x___x__ += (sender, args) => {
                // The options and tools buttons make the same call chain with the same argument
                // and differ only in the type argument.
                __xxx_x______xx_x__x____.__xx___xxx_x_xx_x_x__xx_<____x_xxxxx_x_x___x___x._xx_xxxxx__x__xxxx_x_x__>()._xx_____x_x___x_xx______( new ______x____x___xxx_x_( _x_x__x__xx____xxx____x.__xx_xxx_______x____xxx_ ) );
            };
            bTools = CreateButton(Unscramble("ôß·£¾¶¬", "-\u0008%[o"), Unscramble("{/,84\u0005G$\u001F\u0011ðëûîñÚÀÆØ¶¿»¼\u0093É¯\u0096\u0088md|j", "ǃĶĴŉ~ǵȖΤΚҰҴїҰҳ§ҠԏԐԎՎExƎƀƂ"));
            bTools.MarginRight = 5;
            bTools.Visible = __xx_xx_xx___xxxxx____xx != null;
            bTools._xxxxx__xx_x__x_x___x__ += (sender, args) => {
                __xxx_x______xx_x__x____.__xx___xxx_x_xx_x_x__xx_<____x_xxxxx_x_x___x___x._____x_x__x__x_xx__xx>()._xx_____x_x___x_xx______( new ______x____x___xxx_x_( _x_x__x__xx____xxx____x.__xx_xxx_______x____xxx_ ) );
            };
            // The interest kind or a set app flag hides tools, options and cancel, and it closes
            // the detail box on ktp panels.
            if (
                __xx_xx_xx___xxxxx____xx?.___x___x_x___x____xxxxx == KtpType.interest
                || appUnregistered
            ) {
                bTools.Visible = false;
                bOptions.Visible = false;
                DetailVisible = false;
                bCancel.Visible = false;
            }

            // PackStart places cancel, new task and then the title from the left. Each PackEnd
            // places its widget nearer the centre than the previous one, so the interested button
            // is rightmost, followed by not-interested, tools and options.
            _xxxxx__xx____xx__x_x_x.PackStart( bCancel );
            _xxxxx__xx____xx__x_x_x.PackStart( bNewTaskGPT );
            _xxxxx__xx____xx__x_x_x.PackStart( titleLabel );

            if (boIntéressé != null) {
                _xxxxx__xx____xx__x_x_x.PackEnd( boIntéressé );
                _xxxxx__xx____xx__x_x_x.PackEnd( boNotIntéressé );
            }
            _xxxxx__xx____xx__x_x_x.PackEnd( bTools );
            _xxxxx__xx____xx__x_x_x.PackEnd( bOptions );

            // Text is used when it is present. Otherwise the ktp supplies one of two fields,
            // chosen by its kind.
            content = _x_xx_xx_xx_x___xx__ != null
                ? _x_xx_xx_xx_x___xx__
                : IsDataType
                    // some chatGPT actions can be done only if classified as dataType
                    ? __xx_xx_xx___xxxxx____xx.__xxx_xxxx__x____
                    : __xx_xx_xx___xxxxx____xx._xxxx__x__x_x_xx_x_x____;

            // In code mode the ktp field is wrapped into a document, written to a file, and the
            // file path becomes the content. If the lookup returns null, content keeps the value
            // set above.
            if (typeToShow == ShowType.code) {
                var source = _xxx_xxx__x_x_xx__xxxxx_._____xxx__x_xxxxxxxx___x( __xx_xx_xx___xxxxx____xx.__xxx_xxxx__x____ );
                if (source != null) {
                    var trimmed = ComposeDocument( source, ___xx__x_x____x___x_x__._x_x__xxx_x____xx___xxx_ );
                    content = SaveToFile( trimmed );
                }
            }
            ShowContent( );
        }
        /// <summary>
        /// Forwards the call to the table view. Does nothing when no table view was created.
        /// </summary>
        public void _x_xx_x___xx_xx_x_x_x__( ) {
            _x_xx__x_xx_x__x_xxxx_x_?.__xxx_x_xxx_x_xxx_xx___( );
        }
        /// <summary>
        /// Always marks the press as handled. When the predicate accepts the event on a ktp panel,
        /// the ktp becomes the app's current item and one of two calls follows, chosen by an app
        /// flag. Otherwise a double press calls a static object, but only if that object is not
        /// null.
        /// </summary>
        private void OnTitleButtonPressed(object sender, Xwt.ButtonEventArgs e) {
            e.Handled = true;
            if (__x_x_x_______xx____xxx_.__x__x_xxx_x__x_xx_xx_( e )) {
                if (__xx_xx_xx___xxxxx____xx != null) {
                    app.__xxx_xxxx_x___x_x___x_ = __xx_xx_xx___xxxxx____xx;
                    if (app.______xx___xxxx__xxxx_x) {
                        __xxx_x______xx_x__x____._x__x_x__x_xx__x__xx__xx( null );
                    }
                    else {
                        __xxx_x______xx_x__x____._xxx___x__x___x__x__x_x( null, true );
                    }
                }
            }
            else if (
                e.MultiplePress == 2
                && __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__ != null
            ) {
                __x__xxx______x_x_x_____.___x_______x_x_x_xx_x__._x_x___xxx_xx__xxx_x_( );
            }
        }
        /// <summary>
        /// The label is the text between two fixed pieces. Without a tooltip, one is built from a
        /// fixed prefix plus the text. The buttons cannot take focus, so clicking them leaves
        /// keyboard focus where it was.
        /// </summary>
        private ___xxxxx_x_xx_xxx_xxxx__ CreateButton(string text, string? tooltip = null) {
            if (tooltip == null) {
                tooltip = Unscramble("[pK@UU&g\u0011#*\u0004\u000F\u001B\u0017äæû¸", "QWw÷Û\u0014\nÞ\u000B") + text;
            }
            return new( Unscramble("", "²¹i\u0094c0M") + text + Unscramble("w\u0010\t\t", "üÂ?Zq\u00029\u001F"),
                tooltip ) {
                CanGetFocus = false,
            };
        }
        /// <summary>
        /// Follows the same path as a title click that passes the predicate, without checking the
        /// predicate or that a ktp exists.
        /// </summary>
        public void _x__xx_xx_x_x__x__x__x_( ) {
            if (bTools != null) {
                app.__xxx_xxxx_x___x_x___x_ = __xx_xx_xx___xxxxx____xx;
                if (app.______xx___xxxx__xxxx_x) {
                    __xxx_x______xx_x__x____._x__x_x__x_xx__x__xx__xx( null );
                }
                else {
                    __xxx_x______xx_x__x____._xxx___x__x___x__x__x_x( null, true );
                }
            }
        }
        /// <summary>
        /// Flips the detail box and stores the new state in settings, which Build reads when it
        /// sets up later panels.
        /// </summary>
        public void _xx_x__xx_x____x_xxx_x() {
            DetailVisible = !DetailVisible;
            _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_______x_xxx__x__x_x_ = DetailVisible;
        }
        /// <summary>
        /// Text panels have no detail box, so the getter returns false and the setter does nothing
        /// for them. The setter also copies the state onto a bOptions property.
        /// </summary>
        private bool DetailVisible {
            get {
                if (__xx_xx_xx___xxxxx____xx == null) return false;
                return detailBox!.Visible;
            }
            set {
                if (__xx_xx_xx___xxxxx____xx == null) return;
                detailBox!.Visible = value;
                bOptions.____x_x_xx______x____xx = value;
            }
        }
        /// <summary>
        /// Joins fixed pieces with the language, a static value and the code, in that order.
        /// </summary>
        private string ComposeDocument(string code, string language) {
            return Unscramble("\u009EÁÄÚÒûð±µ\u0085\u0091Ï\u0099\u0093fc}nDP[[X*>o~\u0012\u0002\u001A\0\u000Eíª÷ùóÕÈ\u008F\u009Câº¤®²\u0080ÑÔ\u0098cj{plJY]^{h", "\\=W^GL%?̤Ͼ͹͵Ϳ늡ם̐ξȏˊ͕͂̚ΊͰᏤϤ旿栴櫼⁄結") + language + Unscramble("r,\u0012\u000BFW", "äÝ\u0095ùTu«") + _xxx_xxx__x_x_xx__xxxxx_._xx_x__xx_xxx___xxxx____ + Unscramble("|/5<?D", "ºÔk\n]¾\u0095\u0001") + code + Unscramble("V^\u001A\u0010âôª§\u008DÁÄÚÒû", "t\u001E\rÊ?¥ÐMÆü");
        }
        /// <summary>
        /// FileMode.Create truncates any existing file at the resolved path. WriteLine adds a final
        /// newline, and the path is returned for use as content.
        /// </summary>
        private string SaveToFile(string text) {
            var fileName = Unscramble( "SXP1)=.7\u0001\n\u0001\u0018ö¥úíÍ", "" );
            var path = _xxxxxxxx_xx__x___xx_x__.___xxxx_xx_xxx_xxx___xxx._xxxx_x_xxx__x__x___x_x( fileName );
            using (var stream = System.IO.File.Open( path, System.IO.FileMode.Create ))
            using (var writer = new System.IO.StreamWriter( stream )) {
                writer.WriteLine( text );
            }
            return path;
        }

        /// <summary>
        /// A reallocation also recomputes the title width.
        /// </summary>
        protected override void OnReallocate() {
            base.OnReallocate( );
            OnBoundsChanged( );
        }

        /// <summary>
        /// The title gets the screen width minus 190 on Windows or minus 150 elsewhere. For
        /// example, a width of 600 gives 410 or 450, and a width of 100 gives 0 because of
        /// Math.Max.
        /// </summary>
        protected override void OnBoundsChanged() {
            base.OnBoundsChanged( );
            if (_x___x__xx_xx_xxx_x_xx__._x_x_xxx______xx____xx_x( this )) {
                titleLabel!.WidthRequest = Math.Max( 0,
                    ScreenBounds.Width - ( WelreLio.Core.ClientInfo.IsWindows ? 190 : 150 ) );
            }
        }

        /// <summary>
        /// Asks the app which view to use now, passing the ktp and the current flag, and switches
        /// the content to the ktp field whatever its kind. The classify view is removed and
        /// disposed before the new view is built.
        /// </summary>
        private void OnClassified(object? sender, System.EventArgs e) {
            typeToShow = app.__xxx_x__xx_xx___xxxx_xx( __xx_xx_xx___xxxxx____xx, app.___xxxxxxx_x____x_xxx___ );
            content = __xx_xx_xx___xxxxx____xx._xxxx__x__x_x_xx_x_x____;
            base.Remove( _xxx_x_xx_xxxx___x___x__ );
            _xxx_x_xx_xxxx___x___x__.Dispose( );
            ShowContent( );
        }

        /// <summary>
        /// Each branch creates a new view and packs it below the current children. A ShowType that
        /// no branch handles throws.
        /// </summary>
        private void ShowContent() {
            // Text panels have no ktp, so options stay disabled.
            if (__xx_xx_xx___xxxxx____xx == null) {
                bOptions.Sensitive = false;
            }

            if (typeToShow == ShowType.classify) {
                _xxx_x_xx_xxxx___x___x__ = new( );
                _xxx_x_xx_xxxx___x___x__.__xxx___x___xx_xx_xx_( content );
                // The replacement view is built only when the classify view raises this event.
                _xxx_x_xx_xxxx___x___x__._______xx_xxxx_x_x_xx_x_ += OnClassified;
                PackStart( _xxx_x_xx_xxxx___x___x__, true, true );
            }
            else if (typeToShow == ShowType.table) {
                _x_xx__x_xx_x__x_xxxx_x_ = new( );
                // Data-type items and other items go to different loaders.
                if (IsDataType) {
                    _x_xx__x_xx_x__x_xxxx_x_.____xx_xx_x_xxx_xx_x_xxx( content );
                }
                else {
                    _x_xx__x_xx_x__x_xxxx_x_.___xx____xxx_xxx__xx__x_( content );
                }
                PackStart( _x_xx__x_xx_x__x_xxxx_x_, true, true );
            }
            else if (typeToShow == ShowType.text) {
                ____x__x_x_xx_x___xx = new( );
                // The text view receives the data-type flag. The code branch below always passes
                // false.
                ____x__x_x_xx_x___xx._x_____x_____xx_xxx_x_xx( content, IsDataType, ____x__xx___xxxxx_x_x__._xxx__x_______xx__x__x__ );
                PackStart( ____x__x_x_xx_x___xx, true, true );
            }
            else if (typeToShow == ShowType.variable) {
                __x___xxx_xxxxxxx_x_____ = new( );
                if (IsDataType) {
                    __x___xxx_xxxxxxx_x_____._xxxx_x____x________xxx( content );
                }
                else {
                    __x___xxx_xxxxxxx_x_____._x_xxx_xx_x__xx___x___x( content );
                }
                PackStart( __x___xxx_xxxxxxx_x_____, true, true );
            }
            else if (typeToShow == ShowType.image || typeToShow == ShowType.image_simul) {
                // Content ending with a fixed suffix, compared ignoring case, is loaded by path,
                // and anything else by URL. Any setting value other than byApigpt falls back to
                // byTSushi.
                var imageSource = content.EndsWith( Unscramble("«á÷", "û£È\u001D¥\u0001Ç"), StringComparison.OrdinalIgnoreCase ) ? Ixlerio.____x_xx____xxxxxx___x.___x__x_____x_xx_xx___.byPath : Ixlerio.____x_xx____xxxxxx___x.___x__x_____x_xx_xx___.byUrl;
                var pr = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____xxxxxx_xxxxx_x_x___x == Ixlerio.____x_x___xx_x__xx____.byApigpt
                    ? Ixlerio.____x_x___xx_x__xx____.byApigpt
                    : Ixlerio.____x_x___xx_x__xx____.byTSushi;
                _x_xx_____________x_x__x = new( app.__xx_____xx_x_x__x__x_x, null, imageSource, pr,
                    !app.__xx_____xx_x_x__x__x_x.____xx_xxx__xxxxxx_x_(), false, !app.___xxxxxxx_x____x_xxx___ );

                _x_xx_____________x_x__x._x___x__x_xx__xxx_x_xxx_( __xx_xx_xx___xxxxx____xx );
                PackStart( _x_xx_____________x_x__x, true, true );
            }
            else if (typeToShow == ShowType.joinTask) {
                ___xx__xxx_x_xxxxx__x_x_ = new( );
                if (IsDataType) ___xx__xxx_x_xxxxx__x_x_._x__xxxx__x__x_x__x_x__x( content );else ___xx__xxx_x_xxxxx__x_x_._xxx___x_xx__xx____xxx_( content );

                // This extra call on the inner object depends on a stored setting.
                if (_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xx___x_x___x__x_x__xxx) ___xx__xxx_x_xxxxx__x_x_.____x_xx__xxx_xx__xx_xx_._x_x_x_x__xxx__x__x__xx( );
                PackStart( ___xx__xxx_x_xxxxx__x_x_, true, true );
            }
            else if (typeToShow == ShowType.code) {
                ____x__x_x_xx_x___xx = new( );
                ____x__x_x_xx_x___xx._x_____x_____xx_xxx_x_xx( content, false, ____x__xx___xxxxx_x_x__._xxx__x_______xx__x__x__ );
                PackStart( ____x__x_x_xx_x___xx, true, true );
            }
            else if (typeToShow == ShowType.noteM || typeToShow == ShowType.note) {
                // Notes always open the detail box and disable options.
                DetailVisible = true;
                bOptions.Sensitive = false;

                // Only note, not noteM, and only when the setting is on. The helper runs on a
                // worker thread that blocks on its Result. The continuation runs on the captured
                // synchronization context, logs a fault, and then, if the file exists, builds a
                // view from it on the application thread and deletes the file after packing.
                if (_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xxx_xxxxxx__xxxx_x && typeToShow != ShowType.noteM) {
                    string? picPath = null;
                    Task.Run( () => {
                            picPath = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.__x___x___x__xx__xx__( __xx_xx_xx___xxxxx____xx._xxxx__x__x_x_xx_x_x____, 1024, 500 ).Result;
                        } )
                        .ContinueWith( task => {
                            if (task.IsFaulted) {
                                logger._____x___x___xx_xx_xx_x_( WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(
                                        task.Exception!.ToString( ) ) );
                            }

                            if (picPath != null && System.IO.File.Exists( picPath )) {
                                Xwt.Application.ExecuteOnApplicationThread( () => {
                                        __x___xxx_xxxxxxx_x_____ = new( );
                                        __x___xxx_xxxxxxx_x_____._x_xxx_xx_x__xx___x___x( picPath );
                                        PackStart( __x___xxx_xxxxxxx_x_____, true, true );
                                        System.IO.File.Delete( picPath );
                                    }, true );
                            }
                        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext( ) );
                }
            }
            else {
                // The message is a fixed text followed by the unhandled ShowType's name.
                throw new Exception( Unscramble("{[Y;:4;+\u0003\tT+ðìæþûÒíÐÎ¨§¡ìý", "QWw:pıĔŶ") +
                                     $"{typeToShow}" );
            }
        }

        /// <summary>
        /// Only ktp panels get a detail box, with a requested height of 100, packed between the
        /// header and the content.
        /// </summary>
        private void AddDetailBox() {
            if (__xx_xx_xx___xxxxx____xx != null) {
                detailBox = new( app );
                detailBox._xx_x____x___x_xxx_xx_x_( __xx_xx_xx___xxxxx____xx );
                detailBox.HeightRequest = 100;
                PackStart( detailBox );
            }
        }

        /// <summary>
        /// The callback is copied and cleared before it is invoked, so a nested Dispose call cannot
        /// run it twice. It runs before the base dispose. The child views are disposed with null
        /// checks because usually only one of them was created.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if (actionOnDispose != null) {
                var a = actionOnDispose;
                actionOnDispose = null;
                a(); //disparaître / se mettre à jour pour other ktp adaptations
            }

            base.Dispose( disposing );

            _x_xx__x_xx_x__x_xxxx_x_?.Dispose( );
            ____x__x_x_xx_x___xx?.Dispose( );
            __x___xxx_xxxxxxx_x_____?.Dispose( );
            _x_xx_____________x_x__x?.Dispose( );
            ___xx__xxx_x_xxxxx__x_x_?.Dispose( );
            _xxx_x_xx_xxxx___x___x__?.Dispose( );
            detailBox?.Dispose( );
        }
    }
}
