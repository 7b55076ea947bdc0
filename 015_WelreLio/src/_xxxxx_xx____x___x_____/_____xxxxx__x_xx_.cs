/*
 * Builds a footer with a menu button that filters a window's entries by time span and by user, and
 * refreshes that window whenever a filter changes. The creating method builds the footer first and
 * passes it into the window's constructor, then runs the first Refresh. Each press of the menu
 * button rebuilds the menu, so its check marks always reflect the current filter state. Refresh
 * queries the window with the chosen time span, user filter and entry cap, then updates the two
 * footer labels.
 */
using _____x_x____x_x_____x__;
using _xx__x____x___xx____xx__;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio.___xxxx____x___x___xx_x_;
using ___xxx__x___x___x_xx_;
using _xxxxx___x__xxx_x__x___.__x___x_x____x__x_xx_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxx_xx____x___x_____;

public class _____xxxxx__x_xx_
{
    private const int DefaultDays = 7;

    /// <summary>
    /// Row cap passed to every query; a returned count equal to it is treated as a capped result
    /// and shown with a warning.
    /// </summary>
    private const int MaxEntries = 10000;

    private readonly __x__xx__x__xxx____xxx _context;

    private readonly ___x__x_x____xxxx__x_xxx _services;

    /// <summary>
    /// Time spans offered in the menu, one checkable item per entry, in this order.
    /// </summary>
    private int[] _dayRanges = new int[7] { 7, 14, 30, 60, 90, 180, 365 };

    /// <summary>
    /// Starts at 7, the first entry of _dayRanges, so that item is the one checked on the first
    /// menu.
    /// </summary>
    private int _days = 7;

    /// <summary>
    /// _othersOnly and _selectedUser together pick one of three modes: all, others only, or one
    /// user. Every click handler sets both, so othersOnly is never true while a user is selected.
    /// </summary>
    private bool _othersOnly;

    /// <summary>
    /// Stays null until the window is created, and is set back to null when the window is disposed.
    /// </summary>
    private _xxxx__x__xxxx__xxx_xx _window;

    private Label _countLabel;

    private Label _filterLabel;

    private ClientBrainUser _selectedUser;

    public _____xxxxx__x_xx_(__x__xx__x__xxx____xxx context, ___x__x_x____xxxx__x_xxx services)
    {
        _context = context;
        _services = services;
    }

    /// <summary>
    /// Must run before Refresh, because Refresh writes to the two labels assigned here.
    /// </summary>
    private Widget CreateFooter()
    {
        HBox box = new HBox
        {
            Spacing = 5.0,
            MinHeight = 24.0,
            BackgroundColor = AppDescription._x_x___xx__x_xxx_____x_ ? ___xxx__x___x___x_xx_.___x__xx___x_xxx_x_x_xx_ : ___xxx__x___x___x_xx_._x__xx_x_x__x___xx
        };
        ____x__x_xxxx____xx_xx__ menuButton = new ____x__x_xxxx____xx_xx__(GetString("©Ó«§«°ÇÎ@f)E-\u009ef8ùiá", "GÎ\u0091ö\u000Fç"), (string)null)
        {
            MinWidth = 24.0,
            MinHeight = 24.0,
            _x__xx__xxx___x____xx__ = true
        };
        // A new menu is built on every press, so items are never reused between openings.
        menuButton.____xx______xxxx_xx_ += delegate
        {
            Menu menu = BuildMenu(menuButton);
            // On Windows only, the button's flag is set while the menu is open and cleared again
            // when the menu closes.
            if (AppDescription.IsWindows)
            {
                menuButton.__x__x__x___x_xx_x_xx_x = true;
                menu.Closed += delegate
                {
                    menuButton.__x__x__x___x_xx_x_xx_x = false;
                };
            }
        };
        box.PackEnd(menuButton);
        _countLabel = new _xxxx__xxx_xx_____xxx_
        {
            MarginLeft = 2.0
        };
        box.PackStart(_countLabel);
        _filterLabel = new _xxxx__xxx_xx_____xxx_
        {
            MarginRight = 2.0
        };
        box.PackEnd(_filterLabel);
        return box;
    }

