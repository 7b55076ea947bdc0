/*
 * Builds the footer and filter menu for a change-history helper window and reloads its changes
 * whenever the filter changes. CreateWindow builds the footer first, which creates the two labels,
 * then passes it into a new ChangeHistoryWindow and runs the first load. Each menu click updates
 * the shared day count, user and all-brains fields, then calls RefreshChanges, which queries the
 * window and rewrites both labels. Disposing the window clears the stored reference.
 */
using System;
using System.Linq;
using WelreLio.Common;
using WelreLio.Common.Model;
using Xwt;

namespace WelreLio.IdeaControlBox;

public class MiniHelperWindow
{
    private SdkDatabase _database;
    private WelreLio.UI.BrainViewContext _context;
    private ChangeHistoryWindow _window;

    private Label _countLabel;
    private Label _filterLabel;

    private const int DefaultDays = 7;
    private const int MaxChanges = 10000;

    /// <summary>
    /// Together with _selectedUser, this gives three filter modes: current (false, null), all
    /// (true, null), or one user (false, user set).
    /// </summary>
    private bool _allBrains;
    private BrainUser? _selectedUser;
    private int[] _dayOptions = new[] { 7, 14, 30, 60, 90, 180, 365 };
    private int _days = 7;

    public MiniHelperWindow(
        SdkDatabase sdkDatabase,
        WelreLio.UI.BrainViewContext context
    )
    {
        _database = sdkDatabase;
        _context = context;
    }

    /// <summary>
    /// Must run before RefreshChanges, because it is the only place the two labels are created.
    /// </summary>
    private Widget CreateFooter()
    {
        var footer = new HBox { Spacing = 5, MinHeight = 24 };
        footer.BackgroundColor = AppEnvironment.IsDarkTheme
            ? ThemeColors.DarkFooterBackground
            : ThemeColors.LightFooterBackground;
        var filterButton = new IconButton(Decode("", "¨$ûã´¹"), null)
        {
            MinWidth = 24,
            MinHeight = 24,
            IsFlat = true
        };
        // The menu is rebuilt on every click, so its check marks always match the current filter
        // fields.
        filterButton.Clicked += (sender, args) =>
        {
            var menu = ShowFilterMenu(filterButton);
            // On Mac the button stays shown as pressed while the menu is open, and is released
            // when the menu closes.
            if (AppEnvironment.IsMac)
            {
                filterButton.IsPressed = true;
                menu.Closed += (menuSender, menuArgs) =>
                {
                    filterButton.IsPressed = false;
                };
            }
        };
        footer.PackEnd(filterButton);

        _countLabel = new FooterLabel { MarginLeft = 2 };
        footer.PackStart(_countLabel);

        _filterLabel = new FooterLabel { MarginRight = 2 };
        footer.PackEnd(_filterLabel);

        return footer;
    }

    /// <summary>
    /// XORs each character with (seed + 7·i) % 255, where the seed is the sum of the key's first
    /// four characters, wrapped to a char. For example, a seed of 300 gives 45 at i = 0 and 59 at i
    /// = 2. Applying it again with the same key restores the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    private CheckBoxMenuItem CreateDaysMenuItem(int days)
    {
        var menuItem = AppCheckBoxMenuItem.Create(Localization.GetText(Decode("'\u0019àïÿìÜÎÌÚÜ§ºþ\u009B¿\u0096\u0098·\u009B{z", "\n\u0012*/\nÔù"), new[] { days.ToString(Decode("o\u0018", "]¥ñ,ú\u0008HO")) }), false);
        menuItem.Clicked += (sender, args) =>
        {
            // Each item captures its own day value, so clicking the 30 item sets _days to 30.
            _days = days;
            RefreshChanges();
        };

        menuItem.Checked = _days == days;

        return menuItem;
    }

    private CheckBoxMenuItem CreateUserMenuItem(BrainUser user)
    {
        var userName = user.Name;
        CheckBoxMenuItem menuItem = AppCheckBoxMenuItem.Create(userName, false);

        menuItem.Clicked += (sender, args) =>
        {
            // Choosing a user always turns off all-brains mode, so the two never combine.
            _allBrains = false;
            _selectedUser = user;
            RefreshChanges();
        };

        menuItem.TooltipText = Localization.GetText(Decode("ÞöùÄÆÛõÕ¥¥µ¼\u0093É¢\u009C\u0091m\u007F@|SRBAO\u0017%\u0004+:\u0014", "I\u008BàÖü²\u0082aj&"), new[] { userName });
        // Checks by Id, while RefreshChanges filters by UserId.
        menuItem.Checked = _selectedUser != null && _selectedUser.Id == user.Id;
        return menuItem;
    }

