/*
 * Shows a small popup that pages through release notes read from an embedded resource. The notes
 * are parsed once into static lists of titles and bodies, which every instance shares. Initialize
 * must run before the popup is shown: it loads the notes, builds the layout and shows the page
 * stored in AppSettings.Current.WhatsNewPage. The previous and next buttons move through that
 * stored page and wrap at both ends. Disposing the popup advances the stored page, so the next
 * showing starts on a later entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using WelreLio.Common;
using WelreLio.UI;
using WelreLio.Configuration;
using WelreLio.Desktop.Widgets;
using Xwt;
using Xwt.Drawing;
namespace WelreLio.Desktop
{
    public class WhatsNewPopup : PopupWindow
    {
        /// <summary>
        /// Static and filled only on the first LoadNotes call, so every popup instance shares these
        /// lists.
        /// </summary>
        private static List <string> titles;
        private static List <string> bodies;
        private Label titleLabel;
        private NotesView notesView;
        private Label pageLabel;
        private CheckBox showCheckBox;
        /// <summary>
        /// Read and written only under syncRoot, through IsShowing; OnShown sets it, while OnClosed
        /// and Dispose clear it.
        /// </summary>
        private static bool isShowing;
        public static bool IsShowing
        {
            get
            {
                lock (syncRoot)
                {
                    return isShowing;
                }
            }
            private set
            {
                lock (syncRoot)
                {
                    isShowing = value;
                }
            }
        }
        private const int BaseHeight = 65;
        public WhatsNewPopup (Widget anchor) : base (anchor) {}
        /// <summary>
        /// Parses the resource only while titles is null, so later calls reuse the lists.
        /// </summary>
        private static void LoadNotes ()
        {
            if (titles == null)
            {
                String text, body;
                using (var stream = Assembly.GetAssembly (typeof (WhatsNewPopup)).GetManifestResourceStream (Decode
                (
                    "","\u0096Ë6seäv¯ ")
                ))
                    using (var reader = new StreamReader (stream))
                        text = reader.ReadToEnd ();
                    
                // Two text replacements run on the whole resource before it is split into lines,
                // and the first one depends on Platform.IsMac.
                text = text.Replace (Decode ("","ãS¢÷¿\u0098ë"),Platform.IsMac ?Decode
                (
                    "§\u0086\u0096","e}^£\u0013r-çvÜ+òX")
                    : Decode ("\u0002<=:",""));
                text = text.Replace (Decode ("\u008F\u0083","t¾ám\u0095·"),Decode("ý","ä\u008DÑ³Çâ"));
                titles = new List < String > ();
                bodies = new List < String > ();
                var lines = text.Split ('\n');
                body = "";
                // A title line closes the body collected so far and starts a new page. Lines with
                // one of two platform prefixes count only on Mac or Windows, and any other line
                // joins the current body.
                foreach (var line in lines)
                    if (line.StartsWith (Decode ("ÅÍ","ñ\u0091uí\nÚ")))
                    {
                        // Drops the two-character marker so only the title text remains.
                        var title = line.Substring (2);
                        titles.Add (title);
                        if (body.Length > 0)
                            bodies.Add (body.Trim ());
                        body = "";
                    }
                    else if (line.StartsWith (Decode ("\0\u0015\u0018ÍÚª","")))
                    {
                        // The six-character prefix is removed and the rest is trimmed before a
                        // suffix is added; on other platforms the line is dropped.
                        if (Platform.IsMac)
                            body += line.Substring (6).Trim () + Decode ("\u0019","Â{$°");
                    }
                    else if (line.StartsWith (Decode ("eP.#!\"/Y","KuÁ¯ªÉ²")))
                    {
                        if (Platform.IsWindows)
                            body += line.Substring (8).Trim () + Decode("V","\u000E¡%\u0087¸");
                    }
                    else
                        body += line +Decode (" ","");
                // The last page has no following title line, so its body is added after the loop.
                if (body.Length > 0)
                    bodies.Add (body.Trim ());
            }
        }
        /// <summary>
        /// Uses the same XOR mask as the dialogs in MessageWindows: seed is the sum of the first
        /// four key characters, and index i is masked with (seed + i * 7) % 255.
        /// </summary>
        private static String Decode (String text, String key)
        {
            var seed = (char)(key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ]);
            var chars = text.ToCharArray ();
            for (int i = 0; i < chars.Length; i++) chars[ i ] = (char)(chars[ i ] ^(seed + i * 7) % 255);
            return new String (chars);
        }
        /// <summary>
        /// Builds a header with the title on the left and the page label and arrows on the right,
        /// then the notes, then the show-again checkbox.
        /// </summary>
        public void Initialize ()
        {
            LoadNotes ();
            Width = 400;
            Height = 65;
            BackgroundColor = ThemeColors.PopupBackground;
            var frame = new VBox { Margin = 1 };
            Content = frame;
            var body = new VBox { Margin = 10, Spacing = 0 };
            frame.PackStart (body);
            var header = new HBox { Spacing = 0 };
            body.PackStart (header);
            titleLabel = new ThemedLabel
            {
                VerticalPlacement = WidgetPlacement.Start
            };
            titleLabel.Font = titleLabel.Font.WithWeight (FontWeight.Bold);
            header.PackStart (titleLabel);
            notesView = new NotesView(Ixlerio.Notes.NotesViewMode.ReadOnly, false, true, false);
            notesView.Renderer.Style.SetPadding (0, 0, 5, 5);
            notesView.BackgroundColor = ThemeColors.PopupBackground;
            notesView.MarginLeft = 10;
            notesView.MarginBottom = 10;
            body.PackStart (notesView);
            notesView.ContentSizeChanged += (sender, e) =>
            {
                // The popup height tracks the notes: 65 plus the content height, so 200 pixels of
                // notes give a height of 265.
                Height = 65 + e.ContentHeight;
            };
            showCheckBox = new ThemedCheckBox (Localization.GetText(Decode ("§\u0083\u0090\u0094o` AuSY\u001FkW):\02\u0012\u001A1\u0003-ñíáîÔØ","ê\u008D¡ÉP·AÏZZÎÑ\u008D"),0,false));
            // The checkbox starts from the stored ShowWhatsNew setting and writes each change
            // straight back.
            showCheckBox.State = AppSettings.Current.ShowWhatsNew ? CheckBoxState.On : CheckBoxState.Off;
            showCheckBox.Toggled += (sender, e) =>
            {
                AppSettings.Current.ShowWhatsNew = showCheckBox.State == CheckBoxState.On;
            };
            body.PackStart (showCheckBox);
            pageLabel = new ThemedLabel
            {
                VerticalPlacement = WidgetPlacement.Start,
                MarginRight = 5
            };
            var previousButton = new IconButton (Decode ("","FèhLûU\u0012>"), (string) null)
            {
                VerticalPlacement = WidgetPlacement.Start,
                MinWidth = 18,
                MinHeight = 18
            };
            var nextButton = new IconButton (Decode ("",""), (string) null)
            {
                VerticalPlacement = WidgetPlacement.Start,
                MinWidth = 18,
                MinHeight = 18
            };
            // Stepping back from page 0 gives -1, which wraps to the last page; with 3 titles that
            // is page 2.
            previousButton.Clicked += (sender, e) =>
            {
                AppSettings.Current.WhatsNewPage--;
                if (AppSettings.Current.WhatsNewPage == -1) AppSettings.Current.WhatsNewPage = titles.Count - 1;
                ShowPage (AppSettings.Current.WhatsNewPage);
            };
            // Stepping forward past the last page wraps to 0; with 3 titles, page 2 becomes 3,
            // which equals Count and resets to 0.
            nextButton.Clicked += (sender, e) =>
            {
                AppSettings.Current.WhatsNewPage++;
                if (AppSettings.Current.WhatsNewPage == titles.Count) AppSettings.Current.WhatsNewPage = 0;
                ShowPage (AppSettings.Current.WhatsNewPage);
            };
            // PackEnd fills from the right, so the next button is outermost, with the previous
            // button and then the page label to its left.
            header.PackEnd (nextButton);
            header.PackEnd (previousButton);
            header.PackEnd (pageLabel);
            // The stored page may be out of range, for example after Dispose advanced it or after
            // the notes changed, so it resets to 0 before the first ShowPage.
            if (AppSettings.Current.WhatsNewPage >= titles.Count || AppSettings.Current.WhatsNewPage < 0) AppSettings.Current.WhatsNewPage = 0;
            ShowPage (AppSettings.Current.WhatsNewPage);
        }
        /// <summary>
        /// Index must be valid for both titles and bodies; it fills the title, the notes text after
        /// one replacement, and the page counter.
        /// </summary>
        private void ShowPage (int index)
        {
            titleLabel.Text = titles[ index ];
            var text = bodies[ index ].Replace (Decode("E","\u000BmA\u0095s"),Decode ("^","ã|#ú\u0008çÜÅFÎù="));
            notesView.Text = text;
            // The label shows the one-based page, a separator and the total, so index 0 of 3 shows
            // page 1 of 3.
            pageLabel.Text = (index + 1).ToString (Decode ("Ô\u0091","ü{j·+")) +Decode ("ddr","<\rà\u001Av") + titles.Count.ToString (Decode ("!F","v9Ýá&¿F"));
        }
        private static readonly object syncRoot = new object ();
        /// <summary>
        /// Marks the popup as visible once the base class has shown it.
        /// </summary>
        protected override void OnShown ()
        {
            base.OnShown ();
            IsShowing = true;
        }
        protected override void OnClosed ()
        {
            base.OnClosed ();
            IsShowing = false;
        }

        /// <summary>
        /// Advancing WhatsNewPage here means the next showing starts one entry later; past the end,
        /// the clamp in Initialize returns it to 0.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            base.Dispose (disposing);
            notesView.Dispose ();
            AppSettings.Current.WhatsNewPage++;
            IsShowing = false;
        }
    }
}
