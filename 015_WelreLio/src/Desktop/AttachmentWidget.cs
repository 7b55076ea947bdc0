/*
 * Shows an attachment in an embedded web view under an optional toolbar with back, forward and
 * open-externally buttons, a draggable icon and an editable address field. Load creates a new web
 * view through the factory, wraps it as a native child widget and subscribes to its navigation
 * events; those events are marshalled to the UI thread and refresh the toolbar. LayoutChildren
 * stacks the toolbar at its requested height and gives the remaining bounds to the web view.
 * UpdateIcon looks for the current URL's file in local storage, then in the cache, and downloads
 * it in the background when it is absent. ReleaseWebView must run before a new view replaces the
 * old one and on dispose.
 */
namespace WelreLio.Desktop
{
    using Ixlerio;
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using WelreLio;
    using WelreLio.Client;
    using WelreLio.Core;
    using WelreLio.Core.Storage;
    using WelreLio.Sys;
    using WelreLio.Sys.Logging;
    using Xwt;
    using Xwt.Drawing;

    public class AttachmentWidget : Canvas
    {
        private const int IconSize = 20;
        private HBox toolbar;
        private IAttachmentWebView webView;
        private Widget webViewWidget;
        private MyButton backButton;
        private MyButton forwardButton;
        private Canvas iconCanvas;
        private ImageView iconView;
        private TextEntry addressEntry;
        /// <summary>
        /// Every toolbar button is 24 by 24, vertically centred, with localized tooltip text.
        /// </summary>
        private static MyButton CreateButton(string icon, string tooltip)
        {
            return new MyButton(icon, null) { TooltipText = Localizer.GetText(tooltip, 0, false), WidthRequest = 24, HeightRequest = 24, VerticalPlacement = WidgetPlacement.Center };
        }

        private Image defaultIcon = Image.FromResource(Decode("¤\u009F\u009BD\u007FurL\u0007tRM.8<*O!\u0002\u0017\u001Aáø¼ØÄÃïÁÈ¢©¹µº\u0088\u0099Ú¬fh?hqA", "]ß\u009F\u0014+©{#")).WithSize(20);
        public AttachmentWidget()
        {
            toolbar = new HBox { Margin = 10, Spacing = 0, BackgroundColor = Styles.ToolbarBackground, HeightRequest = 28 };
            backButton = CreateButton(BackIcon, Decode("", "¡!\u0097Õ\u0082["));
            backButton.MarginLeft = 2;
            // The handlers read the webView field when clicked, so they act on whichever view the
            // latest Load created.
            backButton.Clicked += (sender, args) => this.webView.GoBack();
            toolbar.PackStart(backButton);
            forwardButton = CreateButton(ForwardIcon, Decode("Ax~olC_\u001A}-;'6,\u0001", ">¼\u0095r·¿GÃ"));
            forwardButton.Clicked += (sender, args) => this.webView.GoForward();
            toolbar.PackStart(forwardButton);
            var browseAttachmentButton = CreateButton(BrowseIcon, Decode("", "ç{iÌ\u0012Ij\u0083Õy"));
            browseAttachmentButton.Clicked += (sender, args) => this.webView.OpenExternal();
            toolbar.PackStart(browseAttachmentButton);
            // The spacer supplies the border colour and the inner box's one-unit margin lets it
            // show as a thin frame around the icon and address field.
            var spacer = new HBox { BackgroundColor = Styles.AddressBorder, VerticalPlacement = WidgetPlacement.Center };
            toolbar.PackStart(spacer, true);
            var fileTextEntryBorder = new HBox { Margin = 1, BackgroundColor = Styles.AddressBackground };
            spacer.PackStart(fileTextEntryBorder, true);
            iconCanvas = new Canvas {
                    WidthRequest = 20,
                    HeightRequest = 20,
                    MarginLeft = 2,
                    MarginTop = 2,
                    MarginBottom = 2,
                    MarginRight = 0
                };
            iconView = new ImageView(defaultIcon);
            iconCanvas.AddChild(iconView);
            // Pressing the icon starts a drag carrying the current URL, using the icon as the drag
            // image centred under the pointer; with no URL nothing is dragged.
            iconCanvas.ButtonPressed += (sender, args) =>
            {
                args.Handled = true;
                if (this.webView.Url != null)
                    {
                        var dragOperation = this.iconCanvas.CreateDragOperation();
                        dragOperation.Data.AddValue(this.webView.Url);
                        dragOperation.SetDragImage(this.iconView.Image, this.iconView.Image.Width / 2, iconView.Image.Height / 2);
                        dragOperation.AllowedActions = DragDropAction.All;
                        dragOperation.Start();
                    }
            };
            fileTextEntryBorder.PackStart(iconCanvas);
            addressEntry = new FileTextEntry { ShowFrame = false, VerticalPlacement = WidgetPlacement.Center, MarginRight = 4 };
            // On Return or keypad Enter, text that parses as an absolute URI navigates the view;
            // anything else is replaced by the view's current URL.
            addressEntry.KeyReleased += (sender, args) =>
            {
                if (args.Key == Key.Return || args.Key == Key.NumPadEnter)
                    {
                        var uri = this.ParseUri(this.addressEntry.Text);
                        if (uri != null)
                        {
                            this.webView.Url = uri.AbsoluteUri;
                        }
                        else
                        {
                            // Update to current file name, which resets to the original if bogus
                            this.addressEntry.Text = this.webView.Url;
                        }
                    }
            };
            // The whole text is selected 150 ms after focus arrives, not inside the focus handler
            // itself.
            addressEntry.GotFocus += (sender, args) => UiTimer.Schedule(150, () =>
            {
                this.addressEntry.SelectionStart = 0;
                this.addressEntry.SelectionLength = this.addressEntry.Text.Length;
                return false;
            });
            fileTextEntryBorder.MarginRight = 2;
            fileTextEntryBorder.PackStart(addressEntry, true);
            AddChild(toolbar);
        }
        protected override void Dispose(bool disposing)
        {
            // The web view is released before the base disposal so the native view and its wrapper
            // do not outlive this canvas.
            this.ReleaseWebView();
            base.Dispose(disposing);
        }
        /// <summary>
        /// A URL that is neither a valid URI nor an existing file is escaped first. The steps run
        /// in order: address text, toolbar visibility, icon reset, release of the old view,
        /// creation and attachment of the new one, event subscriptions, and only then navigation.
        /// </summary>
        public void Load(string url, bool showToolbar, AttachmentHost host)
        {
            if (!(UriHelper.IsValid(url, false) || File.Exists(url)))
                url = UriHelper.Escape(url);
            if (this.addressEntry != null)
                this.addressEntry.Text = url;
            toolbar.Visible = showToolbar;
            iconView.Image = defaultIcon.WithSize(20);
            this.ReleaseWebView();
            this.webView = AppServices.WebViewFactory.Create(host, null);
            this.webViewWidget = Toolkit.CurrentEngine.WrapWidget(this.webView, NativeWidgetSizing.External);
            AddChild(this.webViewWidget);
            this.webView.Navigated += (sender, args) => Application.Invoke(() =>
            {
                // The view may have been released between the event firing and this queued
                // callback, so a null field means there is nothing to update.
                if (this.webView == null)
                    return;
                this.UpdateToolbar();
            });
            this.webView.LoadCompleted += (sender, args) => Application.Invoke(() =>
            {
                if (this.webView == null)
                    return;
                this.UpdateToolbar();
                if (toolbar.Visible)
                    this.UpdateIcon();
            });
            // An existing local file path gets a prefix before placeholders are replaced.
            if (File.Exists(url))
                url = Decode("", "") + url;
            url = this.ReplacePlaceholders(url);
            try
            {
                this.webView.Url = url;
            }
            catch (Exception)
            {
                // If navigation throws, it is retried once with the escaped URL, but only when
                // escaping changes it; otherwise the failure is ignored.
                if (UriHelper.Escape(url) != url)
                {
                    url = UriHelper.Escape(url);
                    this.webView.Url = url;
                }
            }
            if (showToolbar)
                this.UpdateIcon();
            this.LayoutChildren();
        }

