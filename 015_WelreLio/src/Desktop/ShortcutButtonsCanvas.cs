/*
 * Shows a panel for creating file attachments from templates, with a sign-in prompt in its place
 * when the user is signed out. A static template list and list store are shared by every instance:
 * RefreshTemplates creates the templates folder if needed, reloads the templates when the folder's
 * entries change, and refills the store on the UI thread. SetAttachmentSource builds the tab view,
 * binds the list to that store and picks the sign-in box or the tabs. A click on a list row copies
 * the chosen template, or makes an empty file, into a fresh temp folder, attaches it, and opens it
 * once its upload finishes.
 */
using System;
using System.Linq;
using System.Text;

namespace WelreLio.Desktop
{

    public class ShortcutButtonsCanvas : Xwt.Canvas
    {
        /// <summary>
        /// False until SetAttachmentSource first builds the child widgets; until then tabView is
        /// null.
        /// </summary>
        private bool initialized = false;

        private WelreLio.Desktop.Panels.TemplateBrainPanel templatePanel;

        private WelreLio.Engine.IBrain brain;
        private AttachmentsPanel attachmentsPanel;
        private WelreLio.Common.Attachments.IAttachmentSource attachmentSource;

        public const int TabViewWidth = 450;

        /// <summary>
        /// A current tab this narrow or narrower makes SetAttachmentSource rebuild all the child
        /// widgets.
        /// </summary>
        private const double MinimumTabWidth = 60;

        private TabView tabView;
        private const int IconSize = 16;

        /// <summary>
        /// Static, so every rebuild in any instance replaces it, and OnListButton reads rows from
        /// the list built last.
        /// </summary>
        private static Xwt.ListView templateList;

        /// <summary>
        /// Loaded on the first FillStore and reused after that.
        /// </summary>
        private static Xwt.Drawing.Image defaultIcon;

        private static bool folderCreated = false;
        /// <summary>
        /// Set after the first FillStore; icons are fetched there only while this is false.
        /// </summary>
        private static bool storeFilled = false;
        private static readonly WelreLio.Diagnostics.Logging.ILogger Log = WelreLio.Diagnostics.Logging.LogManager.GetLogger(App.GetString(-1556682565));
        /// <summary>
        /// Null until the first RefreshTemplates; row lookups in OnListButton depend on it.
        /// </summary>
        private static System.Collections.Generic.List<FileTemplate> templates = null;

        private static Xwt.DataField<Xwt.Drawing.Image> iconField = new Xwt.DataField<Xwt.Drawing.Image>();
        private static Xwt.DataField<string> nameField = new Xwt.DataField<string>();

        private static Xwt.DataField<string> extensionField = new Xwt.DataField<string>();
        /// <summary>
        /// One store holds icon, name and extension per row, and every list binds to it, so a
        /// refill shows in all instances.
        /// </summary>
        private static Xwt.ListStore store = new Xwt.ListStore(new Xwt.IDataField[] { iconField, nameField, extensionField });
        /// <summary>
        /// Folder entry list from the last check; null makes the first check report a change.
        /// </summary>
        private static string folderSignature = null;
        private static object SyncRoot = new object();
        private Xwt.HBox signInBox;
        private System.Action beforeCreate;
        private System.EventHandler stateChanged;

        public WelreLio.Desktop.Panels.TemplateBrainPanel TemplatePanel
        {
            get
            {
                if (tabView == null)
                {
                    return null;
                }
                // Only the tab at index 1 is checked, and its child must be a TemplateBrainPanel;
                // in every other case the result is null.
                if (tabView.GetTabs().Count >= 2 && tabView.GetTabs()[1].Child is WelreLio.Desktop.Panels.TemplateBrainPanel)
                {
                    return (WelreLio.Desktop.Panels.TemplateBrainPanel)tabView.GetTabs()[1].Child;
                }
                return null;
            }
        }

        /// <summary>
        /// Only stores its arguments and sets the margin; no child widgets exist until
        /// SetAttachmentSource.
        /// </summary>
        public ShortcutButtonsCanvas(WelreLio.Engine.IBrain brain, AttachmentsPanel attachmentsPanel, System.Action beforeCreate)
        {
            this.brain = brain;
            this.attachmentsPanel = attachmentsPanel;
            this.beforeCreate = beforeCreate;
            base.Margin = 20;
        }

