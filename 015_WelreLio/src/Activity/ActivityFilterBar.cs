/*
 * Provides the filter controls for the activity window: a footer with a count label, a filter
 * label and a filter button whose popup menu picks a day range and whose author filter picks
 * everyone, only mine, or one user. Show builds the window around the footer and loads entries,
 * and each menu click updates the shared filter fields and calls Refresh. Refresh reloads entries
 * from the window using those fields and rewrites both labels. The window field is set by Show and
 * cleared when the window is disposed, so Refresh must only run while a window exists.
 */
namespace WelreLio.Activity
{
    using System;
    using System.Linq;

    using global::WelreLio.Common;
    using global::WelreLio.Common.Users;
    using global::WelreLio.Views;

    using Xwt;

    /// <summary>
    /// Owns the filter state and rebuilds the filter menu each time it opens, so the menu's check
    /// marks always match the current fields.
    /// </summary>
    public class ActivityFilterBar
    {
        private const int DefaultDayCount = 7;

        /// <summary>
        /// Upper limit passed to the window's entry load; a returned count equal to it is treated
        /// as a truncated result.
        /// </summary>
        private const int MaxEntryCount = 10000;

        private BrainHost _host;

        private BrainViewContext _viewContext;

        /// <summary>
        /// Null until Show runs and set back to null by OnWindowDisposed.
        /// </summary>
        private ActivityWindow _window;

        private Label _countLabel;

        private Label _filterLabel;

        /// <summary>
        /// When true, the author filter is "only mine"; only honoured while no single user is
        /// selected.
        /// </summary>
        private bool _onlyMine;

        /// <summary>
        /// A single user to filter by; null means no per-user filter, and setting it clears the
        /// "only mine" flag.
        /// </summary>
        private BrainUser _selectedUser;

        /// <summary>
        /// Day ranges offered in the menu, in display order; clicking one stores it in the day
        /// count field.
        /// </summary>
        private int[] _dayRanges = new[] { 7, 14, 30, 60, 90, 180, 365 };

        private int _dayCount = 7;

        public ActivityFilterBar(BrainHost host, BrainViewContext viewContext)
        {
            this._host = host;
            this._viewContext = viewContext;
        }

        /// <summary>
        /// Creates the footer strip and stores its two labels in fields for Refresh to write to, so
        /// it must run before the first Refresh.
        /// </summary>
        private Widget CreateFooter()
        {
            var footer = new HBox() { Spacing = 5, MinHeight = 24 };

            footer.BackgroundColor = UiOptions.IsDarkTheme
                ? ThemeColors.DarkFooterBackground
                : ThemeColors.LightFooterBackground;

            ToolButton filterButton = new ToolButton(Decode("", "¦ÝIÞ?\u009DWýÍ£"), null)
            { MinWidth = 24, MinHeight = 24, IsFlat = true };

            // The menu is created anew on each press and shown immediately inside
            // CreateFilterMenu; the button stays highlighted only until that menu closes.
            filterButton.Pressed += (sender, e) =>
                {
                    var menu = this.CreateFilterMenu(filterButton);

                    if (UiOptions.HighlightMenuButtons)
                    {
                        filterButton.IsHighlighted = true;

                        menu.Closed += (closedSender, closedArgs) =>
                            {
                                filterButton.IsHighlighted = false;
                            };
                    }
                };

            footer.PackEnd(filterButton);

            this._countLabel = new StatusLabel() { MarginLeft = 2 };

            footer.PackStart(this._countLabel);

            this._filterLabel = new StatusLabel() { MarginRight = 2 };

            footer.PackEnd(this._filterLabel);

            return footer;
        }

        /// <summary>
        /// Builds one checked-state menu item for a day range; clicking it replaces the day count
        /// and reloads the entries.
        /// </summary>
        private CheckBoxMenuItem CreateDayItem(int days)
        {
            var item = MenuItems.CreateCheckBoxItem(
                Localization.GetText(Decode("", "S¨Ì\u0086·\u0097"), new string[] { days.ToString(Decode(",Y", "")) }),
                false);

            item.Clicked += (sender, e) =>
                {
                    this._dayCount = days;
                    this.Refresh();
                };

            item.Checked = this._dayCount == days;

            return item;
        }

        /// <summary>
        /// Turns the text back into a string by XOR-ing each character with a mask built from the
        /// key; the key needs at least four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, kept as a char so it wraps at
            // 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                // Modulo binds tighter than XOR, so the mask is (seed + 7i) % 255, always in
                // 0..254; with a seed of 100, the first three characters are XOR-ed with 100, 107
                // and 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Builds a menu item for one user; clicking it switches to that user's filter and turns
        /// off "only mine".
        /// </summary>
        private CheckBoxMenuItem CreateUserItem(BrainUser user)
        {
            string name = user.DisplayName;
            var item = MenuItems.CreateCheckBoxItem(name, false);

            item.Clicked += (sender, e) =>
                {
                    this._onlyMine = false;
                    this._selectedUser = user;
                    this.Refresh();
                };

            item.TooltipText = Localization.GetText(
                Decode("×éðÿÏÜìÞÜª¬·ªÎ«\u0087\u0098\u0095pYwjUKZFh,\u001F\"=-", ""),
                new string[] { name });

            // The item is checked only when the selected user has the same Id as this user.
            item.Checked = this._selectedUser != null && this._selectedUser.Id == user.Id;

            return item;
        }

