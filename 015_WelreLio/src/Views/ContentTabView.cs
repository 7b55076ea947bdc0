using System;
using System.IO;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Core;
using WelreLio.Data;
using WelreLio.Views.Commands;
using CalsaVia.Windows;
using Ixlerio.Controls;

namespace WelreLio.Views
{
    /// <summary>
    /// ContentTabView
    /// </summary>
    public class ContentTabView : Xwt.VBox
    {
        #region Fields

        /// <summary>
        /// View model.
        /// </summary>
        public readonly WelreLio.Core.ContentViewModel ViewModel;
        /// <summary>
        /// Source file, used when there is no view model.
        /// </summary>
        public readonly string SourceFile;
        /// <summary>
        /// Title prefix.
        /// </summary>
        private readonly string titlePrefix;
        /// <summary>
        /// The view content type.
        /// </summary>
        private WelreLio.Core.ContentItem.ContentType contentType;
        /// <summary>
        /// Parent tab view.
        /// </summary>
        private readonly ContentTabsView parentView;

        /// <summary>
        /// Image view.
        /// </summary>
        private ThoughtImageView imageView;
        /// <summary>
        /// Image toggle link.
        /// </summary>
        private PressLink imageLink;
        /// <summary>
        /// Find link.
        /// </summary>
        private PressLink findLink;

        /// <summary>
        /// The page index.
        /// </summary>
        private readonly int pageIndex;
        /// <summary>
        /// The page count.
        /// </summary>
        private readonly int pageCount;

        /// <summary>
        /// Action to apply when the back button is pressed.
        /// </summary>
        private readonly System.Action backAction;

        /// <summary>
        /// Action to apply when the open button is pressed.
        /// </summary>
        private readonly System.Action openAction;

        /// <summary>
        /// Action to apply when edit actions are pressed.
        /// </summary>
        private readonly System.Action editAction;

        /// <summary>
        /// Action to apply when the delete button is pressed.
        /// </summary>
        private readonly System.Action deleteAction;

        /// <summary>
        /// Optional action to apply when this view is disposed.
        /// </summary>
        private System.Action disposeAction;

        /// <summary>
        /// Location of the content to show.
        /// </summary>
        private string contentPath;

        /// <summary>
        /// Title label.
        /// </summary>
        private Xwt.Label titleLabel;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the tab.
        /// </summary>
        /// <value>the tab</value>
        public WheelContentPane WheelView
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the note view.
        /// </summary>
        /// <value>the note view</value>
        public NotePane NoteView
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the text editor.
        /// </summary>
        /// <value>the text editor</value>
        public TextFilePane TextEditor
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the file editor.
        /// </summary>
        /// <value>the file view</value>
        public FilePane FileEditor
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the directory view.
        /// </summary>
        /// <value>the directory view</value>
        public DirectoryPane DirectoryEditor
        {
            get;
            private set;
        }

        #endregion

