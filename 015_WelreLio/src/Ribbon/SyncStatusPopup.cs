/*
 * Builds a small undecorated popup that shows a brain's sync status, its last sync time and an
 * auto-sync toggle. Populate lays out the widgets and, for cloud storage only, runs the status
 * check on a background task, then updates the same label, spinner and icon on the UI thread.
 * DecodeString turns each pair of encoded and key strings into the text or icon name used. App
 * settings are read when the popup is built and are written when the checkbox is toggled.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Model;
using WelreLio.Model.Sync;
using WelreLio.Threading;
using Xwt;

namespace WelreLio.Ribbon
{
    public class SyncStatusPopup : PopupWindow
    {
        public SyncStatusPopup(Xwt.Widget anchor) : base(anchor)
        {
        }
        public void Populate(BrainInfo brain)
        {
            App.Styles.ApplyTo(this);
            Decorated = false;
            ShowInTaskbar = false;
            Resizable = false;
            Width = 240;
            Padding = 0;

            // The outer box's background shows only in the 1-unit margin around the inner box, so
            // it draws the popup's border.
            VBox outerBox = new VBox
            {
                BackgroundColor = ThemeColors.PopupBorder
            };
            Content = outerBox;

            VBox innerBox = new VBox
            {
                BackgroundColor = ThemeSettings.IsDarkTheme ? ThemeColors.DarkPopupBackground : ThemeColors.LightPopupBackground,
                Margin = 1,
                Spacing = 0
            };
            outerBox.PackStart(innerBox);

            Label lastSyncLabel = new ThemedLabel();
            lastSyncLabel.Font = lastSyncLabel.Font.WithScaledSize(0.8);
            lastSyncLabel.TextColor = ThemeColors.SecondaryText;

            // Single throws unless exactly one record matches both the brain and server ids, so a
            // missing or duplicated record makes Populate fail.
            var syncRecord = App.SyncSettings.Records.Single(record =>
                record.BrainId == brain.Identity.BrainId &&
                record.ServerId == brain.Identity.ServerId);
            // DateTime.MinValue marks a brain that has never synced, which picks the second text
            // and shows no timestamp.
            if (syncRecord.LastSyncTime != DateTime.MinValue)
            {
                lastSyncLabel.Text = Localization.GetText(DecodeString("\u0082¤µ·\u008D\u008EÞ¤\u0087hn:WCZDdG+/6>", "tº½ÙÚf\n"), 0, false) +
                    DecodeString("45", "\u000FýÅ;C3®æó") +
                    DateFormatting.Format(syncRecord.LastSyncTime.ToLocalTime(), true);
            }
            else
            {
                lastSyncLabel.Text = Localization.GetText(DecodeString(" \u0002\u0013\u0015ïà\u00A0ÆåÍÉ\u009FöÚ°¨¦",
"J-)" + "D%I'H j))/\"o1"), 0, false);
            }

            Table table = new Table
            {
                DefaultRowSpacing = 0,
                DefaultColumnSpacing = 0,
                Margin = 3
            };
            ImageView statusIcon = new ImageView();
            statusIcon.Visible = false;
            ThemedSpinner spinner = new ThemedSpinner
            {
                HeightRequest = 20,
                WidthRequest = 20,
                Visible = false
            };
            Label statusLabel = new ThemedLabel();
            HBox iconBox = new HBox
            {
                WidthRequest = 23
            };
            iconBox.PackStart(spinner);
            iconBox.PackStart(statusIcon);
            // The icon box sits in column 0 and spans the three rows, so the status label,
            // last-sync label and checkbox line up in column 1.
            table.Add(iconBox, 0, 0, 3, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Start);
            table.Add(statusLabel, 1, 0);
            table.Add(lastSyncLabel, 1, 1);
            // Row index 2 is the checkbox row, so it gets its own 5-unit spacing.
            table.SetRowSpacing(2, 5);

            CheckBox autoSyncCheckBox = new ThemedCheckBox(Localization.GetText(DecodeString("", "ÙQ{ã\u0093`N"), 0, false));
            autoSyncCheckBox.State = CheckBoxState.Off;
            // When the user is not signed in, the checkbox stays off and is disabled whatever the
            // stored setting says, so it cannot change auto-sync.
            if (!App.IsSignedIn)
            {
                autoSyncCheckBox.Sensitive = false;
            }
            else if (App.SyncSettings.IsAutoSyncEnabled(brain.Identity))
            {
                autoSyncCheckBox.State = CheckBoxState.On;
            }
            // Each toggle writes straight to the sync settings, and nothing is saved when the
            // popup closes.
            autoSyncCheckBox.Toggled += (sender, e) =>
            {
                if (autoSyncCheckBox.State == CheckBoxState.On)
                {
                    App.SyncSettings.EnableAutoSync(brain.Identity);
                    return;
                }
                App.SyncSettings.DisableAutoSync(brain.Identity);
            };
            table.Add(autoSyncCheckBox, 1, 2);

            // Only cloud brains get a live check: the spinner shows until the background result
            // comes back.
            if (brain.StorageType == BrainStorageType.Cloud)
            {
                spinner.Visible = true;
                statusLabel.Text = Localization.GetText(DecodeString("BduwMN\u001EdG+/}\u0019\t\r\u000C\u001D\u0014êìÔöÒäÆÔÒ¤¯¢", "«\u000Cæg\u008C|A¤´Pp\u0081"), 0, false);
                // CheckStatus runs on a thread-pool thread, so Populate returns without waiting.
                // The task goes to TaskLogging so a thrown exception is logged.
                TaskLogging.EnableExceptionLogging(
                    Task.Run(() =>
                {
                    var statusResult = App.SyncService.CheckStatus(brain);
                    // Widgets are only touched inside Application.Invoke, which moves the update
                    // back to the UI thread.
                    Xwt.Application.Invoke(() =>
                    {
                        // The checks go in order. Success shows the result's message or a default
                        // text. Then the not-connected case, both sides changed, local changes
                        // only, server changes only, and last the in-sync case.
                        if (statusResult.IsSuccess)
                        {
                            if (statusResult.Message != null)
                            {
                                statusLabel.Text = statusResult.Message;
                            }
                            else
                            {
                                statusLabel.Text = Localization.GetText(DecodeString(@"dvv|&}]`X`" +
"!N" + "\u0001\u0014\u0006\u001cÖÓÝ·¥£Æ", "0'\u0011\u0013q~MGPê="), 0, false);
                            }
                        }
                        else if (!statusResult.IsConnected)
                        {
                            // When not connected, the result's message is shown as is, with no
                            // localization.
                            statusLabel.Text = statusResult.Message;
                        }
                        else if (statusResult.HasLocalChanges && statusResult.HasServerChanges)
                        {
                            statusLabel.Text = Localization.GetText(DecodeString(@"¦ÝÔÕÓØÔÙÊÌÆÇ¬­½½¾··À°¿»³´½·¿®¾«¨ªï",
"å" + "yß¾Ñã\u008dàìº\u0097è" + "\u0006\u0005\u0007\u008b\u0002\b/m%\u00115\u001c-\u0014\u0010\u008bؼ\u007f'(6\u001cF\u001c⺴²với¡÷¶³±+,ÿ¨¤òìðèì½¥¦À·±÷éáå¶¸?" +
"u" + "^³¤¨×°½ÿÛä©®¤Àªÿ±¨¼ò÷¡â¬éèëåÁÕð×æzzö×ïéÑóþü\u008dýù¥®ä¼Àìæîä£ùÑÏÏ¡Ãµ) hRW\u0003_\u0019" + "\u0011d\t\u0017\u0019\u001d"), 0, false);
                            statusIcon.Image = Icons.Load(DecodeString("ãÖ\u00A0\u008E¡»\u0088\u0086Á²\u0098vgguQ\u0006f[\\#.!w3\u001E\0\u0016/÷ëåíì\u0088ÿÑÖ\u00AD½µ\u009B±\u0086\u008D\u009F¹jh~p{V\u0002CT&", "\u00896V¡Íp»"), true);
                        }
                        else if (statusResult.HasLocalChanges)
                        {
                            statusLabel.Text = Localization.GetText(DecodeString("ÝÉÆÂÚÛí\u0099¨¶¼È¡\u009B\u0098bfRp~HJQH", "-j\rôÝ"), 0, false);
                            statusIcon.Image = Icons.Load(DecodeString("", "<Ñ·ÓÝî"), true);
                        }
                        else if (statusResult.HasServerChanges)
                        {
                            statusLabel.Text = Localization.GetText(DecodeString("õÑÞª¢³õ±\u0090\u009E\u0094ÐThytVLs__++6)", "+1cñ6ExÎäXövfYoï"), 0, false);
                            statusIcon.Image = Icons.Load(DecodeString("\u0086±\u0085¥\u009C\u0094\u0095j%V|SLZZLm\u0003<98\u0003\u001EZ(ûçóÄêÄØÆÉï\u009Aª»²\u0090\u008E±\u0091`fhsn\n[\\^", "&Ìnq\u0097ëò"), true);
                        }
                        else
                        {
                            statusLabel.Text = Localization.GetText(DecodeString("ÿ«¨¼¸¹Ë¿\u008A\u0094a'EgJJhRN$", "1\u0007õ\u008D÷"), 0, false);
                            statusIcon.Image = Icons.Load(DecodeString("", "¢=º¢õ\u0001ùw»"), true);
                        }
                        // These run after every branch, so the icon is made visible even when the
                        // branch set no image.
                        spinner.Visible = false;
                        statusIcon.Visible = true;
                    }, true);
                }));
            }
            else
            {
                // Brains that are not stored in the cloud get fixed text, and no background check
                // is started.
                statusLabel.Text = DecodeString("ê\u0084ó", "00Óp\u0006\u00938");
            }
            innerBox.PackStart(table);
        }
        private static string DecodeString(string encoded, string key)
        {
            // The key must have at least four characters, or indexing throws. The cast to char
            // keeps the sum modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();

            for (int index = 0; index < chars.Length; index++)
            {
                // % binds tighter than ^, so each char is XORed with (seed + 7·index) mod 255. For
                // example, with seed 100 and index 2, the mask is 114.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
