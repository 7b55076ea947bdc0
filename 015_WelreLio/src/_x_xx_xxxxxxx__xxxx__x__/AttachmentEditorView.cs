/*
 * Hosts a web view for an attachment address under an optional toolbar with back, forward and open
 * buttons, a draggable icon and an editable address field. Load must run before the web view
 * exists: it resets the icon, disposes any previous web view, creates and wraps a new one,
 * subscribes to its events and then assigns the address. The web view's events are marshalled onto
 * the UI thread, where UpdateControls copies its address and navigation state into the toolbar and
 * RefreshIcon reloads the icon. LayoutChildren stacks the toolbar above the web view whenever the
 * bounds change.
 */
using WelreLio.Design;
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using WelreLio._x_x_x_xx____xx__x_xx___;
    using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
    using WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____;
    using WelreLio.__xxx_x_xxxx_____x_xxx_;
    using Xwt;
    using Image = Xwt.Drawing.Image;

    public class AttachmentEditorView : Canvas {
        /// <summary>
        /// Pixel size used for the default icon and for every icon loaded by TryLoadIcon.
        /// </summary>
        private const int IconSize = 20;

        private HBox toolbar;

        /// <summary>
        /// Created anew on each Load and set to null by DisposeWebView, so handlers check it for
        /// null before use.
        /// </summary>
        private IAttachmentWebView webView;

        /// <summary>
        /// Native wrapper of webView that is added as a child of this canvas; it is disposed
        /// together with webView.
        /// </summary>
        private Widget webViewWidget;

        private _x__xxxx_x____xx_____x backButton;

        private _x__xxxx_x____xx_____x forwardButton;

        /// <summary>
        /// Small canvas holding iconView; pressing it starts a drag of the current address.
        /// </summary>
        private Canvas dragHandle;

        private ImageView iconView;

        private TextEntry addressEntry;

        /// <summary>
        /// Every toolbar button is a fixed 24 by 24 square centred vertically, with its tooltip
        /// text fetched by key.
        /// </summary>
        private static _x__xxxx_x____xx_____x CreateButton(string icon, string tooltipKey) {
            return new _x__xxxx_x____xx_____x(icon, (string)null) {
                TooltipText = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(tooltipKey, 0, false),
                WidthRequest = 24,
                HeightRequest = 24,
                VerticalPlacement = WidgetPlacement.Center
            };
        }

        /// <summary>
        /// Fallback image shown before a per-address icon loads and whenever loading one fails.
        /// </summary>
        private Image defaultIcon = Image.FromResource(Decode("","+5VÙµ·\b"))
            .WithSize(IconSize);

        /// <summary>
        /// The toolbar packs back, forward and open from the left, then an expanding spacerBox
        /// whose inner box holds the drag handle and the expanding address entry; only the toolbar
        /// is added here, the web view widget comes later from Load.
        /// </summary>
        public AttachmentEditorView() {
            this.toolbar = new HBox {
                Margin = 10,
                Spacing = 0,
                BackgroundColor = _xxxxx_x_x_xx___xxxx._xxxx_x___x__x_xx_x____x,
                HeightRequest = 28,
            };

            this.toolbar.PackStart(
                this.backButton = CreateButton(
                    BackIcon,
                    Decode("","ÙÕ=2r~Å²")));


            this.backButton.MarginLeft = 2;

            this.backButton._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) => {
                this.webView._x__x_x__xx_x_x_x_();
            };

            this.toolbar.PackStart(
                this.forwardButton = CreateButton(
                    ForwardIcon,
                    Decode(".\u0001\u0015öûêä³âÄÀÎ¡µª","Âu{¸6j@bK~*ç\u0089")));
            this.forwardButton._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) => {
                this.webView._x_xxx___xxxxxxx_xxx_x__();
            };

            _x__xxxx_x____xx_____x openButton = CreateButton(
                    OpenIcon,
                    Decode("ÆùýîÓÂÜ\u009Bî¦¬£½¬\u008E","3«í·ÜÕº³2\u007F"));
            openButton._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) => {
                this.webView.___xx__x______x______xx_();
            };
            this.toolbar.PackStart(openButton);

            // Packed with expand set to true so that this box and the address entry inside it take
            // the width the buttons leave.
            HBox spacerBox = new (){
                BackgroundColor = _xxxxx_x_x_xx___xxxx.___x_xxx___x___xx____x__,
                VerticalPlacement = WidgetPlacement.Center
            };

            this.toolbar.PackStart(spacerBox, true);

            HBox spacerVBox = new (){
                Margin = 1,
                BackgroundColor = _xxxxx_x_x_xx___xxxx.___x____xx__x______x__x_
            };

            spacerBox.PackStart(spacerVBox, true);


            this.dragHandle = new Canvas {
                WidthRequest = 20,
                HeightRequest = 20,

                MarginLeft = 2,
                MarginTop = 2,
                MarginBottom = 2,
                MarginRight = 0
            };
            this.iconView = new(this.defaultIcon);


            this.dragHandle.AddChild(this.iconView);

            this.dragHandle.ButtonPressed += (sender, e) =>
            {
                // Marked handled before the null check, so a press never passes to the parent,
                // even when there is no address to drag.
                e.Handled = true;

                if (this.webView._x_x______x__x_xxxx_xxx_ is null) {
                    return;
                }

                var drag = this.dragHandle.CreateDragOperation();

                // The drag carries only the current address string, not the loaded content.
                drag.Data.AddValue(this.webView._x_x______x__x_xxxx_xxx_);

                // The hotspot is half the image width and height, which puts the cursor at the
                // icon's centre.
                drag.SetDragImage(
                    this.iconView.Image,
                    this.iconView.Image.Width / 2,
                    this.iconView.Image.Height / 2);

                drag.AllowedActions =
                    DragDropAction.Copy |
                    DragDropAction.Move |
                    DragDropAction.Link;

                drag.Start();
            };

            spacerVBox.PackStart(this.dragHandle);


            this.addressEntry = new _______xx___xxx_xxx_x_ {
                ShowFrame = false,
                VerticalPlacement = WidgetPlacement.Center
            };
            this.addressEntry.MarginRight = 4;
            // Only Return or keypad Enter commits; a text that ParseUri cannot turn into an
            // absolute URI is replaced by the web view's current address, so the entry never keeps
            // an address that was not loaded.
            this.addressEntry.KeyReleased += (sender, e) => {
                if (e.Key == Key.Return ||
                    e.Key == Key.NumPadEnter) {
                    Uri uri = this.ParseUri(this.addressEntry.Text);

                    if (uri is not null) {
                        this.webView._x_x______x__x_xxxx_xxx_ = uri.AbsoluteUri;
                    } else {
                        this.addressEntry.Text =
                            this.webView._x_x______x__x_xxxx_xxx_;
                    }
                }
            };


            // Selecting all text runs through a callback scheduled with a delay of 150 rather than
            // straight away in the focus handler; the callback returns false to the scheduler.
            this.addressEntry.GotFocus += (sender, e) => {
                _x_xx_xxx_xxx_____x__xxx.___xx__xxxx__x_x____x(
                    150,
                    () => {
                        this.addressEntry.SelectionStart = 0;
                        this.addressEntry.SelectionLength = this.addressEntry.Text.Length;
                        return false;
                    });
            };



            spacerVBox.MarginRight = 2;
            spacerVBox.PackStart(this.addressEntry, true);

            this.AddChild(
                this.toolbar);
        }

        /// <summary>
        /// The web view and its widget are released before the base canvas is disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            this.DisposeWebView();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Address preparation order matters: a link that fails the first check and is not an
        /// existing file is rewritten first, then an existing file gets a prefix, then
        /// ReplaceTempPath substitutes its tokens before the web view receives it.
        /// </summary>
        public void Load(string link, bool showToolbar, ___x_x____xxxx___x_xxx_x source) {
            if (!__xx___xxxx__xx____xx_.__xxxx_x_xx__xx_xx__x__(link, false)
                && !File.Exists(link)) {
                link = __xx___xxxx__xx____xx_.__x_xx_xx___xx____xxx__(link);
            }

            if (this.addressEntry is not null)
                this.addressEntry.Text = link;

            this.toolbar.Visible = showToolbar;

            this.iconView.Image = this.defaultIcon.WithSize(IconSize);

            // Releases the previous web view and widget so that repeated Load calls do not pile up
            // native children.
            this.DisposeWebView();

            this.webView = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._____xx_x__x_x___x_(
                source,
                null);

            this.webViewWidget =
                Toolkit.CurrentEngine.WrapWidget(this.webView, NativeWidgetSizing.External, true);

            this.AddChild(this.webViewWidget);

            // Both event handlers post to the UI thread and then recheck webView, because
            // DisposeWebView may have set it to null before the posted callback runs.
            this.webView.
                ____x_xx___xx___xxx__ += (sender, e) => {
                    Application.Invoke(() => {
                        if (this.webView is null) { return; }
                        this.UpdateControls();
                    });
                };

            this.webView.
                _x__xx__x_xx__xx_x_xxx_x += (sender, e) => {
                    Application.Invoke(() => {
                        if (this.webView is null) { return; }
                        this.UpdateControls();

                        // The icon is refreshed only while the toolbar is shown, since iconView
                        // sits inside the toolbar.
                        if (this.toolbar.Visible) {
                            this.RefreshIcon();
                        }
                    });
                };



            if (File.Exists(link)) {
                link = Decode("Úª¦´âðÉ","\tùù¿5µUÝâ±Rk\\")
                                            + link;
            }

            link = this.ReplaceTempPath(link);

            // ensure that if the link is wrong, we fix it.
            try {
                // If assigning the address throws, the rewritten form is tried once, and only when
                // rewriting changes it; an exception from that second assignment is not caught
                // here.
                this.webView._x_x______x__x_xxxx_xxx_ = link;
            } catch (Exception) {
                if (__xx___xxxx__xx____xx_.__x_xx_xx___xx____xxx__(link)
                    != link) {
                    link = __xx___xxxx__xx____xx_.__x_xx_xx___xx____xxx__(
                        link);
                    this.webView._x_x______x__x_xxxx_xxx_ = link;
                }
            }

            if (showToolbar) {
                this.RefreshIcon();
            }

            // Lays out directly because the toolbar's visibility may have changed and the new
            // widget has no bounds yet.
            LayoutChildren();
        }

        /// <summary>
        /// Substitution happens only when the value derived from the path matches the constant,
        /// compared case-insensitively, and the static store object is non-null; otherwise the path
        /// comes back unchanged.
        /// </summary>
        private string ReplaceTempPath(string path) {
            if (__xx___xxxx__xx____xx_._xx_xx___xxx__x____x_x_(
                    __xx___xxxx__xx____xx_.______xx___x__x_x_x___(path)
                )
                .Equals(
                    Decode("", "\u008D\u009A¡\"Ú8G·Á¾"), StringComparison.InvariantCultureIgnoreCase
                )
                && _xxxx__x__x___xx_xxx____.__x____xxx_xxxx_xx_xx__ is not null) {
                Guid? storeId = _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_.______xxx__x_xx_xx__xx;

                // With no store id, string.Replace gets a null replacement and simply removes
                // every occurrence of TempToken.
                path = path.
                    Replace(
                        TempToken,
                        storeId.HasValue
                            ? __xxx_x___x_xx___x__x_.__x_xx_x__xx_xx_______x(storeId.GetValueOrDefault())
                            : null);

                path = path.
                    Replace(
                        ImageStoreToken,
                        __xxx_x___x_xx___x__x_.
                            __x_xx_x__xx_xx_______x(
                                ((_x_xx___xxxx__xx__xxxx_)_xxxx__x__x___xx_xxx____.__x____xxx_xxxx_xx_xx__).
                                    _xx__x_xx______x_x_x_.
                                    _x_xx_xxx_xx_xxx__xxxxx));
            }

            return path;
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four characters held in a char; with a seed of 300, index 0 uses 45 and index 1 uses 52.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        protected override void OnBoundsChanged() {
            this.LayoutChildren();
        }

        /// <summary>
        /// With the toolbar visible and a height of 400, the toolbar takes the top 28 and the web
        /// view gets the 372 below; with it hidden the web view gets the whole bounds.
        /// </summary>
        public void LayoutChildren() {
            var bounds = this.Bounds;

            if (this.toolbar.Visible) {
                bounds.Height = this.toolbar.HeightRequest;
                ________xxxxx_x__xx__xx.___xxxxx__x__x_xxxx(this, this.toolbar, bounds);
                // The top moves down to the toolbar's bottom and the bottom goes back to the
                // canvas bottom, leaving only the area under the toolbar.
                bounds.Top = bounds.Bottom;
                bounds.Bottom = this.Bounds.Bottom;
            }

            if (this.webViewWidget is not null) {
                ________xxxxx_x__xx__xx.___xxxxx__x__x_xxxx(this, this.webViewWidget, bounds);
            }
        }

        /// <summary>
        /// Reads webView without a null check, so callers run it only while a web view exists, as
        /// both event handlers in Load ensure.
        /// </summary>
        public void UpdateControls() {
            this.addressEntry.Text = this.webView._x_x______x__x_xxxx_xxx_;

            this.backButton.Sensitive = this.webView.__x____xx_x_____xxxxxxxx;

            this.forwardButton.Sensitive = this.webView._x__x_____x_xx__x_xx_xxx;
        }

        /// <summary>
        /// Returns null when the text is not an absolute URI either as typed or with the prefix in
        /// front, because Uri.TryCreate sets its output to null on failure.
        /// </summary>
        public Uri ParseUri(string text) {
            Uri outputUri = null;

            if (!Uri.TryCreate(text, UriKind.Absolute, out outputUri)) {
                Uri.TryCreate(
                    Decode("ÏÚÁÌùåþ", "?S6ÞëS@½\u001F§ê")
                    + text,
                    UriKind.Absolute,
                    out outputUri);
            }
            return outputUri;
        }

        /// <summary>
        /// The icon is looked up by a hash of the current address; nothing happens when there is no
        /// web view or no hash.
        /// </summary>
        public void RefreshIcon(bool fetchIfMissing = true) {
            if (this.webView is null)
                return;

            var blobStore = _x__x_x__x_xxxx________x._xx___xxxxxxx_x__x___.___x_____xxx__xx_xx__xx<ICoreBlobStore>();

            var hash = __xx___xxxx__xx____xx_.______xx___x__x_x_x___(this.webView._x_x______x__x_xxxx_xxx_);

            if (hash is null) {
                return;
            }

            var iconPath = _x__x_x__x_xxxx________x.___xx___x__xxxx____x__xx._x____xx_xx_xx_x_x_xxx_(hash);

            if (File.Exists(iconPath)) {
                if (!TryLoadIcon(iconPath)) {
                    // A file that exists but fails to load makes the blob store act on the hash,
                    // and the default image set by TryLoadIcon stays.
                    blobStore._x______xxxxxxxxx_xxxx_(hash);
                    return;
                }
            } else {
                var pendingPath = _x__x_x__x_xxxx________x.___xx___x__xxxx____x__xx._x_x___x_xx_x_xxxxxx_xx_(hash);

                // A pending file for the hash means a fetch is already under way, so nothing is
                // started.
                if (!File.Exists(pendingPath)) {
                    if (fetchIfMissing) {
                        Task.
                            Run(
                                () => {
                                    // The fetch runs on a background task, and the follow-up
                                    // RefreshIcon(false) runs on the UI thread; passing false
                                    // stops a failed fetch from starting another one in an endless
                                    // loop.
                                    _x__x_x__x_xxxx________x._xx___xxxxxxx_x__x___.___x_____xxx__xx_xx__xx<__x_x__xx____x___x___>()._xxxx_xxx___x_xx__x_x__(
                                        hash,
                                        null);

                                    Application.Invoke(() => {
                                        this.RefreshIcon(false);
                                    });
                                })
                            .
                            EnableExceptionLogging();
                    }
                }
            }
        }

        /// <summary>
        /// Any exception while loading is logged with the path and message, the default icon is
        /// restored and false is returned, so the caller sees success or failure without
        /// exceptions.
        /// </summary>
        public bool TryLoadIcon(string path) {
            try {
                this.iconView.Image = _x__x_x__x_xxxx________x._x_xx__xxxx__xx_x__xx._xx_____x___x___xx_xxx__(
                    path,
                    -1,
                    -1).WithSize(IconSize);

                return true;
            } catch (Exception ex) {
                Logger._xxxx____x_x_x___x__x_xx(
                    _____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                        Decode("","e\u0011\u0080¤SïÀ\u001B"), path, ex.Message
                    ),
                    276
                );
                this.iconView.Image = this.defaultIcon.WithSize(IconSize);
                return false;
            }
        }

        /// <summary>
        /// Can be called repeatedly, since each field is set to null once released; the widget is
        /// removed only while it is still a child.
        /// </summary>
        public void DisposeWebView() {
            if (this.webView is not null) {
                this.webView.__xx_x_xxxx_x__x_x__xx_();
                this.webView = null;
            }

            if (this.webViewWidget is not null) {
                if (this.Children.ToList().Contains(this.webViewWidget)) {
                    this.RemoveChild(this.webViewWidget);
                }

                this.webViewWidget.Dispose();
                this.webViewWidget = null;
            }
        }

        /// <summary>
        /// Null when no web view has been loaded or it has been disposed.
        /// </summary>
        public string Link {
            get {
                return this.webView?._x_x______x__x_xxxx_xxx_;
            }
        }

        public bool ToolbarVisible {
            get {
                return this.toolbar.Visible;
            }
        }


        private static readonly ILogger Logger =
            ____x_xxx__xx_x___xxx_x.GetLogger(
                Decode("n)-\r$<\r\u0005\\=åôåáóÓ\u0084óÊÞ¯£\u0083¾\u0080«\u0082\u0098\u0089uhf",""));

        private static readonly string BackIcon =
            Decode("òÅÑù°¨¹¹ð¡\u0089\u0080\u0091vf`9WHMT_2f\r$2\u0013\u0018\u0017\u000BÔèáùþÂØ\u009FúÞ¥¦ú«\u008C\u008E","U\"#\u000Cr\u008C\u0004óÒXb");

        private static readonly string ForwardIcon =
            Decode("\u0083¶\u0080®\u0081\u009Bkg>S{VGGU1f\u0006;<\u0003\u000E\u0001WÂõáâïÆØå×Ðª¯µ©Ì¯\u009F\u0085\u0089g\u007Fp5RGW","1æ\u00887EÙA'\u009C\u00A0ýÌ");

        private static readonly string ExtraIcon =
            Decode("(ëïÓêþÏÃ\u009Aÿ§º»£±\u0095Âº\u0097cnud0g^\\M2-=\u00022\u000B\u0007\u0010\u0018ò©ÁåùÍ\u0084ÁÖØ", "");

        private static readonly string OpenIcon =
            Decode("\u0086±\u0085¥\u009C\u0094\u0095j%V|SLZZLm\u0003<98\u0003\u001EZ9ðæçäû×øÜÕ\u00ADª®¤ó¶\u008E\u009E\u0096`l!fsC", "G\u0094C³í»\u007F\u0003Ì5ÛÈjP");

        /// <summary>
        /// Placeholders that ReplaceTempPath swaps for store-specific values in an address.
        /// </summary>
        public static readonly string TempToken = Decode("\u0082±¸·«^OZ_Y{","kÂîÀ¦èÚ\u0097©");
        public static readonly string ImageStoreToken =
            Decode("wmd|\r\u0005\r\u001E5.**","Kä\u0002p\u000B\u001Bam_\u007F");
    }
}