        /// <summary>
        /// Substitution happens only when the path's extension matches one extension
        /// (case-insensitive) and a session is current. With no selection, the selection
        /// placeholder is replaced by null, which removes it from the string.
        /// </summary>
        private string ReplacePlaceholders(string url)
        {
            if (UriHelper.GetExtension(UriHelper.GetPath(url)).Equals(Decode(".pdf't+.lug$-", "&3y\u008A\u009C\u0001ºòk")
                  , StringComparison.InvariantCultureIgnoreCase) && BrainSession.Current != null)
            {
                var selectionId = BrainSession.Selection.Id;
                url = url.Replace(SelectionIdPlaceholder, selectionId.HasValue ? GuidText.Format(selectionId.Value) : null);
                url = url.Replace(BrainIdPlaceholder, GuidText.Format(BrainSession.Current.Info.Id));
            }
            return url;
        }

        protected override void OnBoundsChanged()
        {
            this.LayoutChildren();
        }
        /// <summary>
        /// Example: bounds from 0 to 400 with a visible 28-high toolbar give the toolbar 0 to 28
        /// and the web view 28 to 400; with the toolbar hidden the web view gets all 400.
        /// </summary>
        public void LayoutChildren()
        {
            var b = this.Bounds;
            if (toolbar.Visible)
            {
                b.Height = toolbar.HeightRequest;
                SetChildBounds(toolbar, b);
                b.Top = b.Bottom;
                b.Bottom = this.Bounds.Bottom;
            }
            if (webViewWidget != null)
                SetChildBounds(webViewWidget, b);
        }
        public void UpdateToolbar()
        {
            // Uses webView without a null check; the event callbacks that call it check first.
            addressEntry.Text = webView.Url;
            backButton.Sensitive = webView.CanGoBack;
            forwardButton.Sensitive = webView.CanGoForward;
        }
        public Uri ParseUri(string text)
        {
            // Text that is not already an absolute URI is retried with a fixed prefix; if both
            // attempts fail the result is null.
            if (!Uri.TryCreate(text, UriKind.Absolute, out var uri))
            {
                Uri.TryCreate(Decode("ÇÂÉ´ñýö", "+ÜDcÏ\u001FÌò") + text, UriKind.Absolute, out uri);
            }
            return uri;
        }
        /// <summary>
        /// The download flag stops a loop: after a background download, the method reruns once with
        /// download false so a failed download does not start another.
        /// </summary>
        public void UpdateIcon(bool download = true)
        {
            if (webView == null)
            {
                return;
            }

            var blobStore = AppServices.Locator.Get<ICoreBlobStore>();
            var name = UriHelper.GetPath(webView.Url);

            if (name == null)
            {
                return;
            }

            var localFileSystemPath = AppServices.Paths.GetLocalPath(name);

            if (File.Exists(localFileSystemPath))
            {
                // A local file that exists but cannot be loaded as an image makes the blob store
                // refresh that name.
                if (TryLoadIcon(localFileSystemPath) == false)
                    blobStore.Refresh(name);
            }
            else
            {
                localFileSystemPath = AppServices.Paths.GetCachePath(name);
                if (File.Exists(localFileSystemPath) == false && download)
                {
                    // The download runs on the thread pool with its exceptions logged; the
                    // follow-up icon update is marshalled back to the UI thread.
                    TaskLogging.EnableExceptionLogging(Task.Run(() =>
                    {
                        AppServices.Locator.Get<IAttachmentDownloader>().Download(name, null);
                        Application.Invoke(() =>
                        {
                            UpdateIcon(false);
                        });
                    }));
                }
            }
        }
        public bool TryLoadIcon(string path)
        {
            try
            {
                // Any image-loading exception is logged with the path and message, and the default
                // icon is shown.
                iconView.Image = AppServices.Images.Load(path, -1, -1).WithSize(20);
                return true;
            }
            catch (Exception e)
            {
                AttachmentWidget.Log.Error(LogText.Format(Decode("sE'.\"-\t\u0008\0U\u001Fâÿöðë\u0086ÚÜÒ®¬ð»±\u0084\u0088\u009A\u0094e)yz\u007FBI\u0013Aq5uv}F\u0010C\u0004¢", "8æLÊ\u0098Åc\u0098å¾"), path, e.Message));
            }
            iconView.Image = defaultIcon.WithSize(20);
            return false;
        }
        /// <summary>
        /// Can be called repeatedly; clearing both fields lets queued callbacks see that the view
        /// is gone.
        /// </summary>
        public void ReleaseWebView()
        {
            if (webView != null)
            {
                webView.Release();
                webView = null;
            }
            if (webViewWidget != null)
            {
                // The widget is removed only if it is still a child, and it is disposed either
                // way.
                if (this.Children.ToList().Contains(webViewWidget))
                    this.RemoveChild(webViewWidget);
                this.webViewWidget.Dispose();
                webViewWidget = null;
            }
        }
        /// <summary>
        /// Null when no view has been loaded or after release.
        /// </summary>
        public string CurrentUrl { get { return this.webView == null ? null : this.webView.Url; } }
        public bool IsToolbarVisible => this.toolbar.Visible;

