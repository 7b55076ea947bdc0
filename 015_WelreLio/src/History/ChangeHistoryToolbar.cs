/*
 * Builds the filter toolbar for a change-history window and reloads that window whenever a filter
 * changes. ShowWindow builds the toolbar, passes it to a new ChangeHistoryWindow and runs an
 * initial Refresh. Every menu click updates the shared filter fields: day range, others-only flag
 * and selected user. Each click then calls Refresh, which asks the window to load changes and
 * rewrites the count and filter labels. The window reference is cleared on disposal, and the
 * filter menu only adds per-user entries while a window exists.
 */
using System;
using System.Linq;
using Xwt;
using WelreLio.Documents;
using WelreLio.Core;
using WelreLio.Core.Users;
using WelreLio.Network;

namespace WelreLio.History
{
    public class ChangeHistoryToolbar
    {
        private BrainContext brainContext;
        private IServerClient serverClient;
        private ChangeHistoryWindow         historyWindow;
        private Label        countLabel;
        private Label        filterLabel;
        /// <summary>
        /// Choices offered in the filter menu. DefaultDays comes first, so the initial selectedDays
        /// always matches one menu item and shows a check mark.
        /// </summary>
        private int[]        dayRanges;
        private const int    DefaultDays = 7;
        private const int    MaxResults  = 10000;
        /// <summary>
        /// The menu handlers keep these two fields in one of three modes: all users (false, null),
        /// other users only (true, null) or one user (false, non-null). Picking a user clears
        /// otherUsersOnly, so both are never set at once through the menu.
        /// </summary>
        private bool         otherUsersOnly;
        private BrainUser    selectedUser;
        private int          selectedDays;

        public ChangeHistoryToolbar(BrainContext context, IServerClient client)
        {
            brainContext      = context;
            serverClient        = client;
            dayRanges     = new[] { DefaultDays, 14, 30, 60, 90, 180, 365 };
            selectedDays = DefaultDays;
        }

        private Widget BuildToolbar()
        {
            HBox toolbar = new HBox
            {
                Spacing         = 5,
                MinHeight       = 24
            };
            toolbar.BackgroundColor = AppState.IsDarkTheme ? ThemeColors.DarkToolbarBackground : ThemeColors.ToolbarBackground;
            IconButton filterButton = new IconButton("E", null)
            {
                MinWidth               = 24,
                MinHeight              = 24,
                IsFlat = true
            };
            // The menu is rebuilt on every click, so each item's Checked state reflects the
            // current filter fields rather than a stale snapshot.
            filterButton.ButtonClicked += delegate(object sender, EventArgs e)
            {
                Menu menu = CreateFilterMenu(filterButton);
                // On Mac the button is marked open while the menu shows, and the Closed handler
                // resets it.
                if (AppState.IsMac)
                {
                    filterButton.IsMenuOpen = true;
                    menu.Closed += (object closedSender, EventArgs closedArgs) =>
                        {
                            filterButton.IsMenuOpen = false;
                        };
                }
            };
            toolbar.PackEnd(filterButton);
            countLabel = new ThemedLabel
            {
                MarginLeft  = 2
            };
            toolbar.PackStart(countLabel);
            filterLabel = new ThemedLabel
            {
                MarginRight = 2
            };
            toolbar.PackEnd(filterLabel);
            return toolbar;
        }

        private Xwt.CheckBoxMenuItem CreateDaysItem(int days)
        {
            ThemedCheckMenuItem item = ThemedCheckMenuItem.Create(Localization.GetText("R[", new[] { days.ToString("D7") }), false);
            item.Clicked             += (object sender, EventArgs e) =>
                {
                    selectedDays = days;
                    Refresh();
                };
            // The item is checked only when it matches the current day range. The lambda captures
            // this call's days, so each item sets its own value.
            item.Checked             = selectedDays == days;
            return item;
        }

        private Xwt.CheckBoxMenuItem CreateUserItem(BrainUser user)
        {
            string name = user.DisplayName;
            ThemedCheckMenuItem item = ThemedCheckMenuItem.Create(name, false);
            item.Clicked            += (object sender, EventArgs e) =>
                {
                    otherUsersOnly = false;
                    selectedUser  = user;
                    Refresh();
                };
            item.TooltipText = Localization.GetText(Unscramble("9\u0017\u001AåéúÖôÂÄÖÝÌè\u0081½¶\u008B\u009D¢\u0092\u008Dsa`hvFeD[7", "£4ÊÈ&\u000By\u0084Ú?·\u008C"), new string[] { name });
            // A user is matched by Id against the current selection, so a newly built menu checks
            // the right entry even for a different BrainUser instance.
            item.Checked            = selectedUser != null && selectedUser.Id == user.Id;
            return item;
        }

