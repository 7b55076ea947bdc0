/*
 * Builds the toolbar and filter menu for a window of sync statistics, and reloads that window when
 * a filter changes. CreateWindow makes the window with a toolbar from CreateToolbar, then calls
 * Refresh. Refresh asks the window for syncs in the chosen day range and user filter, and rewrites
 * the count and user labels. The menu's click handlers change the shared fields _days,
 * _altUserFilter and _selectedUser before each refresh. Every text shown comes from
 * Localizer.GetText, with keys or format strings produced at run time by Decode.
 */
using System;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Sync;
using WelreLio.Desktop;
using Xwt;
// ReSharper disable CheckNamespace
namespace WelreLio.Stats;

public class SyncStatsComponent
{
    private SyncStatsProvider _statsProvider;
    private DesktopApp _app;

    private SyncStatsWindow? _statsWindow;
    private Label _countLabel;
    private Label _userLabel;
    private const int DefaultDays = 7;
    /// <summary>
    /// Upper limit on syncs loaded at once; Refresh treats a total equal to it as the cap having
    /// been reached.
    /// </summary>
    private const int MaxSyncs = 10000;
    /// <summary>
    /// The alternate user filter and a selected user are exclusive: the handlers that set one clear
    /// the other.
    /// </summary>
    private bool _altUserFilter;
    private SyncUser? _selectedUser;

    private int[] _dayRanges = { 7, 14, 30, 60, 90, 180, 365 };
    private int _days = DefaultDays;

    public SyncStatsComponent(SyncStatsProvider statsProvider, DesktopApp app)
    {
        _statsProvider = statsProvider;
        _app = app;
    }

    private Widget CreateToolbar()
    {
        HBox toolbar = new HBox { Spacing = 5, MinHeight = 24 };
        toolbar.BackgroundColor = UiSettings.IsDarkTheme
            ? Palette.DarkToolbarBackground
            : Palette.LightToolbarBackground;

        // The filter menu is rebuilt on each click, so its check marks always match the current
        // fields.
        IconButton filterButton = new IconButton(
            Decode("VauUlDE]\u0014\u0005-<=)\u000B\u001B\\0íæéðï\u008DéÞÕÒ§£°\u0099\u0097\u009D\u0084\u0098\u0090(lwoKF^D\u00105\"4",
                "V3?9ÀO\u0006.õêö"), null) { MinWidth = 24, MinHeight = 24, Active = true };
        filterButton.Clicked += delegate
        {
            Menu menu = CreateFilterMenu(filterButton);
            // The button stays pressed only while the menu is open; the Closed handler releases
            // it.
            if (UiSettings.HighlightMenuButtons)
            {
                filterButton.IsPressed = true;
                menu.Closed += delegate
                {
                    filterButton.IsPressed = false;
                };
            }
        };
        toolbar.PackEnd(filterButton);

        // Both labels are created here, so Refresh can only run after the toolbar exists.
        _countLabel = new ThemedLabel { MarginLeft = 2 };
        toolbar.PackStart(_countLabel);
        _userLabel = new ThemedLabel { MarginRight = 2 };
        toolbar.PackEnd(_userLabel);

        return toolbar;
    }

