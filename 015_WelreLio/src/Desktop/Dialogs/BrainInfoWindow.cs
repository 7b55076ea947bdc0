/*
 * Builds a dialog that shows facts about one brain session: a title and icon, identity and sync
 * details, and sections of counts and sizes. Rows whose values are fetched later start with a
 * shared loading text, and a background task posts the fetch to the UI thread, which then replaces
 * the label text. The thought, forgotten-thought and link count callbacks store their numbers in
 * fields, and the link density label is filled only once all three have arrived. Captions, format
 * strings and separators go through Unscramble before they are localized or used.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio.Common;
using WelreLio.Common.Statistics;
using WelreLio.Common.Sync;
using WelreLio.Foundation;
using WelreLio.Foundation.Data;
using WelreLio.Foundation.Results;
using WelreLio.Threading;

namespace WelreLio.Desktop.Dialogs
{
    public class BrainInfoWindow : DialogWindow
    {
        // Fields...
        private VBox detailsBox;
        private Brain brain;
        private ImageView brainIcon;
        private const int IconSize = 100;
        private BrainStatistics statistics;
        private BrainSession session;
        private string loadingText;
        private Label linkDensityLabel;

        // Methods...
        public Guid BrainId { get; private set; }

        /// <summary>
        /// These three counts stay at -1 until their row's fetch reports a value, and
        /// UpdateLinkDensity treats -1 as "not yet loaded".
        /// </summary>
        private long thoughtCount = -1;
        private long forgottenThoughtCount = -1;
        private long linkCount = -1;

        /// <summary>
        /// Takes the id, brain and statistics source from the session and keeps them, because the
        /// row callbacks and LoadIconAsync read these fields later.
        /// </summary>
        public BrainInfoWindow(BrainSession brainSession)
        {
            BrainId = brainSession.Brain.Id;
            session =
                brainSession;
            brain =
                brainSession.Brain;

            statistics =
                brainSession.Brain.Statistics;
            // Must be set before BuildLayout, because every deferred row and the density label
            // start with this text.
            loadingText = Localization.GetString(Unscramble("ö§º£¶¹\u0080Â°\u009Bnje{\u007FQE]]", "Üì\u008Bfâ±"), 0, false);
            BuildLayout();
        }

        void BuildLayout()
        {
            // Sets the window geometry first, then builds an icon column and a details column that
            // every row and header is packed into.
            Title = Localization.GetString(Unscramble("", ""), 0, false);
            Width = 500;
            Height = 320;
            Padding = 0;

            var content = new HBox { Margin = 15 };
            Content = content;

            brainIcon = new ImageView();
            brainIcon.WidthRequest = brainIcon.HeightRequest = IconSize;
            brainIcon.VerticalPlacement = WidgetPlacement.Start;
            // Started and not awaited, so the layout goes on while the icon path is resolved, and
            // the image appears later on the UI thread.
            LoadIconAsync();
            content.PackStart(brainIcon);

            detailsBox = new VBox() { Spacing = 0, MarginLeft = 5 };
            content.PackStart(detailsBox);

            // The brain name is shown as the large header; all other headers use the smaller
            // section style.
            AddHeader(session.Brain.Name, true);
            AddRow(Unscramble("\u000F3-\u0005 \u000B\u001B\u0019ñëåýû", "Tp\u008Bú3?\u001Cr¬"), Localization.FormatDate(DateTime.Now, true, true, true, true), true);

            var idLabel = AddRow(Unscramble("", "°\u009BBFÌ\u0092¥\u001B"), BrainId.ToString(), true);
            // Clicking the id value copies its text, because the id is a long Guid string.
            idLabel.ButtonReleased += (sender, e) => ClipboardHelper.CopyLabelText(idLabel);

            // The display name and the brain URL are joined by an unscrambled one-character
            // separator into a single value.
            AddRow(Unscramble("éÃÐÛ\u00AD\u0081«", "?t\"Ï©Ö\rh"),
                Services.BrainUtilities.GetServerDisplayName(brain.SyncSettings.ServerName) + Unscramble("\u0086", "") + Services.BrainUtilities.GetBrainUrl(brain.SyncSettings.ServerName, brain.Id),
                true);

            // Single throws if no account, or more than one, matches both the user name and the
            // server name of the brain's sync settings.
            SyncAccount account = Services.BrainUtilities.SyncAccounts.Single(candidate =>
                candidate.UserName == brain.SyncSettings.UserName && candidate.ServerName == brain.SyncSettings.ServerName);
            // DateTime.MinValue stands for "never synced", so a localized fallback text is shown
            // in place of a date.
            string lastSyncText = account.LastSyncDate != DateTime.MinValue
                ? DateFormatting.FormatDateTime(account.LastSyncDate.ToLocalTime(), true)
                : Localization.GetString(Unscramble("äÎÏÙÓ¤ä\u0082¡±\u0085Ãº\u009Euoc", ""), 0, false);
            AddRow(Unscramble("", "\u0099\u0019ÛNÅ"), lastSyncText, true);

            AddSectionHeader(Unscramble("", "ÏË\u001D\u0015lÈ»%"), false);
            // For these three rows the converter does more than format: it records the count and
            // retries the density calculation, whichever count arrives last.
            AddRow(Unscramble("o*&%06\u0011\u001F", "¼Å7\u0081C"),
                () => statistics.GetThoughtCount(BrainId),
                count =>
                {
                    thoughtCount = count;
                    UpdateLinkDensity();
                    return count.ToString(Unscramble(";L", "ó\u0017*@hô2ê\u000CÒb"));
                });
            AddRow(Unscramble("\u000E $:\u000B\u001F\u0006\u001CîÓæúéÄÂÅË", ""),
                () => statistics.GetForgottenThoughtCount(BrainId),
                count =>
                {
                    forgottenThoughtCount = count;
                    UpdateLinkDensity();
                    return count.ToString(Unscramble("å\u0082", "õ¶ñ\r{\u001D"));
                });
            AddRow(Unscramble("=\u0011\u0011íþ", "¥ô\u001D¹ñ"),
                () => statistics.GetLinkCount(BrainId),
                count =>
                {
                    linkCount = count;
                    UpdateLinkDensity();
                    return count.ToString(Unscramble("I>", "ù\u009E¨Å."));
                });

            // Kept in a field so UpdateLinkDensity can overwrite the loading text once all three
            // counts are known.
            linkDensityLabel = new CopyableLabel(loadingText);
            AddRow(Unscramble(",\u000E\0\u001E\u000FÓïãÌ÷ÉØÓÓ¶", "YIa\\IÐ"), linkDensityLabel, true);

            AddSectionHeader(Unscramble("", "Èizma4\u009C¯\u00A0&"), false);
            // These counts come straight from the session's collections and are shown at once
            // through the int overload, with no loading state.
            AddRow(Unscramble("", "gY\u0080\u0012§,ìV\u0014Øßuñ:"), session.GetThoughts().GetAll().Count);
            AddRow(Unscramble("0êäúÌæÖÈÇ", "÷ü\u0092ôÌÓf"), session.GetLinks().GetAll().Count);
            AddRow(Unscramble("Ðêõê", "oá\u0008+»7µIÌ"), session.GetTags().GetAll().Count);

            AddSectionHeader(Unscramble("$\u001E\u000C\u001AõÌúÿãÝÄÖÝ\u00AD¡¶´\u0095\u009B", ""), false);
            // A null converter makes AddRow use its own default number format.
            AddRow(Unscramble("\u0002<.\u0004\u001B", "0ªæ\u008A\u0081ë"), () => statistics.GetNoteCount(BrainId), null);
            AddRow(Unscramble("", "ÁI\u008A\u00A0\u0092"), () => statistics.GetAttachmentCount(BrainId), null);
            AddRow(Unscramble("$\u001A\u000FçûþöòãÃßÞ¤º¼", ""), () => statistics.GetAttachmentCountByType(BrainId, AttachmentType.InternalFile), null);
            AddRow(Unscramble("", "\u0095Æat.«Ëè"), () => statistics.GetAttachmentCountByType(BrainId, AttachmentType.ExternalFile), null);
            AddRow(Unscramble("", ""), () => statistics.GetAttachmentCountByType(BrainId, AttachmentType.InternalFolder), null);
            AddRow(Unscramble("ðË×ðª¤º«", "È0t:²¿õøß\u008Dº"), () => statistics.GetAttachmentCountByType(BrainId, AttachmentType.ExternalFolder), null);
            AddRow(Unscramble("", "¦ªÞ\u0017ßÛ"), () => statistics.GetAttachmentCountByType(BrainId, AttachmentType.WebLink), null);

            // Byte sizes are turned into readable text by the native client utilities resolved
            // from the service locator.
            AddRow(Unscramble("", ""),
                () => statistics.GetAttachmentsSize(BrainId),
                size => Services.ServiceLocator.Get<INativeClientUtilities>().FormatFileSize(size));
            AddRow(Unscramble("", "bÞK1\u0093"),
                () => statistics.GetBrainSize(BrainId),
                size => Services.ServiceLocator.Get<INativeClientUtilities>().FormatFileSize(size));
        }

        private void AddSectionHeader(string key, bool large = false)
        {
            // The section key is prefixed with an unscrambled string before lookup, so sections
            // share one localization key prefix.
            AddHeader(Localization.GetString(Unscramble("\u0018\n\u000B\u001D\u0017\u0018¨ÞàúÖÀÃÃ×¦¿ý", "ÀûÌÒ~\u008FTCcw\u0093") + key, 0, false), large);
        }

        private async Task LoadIconAsync()
        {
            // The path is awaited off the UI thread, and the widget is only touched inside
            // Application.Invoke.
            string iconPath = await Services.BrainUtilities.GetBrainIconPathAsync(brain);
            Application.Invoke(() =>
            {
                Image image = null;
                // If the file is missing, or the loader throws NotSupportedException, image stays
                // null and the icon view keeps no image.
                if (System.IO.File.Exists(iconPath))
                {
                    try
                    {
                        image = Services.ImageLoader.LoadImage(iconPath, -1, -1);
                    }
                    catch (NotSupportedException) { } // `image` will be null
                }

                if (image != null)
                    brainIcon.Image = image.WithSize(IconSize);
            }, true);
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the first
        /// four key characters; with seed 400, position 0 uses 145 and position 1 uses 152. Only
        /// those four key characters matter, so key needs at least four. Running the same text and
        /// key through it twice gives back the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Adds a row showing the loading text, then queues a task that runs getValue inside
        /// Application.Invoke, so the statistics call itself runs on the UI thread.
        /// </summary>
        private void AddRow(string key, Func<object> getValue, NumToStringConverter converter = null)
        {
            Label valueLabel = AddRow(key, loadingText, true);
            TaskLoggingExtensions.EnableExceptionLogging(Task.Run(() =>
            {
                Application.Invoke(() =>
                {
                    object result = getValue();
                    bool success;
                    long value;
                    // Only ValueResult of int or long is accepted; either case is widened to long
                    // so a single converter signature serves both.
                    if (result is ValueResult<int> intResult)
                    {
                        success = ((IResult<ValueResult<int>>)intResult).IsSuccess();
                        value = intResult.Item;
                    }
                    else if (result is ValueResult<long> longResult)
                    {
                        success = ((IResult<ValueResult<long>>)longResult).IsSuccess();
                        value = longResult.Item;
                    }
                    else
                    {
                        // Any other result type ends in an exception inside the UI callback, and
                        // the label keeps its loading text.
                        throw new Exception(Unscramble("t|G@UK/2 1\r\u0016\u000F\u0003\u0001_ëøçï\u0082ÛÕÃË·¢ó\u009D\u0084\u0086\u008A\u0084\u0094f^viQGAEXx\"<-^G\u0001\u0007\\ÄïÿýíÏÎæÞ±¹¿¹\u00AD\u0080Ð\u009F\u0095ln.", ""));
                    }

                    // A failed result clears the label, so a fetch that did not succeed leaves an
                    // empty value rather than a stale one.
                    if (result != null && success)
                    {
                        valueLabel.Text = converter == null
                            ? value.ToString(Unscramble("\u0019n", "îyl\u0082µ:\u000C»6'zzM\u0017$"))
                            : converter(value);
                    }
                    else
                    {
                        valueLabel.Text = "";
                    }
                }, true);
            }));
        }

        /// <summary>
        /// The int and float overloads format the number with an unscrambled format string and add
        /// a row at once, with no deferred loading.
        /// </summary>
        private Label AddRow(string key, int value) =>
            AddRow(key, value.ToString(Unscramble("»Ì", "")), true);

        private Label AddRow(string key, float value) =>
			AddRow(key, value.ToString(Unscramble("\u0013V", "")), true);

        /// <summary>
        /// Returns the value label so the caller can attach handlers or change its text later.
        /// </summary>
        private Label AddRow(string key, string value, bool labelFirst = true)
        {
            var valueLabel = new CopyableLabel(value);
            AddRow(key, valueLabel, labelFirst);
            return valueLabel;
        }

        /// <summary>
        /// With labelFirst the caption (120 wide) comes before the value; otherwise the value comes
        /// first, right-aligned in 120, and the caption gets 300.
        /// </summary>
        private void AddRow(string key, Label valueLabel, bool labelFirst)
        {
            var row = new HBox { Spacing = 0 };
            if (!labelFirst)
            {
                valueLabel.WidthRequest = 120;
                valueLabel.TextAlignment = Alignment.End;
                row.PackStart(valueLabel);
            }
            // The caption is localized from a prefixed key, and a separator is appended only when
            // the caption comes before the value.
            var caption = Localization.GetString(Unscramble("bDUW-.~\u0004*\u0004\u0018\u001A\tõáìå³", "") + key, 0, false);
            if (labelFirst)
                caption += Unscramble("©", "B§\n\u009FØ¨3z");
            row.PackStart(new CopyableLabel(caption) { WidthRequest = labelFirst ? 120 : 300 });
            if (labelFirst)
                row.PackStart(valueLabel);

            detailsBox.PackStart(row);
        }

        /// <summary>
        /// Large headers are bold at size 15; section headers are bold at the default size with a
        /// top margin of 10 to set them apart from the rows above.
        /// </summary>
        private void AddHeader(string text, bool large)
        {
            var headerLabel = new CopyableLabel(text);
            if (large)
            {
                headerLabel.Font = headerLabel.Font.WithSize(15).WithWeight(FontWeight.Bold);
            }
            else
            {
                headerLabel.Font = headerLabel.Font.WithWeight(FontWeight.Bold);
                headerLabel.MarginTop = 10;
            }

            detailsBox.PackStart(headerLabel);
        }

        private void UpdateLinkDensity()
        {
            // Runs after each of the three counts arrives and acts only once none is still -1, so
            // the order the fetches finish in does not matter.
            if (thoughtCount != -1 &&
                linkCount != -1 &&
                forgottenThoughtCount != -1)
            {
                // Density is links divided by all thoughts, forgotten ones included, as a float:
                // 30 links with 8 thoughts and 2 forgotten gives 30 / 10 = 3. If both thought
                // counts are zero, the float division gives NaN or infinity rather than throwing.
                linkDensityLabel.Text = ((float)linkCount / (thoughtCount + forgottenThoughtCount)).ToString(Unscramble("¯Ú", "\u0088\u009DØâ½É"));
            }
        }

        /// <summary>
        /// Converts a loaded count or size to display text; the count rows also use it to record
        /// the value.
        /// </summary>
        private delegate string NumToStringConverter(long value);
    }
}
