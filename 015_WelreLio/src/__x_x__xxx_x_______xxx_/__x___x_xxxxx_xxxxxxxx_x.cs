/*
 * A VBox widget that shows either a node or a plain text string as one row: a header of buttons
 * and a title label, then an optional preview, then a viewer chosen by mode. Each constructor
 * stores its data, callbacks and rank and then calls Build. Build lays out the header and preview,
 * works out the content string, in ActiveSelection mode writes it into a temp JSON file, and ends
 * with ShowContent. ShowContent creates and packs the one viewer that fits the mode. The dive, up
 * and down buttons store their callback in actionOnDispose and dispose the widget, and Dispose
 * runs that stored callback once before tearing the widget down.
 */
namespace WelreLio.__x_x__xxx_x_______xxx_
{
    using System;
    using System.IO;
    using System.Threading.Tasks;
    using Ixlerio;
    using Ixlerio.__xxx___xx__xxx__x___x___;
    using Ixlerio.__x_xx__xx____x_xx_x_x_xx__xx;
    using WelreLio._x__x__xx_______xxxxx__x;
    using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
    using Xwt;

    public class __x___x_xxxxx_xxxxxxxx_x : VBox
    {
        /// <summary>
        /// Static logger whose name comes from Decode when the type initialises; the only place it
        /// is used is the faulted-task branch in the shopping path of ShowContent.
        /// </summary>
        private static readonly ILogger Logger = _x___xxxx_x_____xxx.GetLogger(Decode("|GS\u007F6*;7N#\u000B\u0006\u0017÷åá¶ÞÒÙÕØª¤µ¹ªµ\u009E\u0096\u008Cklgrl", "\u0003×}Ïh"));
        /// <summary>
        /// The node this row shows; null when the widget was built from the text constructor, and
        /// many members check it before reading from it.
        /// </summary>
        public readonly ___xx_x___x_x_xx_xx_x_x _xxx____x__x__x_xxx;
        /// <summary>
        /// Plain text shown instead of a node; null when the widget was built from a node.
        /// </summary>
        public readonly string _x_x_x__xxxx___x__xx___x;
        private readonly string title;
        /// <summary>
        /// Selects which viewer ShowContent builds; OnActiveSelectionDone replaces it with a value
        /// computed by the parent window.
        /// </summary>
        private FileAnalyzer.____x___x__x___x mode;
        private readonly _x_xxxx___x__xx__xxxxx_ parentWindow;
        /// <summary>
        /// Created only by AddPreview and only when a node is present, so any code that touches it
        /// must check the node first, as IsPreviewVisible does.
        /// </summary>
        private _x____x_x_xx_xx_xxxx___x preview;
        private __x_x_x_x_xx_xxx__xx__x toggleButton;
        private __x_x_x_x_xx_xxx__xx__x editButton;
        /// <summary>
        /// Create a new Node Line Widget
        /// </summary>
        /// <param name="parentWindow">the window that contains this node</param>
        /// <param name="title">the string title to display when the node data is blank</param>
        /// <param name="rankInList">The zero-indexed rank of this node in an ordered list</param>
        public __x___x_xxxxx_xxxxxxxx_x(_x_xxxx___x__xx__xxxxx_ parentWindow, string title, ___xx_x___x_x_xx_xx_x_x node, int rankInList, int rankMaxCount, FileAnalyzer.____x___x__x___x mode, Action dive, Action up, Action down, Action addSibling)
        {
            // Node constructor: the text field is set to null, so the node decides the title, the
            // content and which buttons are visible.
            this.parentWindow = parentWindow;
            this.title = title;
            this._xxx____x__x__x_xxx = node;
            this._x_x_x__xxxx___x__xx___x = null;
            this.mode = mode;
            this.diveAction = dive;
            this.upAction = up;
            this.downAction = down;
            this.addSiblingAction = addSibling;
            this.rankInList = rankInList;
            this.rankMaxCount = rankMaxCount;
            // Build reads every field assigned above, so it must stay the last statement.
            this.Build();
        }