    private Menu ShowFilterMenu(IconButton filterButton)
    {
        var menu = ChangeHistoryWindow.CreateMenu();
        foreach (var days in _dayOptions)
        {
            var daysItem = CreateDaysMenuItem(days);
            menu.Items.Add(daysItem);
        }
        menu.Items.Add(new SeparatorMenuItem());
        var currentItem = AppCheckBoxMenuItem.Create(Localization.GetText(Decode("ÂòýÀÂÇù©©¡±¸\u0097Å³\u0095m]|soW", " ·ÞÙï]\u001C"), 0, false), false);
        currentItem.Clicked += (sender, args) =>
        {
            _allBrains = false;
            _selectedUser = null;
            RefreshChanges();
        };

        currentItem.Checked = !_allBrains && _selectedUser == null;
        menu.Items.Add(currentItem);
        var allItem = AppCheckBoxMenuItem.Create(Localization.GetText(Decode("", "m#§¦ûêp3"), 0, false), false);
        allItem.Clicked += (sender, args) =>
        {
            _allBrains = true;
            _selectedUser = null;
            RefreshChanges();
        };

        allItem.Checked = _allBrains && _selectedUser == null;
        menu.Items.Add(allItem);
        // User entries appear only while a window exists, because the user list comes from it.
        if (_window is not null)
        {
            menu.Items.Add(new SeparatorMenuItem());
            // Sorted by name, then copied to a list before the menu items are added.
            foreach (var user in _window.GetUsers().OrderBy(candidate => candidate.Name).ToList())
            {
                var userItem = CreateUserMenuItem(user);
                menu.Items.Add(userItem);
            }
        }

        MenuPopup.Show(menu, filterButton);
        return menu;
    }

    internal HelperWindow CreateWindow(Rectangle bounds, WindowFrame owner)
    {
        // CreateFooter() is evaluated before the constructor runs, so the labels exist when
        // RefreshChanges runs next.
        _window = new ChangeHistoryWindow(_database, bounds, owner, _context, CreateFooter());
        _window.Disposed += OnWindowDisposed;
        RefreshChanges();

        return _window;
    }

    private void RefreshChanges()
    {
        // Loads changes from the last _days days up to now, at most MaxChanges of them. Guid.Empty
        // stands for "no specific user".
        _window.LoadChanges(
            DateTime.UtcNow - TimeSpan.FromDays(_days),
            DateTime.UtcNow,
            _allBrains,
            _selectedUser == null ? Guid.Empty : _selectedUser.UserId,
            MaxChanges,
            out var count
        );
        // A count equal to the cap means the result may be cut off, so the label shows warning
        // text and colour. For example, 10000 changes triggers the warning, while 9999 does not.
        if (count == MaxChanges)
        {
            _countLabel.Text = Localization.GetText(Decode("", ""), new[] { count.ToString(Decode("\u000B|", "\u0080e\u0011N3")), _days.ToString(Decode("7°", "Ã§x\u0095\u008A;l:´ðä§")) });
            _countLabel.TooltipText = Localization.GetText(Decode("î¦©´¶«¥\u0085\u0095\u0095dob6QIYuW.\n860\u0002\t\0;óíËÿîÔÇÓÀ¥£", "õÈñ\u000C\u0090ñàk6Ã"), new[] { count.ToString(Decode("a\u0006", "27\u0011´\u0097;")) });
            _countLabel.TextColor = ThemeColors.WarningText;
        }
        else
        {
            _countLabel.Text = Localization.GetText(Decode("", "6ÛJ\u008CÄ\u0013Óp1RK"), new[] { count.ToString(Decode("×\u0090", "R±ï¥Á")), _days.ToString(Decode("e\u0002", "")) });
            // Clears the tooltip and colour that the capped case may have left from an earlier
            // refresh.
            _countLabel.TooltipText = "";
            _countLabel.TextColor = ThemeColors.NormalText;
        }
        if (_selectedUser == null)
        {
            if (_allBrains)
            {
                _filterLabel.Text = Localization.GetText(Decode("", "£²äî\u009CHW("), 0, false);
            }
            else
            {
                _filterLabel.Text = Localization.GetText(Decode("L@OVT5\u000B'73\u0003\u000E\u0001WÁëâÀïÆØÂ", "§°Þæ\u009Be>"), 0, false);
            }
        }
        else
        {
            var userName = _selectedUser.Name;
            // Names longer than 25 characters are cut to 25, trimmed, and given a suffix. A
            // 30-character name keeps its first 25 characters, fewer if trailing spaces are
            // trimmed.
            if (userName.Length > 25)
                userName = userName.Substring(0, 25).Trim() + Decode("je|", "");

            _filterLabel.Text = Localization.GetText(Decode("rBMPR7\t991\u0001\u0008\u0007UÍçüîËÖÉÁ", "Zo7\u001Fâh\u001C¥"), new[] { userName });
        }
    }

    /// <summary>
    /// Clears the reference so the filter menu stops offering users from a disposed window.
    /// </summary>
    private void OnWindowDisposed(object? sender, EventArgs e)
    {
        _window = null;
    }
}
