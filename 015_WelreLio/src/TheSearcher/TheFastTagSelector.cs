/*
 * Builds the header strip and options menu for a fast tag selector that lists recently used tags,
 * and keeps the list in step with the chosen filters. The options menu sets a day window and a
 * user filter: neither all users nor one user, all users, or one chosen user. Each choice updates
 * the shared fields and calls Refresh, which reloads the tags and rewrites the count and user
 * labels. CreateSelector must run first, because it creates the selector and, through
 * CreateHeader, both labels that Refresh writes to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Brains;
using WelreLio.Common;
using WelreLio.Common.Entities;
using WelreLio.Controls;
using WelreLio.Search;
using WelreLio.Themes;
using Xwt;

namespace WelreLio.TheSearcher
{
    public class TheFastTagSelector
    {

        #region Private fields

        private ISearcher _searcher;

        private BrainContext _brainContext;

        /// <summary>
        /// Set by CreateSelector and reset to null when the selector is disposed; while it is null
        /// the options menu leaves out the per-user items.
        /// </summary>
        private FastTagSelector _fastTagSelector;

        /// <summary>
        /// Created in CreateHeader; Refresh shows the loaded tag count here, or a warning when the
        /// result cap is reached.
        /// </summary>
        private Label _countLabel;

        private Label _userLabel;

        private const int DefaultDays = 7;

        private const int MaxResults = 10000;

        /// <summary>
        /// With _selectedUser this gives three filter modes. Both unset is one mode, this flag
        /// alone means all users, and a selected user overrides both.
        /// </summary>
        private bool _includeAllUsers;

        private BrainUser _selectedUser;

        /// <summary>
        /// Each value becomes one checkable item in the options menu, in this order.
        /// </summary>
        private int[] _dayOptions = new int[] { 7, 14, 30, 60, 90, 180, 365 };

        private int _days = 7;

        #endregion

        #region Constructor(s)

        public TheFastTagSelector(ISearcher searcher, BrainContext brainContext)
        {

            _searcher = searcher;

            _brainContext = brainContext;
        }

        #endregion

        #region Control(s)
        /// <summary>
        /// Assigns _countLabel and _userLabel as a side effect, so it must run before any Refresh
        /// call.
        /// </summary>
        private Widget CreateHeader()
        {
            HBox header = new HBox()
            {
                Spacing = 5,
                MinHeight = 24
            };
            header.BackgroundColor = Platform.IsDarkTheme ? ThemeColors.HeaderBackgroundDark : ThemeColors.HeaderBackgroundLight;
            ImageButton optionsButton = new ImageButton(
                Decrypt("ÁôÆèÃÙÖ¨ã\u0090¾\u0091\u0082\u0084\u0098\u008E(DyzELC\u0019}*!>;\u000F\u000C-\u0003\tðäü·ÁÄÚÜÓ\u00AD¹ÿ¨±\u0081", "l¢\u001Cj¦\u009B¢²-5Þç"),
                (string)null)
            {
                MinWidth = 24,
                MinHeight = 24,
                IsFlat = true
            };
            // The menu is rebuilt on every press, so its check marks always match the current
            // _days and user filter.
            optionsButton.Pressed += (sender, e) =>
            {
                Menu menu = CreateOptionsMenu(optionsButton);
                // On macOS the button is held in its pressed state while the menu is open and
                // released when the menu closes.
                if (Platform.IsMac)
                {
                    optionsButton.IsPressed = true;
                    menu.Closed += (closedSender, closedArgs) =>
                                                                    {
                                                                        optionsButton.IsPressed = false;
                                                                    };
                }
            };
            header.PackEnd(optionsButton);
            _countLabel = new BrainLabel
            {
                MarginLeft = 2
            };
            header.PackStart(_countLabel);
            _userLabel = new BrainLabel
            {
                MarginRight = 2
            };
            header.PackEnd(_userLabel);
            return header;
        }
        /// <summary>
        /// The lambda captures this item's days value, so clicking sets exactly that window and
        /// reloads the list.
        /// </summary>
        private CheckBoxMenuItem CreateDaysMenuItem(int days)
        {
            CheckBoxMenuItem item = BrainCheckBoxMenuItem.Create(Localizer.GetText(Decrypt("", "øò\nzüÂ\u0005u"), new string[] { days.ToString(Decrypt("Õ\u0092", "I\u0006·\u0094\u00A0!}ªã÷")) }), false);
            item.Clicked += (sender, e) =>
                                                {
                                                    _days = days;
                                                    Refresh();
                                                };
            item.Checked = _days == days;
            return item;
        }
        /// <summary>
        /// Choosing a user clears the all-users flag, because a selected user takes priority in
        /// Refresh.
        /// </summary>
        private CheckBoxMenuItem CreateUserMenuItem(BrainUser user)
        {
            var name = user.Name;
            CheckBoxMenuItem item = BrainCheckBoxMenuItem.Create(name, false);
            item.Clicked += (sender, e) =>
                                            {
                                                _includeAllUsers = false;
                                                _selectedUser = user;
                                                Refresh();
                                            };
            item.TooltipText = Localizer.GetText(Decrypt("«dkjxigCSW'\"={\u0010\n\u0007\u0018\u000C-ãþá÷ÖÚäØë¶©¡", "\u0004*ýÍÔ+\u0005\u00A0£ÚË\u000B"), new string[] { name });
            // The check mark compares Id, while Refresh passes UserId to the query.
            item.Checked = _selectedUser is not null && _selectedUser.Id == user.Id;
            return item;
        }
        /// <summary>
        /// Turns an encoded string back into text. The seed is the character sum of the key's first
        /// four characters, and each character is XORed with a mask built from that seed and its
        /// position.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % is applied before the ^, so the mask is (seed + 7i) mod 255. For example,
                // with seed 300 the first three masks are 45, 52 and 59.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Lists the day items, then a separator and the two general user modes, then, if a
        /// selector exists, the users sorted by name. The menu is shown before it is returned.
        /// </summary>
        private Menu CreateOptionsMenu(ImageButton button)
        {
            Menu menu = MenuFactory.CreateMenu();
            foreach (int days in _dayOptions)
            {
                CheckBoxMenuItem daysItem = CreateDaysMenuItem(days);
                menu.Items.Add(daysItem);
            }
            menu.Items.Add(new SeparatorMenuItem());
            CheckBoxMenuItem item = BrainCheckBoxMenuItem.Create(Localizer.GetText(Decrypt("", ""), 0, false), false);
            item.Clicked += (sender, e) =>
                                        {
                                            _includeAllUsers = false;
                                            _selectedUser = null;
                                            Refresh();
                                        };
            // Checked only when no user is chosen and the all-users flag is off, so exactly one of
            // the two general modes is marked unless a specific user is selected.
            item.Checked = !_includeAllUsers && _selectedUser is null;
            menu.Items.Add(item);
            item = BrainCheckBoxMenuItem.Create(Localizer.GetText(Decrypt("¢\u0092\u009Dcc`XJH^P[6b\u00126\r=\u001C\u0013\u000F÷ÎêúÅ×ÚøÙ", ""), 0, false), false);
            item.Clicked += (sender, e) =>
                                        {
                                            _includeAllUsers = true;
                                            _selectedUser = null;
                                            Refresh();
                                        };
            item.Checked = _includeAllUsers && _selectedUser is null;
            menu.Items.Add(item);
            // GetUsers is only reachable while the selector exists; after disposal the menu shows
            // just the day and general user options.
            if (_fastTagSelector is not null)
            {
                menu.Items.Add(new SeparatorMenuItem());
                IEnumerable<BrainUser> users = _fastTagSelector.GetUsers().OrderBy(user => user.Name);
                foreach (var user in users.ToList())
                {
                    CheckBoxMenuItem userItem = CreateUserMenuItem(user);
                    menu.Items.Add(userItem);
                }
            }
            MenuHelper.ShowMenu(menu, button);
            return menu;
        }
        #endregion

        /// <summary>
        /// Creates the selector with the header, subscribes to its disposal and loads the first
        /// results at once, so the returned selector is already filled.
        /// </summary>
        internal TagSelector CreateSelector(Rectangle bounds, WindowFrame owner)
        {
            _fastTagSelector = new FastTagSelector(_searcher, bounds, owner, _brainContext, CreateHeader());
            _fastTagSelector.Disposed += OnSelectorDisposed;
            Refresh();
            return _fastTagSelector;
        }

        #region Methods

        /// <summary>
        /// Reloads tags for the current window and filter, then updates both labels. It needs
        /// _fastTagSelector and both labels to be set.
        /// </summary>
        private void Refresh()
        {
            // The window ends now in UTC. With _days = 30 it covers the last 30 days, and
            // Guid.Empty is passed when no single user is chosen.
            _fastTagSelector.LoadRecentTags(DateTime.UtcNow - TimeSpan.FromDays(_days), DateTime.UtcNow, _includeAllUsers, _selectedUser is null ? Guid.Empty : _selectedUser.UserId, MaxResults, out int count);
            // A count equal to the cap means the limit was hit, so the label shows the cap in a
            // warning colour and a tooltip instead of an exact number.
            if (count == MaxResults)
            {
                _countLabel.Text = Localizer.GetText(Decrypt("", "Ë\u0002-2ã4ij\n"), new string[] { MaxResults.ToString(Decrypt("Ê»", "mS\u009D&")), _days.ToString(Decrypt("½Ê", "")) });
                _countLabel.TooltipText = Localizer.GetText(Decrypt("HDKJXI\u0007#37\u0007\u0002\u001D[2ìþÐôóåÅÕÕ¥¬£\u0096¬\u0080¨\u009A\u0089reqn{A", "ã\u0091E_\u0007ÖæÆ\rºZ%QV"), new string[] { MaxResults.ToString(Decrypt("v\u000F", "\u0091\u00A0EÀ<")) });
                _countLabel.TextColor = ThemeColors.WarningText;
            }
            else
            {
                _countLabel.Text = Localizer.GetText(Decrypt("", "ùÉ\u001BuÃp\u0092m\u001D5Ï"), new string[] { count.ToString(Decrypt("^'", "ç\u0013NÆ¥\u000FÞÞÖ¿Y\u001FQ\\T¬")), _days.ToString(Decrypt("+\\", "ºVaòn¥k\u0011v£\u009A&")) });
                _countLabel.TooltipText = "";
                _countLabel.TextColor = ThemeColors.NormalText;
            }

            // With no user chosen, the label shows one of two fixed texts for the general modes
            // and the method stops there.
            if (_selectedUser is null)
            {
                if (_includeAllUsers)
                {
                    _userLabel.Text = Localizer.GetText(Decrypt("", "`rà\u008AL\u0006T"), 0, false);
                    return;
                }
                _userLabel.Text = Localizer.GetText(Decrypt("", "¾VDüâ9-"), 0, false);
                return;
            }

            string name = _selectedUser.Name;
            // Long names are shortened for the header. A 30-character name keeps its first 25
            // characters, trimmed, plus a short suffix.
            if (name.Length > 25)
            {
                name = name.Substring(0, 25).Trim() + Decrypt("ÎÉÀ", "");
            }

            _userLabel.Text = Localizer.GetText(Decrypt("ÚêõøÊßñÑ¡©©°¯Í¥\u009F\u0094yR}pn", ""), new string[] { name });
        }

        /// <summary>
        /// Clearing the reference stops the menu from asking a disposed selector for its users.
        /// </summary>
        private void OnSelectorDisposed(object sender, EventArgs e) => _fastTagSelector = null;
        #endregion
    }
}