        private static void EnsureTemplatesFolder()
        {
            folderCreated = true;
            System.IO.Directory.CreateDirectory(App.Folders.GetTemplatesFolder());
        }

        private static System.Collections.Generic.List<FileTemplate> LoadTemplates()
        {
            IFileTypeAccessor fileTypes = App.Services.Get<IFileTypeAccessor>();
            System.Collections.Generic.List<FileTemplate> result = new System.Collections.Generic.List<FileTemplate>();
            // Lists files and subfolders at the top level only; both kinds can become templates.
            System.Collections.Generic.List<string> entries = new System.Collections.Generic.List<string>(System.IO.Directory.GetFileSystemEntries(App.Folders.GetTemplatesFolder()));
            result = new System.Collections.Generic.List<FileTemplate>();
            foreach (string entry in entries)
            {
                // Skips any entry whose file name starts with the decoded prefix.
                if (!System.IO.Path.GetFileName(entry).StartsWith(Decode("+", "RØ!¸Â\u001A"), System.StringComparison.InvariantCulture))
                {
                    string extension = System.IO.Path.GetExtension(entry);
                    string name = System.IO.Path.GetFileName(entry);
                    Xwt.Drawing.Image icon = null;
                    // When icons load in the background, each icon is fetched here. Otherwise
                    // FillStore fetches them on its first run.
                    if (WelreLio.Common.Platform.LoadIconsInBackground)
                    {
                        icon = App.Icons.GetFileIcon(entry, default(System.Nullable<int>));
                    }
                    result.Add(new FileTemplate(extension, name, icon, entry));
                }
            }
            // User templates, when present, get a leading label row and a trailing null-named row,
            // which IsSeparator treats as a separator. A second label row and the default
            // templates follow.
            if (entries.Any())
            {
                result.Insert(0, new FileTemplate(null, WelreLio.Common.Texts.Translate(App.GetText(0), 0, false), null, null));
                result.Add(new FileTemplate(null, null, null, null));
            }
            result.Add(new FileTemplate(null, WelreLio.Common.Texts.Translate(App.GetText(0), 0, false), null, null));
            foreach (FileTemplate template in fileTypes.GetDefaultTemplates())
            {
                result.Add(template);
            }
            return result;
        }

        private static void FillStore()
        {
            if (defaultIcon == null)
            {
                defaultIcon = App.Icons.Load(Decode("/êìÒåÿÌÂ\u009Dþ¤»¤¢²\u0094Å»\u0094`oje3eOVx43/64\u000E\u000F\u001F\u000CQÀäøþ\u008CÙÞÐ", "\"ü\":X\u0082>"));
            }
            store.Clear();
            foreach (FileTemplate template in templates)
            {
                int row = store.AddRow();
                try
                {
                    // Icons are fetched here only on the first fill, so later fills keep whatever
                    // Icon each template already holds.
                    if (!storeFilled && !WelreLio.Common.Platform.LoadIconsInBackground)
                    {
                        template.Icon = App.Icons.GetFileIcon(template.Path, default(System.Nullable<int>));
                    }
                    if (IsSeparator(template.Name))
                    {
                        // A null name selects the first icon; other separator names select the
                        // second.
                        store.SetValue(row, iconField, template.Name == null ? App.Icons.Load(Decode("\t\u000C\u000E0\u000Báîà»ØÆÙÚÌÐ¶ã\u009D¶\u0083\u008E\u0095\u0084ÐDx`oMGC\u0019P*%>;\u0006\rA\u0006\u0013ã", "stõ\u007F$\u000C|c©Zò¨")) : App.Icons.Load(Decode("\u00A0\u0093fHcyvH\u0003p^1\"$8.K%\u001E\u001Bæíü¸ÉÍÆ×Õ©©«û\u0098\u0082\u0093ß\u0088n`", "FÇ\u0010Ö\u0096ßWmC`")));
                    }
                    else if (template.Icon != null)
                    {
                        store.SetValue(row, iconField, template.Icon.WithBoxSize(16));
                    }
                    else
                    {
                        store.SetValue(row, iconField, defaultIcon.WithBoxSize(16));
                    }
                }
                catch (System.Exception ex)
                {
                    // A failure while fetching or setting an icon is only logged, and the row
                    // still gets its name and extension below.
                    Log.Warn(WelreLio.Diagnostics.Logging.LogMessage.Format(Decode("gIFZX k&6@\u000B\u0001\u0014\u0018£ãò÷ñ\u0086ËÛÉâ½µº®\u0089\u008D\u0087\u009F\"", "©\u0087¼3³") + template.Path + Decode("ÊÜØ", "éI8\u007FÞ\u000C±N(\u0011\u0089Þ¢~ª¢¦") + ex.Message));
                }
                store.SetValue(row, nameField, template.Name);
                store.SetValue(row, extensionField, template.Extension);
            }
            storeFilled = true;
        }

