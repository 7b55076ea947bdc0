/*
 * Builds and drives an activity popover that lists changes over a chosen number of past days,
 * filtered to everyone, to others only, or to one user. OpenPopover creates the popover with a
 * header from CreateHeader, then calls UpdateStatus, which reloads the changes and refreshes the
 * two header labels. The menu from the header button rebuilds its items from the current filter
 * fields on each click, and every item writes those fields and calls UpdateStatus again.
 * UpdateStatus relies on _popover and both labels, so it only works after OpenPopover has run.
 */
using System;
using System.Diagnostics;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Client;
using WelreLio.Desktop.Controls;
using Xwt;

namespace WelreLio.Desktop.Activity
{
    public class ActivityPopoverController
    {
        private DesktopContext _context;

        // Injected
        private WelreLio.Client.BrainClient _client;
        //
        // Internal, created lazily
        private ActivityPopover _popover;
        /// <summary>
        /// Set by CreateHeader; UpdateStatus writes the loaded count and the range in days here.
        /// </summary>
        private Label _countLabel;
        private Label _filterLabel;

        /// <summary>
        /// Matches the first entry of _dayRanges, so that menu item starts checked.
        /// </summary>
        private const int DefaultDays = 7;
        /// <summary>
        /// Upper bound passed to LoadChanges; a count equal to it is shown as a warning.
        /// </summary>
        private const int MaxResults = 10000;

        /// <summary>
        /// Together with _selectedUser this forms three filter modes: all (false, null), others
        /// only (true, null) and one user (false, user); no click handler sets both.
        /// </summary>
        private bool _othersOnly;
        private WelreLio.Core.Model.BrainUser _selectedUser;
        private int[] _dayRanges = new int[] { 7, 14, 30, 60, 90, 180, 365 };
        private int _days = DefaultDays;

        public ActivityPopoverController(DesktopContext context, WelreLio.Client.BrainClient client)
        {
            _context = context;
            _client = client;
        }
        //
        // Create the header bar with the menu button and the status labels
        //
        private Widget CreateHeader()
        {
            var header = new HBox { Spacing = 5, MinHeight = 24 };
            header.BackgroundColor = WelreLio.Core.SystemInfo.IsDarkMode ? ThemeColors.DarkHeaderBackground : ThemeColors.LightHeaderBackground;
            // The icon name and every other scrambled literal here are restored by Unscramble at
            // run time before use.
            var menuButton = new ImageButton(Unscramble("m(\"\u000C'=\n\u0004_<\u001AõæàôÒ\u0087ùÚß¢©\u00A0ô¢\u0087\u0082\u009B\u009CkhQoU\\@X\u0013%(&0\u000F\t\u001D[\u000Cíí", "]rÌ\u009CP\u0016qhÉ"), (string)null) { MinWidth = 24, MinHeight = 24, IsFlat = true };
            menuButton.Activated += (sender, e) =>
            {
                var menu = CreateMenu(menuButton);
                // On Mac the button stays pressed while its menu is open and is released by the
                // menu's Closed event.
                if (WelreLio.Core.SystemInfo.IsMac)
                {
                    menuButton.IsPressed = true;
                    menu.Closed += (s, args) => menuButton.IsPressed = false;
                }
            };
            header.PackEnd(menuButton);
            _countLabel = new StatusLabel { MarginLeft = 2 };
            header.PackStart(_countLabel);
            _filterLabel = new StatusLabel { MarginRight = 2 };
            header.PackEnd(_filterLabel);
            return header;
        }
        //
        // Helper to create the menu, called on click on the menu button
        //
        private Menu CreateMenu(ImageButton menuButton)
        {
            var menu = MenuFactory.CreateMenu();
            // Range
            foreach (int val in _dayRanges)
            {
                CheckBoxMenuItem item = CreateRangeItem(val);
                menu.Items.Add(item);
            }
            menu.Items.Add(new SeparatorMenuItem());
            var custom = ThemedCheckBoxMenuItem.Create(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("×éðÿÏÜìÞÜª¬·ªÎ¦\u0082\u0099©wn`j", ""), 0, false), false);
            custom.Clicked += delegate
            {
                _othersOnly = false;
                _selectedUser = null;
                UpdateStatus();
            };
            // Checked only in the "all" mode, so at most one of the filter items shows a check.
            custom.Checked = _othersOnly == false && _selectedUser == null;
            menu.Items.Add(custom);