        /// <summary>
        /// Assembles the menu in three groups: the day ranges, then the everyone and only-mine
        /// items, then one item per user from the open window, sorted by display name. It then pops
        /// the menu up below the button.
        /// </summary>
        private Menu CreateFilterMenu(ToolButton button)
        {
            var menu = MenuFactory.CreateMenu();
            CheckBoxMenuItem item;

            foreach (int days in this._dayRanges)
            {
                var dayItem = this.CreateDayItem(days);

                menu.Items.Add(dayItem);
            }

            menu.Items.Add(new SeparatorMenuItem());

            item = MenuItems.CreateCheckBoxItem(Localization.GetText(Decode("ÀüÃÂÀÁÿ««¿¿º\u0095Ãµ\u0097o_b}mU", "Ð*~\u0019Ú5½"), 0, false), false);
            item.Clicked += (sender, e) =>
                {
                    this._onlyMine = false;
                    this._selectedUser = null;
                    this.Refresh();
                };
            // Checked when neither author filter is active.
            item.Checked = !this._onlyMine && this._selectedUser == null;

            menu.Items.Add(item);

            item = MenuItems.CreateCheckBoxItem(Localization.GetText(Decode("uKVY->\u00120>\u0008\n\u0011\u0008¬ÈüûËÖÉÁÉ\u0084°¬³\u00AD\u0090¦\u0097", "\u0095[\\Ù\u008BçêÚ¬d"), 0, false), false);
            item.Clicked += (sender, e) =>
                {
                    this._onlyMine = true;
                    this._selectedUser = null;
                    this.Refresh();
                };
            item.Checked = this._onlyMine && this._selectedUser == null;

            menu.Items.Add(item);

            // The user list comes from the window, so it is left out while no window is open.
            if (this._window != null)
            {
                menu.Items.Add(new SeparatorMenuItem());

                foreach (var user in this._window.GetUsers().OrderBy(user => user.DisplayName).ToList())
                {
                    var userItem = this.CreateUserItem(user);
                    menu.Items.Add(userItem);
                }
            }

            MenuPopup.ShowBelow(menu, button);

            return menu;
        }

        /// <summary>
        /// Creates the activity window with the footer, watches for its disposal, and loads the
        /// first page of entries using the current filters.
        /// </summary>
        internal ActivityWindow Show(Rectangle bounds, WindowFrame owner)
        {
            this._window = new ActivityWindow(this._host, bounds, owner, this._viewContext, this.CreateFooter());
            this._window.Disposed += this.OnWindowDisposed;
            this.Refresh();

            return this._window;
        }

        /// <summary>
        /// Loads entries from the last N days up to now and updates the footer text; the count
        /// label turns to warning colour when the load hits the entry cap.
        /// </summary>
        private void Refresh()
        {
            // Guid.Empty is passed as the user id when no user is selected.
            this._window.LoadEntries(
                DateTime.UtcNow - TimeSpan.FromDays(this._dayCount),
                DateTime.UtcNow,
                this._onlyMine,
                this._selectedUser == null ? Guid.Empty : this._selectedUser.UserId,
                MaxEntryCount,
                out int count);

            // Reaching the cap exactly is taken to mean more entries may exist than were loaded.
            if (count == MaxEntryCount)
            {
                this._countLabel.Text = Localization.GetText(
                    Decode("÷ÉÐß¯¼\u008C¾¼\u008A\u008C\u0097\u008A/DnbxW_qQ!))0/*\u0004", ""),
                    new string[]
                    {
                        MaxEntryCount.ToString(Decode(" E", "ã²fq\u0013¯ç%Þ}")),
                        this._dayCount.ToString(Decode("ñö", "\u0094î\u008D®ùáÃY"))
                    });
                this._countLabel.TooltipText = Localization.GetText(
                    Decode("C}|CC@x*(>0;\u0016B=\u0015õÉãúÞÌÊÜÞ¥´\u008F§¹§\u0083\u0082\u0088lfwpx", "#C\u0002¨»\u007FKcØ"),
                    new string[] { MaxEntryCount.ToString(Decode("\u0089þ", "½\u009A´ºqRd][þ»\u009EÑ")) });
                this._countLabel.TextColor = ThemeColors.WarningText;
            }
            else
            {
                this._countLabel.Text = Localization.GetText(
                    Decode("ÀüÃÂÀÁÿ««¿¿º\u0095Ã·\u0093bdv}loC", "Ã+y*¤_G·"),
                    new string[] { count.ToString(Decode("\u007F\u0008", "")), this._dayCount.ToString(Decode("¼É", "")) });
                this._countLabel.TooltipText = "";
                this._countLabel.TextColor = ThemeColors.DefaultText;
            }

            if (this._selectedUser == null)
            {
                if (this._onlyMine)
                {
                    this._filterLabel.Text = Localization.GetText(Decode("é§ªµ¹ª¦\u0084\u0092\u0094elc9_I@fI$:<\u0013%\u0007\u000E\u0002\rÍâ", ""), 0, false);
                    return;
                }

                this._filterLabel.Text = Localization.GetText(Decode("yWZ%):\u00164\u0002\u0004\u0016\u001D\u000C¨Ìø÷÷ÚÕÅÍ", "TÝ·A\\\u000CDbÖ\u0019Ý"), 0, false);
                return;
            }

            string name = this._selectedUser.DisplayName;

            // Long names are cut to fit; a 30-character name keeps its first 25 characters,
            // trimmed of spaces, followed by a suffix.
            if (name.Length > 25)
            {
                name = name.Substring(0, 25).Trim() + Decode("", "!ªùd¶^\u0006");
            }

            this._filterLabel.Text = Localization.GetText(Decode("¦\u009E`o\u007Fl\\NLZ\\':~\u00180\t\u0015&\täú", "µ\u009Bì¶T\u0096ù"), new string[] { name });
        }

        /// <summary>
        /// Clears the window reference so the menu stops listing users once the window is gone.
        /// </summary>
        private void OnWindowDisposed(object sender, EventArgs e)
        {
            this._window = null;
        }
    }
}