        /// <summary>
        /// Concatenates every top-level entry path, each followed by the same suffix, and compares
        /// the result with the cached signature. A change also replaces the cache, so the next call
        /// reports no change.
        /// </summary>
        private static bool TemplatesFolderChanged()
        {
            StringBuilder signature = new StringBuilder();
            foreach (string entry in System.IO.Directory.GetFileSystemEntries(App.Folders.GetTemplatesFolder()))
            {
                signature.Append(entry + App.GetText(0));
            }
            string current = signature.ToString();
            if (current != folderSignature)
            {
                folderSignature = current;
                return true;
            }
            return false;
        }

        public static void RefreshTemplates()
        {
            // Shared static state is guarded by one lock, since the method is static and can run
            // from any thread.
            lock (SyncRoot)
            {
                if (!folderCreated)
                {
                    EnsureTemplatesFolder();
                }
                bool refill = !storeFilled;
                // The folder check runs first, so the signature updates even when templates is
                // still null.
                if (TemplatesFolderChanged() || templates == null)
                {
                    templates = LoadTemplates().ToList();
                    refill = true;
                }
                // The store is filled only on the UI thread; called from another thread, the
                // method reloads the template list but leaves the store as it is.
                if (refill && !Xwt.Application.InvokeRequired)
                {
                    FillStore();
                }
            }
        }

        protected override void OnBoundsChanged()
        {
            UpdateLayout();
        }