            var invit = ThemedCheckBoxMenuItem.Create(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\x00d7é\x00f0ÿ\x00cfÜ\x00ecÞ\x00dcª¬·ªÎ¦\u0082\u0099©", "Í1Ê\u0082ÕÚ\u0096"), 0, false), false);
            invit.Clicked += delegate
            {
                _othersOnly = true;
                _selectedUser = null;
                UpdateStatus();
            };
            invit.Checked = _othersOnly && _selectedUser == null;
            menu.Items.Add(invit);

            // The user list comes from the open popover; once it is disposed _popover is null and
            // the menu shows only range and filter items.
            if (_popover != null)
            {
                menu.Items.Add(new SeparatorMenuItem());
                // Users are sorted by name and copied to a list before the items are built.
                foreach (var brain in _popover.GetUsers().OrderBy(u => u.Name).ToList())
                {
                    CheckBoxMenuItem item = CreateUserItem(brain);
                    menu.Items.Add(item);
                }
            }

            // The menu is shown here, so callers attach handlers such as Closed after it is
            // already on screen.
            MenuPresenter.ShowAt(menu, menuButton);
            return menu;
        }
        //
        // Helper to create a step in the history menu
        //
        private CheckBoxMenuItem CreateRangeItem(int days)
        {
            var item = ThemedCheckBoxMenuItem.Create(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("%\u001BæéýîâÀÎØÚ¡¸ü\u0095\u0081\u0094\u009A±\u009D}x", "ãÙ-\u008C:çÎ\u007F¨["), new string[]{days.ToString(Unscramble("\u008Aû", ""))}), false);
            item.Clicked += delegate
            {
                _days = days;
                UpdateStatus();
            };
            // Exactly one range item is checked when _days holds one of the _dayRanges values.
            item.Checked = _days == days;
            return item;
        }

        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the first four key characters, so key must hold at least
            // four; later characters have no effect.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The modulo binds tighter than XOR, so each character is XORed with (seed + 7·i)
                // mod 255; for i = 2 the mask is (seed + 14) mod 255. Running the same key again
                // restores the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        //
        // Helper to create a step in welrelio chooser menu
        //
        private CheckBoxMenuItem CreateUserItem(WelreLio.Core.Model.BrainUser user)
        {
            var name = user.Name;
            CheckBoxMenuItem item = ThemedCheckBoxMenuItem.Create(name, false);
            item.Clicked += delegate
            {
                _othersOnly = false;
                _selectedUser = user;
                UpdateStatus();
            };
            item.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("Qor}qRn\\Z,.5$p)\u0005\u001E\u0013õÚêåèÈßÁí¯\u0092½°®", "YÌþÝ*ìó\u008B"), new string[]{name});
            // Compared by Id instead of by reference, so a fresh user object from GetUsers still
            // matches the stored selection.
            item.Checked = _selectedUser != null && ((BrainEntity)_selectedUser).Id == ((BrainEntity)user).Id;
            return item;
        }
        //
        // Open the popup panel
        //
        internal BrainPopover OpenPopover(Rectangle bounds, WindowFrame parent)
        {
            // A new popover and header are built on each call, which replaces both label fields.
            _popover = new ActivityPopover(_context, bounds, parent, _client, CreateHeader());
            // Clearing _popover on dispose lets CreateMenu tell whether a user list is available.
            _popover.Disposed += OnPopoverDisposed;
            UpdateStatus();
            return _popover;
        }
        //
        // Update the status display
        //
        private void UpdateStatus()
        {
            int count;
            // Loads changes from now minus _days to now in UTC; Guid.Empty is passed when no user
            // is selected.
            _popover.LoadChanges(DateTime.UtcNow - TimeSpan.FromDays(_days), DateTime.UtcNow, _othersOnly, _selectedUser == null ? Guid.Empty : _selectedUser.UserId, MaxResults, out count);
            // Hitting the cap means the list may have been cut off, so the label switches to
            // warning text, a tooltip and the warning color.
            if (count == MaxResults)
            {
                _countLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\u0091\u0092aQLIÙ"), new string[]{MaxResults.ToString(Unscramble(")^", "")), _days.ToString(Unscramble("\u0019n", "\u000EâM\u0019YI"))});
                _countLabel.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "H_cÍ\u009Fæ"), new string[]{MaxResults.ToString(Unscramble("&_", "pT|'EX\u0092ýÜ"))});
                _countLabel.TextColor = ThemeColors.WarningText;
            }
            else
            {
                _countLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), new string[]{count.ToString(Unscramble("\0e", ";¿-&+_")), _days.ToString(Unscramble("è\u009D", ""))});
                // Reset so a warning from an earlier capped load does not remain.
                _countLabel.TooltipText = "";
                _countLabel.TextColor = ThemeColors.NormalText;
            }
            if (_selectedUser == null)
            {
                if (_othersOnly)
                {
                    _filterLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "iN\u008C\u009Bä"), 0, false);
                    return;
                }
                _filterLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("Br}@BGy))!18\u0017E3\u0015ìÒýðîÐ", ""), 0, false);
                return;
            }
            string name = _selectedUser.Name;
            // Long names are cut to 25 characters, trimmed and given a suffix; a 30-character name
            // keeps only its first 25 characters, minus trailing spaces.
            if (name.Length > 25)
            {
                name = name.Substring(0, 25).Trim() + Unscramble("$?6", "");
            }
            _filterLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("_qxGGDtV$\"4?\u0012F \u0018\u0011ýÞáüÒ", ""), new string[]{name});
        }
        //
        // Prepare cleanup
        //
        private void OnPopoverDisposed(object sender, EventArgs e)
        {
            // Only the reference is dropped; the label fields keep pointing at the old header.
            _popover = null;
        }
    }
}
