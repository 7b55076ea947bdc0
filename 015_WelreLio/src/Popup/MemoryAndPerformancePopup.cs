/*
 * Builds a fixed-size popup about one brain: a large header with its name, identity rows, counts
 * read from the brain's statistics, counts from the current view, and task and memory figures.
 * Each row is a caption and value label pair packed into rowsBox, so rowsBox must exist before any
 * AddHeader or AddRow call; BuildContent creates it right after the icon view. Statistic rows
 * first show placeholderText and are filled in later on the UI thread. The thought, link and
 * cached rows also feed UpdateRatio, which fills ratioLabel once all three have arrived, while the
 * icon loads on its own path.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Desktop;
using WelreLio.Sys;
using WelreLio.Sys.Model;
using WelreLio.Sys.Results;
using WelreLio.Threading;
using Xwt;

namespace WelreLio.Popup
{
    public class MemoryAndPerformancePopup : PopupWindow
    {
        Xwt.VBox rowsBox;
        Brain brain;
        ImageView iconView;
        const int IconSize = 100;
        BrainEngine.Statistics statistics;
        BrainView brainView;
        String placeholderText;
        Label ratioLabel;

        public Guid BrainId { get; private set; }

        /// <summary>
        /// -1 marks a count not yet received; UpdateRatio does nothing while any of these three is
        /// still -1.
        /// </summary>
        long thoughtCount = -1;
        long linkCount = -1;
        long cachedCount = -1;

        public MemoryAndPerformancePopup(BrainView view) : base()
        {
            BrainId = view.Brain.Id;
            brainView = view;
            brain = view.Brain;
            statistics = view.Brain.Statistics;
            // Set before BuildContent because the asynchronous rows and ratioLabel start out
            // showing this text.
            placeholderText = Localizer.GetText(Decrypt("#\u0010\u000Fðëöý±åÌØØ·¥±£·\u008B\u008B", "®ò£×¼±W½³»ø"), 0, false);
            BuildContent();
        }

        void BuildContent()
        {
            Title = Localizer.GetText(Decrypt("ôÞß©£´ô²\u009C\u008E\u0082\u0094vxzyR\u0006{_I(.", "ƒ‚n"), 0, false);
            Width = 500;
            Height = 320;

            Padding = 0;

            var hBox = new HBox
            {
                Margin = 15
            };
            Content = hBox;

            iconView = new ImageView();
            // The icon area is a fixed 100 by 100 square anchored at the top, matching the size
            // the loaded image is scaled to in LoadIconAsync.
            iconView.WidthRequest = iconView.HeightRequest = 100;
            iconView.VerticalPlacement = WidgetPlacement.Start;
            // Not awaited, so the popup finishes building while the icon path is resolved; the
            // image is assigned later on the UI thread.
            LoadIconAsync();
            hBox.PackStart(iconView);

            rowsBox = new VBox
            {
                Spacing = 0,
                MarginLeft = 5
            };
            hBox.PackStart(rowsBox);

            AddHeader(brainView.Brain.Name, true);

            AddRow(Decrypt("", "\u008ELgû¾G"), Localizer.FormatDateTime(DateTime.Now, true, true, true, true));
            var idLabel = AddRow(Decrypt("ToHL", "i¹_\u0090%;\u001F"), BrainId.ToString());
            // Releasing a mouse button on the id label copies its text to the clipboard.
            idLabel.ButtonReleased += delegate
            {
                ClipboardHelper.CopyLabelText(idLabel);
            };
            AddRow(Decrypt("iCP[-\u0001+", "·fÒ4\u00AD?dXdÎ\u0017"), DesktopUtilities.GetDisplayFolder(brain.Location.Folder) + Decrypt("#", ".æÓ#XÇÀ|\"Å\u000El\u0018") + DesktopUtilities.GetBrainFolderName(brain.Location.Folder, brain.Id));

            // Single throws unless exactly one known brain entry matches both the store id and the
            // folder.
            var entry = DesktopUtilities.KnownBrains.Single(e => e.StoreId == brain.Location.StoreId && e.Folder == brain.Location.Folder);
            String lastAccess;
            // DateTime.MinValue is treated as "never accessed", which shows a localized fallback
            // text instead of a formatted date.
            if(entry.LastAccessed != DateTime.MinValue)
                lastAccess = DateFormatter.Format(entry.LastAccessed.ToLocalTime(), true);
            else
                lastAccess = Localizer.GetText(Decrypt("\u000B?<\u0008\u0004\u0015WÓþàö²íÏÇÝÍ", "T\u0013\u000CÛ÷\tÞv"), 0, false);
            AddRow(Decrypt("", "jôç^8P.Õ\u008C¼!ã"), lastAccess);

            AddSectionHeader(Decrypt("è«¥¤¿·\u0092\u009Eµ\u0095gFxvtU", "ýNU\u001B"), false);
            // Each converter stores the raw count in its field and calls UpdateRatio before
            // returning the formatted text, so the ratio appears only after the last of the three
            // rows resolves.
            AddRow(Decrypt("", "yWW\u001EIÛ"), () => statistics.GetThoughtCount(BrainId), new NumToStringConverter(_ => { thoughtCount = _; UpdateRatio(); return _.ToString(Decrypt("â\u0083", "b,-ð\tÒ).:*\u000B:ë\u0014")); }));
            AddRow(Decrypt("", "6\u0098ÉEí"), () => statistics.GetLinkCount(BrainId), new NumToStringConverter(_ => { linkCount = _; UpdateRatio(); return _.ToString(Decrypt("\u0004a", "")); }));
            AddRow(Decrypt("", "ÖËø´6`ã\u0005¦"), () => statistics.GetCachedCount(BrainId), new NumToStringConverter(_ => { cachedCount = _; UpdateRatio(); return _.ToString(Decrypt("\u009Bì", "\u0097\u0086[\\¤\nñâl¯")); }));

            // Kept in a field so UpdateRatio can replace its placeholder text later.
            ratioLabel = new SelectableLabel(placeholderText);
            AddRow(Decrypt("\u008E\u00A0¾¼\u00ADµ\u0089\u0081®jfepvQ", "ÎØo«"), ratioLabel, true);

            AddSectionHeader(Decrypt("", "»@!3_]UgaH"), false);
            // These view counts are snapshots taken once, when the popup is built, and are not
            // refreshed afterwards.
            AddRow(Decrypt("-èèûòô×þÈÈÚµ", "\u001C\u0097¡$ú0"), brainView.GetVisibleThoughts().Snapshot().Count);
            AddRow(Decrypt("ÎàþüÊÜÜÖÉ", ""), brainView.GetVisibleLinks().Snapshot().Count);
            AddRow(Decrypt("", "Dâ¿k©H\tªàÙD\u0084"), brainView.GetSelectedThoughts().Snapshot().Count);

            AddSectionHeader(Decrypt("²k\u007FwjaIJtH7+202\u0003\u0003\0\u0008", ""), false);
            // A null converter makes AddRow fall back to formatting the number itself.
            AddRow(Decrypt("q)91(", "*rÚÇì¬']\u008BççîL\u000B\u0012\u0004Ñ"), () => statistics.GetActiveTaskCount(BrainId), null);
            AddRow(Decrypt("", ""), () => statistics.GetPendingTaskCount(BrainId), null);
            AddRow(Decrypt("", "+\u0094ÈP¹\u0090Cö"), () => statistics.GetTaskCount(BrainId, TaskStatistic.nrTotal), null);
            AddRow(Decrypt("", "1ÖæÈpF¡¤\u009E"), () => statistics.GetTaskCount(BrainId, TaskStatistic.nrRunning), null);
            AddRow(Decrypt("", ""), () => statistics.GetTaskCount(BrainId, TaskStatistic.nrUnstartable), null);
            AddRow(Decrypt("]tzSOC_H", "Þ<ùô\u009CÈª"), () => statistics.GetTaskCount(BrainId, TaskStatistic.nrSleeping), null);
            AddRow(Decrypt("", "[yyV_ø\u0094Î\u0096"), () => statistics.GetTaskCount(BrainId, TaskStatistic.nrStopped), null);
            // The memory service is resolved through ServiceLocator on every conversion, not when
            // the row is created.
            AddRow(Decrypt("\u000B'$2,\u000B\r\u001F<èäêåÎÍÑ×", "aùc\u0083c\u0092ðþ"), () => statistics.GetManagedMemory(BrainId), new NumToStringConverter(_ => ServiceLocator.Get<INativeClientUtilities>().PrintMemoryUsageSize(_)));
            AddRow(Decrypt("(\u000B\0\u0018;íç÷êóÎÔÐ", ""), () => statistics.GetNativeMemory(BrainId), new NumToStringConverter(_ => ServiceLocator.Get<INativeClientUtilities>().PrintMemoryUsageSize(_)));
        }

        private delegate string NumToStringConverter(Int64 value);

        void AddSectionHeader(String section, Boolean large = false)
        {
            // The section name is appended to a fixed prefix and the whole string is passed to
            // Localizer as the lookup text.
            AddHeader(Localizer.GetText(Decrypt("\u008B¿¼\u0088\u0084\u0095×R|nbtW_[Z3i", "Õ‘Š£öÙì³") + section, 0, false), large);
        }

        void AddHeader(String text, Boolean large)
        {
            Label header = new SelectableLabel(text);
            // Large headers are 15 point bold with no extra margin; the others are bold with a 10
            // unit top margin to separate sections.
            if(large)
                header.Font = header.Font.WithSize(15).WithWeight(Xwt.Drawing.FontWeight.Bold);
            else
            {
                header.Font = header.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
                header.MarginTop = 10;
            }
            rowsBox.PackStart(header);
        }

        static String Decrypt(String text, String key)
        {
            // The seed is the sum of the key's first four characters, wrapped to a 16-bit Char, so
            // the key needs at least four characters. Because % binds tighter than ^, character i
            // is XORed with (seed + 7i) % 255; for a seed of 1000, index 0 uses 235 and index 1
            // uses 242. XORing twice with the same key restores the input.
            Char seed=(Char)(key[0]+key[1]+key[2]+key[3]);
            Char[] chars=text.ToCharArray();
            for(Int32 i=0; i<chars.Length; i++)
                chars[i]=(Char)(chars[i]^(seed+i*7)%255);
            return new String(chars);
        }

        void UpdateRatio()
        {
            // Cached items are divided by thoughts plus links as floats; for example 50 cached, 80
            // thoughts and 20 links gives 0.5.
            if(thoughtCount!=-1 && cachedCount!=-1 && linkCount!=-1)
                ratioLabel.Text=((Single)cachedCount/(Single)(thoughtCount+linkCount)).ToString(Decrypt("Ì»", "\u0003\u009Eqo"));
        }

        void AddRow(String key, Func<Object> getValue, NumToStringConverter converter=null)
        {
            var valueLabel = AddRow(key, placeholderText);
            // The background task immediately hands its work back through Application.Invoke, so
            // getValue and the label update both run on the UI thread; TaskLogging is attached to
            // the task for exception logging.
            TaskLogging.EnableExceptionLogging(Task.Run(() =>
            {
                Application.Invoke(() =>
                {
                    Object result = getValue();
                    Boolean succeeded;
                    long value;
                    // Only ValueResult<int> and ValueResult<long> are handled; an int is widened
                    // to long so one converter type serves both. Any other result, including null,
                    // throws, and the label keeps its placeholder.
                    if(result is ValueResult<int>)
                    {
                        var intResult = result as ValueResult<int>;
                        succeeded = ((IResult<ValueResult<int>>)intResult).IsSuccess();
                        value = intResult.Item;
                    }
                    else if(result is ValueResult<long>)
                    {
                        var longResult = result as ValueResult<long>;
                        succeeded = ((IResult<ValueResult<long>>)longResult).IsSuccess();
                        value = longResult.Item;
                    }
                    else
                        throw new Exception(Decrypt("ðøÃÌÉÇÓ¶¤µ\u0089ª\u0083\u009F\u008DÛn\u007Fbl?TH@N0'p\u0010;\u000B\t\u0001\u0013âÚêåíËÅÁÜü®\u00A0¡âÃ\u0085\u0083ØGb`pnJIc]L6\":(\u0007U\u001C\u0018\u0010â²", "?àÅ¬"));

                    // A failed result blanks the label rather than showing a stale or partial
                    // number.
                    if(result != null && succeeded)
                        valueLabel.Text = converter==null ? value.ToString(Decrypt("\u0090Õ", "\u0095§4mæmV\u009F")) : converter.Invoke(value);
                    else
                        valueLabel.Text="";
                }, true);
            }));
        }

        /// <summary>
        /// Formats the integer with a fixed format string and reuses the string overload.
        /// </summary>
        Label AddRow(String key, Int32 value)
        {
            return AddRow(key, value.ToString(Decrypt("\u008Cù", "\u0087o:\u0091ÒäA|ãT")));
        }

        /// <summary>
        /// Same as the integer overload, with its own format string for the float.
        /// </summary>
        Label AddRow(String key, System.Single value)
        {
            return AddRow(key, value.ToString(Decrypt("Í¸", "v\u0097Ó¡")));
        }

        /// <summary>
        /// Returns the value label so callers can later replace its text or attach handlers, as the
        /// id row and the asynchronous rows do.
        /// </summary>
        Label AddRow(String key, String value, Boolean captionFirst=true)
        {
            Label valueLabel = new SelectableLabel(value);
            AddRow(key, valueLabel, captionFirst);
            return valueLabel;
        }

        void AddRow(String key, Label valueLabel, Boolean captionFirst)
        {
            HBox row = new HBox
            {
                Spacing = 0
            };
            // With captionFirst false the value comes first, right-aligned in 120 units, and the
            // caption follows at 300 units wide.
            if(!captionFirst)
            {
                valueLabel.WidthRequest = 120;
                valueLabel.TextAlignment = Alignment.End;
                row.PackStart(valueLabel);
            }
            // The caption is localized from a fixed prefix plus the key, and the suffix is
            // appended only when the caption comes first.
            String caption = Localizer.GetText(Decrypt("8êëý÷ø\u0088þÀÚ¶\u00A0££·\u0086\u009FÝ", "Õ\u000C¢÷Öqï\u008A\u009E7o") + key, 0, false);
            if(captionFirst)
                caption+=Decrypt("_", "óÑ‹ÐàÜ");
            row.PackStart(new SelectableLabel(caption){WidthRequest=(Double)(captionFirst?120:300)});
            if(captionFirst)
                row.PackStart(valueLabel);
            rowsBox.PackStart(row);
        }

        async Task LoadIconAsync()
        {
            String iconPath = await DesktopUtilities.GetBrainIconPathAsync(brain);
            Application.Invoke(() =>
            {
                Xwt.Drawing.Image icon = null;
                // A missing file or a NotSupportedException from the loader leaves icon null, so
                // the view simply stays empty; other exceptions are not caught here.
                if(File.Exists(iconPath))
                    try
                    {
                        icon = ImageLoader.LoadImage(iconPath, -1, -1);
                    }
                    catch(NotSupportedException)
                    {}

                // The loaded image is scaled to 100, matching the icon view's requested size.
                if(icon!=null)
                    iconView.Image = icon.WithSize(100);
            }, true);
        }
    }
}