        /// <summary>
        /// Text constructor: the node is null and both ranks are -1, so Build adds no rank marking
        /// (it needs rankMaxCount &gt; 0) and hides the node-only buttons.
        /// </summary>
        public __x___x_xxxxx_xxxxxxxx_x(_x_xxxx___x__xx__xxxxx_ parentWindow, string title, string text, FileAnalyzer.____x___x__x___x mode, Action dive, Action up, Action down, Action addSibling)
        {
            this.parentWindow = parentWindow;
            this.title = title;
            this._xxx____x__x__x_xxx = null;
            this._x_x_x__xxxx___x__xx___x = text;
            this.mode = mode;
            this.diveAction = dive;
            this.upAction = up;
            this.downAction = down;
            this.addSiblingAction = addSibling;
            this.rankInList = -1;
            this.rankMaxCount = -1;
            this.Build();
        }

        /// <summary>
        /// This and the next three viewer properties are set only by their own branch of
        /// ShowContent, so at most one is non-null after Build, and Dispose disposes each of them
        /// with a null check.
        /// </summary>
        public ___x_____x____xxxxx_xxx __x_xxx_x_x____xxx_xx { get; private set; }
        public _xx_x_xx__x____x_x__x_x __xxxxx_____xx_x__xx_x { get; private set; }
        public __xxxx_xxx_x_xxxx__x_x _xxx__xxxx____x_xxx_xx { get; private set; }
        public _x__xx__xxx_xxxxxx___x __xx___x___x_xx___xxxx_x { get; private set; }
        private readonly int rankInList;
        private readonly int rankMaxCount;
        private readonly Action diveAction;
        private readonly Action upAction;
        private readonly Action downAction;
        private readonly Action addSiblingAction;
        /// <summary>
        /// Callback to run when the widget is disposed; the dive, up and down buttons set it, and
        /// Dispose clears it before running it.
        /// </summary>
        private Action actionOnDispose;
        /// <summary>
        /// String handed to the chosen viewer: the plain text, a field of the node, or the path of
        /// a temp file written in ActiveSelection mode.
        /// </summary>
        private string content;
        private Label titleLabel;
        /// <summary>
        /// Reversible XOR transform: the first four characters of key are summed into one char
        /// seed, and the character at index i is XORed with (seed + 7·i) % 0xff. The mask is always
        /// 0–254, so only the low byte of each character changes. For example, a seed of 300 gives
        /// masks 45 at i = 0 and 52 at i = 1. Applying it twice with the same key returns the
        /// input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            var chelou = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] charArray = value.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char) (charArray[i] ^ ((chelou + (i * 7)) % 0xff));
            }