    /// <summary>
    /// The key is the sum of the first four salt characters, cast to char. Each character is XORed
    /// with (key + i * 7) % 255, because % binds tighter than ^. For example, with key 300 and i =
    /// 2 the mask is (300 + 14) % 255 = 59.
    /// </summary>
    private static string Decode(string text, string salt)
    {
        char key = (char)(salt[0] + salt[1] + salt[2] + salt[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
        }

        return new string(chars);
    }

    /// <summary>
    /// Builds one check item for a day range and checks it when that range is the current one.
    /// </summary>
    private CheckBoxMenuItem CreateDaysItem(int days)
    {
        BrainCheckMenuItem item = BrainCheckMenuItem.Create(
            Localizer.GetText(
                Decode("x{%Syncikron}@D)69\u000f\u0010%7 {\"+\"\"%*!(\"\"\"", "¸\u008E\u001B\u0093Lh3VßÓô0"),
                new[] { days.ToString(Decode("~\u0007", "òºó\u008Ed=ñ¨uµ\u0008Ø")) }),
            false);
        item.Clicked += delegate
        {
            // The lambda captures this item's own days value, so each item sets its own range.
            _days = days;
            Refresh();
        };

        item.Checked = _days == days;
        return item;
    }

    /// <summary>
    /// Choosing a user turns the alternate filter off and selects that user.
    /// </summary>
    private CheckBoxMenuItem CreateUserItem(SyncUser user)
    {
        string userName = user.DisplayName;

        CheckBoxMenuItem item = BrainCheckMenuItem.Create(userName, false);
        item.Clicked += delegate
        {
            _altUserFilter = false;
            _selectedUser = user;
            Refresh();
        };
        item.TooltipText = Localizer.GetText(
            Decode("a_\"-!\"\u001E\u000C\n\u001C\u001Eåô\u00A0ÙõÎÃÅêÚµ¸¸¯\u0091½\u009F¢\u008Dc\u007F", "\\¾\u0098\u007F5°"),
            new[] { userName });
        // Compares Id, while Refresh filters on UserId.
        item.Checked = _selectedUser != null && _selectedUser.Id == user.Id;

        return item;
    }

    /// <summary>
    /// The menu is built in this order: day ranges, a separator, the all-users and alternate-filter
    /// items, then users sorted by display name. The popup is shown before the menu is returned.
    /// </summary>
    private Menu CreateFilterMenu(IconButton button)
    {
        Menu menu = MenuFactory.CreateMenu();

        foreach (int days in _dayRanges)
        {
            CheckBoxMenuItem daysItem = CreateDaysItem(days);
            menu.Items.Add(daysItem);
        }

        menu.Items.Add(new SeparatorMenuItem());

        CheckBoxMenuItem allUsersItem = BrainCheckMenuItem.Create(
            Localizer.GetText(Decode("RbmprWiYYQ!('u#\u0005\u001C\"\ràþà", ""), 0, false), false);
        allUsersItem.Clicked += delegate
        {
            _altUserFilter = false;
            _selectedUser = null;
            Refresh();
        };
        // All-users is checked only when neither the alternate filter nor a user is active.
        allUsersItem.Checked = !_altUserFilter &&
                               _selectedUser is null;

        menu.Items.Add(allUsersItem);

        CheckBoxMenuItem altFilterItem = BrainCheckMenuItem.Create(
            Localizer.GetText(
                Decode("º\u008A\u0095\u0098kxPr@FHSNj\n>55\u0014\u000B\u0007\u000FÆòòýïÒàÑ", "\u008D\\-Ñ"), 0, false),
            false);
        altFilterItem.Clicked += delegate
        {
            _altUserFilter = true;
            _selectedUser = null;
            Refresh();
        };
        altFilterItem.Checked = _altUserFilter &&
                                _selectedUser is null;

        menu.Items.Add(altFilterItem);

        // Users come from the open window; once it is disposed, no user items are added.
        if (_statsWindow != null)
        {
            menu.Items.Add(new SeparatorMenuItem());
            foreach (SyncUser user in _statsWindow.GetUsers().OrderBy(u => u.DisplayName).ToList())
            {
                CheckBoxMenuItem userItem = CreateUserItem(user);
                menu.Items.Add(userItem);
            }
        }

        MenuPopup.ShowBelow(menu, button);
        return menu;
    }

    internal ToolWindow CreateWindow(Rectangle bounds,
        WindowFrame owner)
    {
        // CreateToolbar runs before the window exists, and the window gets that toolbar. Refresh
        // then loads the first data.
        _statsWindow = new SyncStatsWindow(_statsProvider, bounds,
            owner, _app, CreateToolbar());
        _statsWindow.Disposed += OnWindowDisposed;

        Refresh();

        return _statsWindow;
    }

    /// <summary>
    /// Loads syncs from _days days before now up to now. With no user selected, Guid.Empty is
    /// passed as the user id. For example, with _days = 30 the range is the last 30 days in UTC.
    /// </summary>
    private void Refresh()
    {
        _statsWindow.LoadSyncs(
            DateTime.UtcNow - TimeSpan.FromDays(_days),
            DateTime.UtcNow,
            _altUserFilter,
            _selectedUser == null
                ? Guid.Empty
                : _selectedUser.UserId,
            MaxSyncs,
            out int nbTotalSync
            );
        // A total equal to MaxSyncs means the result may be cut off, so the label shows the cap
        // and uses the warning colour.
        if (nbTotalSync == MaxSyncs)
        {
            _countLabel.Text = Localizer.GetText(
                Decode(":\n\u0015\u0018êÿÑñÁÉÉÐÏí\u0086°¬º\u0095\u0099·\u0093bdv}loC", "\u000CÙ{\u0007zÒIÃ(\u0086\txÀ\u0013"),
                new[]
                {
                    MaxSyncs.ToString(Decode("-Z", "")),
                    _days.ToString(Decode("<I", "\u0081\u00A0]òÀ#õ"))
                });
            _countLabel.TooltipText = Localizer.GetText(
                Decode("ÜðÿÆÄÅû×§£³¾\u0091Ç¾\u0098\u008AGaxXJH^P[6\r!?%\u0001\u001C\u0006\u0011åò÷ý", ""),
                new[] { MaxSyncs.ToString(Decode("à\u0085", "")) });
            _countLabel.TextColor = Palette.WarningText;
        }
        else
        {
            _countLabel.Text = Localizer.GetText(
                Decode("\u0091¯²½±\u0092®\u009C\u009Ammtk1eEUU%,#\u001E0", "±²$;ð0ªºSÝÜ\u009Fhj\u0016ÑC"),
                new[]
                {
                    nbTotalSync.ToString(Decode("\u0006\u007F", "\\v\u000Eg dð")),
                    _days.ToString(Decode("ë\u009C", "|\u000Bw¦8Î¥\u009BÑ"))
                });
            // Clears any tooltip left from an earlier capped load.
            _countLabel.TooltipText = "";
            _countLabel.TextColor = Palette.NormalText;
        }

        // With no user selected, the label names the filter mode and the method stops here.
        if (_selectedUser == null)
        {
            if (_altUserFilter)
            {
                _userLabel.Text = Localizer.GetText(
                    Decode("rBMPR7\t991\u0001\u0008\u0007UÃåüÂíÀÞÀÿ¹«ª¦©©\u008E", ""), 0, false);
            }
            else
            {
                _userLabel.Text = Localizer.GetText(
                    Decode("@|CB@A\u007F++??:\u0015C5\u0017îÜãòìÖ", "pv<îô§©"), 0, false);
            }

            return;
        }

        string userName = _selectedUser.DisplayName;
        // Long names are cut to 25 characters, trimmed, and given a suffix. For example, a
        // 30-character name keeps its first 25 characters.
        if (userName.Length > 25)
        {
            userName = userName[..25].Trim() +
                       Decode("\u00A0»²", "ök¸s\u0013L`");
        }

        _userLabel.Text = Localizer.GetText(
            Decode("$\u0018çîüíãÏÏÛÛ¦¹ÿ\u0097±\u008A\u0094¡\u0088fx", "eÅÜnµu"),
            new[] { userName });
    }

    /// <summary>
    /// Clearing the reference lets the filter menu skip the user list once the window has been
    /// disposed.
    /// </summary>
    private void OnWindowDisposed(object? sender, EventArgs e)
    {
        _statsWindow = null;
    }
}