        /// <summary>
        /// Applies XOR with a position-based mask, so a second pass with the same key gives back
        /// the input. The key needs at least four characters. For a key "abcd", the seed is
        /// 97+98+99+100 = 394, so the masks are 394 % 255 = 139 at index 0 and 401 % 255 = 146 at
        /// index 1.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        public void SetAttachmentSource(WelreLio.Common.Attachments.IAttachmentSource source, bool showTemplateBrain)
        {
            // Short-circuit evaluation stops at the first test on the first call, when tabView is
            // still null. Later calls rebuild only if the current tab has collapsed to the minimum
            // width or less.
            if (initialized == false || tabView.CurrentTab.Bounds.Width <= MinimumTabWidth)
            {
                initialized = true;
                LayoutHelper.Clear(this);
                signInBox = new Xwt.HBox();
                base.AddChild(signInBox);
                tabView = new TabView();
                tabView.ExpandTabs = true;
                tabView.WidthRequest = TabViewWidth;
                tabView.ExpandVertical = true;
                base.AddChild(tabView);
                TabItem templateTab = null;
                TabItem listTab;
                // The template-brain tab is added only when preferences name a brain other than
                // the None id.
                if (Preferences.Current != null)
                {
                    Guid? templateBrainId = Preferences.Current.TemplateBrainId;
                    if (templateBrainId.HasValue && templateBrainId.Value != WelreLio.Engine.KnownIds.Brains.None)
                    {
                        Guid brainId = Preferences.Current.TemplateBrainId.Value;
                        templatePanel = new WelreLio.Desktop.Panels.TemplateBrainPanel(-1, true, true, brainId);
                        templateTab = tabView.AddTab(WelreLio.Common.Texts.Translate(App.GetText(1419192770), 0, false), templatePanel);
                    }
                }
                templateList = new Xwt.ListView();
                listTab = tabView.AddTab(WelreLio.Common.Texts.Translate(Decode("", "æâ>Õ\t½jº\u0006"), 0, false), templateList);
                templateList.HeadersVisible = false;
                templateList.DataSource = store;
                templateList.Columns.Add(App.GetText(1386935353), iconField, nameField);
                // Both press and release go to the same handler, which marks each as handled.
                templateList.ButtonPressed += OnListButton;
                templateList.ButtonReleased += OnListButton;
                tabView.CurrentTab = showTemplateBrain && templateTab != null ? templateTab : listTab;
            }
            attachmentSource = source;
            if (!App.IsSignedIn)
            {
                LayoutHelper.Clear(signInBox);
                string message;
                // The prompt text depends on whether the source already has at least one
                // attachment.
                if (((WelreLio.Engine.Brain)brain).GetAttachments(source.Id, source.SourceType, false).Item.Count() > 0)
                {
                    message = WelreLio.Common.Texts.Translate(Decode("þÍ£¨\u0091¿\u008B\u009D\u0099\u0098\u0090(XzwKDYC[!\r'.\0\u000B\u0007\u001B\u0018êÿáÐÎ÷ÜÚ", "ÀÈ²|Ï\u0002"), 0, false);
                }
                else
                {
                    message = WelreLio.Common.Texts.Translate(Decode("\\SMJsY-?;6\u000EI(\u001C\u0010æËåìþÅÅÙÞ¬½£\u0096°\u0081©\u0085\u009Fl}c^pu^\\", "ü=2\u00AD4"), 0, false);
                }
                signInBox.PackStart(new WrappedLabel(message)
                {
                    MarginBottom = 2
                });
                IconButton signInButton = new IconButton(App.Icons.Load(Decode(".éíÍäüÍÅ\u009Cý¥´¥¡³\u0093Ä¸\u0095a`kf2sX^\u0016O(*", "")), Xwt.ButtonStyle.Flat)
                {
                    ExpandVertical = false
                };
                signInButton.Clicked += (object sender, System.EventArgs e) =>
                {
                    App.ShowSignIn(null, false);
                };
                signInBox.PackStart(signInButton);
                // The tab view stays hidden until a later call finds the user signed in.
                tabView.Visible = false;
            }
            else
            {
                tabView.Visible = true;
            }
            UpdateLayout();
        }

        private void UpdateLayout()
        {
            if (App.IsSignedIn)
            {
                // Whichever child matches the sign-in state fills the whole canvas bounds.
                LayoutHelper.FillCanvas(this, tabView, Bounds);
            }
            else
            {
                LayoutHelper.FillCanvas(this, signInBox, Bounds);
            }
        }