    /// <summary>
    /// Sums the first four key characters into one char c. Each value character is then XORed with
    /// (c + i * 7) % 255, so the mask changes with position.
    /// </summary>
    private static string GetString(string value, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = value.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            // At i = 2 the mask is (c + 14) % 255. Because XOR is its own inverse, the same key
            // maps the result back.
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }

        return new string(array);
    }

    private CheckBoxMenuItem CreateDaysItem(int days)
    {
        CheckBoxMenuItem checkBoxMenuItem = _xxx______xxxx__xx_xxxx_.___xxxxx_xxxxxx_xx______(_x___x_xx____xxx_x_xxx__.GetText(GetString("¬cnquVjXVP\") t-\t\u001C\u00029åòá", "ü\u00ADÕ~"), new string[] { days.ToString(GetString("Ú«", "")) }), check: false);
        checkBoxMenuItem.Clicked += delegate
        {
            _days = days;
            Refresh();
        };
        // Only the item equal to the current span is checked, so exactly one of the day items
        // shows a check.
        checkBoxMenuItem.Checked = _days == days;
        return checkBoxMenuItem;
    }

    private CheckBoxMenuItem CreateUserItem(ClientBrainUser user)
    {
        string text = user.__xxx_xxx___xxx__xx_x_;
        CheckBoxMenuItem checkBoxMenuItem = _xxx______xxxx__xx_xxxx_.___xxxxx_xxxxxx_xx______(text, check: false);
        checkBoxMenuItem.Clicked += delegate
        {
            _othersOnly = false;
            _selectedUser = user;
            Refresh();
        };
        checkBoxMenuItem.TooltipText = _x___x_xx____xxx_x_xxx__.GetText(GetString("2a7922333b0a1d53afefa3b77ea2563b", ""), new string[] { text });
        // Matches users by Id, not by the name shown, so users who share a name stay apart.
        checkBoxMenuItem.Checked = _selectedUser is not null && _selectedUser.Id == user.Id;
        return checkBoxMenuItem;
    }

    private Menu BuildMenu(____x__x_xxxx____xx_xx__ menuButton)
    {
        Menu menu = AppController._xx__x____x_xxx__xxxx___();
        foreach (int days in _dayRanges)
        {
            CheckBoxMenuItem item = CreateDaysItem(days);
            menu.Items.Add(item);
        }

        menu.Items.Add(new SeparatorMenuItem());
        CheckBoxMenuItem checkBoxMenuItem = _xxx______xxxx__xx_xxxx_.___xxxxx_xxxxxx_xx______(_x___x_xx____xxx_x_xxx__.GetText(GetString("\u0016.1<\u000E\u0013-\u001D\u001Dííôë±çÁØî±¬¢¤", "½ù"), 0, false), check: false);
        checkBoxMenuItem.Clicked += delegate
        {
            _othersOnly = false;
            _selectedUser = null;
            Refresh();
        };
        // Checked only when neither filter is set. The next item is checked in others-only mode,
        // so at most one of the two is checked.
        checkBoxMenuItem.Checked = !_othersOnly && _selectedUser is null;
        menu.Items.Add(checkBoxMenuItem);
        checkBoxMenuItem = _xxx______xxxx__xx_xxxx_.___xxxxx_xxxxxx_xx______(_x___x_xx____xxx_x_xxx__.GetText(GetString("\"\u0012\u001DàâçÙÉÉÁÑØ·å\u0093µ\u008C²\u009D\u0090\u008EwNjzEWZxY", "se\u000E\u0089ü"), 0, false), check: false);
        checkBoxMenuItem.Clicked += delegate
        {
            _othersOnly = true;
            _selectedUser = null;
            Refresh();
        };
        checkBoxMenuItem.Checked = _othersOnly && _selectedUser is null;
        menu.Items.Add(checkBoxMenuItem);
        // The per-user items need the live window to list its users. After the window is disposed,
        // only the time and mode items remain.
        if (_window != null)
        {
            menu.Items.Add(new SeparatorMenuItem());
            // Users are listed in order of the same text that each item displays.
            List<ClientBrainUser> list = Enumerable.ToList(Enumerable.OrderBy(_window.__xx__xx__x_x_xx_xx__(), (ClientBrainUser x) => x.__xxx_xxx___xxx__xx_x_));
            CheckBoxMenuItem userItem;
            foreach (ClientBrainUser user in list)
            {
                userItem = CreateUserItem(user);
                menu.Items.Add(userItem);
            }
        }

        __xxxx__xx____x_x_x____x._x____x__x__x_xx_xxxxx__(menu, menuButton);
        return menu;
    }

    internal _x_x_x_x_xx_xxxxxx_____x _x_x__xx_x_x_xx__xx(Rectangle bounds, WindowFrame parent)
    {
        // The Disposed handler is attached before the first Refresh, and _window is assigned
        // before Refresh reads it.
        _window = new _xxxx__x__xxxx__xxx_xx(_context, bounds, parent, _services, CreateFooter());
        _window.Disposed += OnWindowDisposed;
        Refresh();
        return _window;
    }

    private void Refresh()
    {
        // The range ends now and starts _days earlier; with 30 days it covers the last 30 × 24
        // hours in UTC. With no user chosen, Guid.Empty is passed in place of a user id.
        _window.__x_xxxxx__x__xx_x_x____(DateTime.UtcNow - TimeSpan.FromDays(_days), DateTime.UtcNow, _othersOnly, (_selectedUser is null) ? Guid.Empty : _selectedUser.UserId, MaxEntries, out var count);
        // A count equal to the cap may mean more entries exist, so the label shows the cap and the
        // span instead of an exact count.
        if (count == MaxEntries)
        {
            _countLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(GetString("ZjuxJ_qQ!))0/M&\u0010\u000C\u001Aõù×óÃÇ×ÒÍ\u008C¢", "I4|\u000E\râ&"), new string[] { MaxEntries.ToString(GetString("Ô\u0091", "|OåèrzR\"s3M\u0088")), _days.ToString(GetString("¤Á", "è¸Àõ×")) });
            _countLabel.TooltipText = _x___x_xx____xxx_x_xxx__.GetText(GetString("óÍÌÓÓ°\u0088º¸\u008E\u0080\u008B\u0086ÒJdfXLKm]]--4+\u001E\u0014\u00080\u0012ñùüöçÀÈ", "Q\u0019û;Á\u0093ºÐBØÓ°÷\u001C©"), new string[] { MaxEntries.ToString(GetString("(]", "")) });
            _countLabel.TextColor = ___xxx__x___x___x_xx_._x_x___xx_xxxx_xxxx;
        }
        else
        {
            _countLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(GetString("", ""), new string[] { count.ToString(GetString("à\u0085", "Ë\u000C\u0006Ð³U.6v\u001E_Å=¸")), _days.ToString(GetString("\u0091Ö", "=\u001A\u00ADÚ\u000E\u008Dð,çJ\t§zË")) });
            _countLabel.TooltipText = "";
            _countLabel.TextColor = ___xxx__x___x___x_xx_._x__xxxxx_x__x__xx_x__x_;
        }

        if (_selectedUser is null)
        {
            if (_othersOnly)
            {
                _filterLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(GetString("¬cnquVjXVP\") t \u0004\u0003#\u000EáùáÜØÄËÅÈ\u008E¯", "*C\u009Dó\u001Bp"), 0, false);
            }
            else
            {
                _filterLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(GetString("¬cnquVjXVP\") t \u0004\u0003#\u000Eáùá", "³®tö­²r"), 0, false);
            }
        }
        else
        {
            string text = _selectedUser.__xxx_xxx___xxx__xx_x_;
            // Long names are cut for the footer. A 30-character name keeps its first 25
            // characters, trailing spaces are trimmed, and a suffix is added.
            if (text.Length > 25)
            {
                text = text.Substring(0, 25).Trim() + GetString("¾¹°", "Ð\u00808\u0007\u0092·Üµ\u00ADv\u0013\u001B38ú¿ä");
            }

            _filterLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(GetString("\u0012\"-02\u0017)\u0019\u0019\u0011áèçµíÇÜÎë¶©¡", "Ìú/IÀé"), new string[] { text });
        }
    }

    /// <summary>
    /// Clearing the reference makes the next menu leave out the user list.
    /// </summary>
    private void OnWindowDisposed(object sender, EventArgs e)
    {
        _window = null;
    }
}