        #region Methods
        private static string Unscramble(string text, string key) { char xor = (char)(key[0] + key[1] + key[2] + key[3]); var chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ ((xor + i * 7) % 255)); } return new string(chars); }

        /// <summary>
        /// Gets the HTML view.
        /// </summary>
        /// <value>the HTML view</value>
        public HtmlNotePane HtmlView
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the file ID of the shown item.
        /// </summary>
        /// <value>The file ID</value>
        public System.Nullable<System.Guid> FileId
        {
            get
            {
                return ViewModel?.FileId;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentTabView"/> class.
        /// </summary>
        /// <param name="parent">Parent</param>
        /// <param name="prefix">Title prefix</param>
        /// <param name="viewModel">View model</param>
        /// <param name="index">Page index</param>
        /// <param name="count">Page count</param>
        /// <param name="type">Content type</param>
        /// <param name="onBack">Action to call when the back button is pressed</param>
        /// <param name="onOpen">Action to call when the open button is pressed</param>
        /// <param name="onEdit">Action to call when edit actions are pressed</param>
        /// <param name="onDelete">Action to call when the delete button is pressed</param>
        public ContentTabView(ContentTabsView parent, string prefix, WelreLio.Core.ContentViewModel viewModel, int index, int count, WelreLio.Core.ContentItem.ContentType type, System.Action onBack, System.Action onOpen, System.Action onEdit, System.Action onDelete)
        {
            this.parentView = parent;
            this.titlePrefix = prefix;
            this.ViewModel = viewModel;
            this.SourceFile = null;
            this.contentType = type;
            this.backAction = onBack;
            this.openAction = onOpen;
            this.editAction = onEdit;
            this.deleteAction = onDelete;
            this.pageIndex = index;
            this.pageCount = count;
            Build();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentTabView"/> class.
        /// </summary>
        /// <param name="parent">Parent</param>
        /// <param name="prefix">Title prefix</param>
        /// <param name="sourceFile">Source file</param>
        /// <param name="type">Content type</param>
        /// <param name="onBack">Action to call when the back button is pressed</param>
        /// <param name="onOpen">Action to call when the open button is pressed</param>
        /// <param name="onEdit">Action to call when edit actions are pressed</param>
        /// <param name="onDelete">Action to call when the delete button is pressed</param>
        public ContentTabView(ContentTabsView parent, string prefix, string sourceFile, WelreLio.Core.ContentItem.ContentType type, System.Action onBack, System.Action onOpen, System.Action onEdit, System.Action onDelete)
        {
            this.parentView = parent;
            this.titlePrefix = prefix;
            this.ViewModel = null;
            this.SourceFile = sourceFile;
            this.contentType = type;
            this.backAction = onBack;
            this.openAction = onOpen;
            this.editAction = onEdit;
            this.deleteAction = onDelete;
            this.pageIndex = -1;
            this.pageCount = -1;
            Build();
        }

        /// <summary>
        /// Gets a value indicating whether this view shows a local item.
        /// </summary>
        /// <value><c>true</c> if it is a local item; otherwise, <c>false</c>.</value>
        private bool IsLocalItem {
            get {
                return SourceFile != null || ViewModel.Kind == WelreLio.Core.ContentSource.SourceKind.LocalFile;
            }
        }

        /// <summary>
        /// Gets the title pane.
        /// </summary>
        /// <value>The title pane.</value>
        public Xwt.HBox TitlePane
        {
            get;
            private set;
        }

        /// <summary>
        /// Builds the view.
        /// </summary>
        void Build() {
			var readOnly = this.parentView.IsReadOnly;
            Spacing = 0;

            TitlePane = new HBox {
                Spacing = 0,
                MarginLeft	= 2,
                MarginRight = 2
            };

            PackStart (TitlePane);

            // Image
            SetupImage();

            // Title.
            string subTitle;
            if (ViewModel != null)
            {
                subTitle = ViewModel.Name;

                if (ViewModel.Kind == WelreLio.Core.ContentSource.SourceKind.Desktop) 
				{
					subTitle = WelreLio.Core.Strings.Translate (Unscramble ("ô¥´½´»\u0086Ä¸\u0095a`k\\rmEE]L", "²]w2\u0086µ"));
				}
            }
            else
            {
                subTitle = SourceFile;
            }

            string pageNumber = "";
			if (this.pageCount > 0) {
				pageNumber = this.pageCount > 1 ? (Unscramble ("\u0099è", "é\u0087\u00AD\u009AXyÛO±") + (this.pageIndex + 1).ToString () + Unscramble ("\t", "I¢8\u0002ú¼þ^D\u001Eö")+ this.pageCount.ToString ()
				                                 + Unscramble ("÷", "\u00A0Öíy\u0093ôð_í ")) : "";
			}

            if (!readOnly) {
				titleLabel = new TitleLabel (titlePrefix + Unscramble ("^»¬", "Þ8±µs¼ºOHg") + subTitle + pageNumber);
			} else {
				titleLabel = new TitleLabel (titlePrefix + Unscramble ("¯¨½", "") + subTitle);
			}

            titleLabel.Ellipsize = EllipsizeMode.Middle;
            titleLabel.ButtonPressed += OnTitlePressed;

            titleLabel.WidthRequest = 200d;

            var back = CreateLink(Unscramble("nXT1,", ""));
            back.Pressed += (sender, e) =>
            {
                this.disposeAction = this.backAction;
                this.Dispose();
            };

            var forward = CreateLink(Unscramble("aEY-", "ÌÞ\\&\u009E\u0001"), Unscramble("", "/¥zÆh~ü"));
            forward.Pressed += (sender, e) =>
            {
                this.deleteAction();
            };

            var open = CreateLink(Unscramble("\u008F\u00AD·¢", "õ¦\u0083¡X"));
            open.MarginRight = 5;
            open.Sensitive = this.openAction != null;
            if (this.openAction != null)
            {
                open.Pressed += (sender, e) =>
                {
                    this.disposeAction = this.openAction;
                    this.Dispose();
                };
            }

            var edit = CreateLink(Unscramble("bK%1':)\u0010", "/îð#¶Ë)4Uh¢"));
            edit.Sensitive = this.editAction != null;
            if (this.editAction != null)
            {
                edit.Pressed += (sender, e) =>
                {
                    this.disposeAction = this.editAction;
                    this.Dispose();
                };
            }

            open.Visible = edit.Visible = this.ViewModel != null && !readOnly;
            this.imageLink = CreateLink(Unscramble("¿f~pqsU", ""));
            imageLink.IsToggle = true;
            imageLink.IsActive = true;
            imageLink.Visible = this.ViewModel != null;
            this.ImageVisible = App.Settings.ShowImages;
            imageLink.Pressed += (sender, e) =>
            {
                Shell.Resolve<ToggleImageCommand>().Execute(
                   new CommandArgs(CommandSource.ContentTab));
            };

            findLink = CreateLink(Unscramble("ÅèæðÏÉÝ", "{lu'Y`Ù"), Unscramble("\u00160\u0001\u000B\u0001\u0012R×âþíøÎÙäÉ\u00AD¹µ¥ª\u008C\u0089\u0080ÔCjd~qK_", "§h|Å;Ù\n{cÈ¡"));
            findLink.MarginRight = 5;
            findLink.Visible = this.ViewModel != null;
            findLink.Pressed += (sender, e) =>
            {
                Shell.Resolve<FindCommand>().Execute(
                   new CommandArgs(CommandSource.ContentTab));
            };

            if ((this.ViewModel != null && this.ViewModel.Kind == WelreLio.Core.ContentSource.SourceKind.Desktop)
                || readOnly)
            {
                // Don't let desktop item be findable, and don't allow find of recently opened while in source panel.
                findLink.Visible = false;
                imageLink.Visible = false;
                this.ImageVisible = false;

                back.Visible = false;
            }

            TitlePane.PackStart (back);
            TitlePane.PackStart (forward);
            TitlePane.PackStart (titleLabel);

            if (edit != null)
            {
                TitlePane.PackEnd (open);
                TitlePane.PackEnd (edit);
            }

            TitlePane.PackEnd(findLink);
            TitlePane.PackEnd(imageLink);

            // Content view.
            this.contentPath = this.SourceFile != null ? this.SourceFile
                : this.IsLocalItem ? this.ViewModel.LocalPath
                        : this.ViewModel.Location;

			if (this.contentType == WelreLio.Core.ContentItem.ContentType.WebLink) {
                string externalPath = WelreLio.Core.ContentItem.GetExternalPath (this.ViewModel.LocalPath);

                if (externalPath != null)
				{
                    string externalHtml = this.GetFindLink (externalPath, ExternalLink.ClassName);
                    this.contentPath = SaveExternalHtml (externalHtml);
                }
            }

            // Setup response.
            UpdateContent ();
        }

        /// <summary>
        /// Reload the content.
        /// </summary>
        public void Reload()
        {
            WheelView?.Reload();
        }

        /// <summary>
        /// Button pressed.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">event arguments</param>
        void OnTitlePressed(object sender , Xwt.ButtonEventArgs args)
        {
            args.Handled = true;
            if (MouseHelper.IsSingleClick(args))
            {
                if (ViewModel != null)
                {
                    parentView.SelectedViewModel = ViewModel;

                    if (parentView.IsSourcePanel)
                    {
                        Shell.ActivateInSource (null);
                    }
                    else
                    {
                        Shell.ActivateThought (null, true);
                    }
                }
            }
            else if (args.MultiplePress == 2)
            {
                if (MainWindow.Current != null)
                {
                    MainWindow.Current.ToggleMaximize ();
                }
            }
        }

        /// <summary>
        /// Create a link button.
        /// </summary>
        /// <returns>The link.</returns>
        /// <param name="content">Content.</param>
        /// <param name="uri">URI</param>
        PressLink CreateLink(string content , string uri = null)
        {
            if (uri == null) {
                uri = Unscramble ("\u0080¥¼µ¾\u0088\u0089Úºw~p{wKHZOl", "") + content;
            }
            return new PressLink (Unscramble("", "") + content + Unscramble("4QFH", ""), uri) {
                CanGetFocus = false
            };
        }
        /// <summary>
        /// Open the wheel.
        /// </summary>
        public void OpenWheel()
        {
            if (this.findLink != null)
            {
                parentView.SelectedViewModel = ViewModel;

                if (parentView.IsSourcePanel)
                {
                    Shell.ActivateInSource (null);
                }
                else
                {
                    Shell.ActivateThought (null, true);
                }
            }
        }

        /// <summary>
        /// Toggles the image view.
        /// </summary>
        public void ToggleImage()
        {
            this.ImageVisible = !this.ImageVisible;
            App.Settings.ShowImages = this.ImageVisible;
        }
        private bool ImageVisible
        {
            get
            {
                if (ViewModel == null) 
                {
                    return false;
                }
                return imageView.Visible;
            }
            set
            {
                if (ViewModel == null) 
                {
                    return;
                }
                imageView.Visible = value;
                imageLink.IsActive = value;
            }
        }

        /// <summary>
        /// Gets the find link for an item.
        /// </summary>
        /// <returns>The find link.</returns>
        /// <param name="externalPath">The external path of the item.</param>
        /// <param name="className">Class name.</param>
        string GetFindLink(string className , string externalPath)
        {
            return Unscramble("", "\u0099Ýýô¹e[±\u0096h") + externalPath + Unscramble("°âìÉ\u0084\u0091", "") + WelreLio.Core.ContentItem.Scheme + Unscramble("", "\u0082µ\u0090g6Ò") + className + Unscramble("\u0080ì¨¾¼¦ØÑÛ\u0093wg}&", "¨¡Ä\u00AD»ã´tL\u0080Àp");
        }

        /// <summary>
        /// Saves some html to generate a web-link for an external item.
        /// </summary>
        /// <param name="html">Html to save</param>
        /// <returns>The external link is now, which points to some local HTML we just saved.</returns>
        string SaveExternalHtml(string html)
        {
            var subfolderPath = Unscramble("'$<-\u0005\t\u001A#\u0015æýôê±ÎÙÙ", "");
            var tempHtmlFile	= App.Paths.GetTempFile (subfolderPath);

            using (FileStream fs = File.Open (tempHtmlFile, FileMode.Create)) {
                using (StreamWriter writer = new StreamWriter (fs)) {
                    writer.WriteLine (html);
                };
            };

            return tempHtmlFile;
        }

        protected override void OnReallocate()
        {
            base.OnReallocate();
            OnBoundsChanged();
        }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged(); 
            if (WidgetUtil.IsShown(this))
            {
                titleLabel.WidthRequest = Math.Max(0, ScreenBounds.Width - (WelreLio.Core.PlatformInfo.IsMac ? 190 : 150));
            }
        }

        /// <summary>
        /// Handles the directory view contents changing.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">event arguments</param>
        void OnDirectoryChanged (object sender , System.EventArgs e)
        {
            this.contentType = this.parentView.GetContentType (this.ViewModel , this.parentView.IsReadOnly);
            this.contentPath = this.ViewModel.Location;
            // Refresh the content pane.
            base.Remove (this.DirectoryEditor);
            DirectoryEditor.Dispose ();
            UpdateContent ();
        }

        // Updates the content.
        void UpdateContent ()
        {
            if (ViewModel == null)
            {
                imageLink.Sensitive = false;
            }

            if (this.contentType == WelreLio.Core.ContentItem.ContentType.Directory)
            {
                this.DirectoryEditor = new DirectoryPane ();
                DirectoryEditor.Load (this.contentPath);
                DirectoryEditor.ContentsChanged += OnDirectoryChanged;
                base.PackStart (DirectoryEditor , true , true);
            }
            else if (this.contentType == WelreLio.Core.ContentItem.ContentType.WheelContent)
            {
                this.WheelView = new WheelContentPane ();

                if (this.IsLocalItem)
                {
                    this.WheelView.LoadLocal (this.contentPath);
                }
                else
                {
                    this.WheelView.Load (this.contentPath);
                }

                base.PackStart (this.WheelView , true , true);
            }
            else if (this.contentType == WelreLio.Core.ContentItem.ContentType.Note)
            {
                this.NoteView = new NotePane ();
                this.NoteView.Load (this.contentPath , this.IsLocalItem , NoteDisplay.Embedded);

                base.PackStart (this.NoteView , true , true);
            }
            else if (this.contentType == WelreLio.Core.ContentItem.ContentType.TextFile)
            {
                this.TextEditor = new TextFilePane ();

                if (this.IsLocalItem)
                {
                    this.TextEditor.LoadLocal (this.contentPath);
                }
                else
                {
                    this.TextEditor.Load (this.contentPath);
                }

                base.PackStart (this.TextEditor , true , true);
            }
            else if (this.contentType == WelreLio.Core.ContentItem.ContentType.HtmlWheel || this.contentType == WelreLio.Core.ContentItem.ContentType.MarkdownWheel)
            {
                var format = this.contentPath.EndsWith (Unscramble ("&br" , "") , StringComparison.OrdinalIgnoreCase) ? Ixlerio.Documents.DocumentFormat.Markdown
                         : Ixlerio.Documents.DocumentFormat.Html;

                var displayMode = App.Settings.DisplayStyle == Ixlerio.DisplayStyle.Classic ? Ixlerio.DisplayStyle.Classic : Ixlerio.DisplayStyle.Modern;

                this.HtmlView = new HtmlNotePane (this.parentView.Brain , null , format , displayMode , !((WelreLio.Data.LocalBrain)this.parentView.Brain).IsLocked () , false , !this.parentView.IsReadOnly);

                this.HtmlView.Load (this.ViewModel);

                base.PackStart (HtmlView , true , true);
            }
            else if (this.contentType == WelreLio.Core.ContentItem.ContentType.File)
            {
                this.FileEditor = new FilePane ();

                if (this.IsLocalItem)
                {
                    this.FileEditor.LoadLocal (this.contentPath);
                }
                else
                {
                    this.FileEditor.Load (this.contentPath);
                }

                if (App.Settings.ExpandFiles)
                {
                    FileEditor.Viewer.Expand ();
                }

                base.PackStart (FileEditor , true , true);
            }
            else if (this.contentType == WelreLio.Core.ContentItem.ContentType.WebLink)
            {
                this.NoteView = new NotePane ();
                this.NoteView.Load (this.contentPath , false , NoteDisplay.Embedded);

                base.PackStart (this.NoteView , true , true);
            }
            else if (this.contentType == WelreLio.Core.ContentItem.ContentType.Blank || this.contentType == WelreLio.Core.ContentItem.ContentType.Broken)
            {
                this.ImageVisible = true;

                this.imageLink.Sensitive = false;
                if (App.Settings.ShowPreviews && this.contentType != WelreLio.Core.ContentItem.ContentType.Broken)
                {
                    string tempPath = null;
                    Task.Run(() =>
                    {
                        tempPath = App.Previews.CreatePreviewAsync(this.ViewModel.Location, 1024, 500).Result;
                    }).ContinueWith(task =>
                    {

                        if (task.IsFaulted)
                        {
                            Log.Error(WelreLio.Sys.Logging.LogMessage.Format(task.Exception.ToString()));
                        }

                        if (tempPath != null && File.Exists(tempPath))
                        {
                            Xwt.Application.ExecuteOnApplicationThread(() =>
                            {
                                this.TextEditor = new TextFilePane();
                                this.TextEditor.Load(tempPath);
                                PackStart(this.TextEditor, true, true);
                                File.Delete(tempPath);
                            }, true);
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());

                }
            }
            else
            {
                throw new Exception (Unscramble (".ììèçûÆØÖÞá\u0098½³«\u008D\u008E\u0085¸b|fys\u001E\u000B" , "öR·zØí\u0086\u0089B") + this.contentType);
            }
        }

        /// <summary>
        /// Setup the title image.
        /// </summary>
        void SetupImage()
        {
            if (this.ViewModel != null)
            {
                this.imageView = new ThoughtImageView (this.parentView);
                this.imageView.Load (this.ViewModel);
                this.imageView.HeightRequest = 100;

                base.PackStart(this.imageView);
            }
        }

        #endregion

        /// <summary>
        /// Releases all resource used by the <see cref="T:WelreLio.Views.ContentTabView"/> object.
        /// </summary>
        /// <param name="disposing"><see langword="true"/> to release both managed and unmanaged resources; <see langword="false"/> to releases only unmanaged resources.</param>
        protected override void Dispose (bool disposing) {
            if (this.disposeAction != null) {
                System.Action theAction = this.disposeAction;
                this.disposeAction = null;
                theAction();
            }

            base.Dispose (disposing);

            WheelView?.Dispose ();
            NoteView?.Dispose ();
            TextEditor?.Dispose ();
            HtmlView?.Dispose ();
            FileEditor?.Dispose ();
            DirectoryEditor?.Dispose ();
            imageView?.Dispose ();
        }
        private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(Unscramble ("¬hbLg}JD\u001F|Z5& 4\u0012G1\u0003\näïû÷ÄÆÛæÏ¡½»¼\u0097\u0082\u009C", ""));
    }
}