        private void CreateAttachmentFromTemplate(string templatePath, string extension)
        {
            // The safe name takes a translated fallback, and the template's extension is added to
            // it. For example, if it yields "Report", the extension ".docx" makes "Report.docx".
            string fileName = Util.GetSafeFileName(attachmentSource.Name, WelreLio.Common.Texts.Translate(Decode("+\0\u0018\táåæÏÉÂÙ\u009Bý§®ÿ\u009Cº\u0080\u008C\u0081\u0097wDto^RYUX*$59*#\u0005\u001F\u001FÏéâó", "\u0082#àáí\"Ågó,"), 0, false)) + extension;
            // A new GUID subfolder keeps files from repeated clicks on the same template from
            // colliding.
            string folder = System.IO.Path.Combine(App.TempFiles.GetTempFolder(), Guid.NewGuid().ToString());
            System.IO.Directory.CreateDirectory(folder);
            string filePath = System.IO.Path.Combine(folder, fileName);
            if (templatePath != null)
            {
                if (System.IO.File.Exists(templatePath))
                {
                    System.IO.File.Copy(templatePath, filePath, true);
                }
                else if (System.IO.Directory.Exists(templatePath))
                {
                    CopyDirectory(templatePath, filePath);
                }
                else
                {
                    // A template whose path has vanished is logged, and nothing is created or
                    // attached.
                    Log.Warn(WelreLio.Diagnostics.Logging.LogMessage.Format(App.GetText(-1459887214) + templatePath + App.GetText(-1364648199)));
                    return;
                }
            }
            else
            {
                // With no template path, an empty file is created, and the stream is disposed at
                // once so the file is closed before it is attached.
                System.IO.File.Create(filePath).Dispose();
            }
            // Checked before the attach; an excluded file is still attached but never queued for
            // upload or opened.
            bool excluded = WelreLio.Common.FileChecks.IsExcluded(filePath);
            WelreLio.Common.Ids.AttachmentId id = ((WelreLio.Engine.Brain)brain).AddAttachment(attachmentSource, WelreLio.Engine.Brain.CreateAttachmentInfo(WelreLio.Common.Attachments.AttachmentType.File, new[] { filePath }), WelreLio.Engine.AttachMode.Auto, false, new[] { filePath });
            WelreLio.Common.Attachments.Attachment attachment = attachmentsPanel.FindAttachment(id);
            // The file opens only after its upload finishes, and only if the attachments panel can
            // find the new attachment.
            if (attachment != null && !excluded)
            {
                ((WelreLio.Engine.Brain)attachmentsPanel.Brain).Sync.QueueUpload(attachmentSource.Id, (WelreLio.Engine.SyncTasks.Upload.Progress)null, new Action(() =>
                {
                    Util.RunLater(5, () =>
                    {
                        Util.OpenWithDefaultApp(((WelreLio.Engine.Brain)brain).Storage.Files.GetLocalPath(attachment));
                        return false;
                    });
                }));
            }
        }

        private void CopyDirectory(string sourcePath, string targetPath)
        {
            foreach (string directory in System.IO.Directory.GetDirectories(sourcePath, App.GetText(-1588103229), System.IO.SearchOption.AllDirectories))
            {
                // Each subfolder is mapped by swapping every match of the source path for the
                // target path. For example, with source /t/Proj and target /tmp/g/Proj.x,
                // /t/Proj/src becomes /tmp/g/Proj.x/src.
                System.IO.Directory.CreateDirectory(directory.Replace(sourcePath, targetPath));
            }
            if (System.IO.Directory.Exists(sourcePath))
            {
                System.IO.Directory.CreateDirectory(targetPath);
            }
            foreach (string file in System.IO.Directory.GetFiles(sourcePath, App.GetText(1092383219), System.IO.SearchOption.AllDirectories))
            {
                // Files are copied after the folders exist, and existing targets are overwritten.
                System.IO.File.Copy(file, file.Replace(sourcePath, targetPath), true);
            }
        }

        private static bool IsSeparator(string name)
        {
            // Null names and the two translated labels mark rows that cannot be clicked to create
            // a file.
            return name == WelreLio.Common.Texts.Translate(App.GetText(1363924054), 0, false) || name == WelreLio.Common.Texts.Translate(App.GetText(-1066447863), 0, false) || name == null;
        }

        private void OnListButton(object sender, Xwt.ButtonEventArgs args)
        {
            // Set before any early return, so the list never handles a press or release itself,
            // even one that is ignored.
            args.Handled = true;
            if (InputHelper.ShouldIgnore(args))
            {
                return;
            }
            // Returns -1 when the pointer is not over a row.
            int row = templateList.GetRowAtPosition(args.Position);
            if (row == -1)
            {
                return;
            }
            string name = store.GetValue<string>(row, nameField);
            string extension = store.GetValue<string>(row, extensionField);
            // Finds the first template with the row's name and throws if none matches; the
            // null-named row matches the first null-named template.
            string templatePath = templates.First(template => template.Name == name).Path;
            if (IsSeparator(name))
            {
                return;
            }
            // The row stays selected while beforeCreate runs and the file is created, then the
            // selection is cleared.
            templateList.SelectRow(row);
            beforeCreate?.Invoke();
            CreateAttachmentFromTemplate(templatePath, extension);
            templateList.UnselectAll();
        }
    }
}