        /// <summary>
        /// The seed is the sum of the key's first four characters, truncated to 16 bits by the char
        /// cast, so the key must have at least four characters. Because % binds tighter than ^,
        /// each character is XORed with (seed + 7·index) mod 255; for seed 100, index 2 uses 114.
        /// Applying the same key twice restores the input.
        /// </summary>
        private static string Decode(string data, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = data.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        private static readonly ILogger Log =
            LogManager.GetLogger(Decode("", ""));
        private static readonly string BackIcon = Decode("", "B\n8Åèx\u0096");

        private static readonly string ForwardIcon = Decode("½\u0098\u0092¼tl}u\u000CmUDU1##t(\u0005\u000E\u0011\u0018÷¥ÐëÏÐÝÐÎ\u0097¥¾´½\u0087\u009FÚ½lxfymB\u0003DU%", "");

        private static readonly string ExtraIcon = Decode("", "º\u0007\u0013Ar,ÈÔ¾");
        private static readonly string BrowseIcon = Decode("(ëïÓêþÏÃ\u009Aÿ§º»£±\u0095Âº\u0097cnud0g^\\M2-=\u00022\u000B\u0007\u0010\u0018ò©ÜððÌËÕ\u0096Ï¨ª", "xR\u0010¡S,Ìn\u008CìR$µg\u0081");
        /// <summary>
        /// Tokens that ReplacePlaceholders swaps for the current selection id and brain id.
        /// </summary>
        public static readonly string SelectionIdPlaceholder = Decode("", "\u00A0°êTú\u0012o#!é");
        public static readonly string BrainIdPlaceholder = Decode("¼¨£¹IIQRIjnn", "è¿æT^Àò´\u0004");

    }
}