            return new string(charArray);
        }
        public _x_xxx_x___xx__x___x_xx_ __x_xx_xxx___xx___xx__x_ { get; private set; }
        public ___x____x_xxxx_x__x_____ ______x_xxxxx__xxxx___x { get; private set; }
        public HBox ____xxxxx_xx___xxx_xxx__ { get; private set; }
        /// <summary>
        /// Identifier taken from the node, or null when the widget shows plain text.
        /// </summary>
        public Guid? _____x___xx__xx_xxx____ => this._xxx____x__x__x_xxx?.__x__xxxxxx__x____xxxxx;

        /// <summary>
        /// True for every text widget, because the left operand short-circuits before the node is
        /// touched; for a node widget it is true only when the node's kind is Annotation.
        /// </summary>
        private bool IsAnnotationContent => this._x_x_x__xxxx___x__xx___x != null || this._xxx____x__x__x_xxx.___xxx___xx_xxxxxx__xx_ == _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.Annotation;

        private void Build()
        {
            // Shopping mode is read from the parent window once here; it decides the title format
            // and hides the up, down, edit, toggle and dive controls.
            var isInShoppingMode = this.parentWindow._x__xx____xxxx_____xxxxx;
            this.Spacing = 0;
            // The header row is packed first, so it sits above the preview and the content viewer
            // that are packed after it.
            this.____xxxxx_xx___xxx_xxx__ = new HBox { Spacing = 0, MarginLeft = 2, MarginRight = 2 };
            this.PackStart(this.____xxxxx_xx___xxx_xxx__);
            this.AddPreview();
            string markedLine;
            if (this._xxx____x__x__x_xxx != null)
            {
                markedLine = this._xxx____x__x__x_xxx.____xx___x_xx_x__xx_xx_;

                // A LastLineWithContext node shows translated text in the label instead of its own
                // line.
                if (this._xxx____x__x__x_xxx.___xxx___xx_xxxxxx__xx_ == _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.LastLineWithContext)
                {
                    markedLine = Translator.GetText(Decode("ÐÁØÁØ§¢à\u009C±\u0082\u008D\u0094±nIaayP", "K\u0014ðM¦"), 0, false);
                }
            }
            else
            {
                markedLine = this._x_x_x__xxxx___x__xx___x;
            }

            string marking = "";
            // The marking is added only when there is more than one rank, and the rank is shown
            // one-based: rankInList 0 with rankMaxCount 3 puts 1 and 3 into the marking.
            if (this.rankMaxCount > 0)
            {
                marking = this.rankMaxCount > 1
                    ? Decode("65", "") + $"{this.rankInList + 1}" + Decode("\u007F", "7²»ª\u0002¿xt") + $"{this.rankMaxCount}" + Decode("\u0003", "")
                    : "";
            }

            // Outside shopping mode the title gets the rank marking; in shopping mode the marking
            // is left out.
            if (!isInShoppingMode)
            {
                this.titleLabel = new _x_xx___xxx___xx__xx_x(this.title + Decode("ÖÃ%", "") + markedLine + marking);
            }
            else
            {
                this.titleLabel = new _x_xx___xxx___xx__xx_x(this.title + Decode("@YN", "") + markedLine);
            }

            // The width of 200 is only a starting value, because OnBoundsChanged resizes the label
            // once the widget has bounds.
            this.titleLabel.Ellipsize = EllipsizeMode.Middle;
            this.titleLabel.ButtonPressed += this.OnTitleButtonPressed;
            this.titleLabel.WidthRequest = 200;

            var diveButton = this.CreateButton(Decode("", "5Ý\u0080=\u001BýãÝ"), null);
            // Dive does not call its callback directly: it stores it and disposes the widget, so
            // the callback runs inside Dispose before the base dispose.
            diveButton._x_x___xx_xx__x____x_xx += (sender, e) => { this.actionOnDispose = this.diveAction; this.Dispose(); };
            var addSiblingBtn = this.CreateButton(Decode("àÆØª", "1bò)\u0013\u000C\r\u000C©l]H"), Decode("", ""));
            // Add-sibling calls its callback straight away and the widget stays alive.
            addSiblingBtn._x_x___xx_xx__x____x_xx += (sender, e) => { this.addSiblingAction(); };
            var upBtn = this.CreateButton(Decode("", ""), null);
            upBtn.MarginRight = 5;
            // Up and down are greyed out when their callback is null, and their click handlers are
            // attached only when a callback exists.
            upBtn.Sensitive = this.upAction != null;
            if (this.upAction != null)
            {
                upBtn._x_x___xx_xx__x____x_xx += (sender, e) => { this.actionOnDispose = this.upAction; this.Dispose(); };
            }

            var downBtn = this.CreateButton(Decode("èÍ£»½´\u0097\u009A", ""), null);
            downBtn.Sensitive = this.downAction != null;
            if (this.downAction != null)
            {
                downBtn._x_x___xx_xx__x____x_xx += (sender, e) => { this.actionOnDispose = this.downAction; this.Dispose(); };
            }

            // Reordering applies only to node rows outside shopping mode.
            upBtn.Visible = downBtn.Visible = this._xxx____x__x__x_xxx != null && !isInShoppingMode;

            this.toggleButton = this.CreateButton(Decode("qY7+84,", "c\u009B×^´u\u0085o]°!Q\u0003"), null);
            this.toggleButton.___x____xxxx_x__xx__x_x_ = true;
            this.toggleButton.____xxxxx_xxx__xx___x_ = true;
            this.toggleButton.Visible = this._xxx____x__x__x_xxx != null;
            // The initial preview state comes from a shared setting that ___x_x___x_xxxxx_x__x__x
            // writes back, so new rows open the way the last toggle left them; the setter does
            // nothing without a node.
            this.IsPreviewVisible = _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x_____xx_xx_x__xxxxx_;
            // Clicking the toggle does not flip the preview here; it sends a command through
            // MainMenu.
            this.toggleButton._x_x___xx_xx__x____x_xx += (sender, e) => { MainMenu.__x_xxx__x______xx_x_<WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_.____x_____xx_xxxx___xxx_>().___xxxx__xx__x___x__xxx_(new _x____x____xx_x_xx_x_x_(_x_x__x_x_x__xxx__xxxxx._____x_x_x_x_xxx__x___x_)); };
            this.editButton = CreateButton(Decode("\t,\"4\u000B\u0005\u0001", "~\n©\u0016ã]De"), Decode("@bsuO@\0aT,?60+6\u001F\u001B\u000BçûäþûÖ\u0082òÙµ¡\u00A0¸®", "\u0018|túó:Ù"));
            this.editButton.MarginRight = 5;
            this.editButton.Visible = this._xxx____x__x__x_xxx != null;
            this.editButton._x_x___xx_xx__x____x_xx += (sender, e) => { MainMenu.__x_xxx__x______xx_x_<WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_.______xxxx_x__xx__x_x__>().___xxxx__xx__x___x__xxx_(new _x____x____xx_x_xx_x_x_(_x_x__x_x_x__xxx__xxxxx._____x_x_x_x_xxx__x___x_)); };
            var node = this._xxx____x__x__x_xxx;
            // LastLineWithContext rows and shopping mode hide editing, the preview toggle, the
            // preview itself and dive, even after the visibility set above.
            if (node?.___xxx___xx_xxxxxx__xx_ == _x_x_____x_xx_xx___x_x_._xxx__xx_x____x___xx_xxx.LastLineWithContext || isInShoppingMode)
            {
                this.editButton.Visible = false;
                this.toggleButton.Visible = false;
                this.IsPreviewVisible = false;
                diveButton.Visible = false;
            }

            this.____xxxxx_xx___xxx_xxx__.PackStart(diveButton);
            this.____xxxxx_xx___xxx_xxx__.PackStart(addSiblingBtn);
            this.____xxxxx_xx___xxx_xxx__.PackStart(this.titleLabel);
            if (upBtn != null)
            {
                this.____xxxxx_xx___xxx_xxx__.PackEnd(upBtn);
                this.____xxxxx_xx___xxx_xxx__.PackEnd(downBtn);
            }

            // With PackEnd the first item packed sits at the far edge, so from the right the order
            // is up, down, edit, toggle.
            this.____xxxxx_xx___xxx_xxx__.PackEnd(this.editButton);
            this.____xxxxx_xx___xxx_xxx__.PackEnd(this.toggleButton);
            // The content source is picked in this order: the plain text if present; otherwise,
            // for an Annotation node, one node field; otherwise the other node field.
            this.content = this._x_x_x__xxxx___x__xx___x != null ? this._x_x_x__xxxx___x__xx___x : this.IsAnnotationContent ? this._xxx____x__x__x_xxx.___x__x__x__xxx_xx_x_x_x : this._xxx____x__x__x_xxx.__xx__xxx__x_______xx__;

            // In ActiveSelection mode the node is resolved to a file path; when a path is found,
            // the content becomes the path of a temp JSON file built around it, and otherwise the
            // content chosen above stays.
            if (this.mode == FileAnalyzer.____x___x__x___x.ActiveSelection)
            {
                var activeFilePath = FileAnalyzer._xx_xxxxxxx__x_xxx____xx(this._xxx____x__x__x_xxx.___x__x__x__xxx_xx_x_x_x);
                if (activeFilePath != null)
                {
                    var json = this.BuildJson(activeFilePath, __xxxxxxxxxxx_x___xx.__x_x_____x_x__xx____xx_);
                    this.content = this.WriteTempFile(json);
                }
            }

            // ShowContent must run after the content and mode are final, because it reads both to
            // pick the viewer.
            this.ShowContent();
        }

        /// <summary>
        /// Acts only when the IsAnnotation viewer exists; in any other mode the null-conditional
        /// makes this a no-op.
        /// </summary>
        public void ___x_xx_x_xx_xxxxx___xxx() => this.__x_xxx_x_x____xxx_xx?._xx___xx___xx__x___x___();

        private void OnTitleButtonPressed(object sender, Xwt.ButtonEventArgs args)
        {
            // Marking the event handled stops other handlers from acting on clicks on the label.
            args.Handled = true;
            if (_xx__x__x____x_xx_x_xx_x.__x_x_____xxxx__x_x_xxx_(args))
            {
                // Text rows ignore this click; for a node row the node is given to the parent
                // window first, and the parent's flag then picks which MainMenu call follows.
                if (this._xxx____x__x__x_xxx != null)
                {
                    this.parentWindow.____x_x_x_xx_x_x_x__xxx_ = this._xxx____x__x__x_xxx;
                    if (this.parentWindow._xxx_xx_x____x__xxx__x_x)
                    {
                        MainMenu._xx_xxxx_x_x_____xx_(null);
                        return;
                    }

                    MainMenu._x_xxx____x_xx__xxx__x(null, true);
                }
            }
            else if (args.MultiplePress == 2)
            {
                if (___x__xx_x____x___x_xxx_.___x___xxxxxx_x___xxxxx_ != null)
                {
                    ___x__xx_x____x___x_xxx_.___x___xxxxxx_x___xxxxx_.__xxxxxxxxx___x__x__x_xx();
                }
            }
        }

        private __x_x_x_x_xx_xxx__xx__x CreateButton(string icon, string tooltip = null)
        {
            // When no tooltip is given, one is built from the icon string.
            if (tooltip == null)
            {
                tooltip = Decode("", "") + icon;
            }

            return new __x_x_x_x_xx_xxx__xx__x(Decode("", "") + icon + Decode("", ""), tooltip) { CanGetFocus = false };
        }

        public void _xxx_____x_x__x_xxx_xx()
        {
            // Build always assigns editButton, so this runs for any constructed row; it repeats
            // the node hand-off and MainMenu branch of OnTitleButtonPressed.
            if (this.editButton != null)
            {
                this.parentWindow.____x_x_x_xx_x_x_x__xxx_ = this._xxx____x__x__x_xxx;
                if (this.parentWindow._xxx_xx_x____x__xxx__x_x)
                {
                    MainMenu._xx_xxxx_x_x_____xx_(null);
                    return;
                }

                MainMenu._x_xxx____x_xx__xxx__x(null, true);
            }
        }

        public void ___x_x___x_xxxxx_x__x__x()
        {
            // Flips the preview and stores the new state in the shared setting that Build reads
            // for new rows.
            this.IsPreviewVisible = !this.IsPreviewVisible;
            _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x_____xx_xx_x__xxxxx_ = this.IsPreviewVisible;
        }

        private bool IsPreviewVisible
        {
            // False whenever there is no node, because no preview was created then.
            get { return (this._xxx____x__x__x_xxx != null) && this.preview.Visible; }

            set
            {
                if (this._xxx____x__x__x_xxx == null)
                {
                    return;
                }

                this.preview.Visible = value;
                // The toggle button's flag follows the preview's visibility so the two stay in
                // step.
                this.toggleButton.____xxxxx_xxx__xx___x_ = value;
            }
        }

        private string BuildJson(string rawText, string id)
        {
            // The result is plain string concatenation: decoded fragments around id, then a
            // FileAnalyzer value, then rawText, in that order.
            var root = Decode("#NYYW|u28:\u001CL\u001C\u0014âçáâøÜßßÜ®²óò®\u0086\u009E\u0084\u008An'htpPO\n\u001F\u001F59-7\u0007TW\u0015\u001FæçôèÎÝÁÒ\u0087ä", "")
                       + id
                       + Decode("k'+\u000COL", "jÕf¤Ç")
                       + FileAnalyzer._x_____x____x_x_x_x___
                       + Decode("", "")
                       + rawText
                       + Decode("®¶ÂÈÊÌ\u0082ÿå¹¬²\u008AÓ", "~j>k¯\u0019");
            return root;
        }

        private string WriteTempFile(string json)
        {
            var text = Decode("ûðÈÙÑÕ¶\u009F¹²©\u0080\u009EÝ\u0092vd", "öeEööñ\\");
            var path = _x_x__x_xx_xx_xx__xx.__x___xxx______xxx__xxx_._x_x_x_x_x___xx_x____xx(text);
            // FileMode.Create overwrites any existing file at the path, and the nested usings
            // flush and close the writer before the path is returned.
            using (var fs = File.Open(path, FileMode.Create))
            {
                using (var streamWriter = new StreamWriter(fs))
                {
                    streamWriter.WriteLine(json);
                }
            }

            // The caller stores this path as the content, so the viewer gets a file path rather
            // than the JSON itself.
            return path;
        }

        protected override void OnReallocate()
        {
            base.OnReallocate();
            // A reallocation is routed through the bounds handler so the label width is
            // recalculated in both cases.
            this.OnBoundsChanged();
        }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            if (____xx__xx_x__xx_x_xxxx_._x__x_xx_x__x___xx_xxxxx(this))
            {
                // The label takes the screen width minus room for the buttons (190 on Windows, 150
                // elsewhere), never below 0: a width of 500 on Windows gives 310, and a width of
                // 120 gives 0.
                this.titleLabel.WidthRequest = Math.Max(0, this.ScreenBounds.Width - (global::WelreLio.Common.PlatformInfo.IsWindows ? 190 : 150));
            }
        }

        /// <summary>
        /// Subscribed only in the ActiveSelectionAlmostDone branch. It asks the parent for a new
        /// mode, reloads the content from the node, removes and disposes the current viewer, and
        /// builds the next one with ShowContent.
        /// </summary>
        private void OnActiveSelectionDone(object sender, EventArgs e)
        {
            this.mode = this.parentWindow.__x_x_x_________xxxx____(this._xxx____x__x__x_xxx, this.parentWindow._x__xx____xxxx_____xxxxx);
            this.content = this._xxx____x__x__x_xxx.__xx__xxx__x_______xx__;
            this.Remove(this.__x_xx_xxx___xx___xx__x_);
            this.__x_xx_xxx___xx___xx__x_.Dispose();
            this.ShowContent();
        }

        private void ShowContent()
        {
            // Text rows have no preview, so the toggle button is disabled.
            if (this._xxx____x__x__x_xxx == null)
            {
                this.toggleButton.Sensitive = false;
            }

            // Only one branch runs for each mode, so each mode packs exactly one viewer below the
            // header and preview, and modes without a branch throw at the end.
            if (this.mode == FileAnalyzer.____x___x__x___x.ActiveSelectionAlmostDone)
            {
                this.__x_xx_xxx___xx___xx__x_ = new _x_xxx_x___xx__x___x_xx_();
                this.__x_xx_xxx___xx___xx__x_.______x__x__xxxx__x_xx_(this.content);
                this.__x_xx_xxx___xx___xx__x_.__xx_x_x____xx_xxxxxx___ += this.OnActiveSelectionDone;
                this.PackStart(this.__x_xx_xxx___xx___xx__x_, true, true);
            }
            else if (this.mode == FileAnalyzer.____x___x__x___x.IsAnnotation)
            {
                this.__x_xxx_x_x____xxx_xx = new ___x_____x____xxxxx_xxx();
                // Annotation content and other content are loaded through different methods of the
                // same viewer.
                if (this.IsAnnotationContent)
                {
                    this.__x_xxx_x_x____xxx_xx.___xx_x_xxxx_xx_x_xx__xx(this.content);
                }
                else
                {
                    this.__x_xxx_x_x____xxx_xx._x____x_xxxxx_xx__x__x(this.content);
                }

                this.PackStart(this.__x_xxx_x_x____xxx_xx, true, true);
            }
            else if (this.mode == FileAnalyzer.____x___x__x___x.Annotation)
            {
                this.__xxxxx_____xx_x__xx_x = new _xx_x_xx__x____x_x__x_x();
                this.__xxxxx_____xx_x__xx_x._x_x_x_x_x__xxx_xxx_____(this.content, this.IsAnnotationContent, ___x___x_x____x_x__x_xxx._x__xx___xx____x_x__xxx_);
                this.PackStart(this.__xxxxx_____xx_x__xx_x, true, true);
            }
            else if (this.mode == FileAnalyzer.____x___x__x___x.LastLineWithContext)
            {
                this._xxx__xxxx____x_xxx_xx = new __xxxx_xxx_x_xxxx__x_x();
                if (this.IsAnnotationContent)
                {
                    this._xxx__xxxx____x_xxx_xx._xx_xx_xx_x_xxxx_x____x_(this.content);
                }
                else
                {
                    this._xxx__xxxx____x_xxx_xx._xxx_xx_xx__xxxx__x__xx(this.content);
                }

                this.PackStart(this._xxx__xxxx____x_xxx_xx, true, true);
            }
            else if (this.mode == FileAnalyzer.____x___x__x___x.Node || this.mode == FileAnalyzer.____x___x__x___x.NodeWithContext)
            {
                // The content is treated as audio when it ends with a given suffix, compared
                // case-insensitively, and as text otherwise.
                Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_x__xxxxx___x voltaType = this.content.EndsWith(Decode("\u0004\\\\", "\u009B+\u008AØß~e^"), StringComparison.OrdinalIgnoreCase) ? Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_x__xxxxx___x.Audio : Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_x__xxxxx___x.Text;
                // Any setting other than Normal maps to Image.
                Ixlerio.__xxxx_xx_xxx__xx_xxx__ nodeType = _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.__x_xx_x___xxx_x__xxx__x == Ixlerio.__xxxx_xx_xxx__xx_xxx__.Normal ? Ixlerio.__xxxx_xx_xxx__xx_xxx__.Normal : Ixlerio.__xxxx_xx_xxx__xx_xxx__.Image;
                // Two of the flags passed here are negations: one of a value returned by the
                // parent's object and one of the parent's shopping flag.
                this.______x_xxxxx__xxxx___x = new ___x____x_xxxx_x__x_____(this.parentWindow.__x____xx__xxx__xx_xx_x_, null, voltaType, nodeType, !this.parentWindow.__x____xx__xxx__xx_xx_x_.__x_xxx___xx_x_xxx_x___x(), false, !this.parentWindow._x__xx____xxxx_____xxxxx);
                this.______x_xxxxx__xxxx___x._xxxxx_x_xxx______x_x_x(this._xxx____x__x__x_xxx);
                this.PackStart(this.______x_xxxxx__xxxx___x, true, true);
            }
            else if (this.mode == FileAnalyzer.____x___x__x___x.NodesAndLinks)
            {
                this.__xx___x___x_xx___xxxx_x = new _x__xx__xxx_xxxxxx___x();
                if (this.IsAnnotationContent)
                {
                    this.__xx___x___x_xx___xxxx_x.__xxx__xx__xxx_x__x_xx__(this.content);
                }
                else
                {
                    this.__xx___x___x_xx___xxxx_x._x_xxx__x_x__xxx_x__xxxx(this.content);
                }

                // Extra step on the new viewer, taken only when the shared setting is on.
                if (_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._____x_x___xx_xxx__xx_xx)
                {
                    this.__xx___x___x_xx___xxxx_x.__x___x___xx_xx_xxxx___x._x__x_x__x__x___x_x__xxx();
                }

                this.PackStart(this.__xx___x___x_xx___xxxx_x, true, true);
            }
            else if (this.mode == FileAnalyzer.____x___x__x___x.ActiveSelection)
            {
                this.__xxxxx_____xx_x__xx_x = new _xx_x_xx__x____x_x__x_x();
                this.__xxxxx_____xx_x__xx_x._x_x_x_x_x__xxx_xxx_____(this.content, false, ___x___x_x____x_x__x_xxx._x__xx___xx____x_x__xxx_);
                this.PackStart(this.__xxxxx_____xx_x__xx_x, true, true);
            }
            else if (this.mode == FileAnalyzer.____x___x__x___x.Shopping || this.mode == FileAnalyzer.____x___x__x___x.ShoppingRemoveMode)
            {
                // Shopping rows always show the preview (when a node exists) and the toggle is
                // disabled, so the user cannot hide it.
                this.IsPreviewVisible = true;
                this.toggleButton.Sensitive = false;

                // Content is fetched in the background only when the shared setting is on, and
                // never in ShoppingRemoveMode.
                if (_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x___xx__x____x_xx_x_xx && this.mode != FileAnalyzer.____x___x__x___x.ShoppingRemoveMode)
                {
                    string result = null;
                    Task.Run(
                        () =>
                            {
                                // .Result blocks the thread-pool thread until the call finishes; a
                                // failure there faults the task and leaves result null.
                                result = _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.____x_xxxxx_xx_xx_xxx_x(this._xxx____x__x__x_xxx.__xx__xxx__x_______xx__, 1024, 500).Result;
                            }).ContinueWith(
                        (task) =>
                            {
                                // A fault is logged, and because result stays null no viewer is
                                // added.
                                if (task.IsFaulted)
                                {
                                    Logger._xx_x___xx_xxxx_xx_x__x(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(task.Exception.ToString()));
                                }

                                if (result != null && File.Exists(result))
                                {
                                    // The viewer is created on the application thread, and the
                                    // temp file is deleted right after it has been handed to the
                                    // viewer.
                                    Application.ExecuteOnApplicationThread(
                                        () =>
                                            {
                                                this._xxx__xxxx____x_xxx_xx = new __xxxx_xxx_x_xxxx__x_x();
                                                this._xxx__xxxx____x_xxx_xx._xxx_xx_xx__xxxx__x__xx(result);
                                                this.PackStart(this._xxx__xxxx____x_xxx_xx, true, true);
                                                File.Delete(result);
                                            },
                                        true);
                                }
                            },
                        TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
            else
            {
                // Any mode without a branch above ends up here, with the mode's name added to the
                // message.
                throw new Exception(Decode("", "ð\u0010Á\u00A0\u0092") + $"{this.mode}");
            }
        }

        private void AddPreview()
        {
            // Text rows get no preview, and this is why preview can be null elsewhere.
            if (this._xxx____x__x__x_xxx != null)
            {
                this.preview = new _x____x_x_xx_xx_xxxx___x(this.parentWindow);
                this.preview._x_xxxxx__xxx_xxx__xxxx(this._xxx____x__x__x_xxx);
                // The preview has a fixed height of 100 and is packed right after the header.
                this.preview.HeightRequest = 100;
                this.PackStart(this.preview);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (this.actionOnDispose != null)
            {
                // The callback is copied and cleared before it runs, so a Dispose reached again
                // from inside the callback does not run it a second time; it runs before
                // base.Dispose while the widget is still intact.
                var actionToExecuteLast = this.actionOnDispose;
                this.actionOnDispose = null;
                actionToExecuteLast();
            }

            base.Dispose(disposing);
            // The child viewers are disposed after the base; only the ones ShowContent created are
            // non-null, and the rest are skipped.
            this.__x_xxx_x_x____xxx_xx?.Dispose();
            this.__xxxxx_____xx_x__xx_x?.Dispose();
            this._xxx__xxxx____x_xxx_xx?.Dispose();
            this.______x_xxxxx__xxxx___x?.Dispose();
            this.__xx___x___x_xx___xxxx_x?.Dispose();
            this.__x_xx_xxx___xx___xx__x_?.Dispose();
            this.preview?.Dispose();
        }
    }
}
