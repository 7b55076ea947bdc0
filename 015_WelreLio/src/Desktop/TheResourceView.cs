/*
 * Shows one resource, or a bare path, as a vertical stack of a title bar, an optional preview
 * strip and one viewer chosen by viewerKind. Both constructors store their arguments and call
 * BuildLayout, which builds the buttons, works out the location to show and then calls
 * CreateViewer. The open, delete and refresh buttons store their callback in pendingAction and
 * call Dispose, which runs that callback once before tearing down the widgets. A download viewer
 * is swapped for the real viewer once its download completes, and generic documents may get an
 * image preview that a background conversion adds later on the application thread.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Children are packed in the order title bar, preview, viewer, so that is their top-to-bottom
    /// order.
    /// </summary>
    public class TheResourceView : VBox
    {
        /// <summary>
        /// Can be null
        /// </summary>
        public readonly TheResource Resource;
        public readonly string ResourcePath;
        private readonly string title;
        /// <summary>
        /// Not readonly because OnDownloadCompleted picks a new kind once the download finishes.
        /// </summary>
        private ResourceViewers.ViewerKind viewerKind;
        private readonly TheResourceViewContext context;
        private ResourcePreview preview;
        private ImageButton previewButton;
        private ImageButton showChildDepthButton;
        /// <summary>
        /// Zero-based position among siblings; the path constructor sets this and childCount to -1,
        /// which hides the title counter.
        /// </summary>
        private readonly int childIndex;
        private readonly int childCount;
        private readonly Action openAction;
        private readonly Action deleteAction;
        private readonly Action refreshAction;
        private readonly Action jumpAction;
        /// <summary>
        /// Set by a button handler just before Dispose, and taken and cleared inside Dispose.
        /// </summary>
        private Action pendingAction;
        /// <summary>
        /// What the viewer loads. BuildLayout may replace it with a temporary HTML file for online
        /// video, and OnDownloadCompleted replaces it with the resource's FilePath.
        /// </summary>
        private string location;
        private Label titleLabel;

        public PdfViewer PdfViewer { get; private set; }

        public WebViewer WebViewer { get; private set; }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four characters cut to a char. For a seed of 300 the masks are 45, 52 and 59 for i = 0,
        /// 1 and 2. The mask stays between 0 and 254, so only the low byte changes, and applying
        /// the same key twice gives back the input. The key must have at least four characters,
        /// since indexes 0 to 3 are read.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so the modulo applies to the mask before the XOR.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public ImageViewer ImageViewer { get; private set; }

        public MediaViewer MediaViewer { get; private set; }

        public DownloadViewer DownloadViewer { get; private set; }

        public DocumentEditor DocumentEditor { get; private set; }

        /// <summary>
        /// Null for views built from a path.
        /// </summary>
        public Guid? ResourceId
        {
            get
            {
                return Resource?.Id;
            }
        }

        /// <summary>
        /// BuildLayout runs last because it reads every field set above.
        /// </summary>
        public TheResourceView(TheResourceViewContext context, string title, TheResource res, int childIndex, int childCount, ResourceViewers.ViewerKind viewerKind, Action onOpen, Action onDelete, Action onRefresh, Action onJump)
        {
            this.context = context;
            this.title = title;
            Resource = res;
            ResourcePath = null;
            this.viewerKind = viewerKind;
            openAction = onOpen;
            deleteAction = onDelete;
            refreshAction = onRefresh;
            jumpAction = onJump;
            this.childIndex = childIndex;
            this.childCount = childCount;

            BuildLayout();
        }

        public TheResourceView(TheResourceViewContext context, string title, string resPath, ResourceViewers.ViewerKind viewerKind, Action onOpen, Action onDelete, Action onRefresh, Action onJump)
        {
            this.context = context;
            this.title = title;
            Resource = null;
            ResourcePath = resPath;
            this.viewerKind = viewerKind;
            openAction = onOpen;
            deleteAction = onDelete;
            refreshAction = onRefresh;
            jumpAction = onJump;
            childIndex = -1;
            childCount = -1;

            BuildLayout();
        }

        /// <summary>
        /// For a path view the first test short-circuits, so Resource is read only when it is
        /// non-null.
        /// </summary>
        private bool IsLink
        {
            get
            {
                return ResourcePath != null || Resource.Type == TheResourceType.Url;
            }
        }

        public HBox TitleBar { get; private set; }

        /// <summary>
        /// CreatePreview runs after the title bar is packed so the preview sits between it and the
        /// viewer. PreviewVisible is assigned only after previewButton exists, because its setter
        /// writes previewButton.IsChecked.
        /// </summary>
        private void BuildLayout()
        {
            bool compact = context.IsCompact;

            base.Spacing = 0;

            TitleBar = new HBox
            {
                Spacing = 0,
                MarginLeft = 2,
                MarginRight = 2
            };
            base.PackStart(TitleBar);
            CreatePreview();

            string name;
            if (Resource != null)
            {
                name = Resource.Name;
                // A Notes resource shows localized text instead of its own name.
                if (Resource.Type == TheResourceType.Notes)
                    name = Localization.GetText(Decode("Ûø×ØÓÞ¥é\u0087¸½\u0084\u008F¸\u0096Nhzpo", "ó\u008FT¾iAd"), 0, false);
            }
            else
            {
                name = ResourcePath;
            }

            string counter = "";
            // The counter appears only when childCount is above 1. For example, childIndex 2 and
            // childCount 5 show 3 and 5 between the decoded separators.
            if (childCount > 0)
            {
                counter = childCount > 1
                    ? $"{Decode("L[", "Pø9éÇ")}{childIndex + 1}{Decode("p", "")}{childCount}{Decode("Ç", "´«ü\u0091ó·Y3")}"
                    : "";
            }

            // Compact mode drops the counter and joins title and name with a different separator.
            if (!compact)
                titleLabel = new ClickableLabel(title + Decode("ùÞÇ", "") + name + counter);
            else
                titleLabel = new ClickableLabel(title + Decode("\"70", "_Ezâ\u009D5") + name);
            titleLabel.Ellipsize = EllipsizeMode.Middle;
            titleLabel.ButtonPressed += OnTitleButtonPressed;
            titleLabel.WidthRequest = 200;

            var openButton = CreateButton(Decode("", ""), null);
            // The open action is not called here; it runs inside Dispose, so the view is torn down
            // as part of opening.
            openButton.Clicked += (sender, e) =>
            {
                pendingAction = openAction;
                Dispose();
            };

            var jumpButton = CreateButton(Decode("Cc\u007FO", ""), Decode("QvMJO[Xm\u000B%,>\u0005\u0005\u0019\u001Eìý¾ØîÀÂòÎµ©¬¾°\u0081\u0085\u0086", "\u007F¢¸7ðêr¹"));
            // Unlike the other buttons, jumping calls its callback at once and leaves the view
            // alive.
            jumpButton.Clicked += (sender, e) => { jumpAction(); };

            var deleteButton = CreateButton(Decode("ùÛ½¸", ""), null);
            deleteButton.MarginRight = 5;
            // Without a delete callback the button is disabled and no handler is attached; the
            // refresh button below follows the same rule.
            deleteButton.Sensitive = deleteAction != null;
            if (deleteAction != null)
            {
                deleteButton.Clicked += (sender, e) =>
                {
                    pendingAction = deleteAction;
                    Dispose();
                };
            }

            var upButton = CreateButton(Decode("", "éÌ\r\u0083#±\u0007,"), null);
            upButton.Sensitive = refreshAction != null;
            if (refreshAction != null)
            {
                upButton.Clicked += (sender, e) =>
                {
                    pendingAction = refreshAction;
                    Dispose();
                };
            }
            // Delete and refresh are shown only for resource views outside compact mode.
            deleteButton.Visible = upButton.Visible = Resource != null && !compact;

            previewButton = CreateButton(Decode("_G]Q^R6", "Ða È\u0084H"), null);
            previewButton.IsToggle = true;
            previewButton.IsChecked = true;
            previewButton.Visible = Resource != null;

            // The initial state comes from settings. Clicking only publishes a TogglePreviewEvent,
            // and this view's preview changes only through TogglePreview.
            PreviewVisible = DesktopServices.Settings.ShowResourcePreview;
            previewButton.Clicked += (sender, e) => { AppController.GetEvent<Events.TogglePreviewEvent>().Publish(new ResourceEventArgs(ResourceScope.Current)); };

            showChildDepthButton = CreateButton(Decode("àËÛßÒª¸", ""), Decode("", "fsE\u008C{£\"°\u0090"));
            showChildDepthButton.MarginRight = 5;
            showChildDepthButton.Visible = Resource != null;
            showChildDepthButton.Clicked += (sender, e) => { AppController.GetEvent<Events.ShowChildDepthEvent>().Publish(new ResourceEventArgs(ResourceScope.Current)); };

            bool isNotes = Resource != null && Resource.Type == TheResourceType.Notes;
            // Notes and compact views hide the tree-depth, preview and open buttons and force the
            // preview off.
            if (isNotes || compact)
            {
                showChildDepthButton.Visible = false;
                previewButton.Visible = false;
                PreviewVisible = false;
                openButton.Visible = false;
            }

            // PackStart fills from the left and PackEnd from the right, so deleteButton ends up
            // rightmost with upButton, showChildDepthButton and previewButton to its left.
            TitleBar.PackStart(openButton);
            TitleBar.PackStart(jumpButton);
            TitleBar.PackStart(titleLabel);
            TitleBar.PackEnd(deleteButton);
            TitleBar.PackEnd(upButton);
            TitleBar.PackEnd(showChildDepthButton);
            TitleBar.PackEnd(previewButton);

            // Path views show the path, links their Location, and other resources their FilePath.
            location = ResourcePath != null ? ResourcePath : IsLink ? Resource.Location : Resource.FilePath;
            // When a video id is found, the viewer gets a local HTML page that embeds the player;
            // otherwise location keeps the Location chosen above.
            if (viewerKind == ResourceViewers.ViewerKind.OnlineVideo)
            {
                string videoId = ResourceViewers.GetVideoId(Resource.Location);
                if (videoId != null)
                {
                    string html = BuildVideoHtml(videoId, WebSettings.PlayerOrigin);
                    location = WriteTempHtml(html);
                }
            }

            CreateViewer();
        }

        public void Print()
        {
            PdfViewer?.Print();
        }

        private void OnTitleButtonPressed(object sender, ButtonEventArgs e)
        {
            // Marked handled for every press so the label never passes it on.
            e.Handled = true;
            // A single click selects the resource in the shared context and opens it in a window
            // or panel as context.OpenInWindow says; a path view ignores it. A double click
            // toggles full screen when a main window exists.
            if (InputHelper.IsSingleClick(e))
            {
                if (Resource != null)
                {
                    context.SelectedResource = Resource;
                    if (context.OpenInWindow)
                        AppController.ShowResourceWindow(null);
                    else
                        AppController.ShowResourcePanel(null, true);
                }
            }
            else if (e.MultiplePress == 2 && MainWindow.Current != null)
            {
                MainWindow.Current.ToggleFullScreen();
            }
        }

        /// <summary>
        /// With no tooltip given, one is built from the button name, and the image name is the name
        /// wrapped in a decoded prefix and suffix.
        /// </summary>
        private ImageButton CreateButton(string name, string tooltip = null)
        {
            if (tooltip == null)
                tooltip = Decode("", "\n]\u0015\u0014") + name;
            return new ImageButton(Decode("cV \u000E!;\u0008\u0006A2\u0018÷àæöÐ\u0089çØÝ¤¯¢ö\u009E\u0092\u0099\u0095\u0098kgtvkv_QM+,'y", "e\u0010¥\u001C'Ã") + name + Decode("&\u007Fxz", ""), tooltip)
            {
                CanGetFocus = false
            };
        }

        public void ShowResource()
        {
            // showChildDepthButton is assigned in BuildLayout, so this check passes once
            // construction is done. Unlike the title click, Resource is not checked, so a path
            // view stores null as the selected resource.
            if (showChildDepthButton != null)
            {
                context.SelectedResource = Resource;
                if (context.OpenInWindow)
                    AppController.ShowResourceWindow(null);
                else
                    AppController.ShowResourcePanel(null, true);
            }
        }

        /// <summary>
        /// The new state is saved as the default for later views. In a path view the setter does
        /// nothing and the getter stays false, so false is saved.
        /// </summary>
        public void TogglePreview()
        {
            PreviewVisible = !PreviewVisible;
            DesktopServices.Settings.ShowResourcePreview = PreviewVisible;
        }

        /// <summary>
        /// The preview exists only for resource views, so both accessors do nothing without a
        /// Resource.
        /// </summary>
        private bool PreviewVisible
        {
            get
            {
                if (Resource == null)
                    return false;
                return preview.Visible;
            }
            set
            {
                if (Resource == null)
                    return;
                preview.Visible = value;
                previewButton.IsChecked = value;
            }
        }

        /// <summary>
        /// Joins decoded HTML fragments around the player origin, the embed host and the video id.
        /// </summary>
        private string BuildVideoHtml(string videoId, string origin)
        {
            return Decode("\u001EADZR{p15\u0005\u0011O\u0019\u0013çäüíÅßÚØÙ\u00AD¿ìÿ\u00AD\u0083\u0099\u0081\u0089m*wysUH\u000F\u001Cb:$.2\0QT\u0018àëäñïËÞÜÝúç", "ùÏ°§fÐD¦\u0005G«")
                + origin
                + Decode("x*\u0014\u0001\\Y", "")
                + ResourceViewers.VideoEmbedHost
                + Decode("\u0091\u0093úè\u00AD·¾\u008F\u008C\u0080\u0096tfk;nMQW\u0003`u~%$CXA\u0008\u0007½\u00ADöúÁÂ×ÅÑ°¢·÷\u0093\u008D\u009F\u0093\u009Cq63tN\u0005]SM!*&b@\u0005\u000F\u0016\u0017äøþíñÂ\u0080ÄÔ±\u00A0¤¾±\u008BÖÓ\u0099ggdrl\u0005OVT5-=m}\t\n\0\u001Eéé´µ¬ÓÒ\u008A\u009F\u0081", "\u008B6¼5òDÓ\u008F\t»")
                + videoId
                + Decode("", "");
        }

        private string WriteTempHtml(string html)
        {
            // The name is the same on every call, so each call asks GetTempPath for the same name,
            // and FileMode.Create overwrites any file already at the returned path.
            string fileName = Decode("", "");
            string path = DesktopServices.TempFiles.GetTempPath(fileName);
            using (FileStream stream = File.Open(path, FileMode.Create))
            using (StreamWriter writer = new StreamWriter(stream))
            {
                writer.WriteLine(html);
            }
            return path;
        }

        protected override void OnReallocate()
        {
            // Forwarding here recomputes the title width on reallocation as well as on bounds
            // changes.
            base.OnReallocate();
            OnBoundsChanged();
        }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            if (WidgetHelper.IsShown(this))
            {
                // Leaves 190 pixels on Mac and 150 elsewhere for the buttons, never below zero. An
                // 800-pixel-wide view on Windows gives a 650-pixel label, and a 100-pixel view
                // gives 0.
                titleLabel.WidthRequest = Math.Max(0, base.ScreenBounds.Width - (Platform.IsMac ? 190 : 150));
            }
        }

        /// <summary>
        /// Picks the kind again through the context, points location at the downloaded FilePath,
        /// removes and disposes the download viewer, and lets CreateViewer pack the new viewer at
        /// the bottom.
        /// </summary>
        private void OnDownloadCompleted(object sender, EventArgs e)
        {
            viewerKind = context.GetViewerKind(Resource, context.IsCompact);
            location = Resource.FilePath;

            base.Remove(DownloadViewer);
            DownloadViewer.Dispose();

            CreateViewer();
        }

        /// <summary>
        /// Each branch builds one viewer, packs it to fill the remaining space and returns. Generic
        /// and Unsupported kinds rely on the preview instead, and any other kind throws with the
        /// kind's name.
        /// </summary>
        private void CreateViewer()
        {
            // Path views have no preview to toggle.
            if (Resource == null)
                previewButton.Sensitive = false;

            if (viewerKind == ResourceViewers.ViewerKind.Download)
            {
                DownloadViewer = new DownloadViewer();
                DownloadViewer.SetLocation(location);
                DownloadViewer.Completed += OnDownloadCompleted;
                base.PackStart(DownloadViewer, true, true);
                return;
            }

            if (viewerKind == ResourceViewers.ViewerKind.Pdf)
            {
                PdfViewer = new PdfViewer();
                // Links are loaded by address and everything else as a local file; the image and
                // media branches choose the same way.
                if (IsLink)
                    PdfViewer.LoadLink(location);
                else
                    PdfViewer.LoadFile(location);
                base.PackStart(PdfViewer, true, true);
                return;
            }

            if (viewerKind == ResourceViewers.ViewerKind.Web)
            {
                WebViewer = new WebViewer();
                WebViewer.Navigate(location, IsLink, BrowserMode.Embedded);
                base.PackStart(WebViewer, true, true);
                return;
            }

            if (viewerKind == ResourceViewers.ViewerKind.Image)
            {
                ImageViewer = new ImageViewer();
                if (IsLink)
                    ImageViewer.LoadLink(location);
                else
                    ImageViewer.LoadFile(location);
                base.PackStart(ImageViewer, true, true);
                return;
            }

            if (viewerKind == ResourceViewers.ViewerKind.Document || viewerKind == ResourceViewers.ViewerKind.Text)
            {
                // The format follows the file's extension. A None toolbar setting stays None, and
                // every other setting becomes Full.
                var format = location.EndsWith(Decode("_\u0015\u001B", "s\u0010\u0012ÛzLãX"), StringComparison.OrdinalIgnoreCase)
                    ? Ixlerio.Documents.DocumentFormat.Markdown
                    : Ixlerio.Documents.DocumentFormat.RichText;
                var toolbar = DesktopServices.Settings.EditorToolbar == Ixlerio.EditorToolbar.None
                    ? Ixlerio.EditorToolbar.None
                    : Ixlerio.EditorToolbar.Full;
                // The editor is editable unless the brain is read-only, and it loads the resource
                // itself rather than location.
                DocumentEditor = new DocumentEditor(context.Brain, null, format, toolbar, !context.Brain.IsReadOnly(), false, !context.IsCompact);
                DocumentEditor.LoadResource(Resource);
                base.PackStart(DocumentEditor, true, true);
                return;
            }

            if (viewerKind == ResourceViewers.ViewerKind.Media)
            {
                MediaViewer = new MediaViewer();
                if (IsLink)
                    MediaViewer.LoadLink(location);
                else
                    MediaViewer.LoadFile(location);
                // Playback starts at once only when the AutoPlayMedia setting is on.
                if (DesktopServices.Settings.AutoPlayMedia)
                    MediaViewer.Player.Play();
                base.PackStart(MediaViewer, true, true);
                return;
            }

            if (viewerKind == ResourceViewers.ViewerKind.OnlineVideo)
            {
                WebViewer = new WebViewer();
                // Passes false for the link flag whichever location BuildLayout chose.
                WebViewer.Navigate(location, false, BrowserMode.Embedded);
                base.PackStart(WebViewer, true, true);
                return;
            }

            if (viewerKind == ResourceViewers.ViewerKind.Generic || viewerKind == ResourceViewers.ViewerKind.Unsupported)
            {
                // These kinds always show the preview and lock its button, so it cannot be hidden.
                PreviewVisible = true;
                previewButton.Sensitive = false;
                // Only Generic resources are converted, and only when the ConvertDocumentPreviews
                // setting is on.
                if (DesktopServices.Settings.ConvertDocumentPreviews && viewerKind != ResourceViewers.ViewerKind.Unsupported)
                {
                    string convertedPath = null;
                    // The conversion is awaited with .Result on a thread-pool thread, and the
                    // continuation runs on the synchronization context current when CreateViewer
                    // was called.
                    Task.Run(new Action(() =>
                    {
                        convertedPath = DesktopServices.DocumentConverter.ConvertToImageAsync(Resource.FilePath, 1024, 500L).Result;
                    }))
                    .ContinueWith(task =>
                    {
                        // A failed conversion is only logged; convertedPath stays null, so no
                        // image is added.
                        if (task.IsFaulted)
                            Logger.Error(LogMessage.Format(task.Exception.ToString()));

                        if (convertedPath != null && File.Exists(convertedPath))
                        {
                            // The image viewer is added last, below anything already packed, and
                            // the converted file is deleted right after LoadFile returns.
                            Application.ExecuteOnApplicationThread(() =>
                            {
                                ImageViewer = new ImageViewer();
                                ImageViewer.LoadFile(convertedPath);
                                PackStart(ImageViewer, true, true);
                                File.Delete(convertedPath);
                            }, true);
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
            else
            {
                throw new Exception(Decode("ßÿýçÖÈ×Ï§\u00ADð\u0087¬\u0080\u009A\u009A\u009FuHscwJB\t\u001A", "¤Ø\u0083\u0089ë") + $"{viewerKind}");
            }
        }

        private void CreatePreview()
        {
            // Only resource views get the 100-pixel preview strip.
            if (Resource != null)
            {
                preview = new ResourcePreview(context);
                preview.SetResource(Resource);
                preview.HeightRequest = 100;
                base.PackStart(preview);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The action is cleared before it runs, so a Dispose call made from within it does not
            // run it again. It runs before any widget is disposed.
            if (pendingAction != null)
            {
                Action action = pendingAction;
                pendingAction = null;
                action();
            }
            base.Dispose(disposing);
            // Each viewer is disposed only if it was created; a download followed by its real
            // viewer, or a preview image, can leave more than one set.
            PdfViewer?.Dispose();
            WebViewer?.Dispose();
            ImageViewer?.Dispose();
            DocumentEditor?.Dispose();
            MediaViewer?.Dispose();
            DownloadViewer?.Dispose();
            preview?.Dispose();
        }

        readonly static ILogger Logger = LogManager.GetLogger(Decode("", "ßc\u0006M?"));
    }
}