        private Xwt.Menu CreateFilterMenu(IconButton button)
        {
            Menu menu = MenuFactory.CreateMenu();
            foreach (int days in dayRanges)
            {
                Xwt.CheckBoxMenuItem daysItem = CreateDaysItem(days);
                menu.Items.Add(daysItem);
            }
            menu.Items.Add(new Xwt.SeparatorMenuItem());
            ThemedCheckMenuItem allUsersItem = ThemedCheckMenuItem.Create(Localization.GetText("ö¢\u00925", 0, false), false);
            allUsersItem.Clicked += (object sender, EventArgs e) =>
                {
                    otherUsersOnly = false;
                    selectedUser  = null;
                    Refresh();
                };
            // The all-users and others-only items share the null-user condition, so at most one of
            // them is checked, and neither is when a specific user is selected.
            allUsersItem.Checked = !otherUsersOnly && selectedUser == null;
            menu.Items.Add(allUsersItem);
            ThemedCheckMenuItem otherUsersItem = ThemedCheckMenuItem.Create(Localization.GetText("ΕΒΒΆΜΛΛΔΖΫΗ¯ª¦µ¹ª^bgah>QAE¡Ԭ̦", 0, false), false);
            otherUsersItem.Clicked             += (object sender, EventArgs e) =>
                {
                    otherUsersOnly = true;
                    selectedUser  = null;
                    Refresh();
                };
            otherUsersItem.Checked             = otherUsersOnly && selectedUser == null;
            menu.Items.Add(otherUsersItem);
            if (historyWindow != null)
            {
                menu.Items.Add(new Xwt.SeparatorMenuItem());
                // Users come from the open window and are sorted by DisplayName. The list is only
                // read while historyWindow is non-null.
                foreach (BrainUser user in historyWindow.GetUsers().OrderBy(u => u.DisplayName).ToList())
                {
                    Xwt.CheckBoxMenuItem userItem = CreateUserItem(user);
                    menu.Items.Add(userItem);
                }
            }
            MenuHelper.AttachToButton(menu, button);
            return menu;
        }

        internal ChangeHistoryWindowBase ShowWindow(Rectangle bounds, WindowFrame owner)
        {
            // BuildToolbar runs as a constructor argument before the window exists, so countLabel
            // and filterLabel are created before the Refresh below uses them.
            historyWindow = new ChangeHistoryWindow(brainContext, bounds, owner, serverClient, BuildToolbar());
            historyWindow.Disposed += OnWindowDisposed;
            Refresh();
            return historyWindow;
        }

        /// <summary>
        /// Needs historyWindow and both labels to be set, which ShowWindow guarantees before its
        /// first call. The window loads changes from selectedDays ago up to now, with Guid.Empty
        /// meaning no single-user filter, capped at MaxResults.
        /// </summary>
        private void Refresh()
        {
            int count;
            historyWindow.LoadChanges(DateTime.UtcNow - TimeSpan.FromDays(selectedDays), DateTime.UtcNow, otherUsersOnly, selectedUser == null ? Guid.Empty : selectedUser.UserId, MaxResults, out count);
            // A count equal to MaxResults means the result hit the cap, so more changes may exist.
            // Exactly 10000 loaded changes therefore shows the warning text and color.
            if (count == MaxResults)
            {
                countLabel.Text     = Localization.GetText(Unscramble("Xt{zHYwS#'72-K \u0012\u000EäûûÕõÅÅÕÜ³\u008E\u00A0", "³òzè/\u000B"), new[] { count.ToString("D"), selectedDays.ToString(Unscramble(" E", "»bÀ\u008Fª#}\u0089N")) });
                countLabel.TooltipText = Localization.GetText("ɣüÝÎÀíÚæ±Ã«ÜÿÍPA&$v^ÚìÈþ\u0014ÜÜÉÕóG\u0011WY¦ßÙóÚõ¹Z^Ê×OACIJK]g2(1 ", new string[] { count.ToString(Unscramble("Ú«", "qÑÁ\u008F\u0003")) });
                countLabel.TextColor           = ThemeColors.WarningText;
            }
            else
            {
                countLabel.Text     = Localization.GetText(":ëÙü¸¾áÅî¬ìì\u00A0\u009CÊÍQUKåýÏë", new[] { count.ToString(Unscramble("rs", "Ìñ\rpL=\u0007EÜ\u009E")), selectedDays.ToString() });
                // Clears any tooltip and warning color left from an earlier capped load.
                countLabel.TooltipText = "";
                countLabel.TextColor           = ThemeColors.NormalText;
            }
            if (selectedUser == null)
            {
                if (otherUsersOnly)
                {
                    filterLabel.Text = Localization.GetText("\r\u0017å×ò°°ô·¹\u008Aý¹Á\u009FïÁã\u00A9·¬¦¬UHç¸âí|xupvnpimyilp¨hfp", 0, false);
                }
                else
                {
                    filterLabel.Text = Localization.GetText("F>?=>BGGQYIJMWbCvu2#®Äß^\u001CY\u001E^", 0, false);
                }
            }
            else
            {
                string name = selectedUser.DisplayName;
                // Long display names are cut for the label. A 30-character name keeps its first 25
                // characters, has trailing spaces trimmed, then gets a fixed suffix.
                if (name.Length > 25)
                {
                    name = name.Substring(0, 25).Trim() + Unscramble("\\W®", "<ÅÀ¯\u0012C;kÓ");
                }
                filterLabel.Text = Localization.GetText(Unscramble("uKVY->\u00120>\u0008\n\u0011\u0008¬ÆþûçðßÖÈ", "\u0005*\u000EéMü"), new[] { name });
            }
        }

        void OnWindowDisposed(object sender, EventArgs e)
        {
            // Dropping the reference stops later filter menus from adding user items for a closed
            // window.
            historyWindow = null;
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255. The modulo binds tighter than the XOR,
        /// and seed is the sum of the first four key characters cast to char. The key must have at
        /// least four characters or indexing throws. For example, with seed 10, index 2 uses (10 +
        /// 14) % 255 = 24.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
