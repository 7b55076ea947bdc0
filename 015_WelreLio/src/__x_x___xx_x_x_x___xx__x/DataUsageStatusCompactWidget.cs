/*
 * Builds a compact header strip with a count label, a scope label and a menu button, then hands it
 * to a popup made by CreatePopup and keeps the labels in step with the chosen time window and
 * filter. CreatePopup has to run before the menu or Refresh is used, because BuildHeader creates
 * the labels and Refresh calls into the popup. Each menu item changes days, singleRange or
 * selectedUser and then calls Refresh. Refresh queries the popup over the last days, capped at
 * MaxEntries, and rewrites both labels. When the popup is disposed the field is cleared, so later
 * menus leave out the user list.
 */
using System;
using System.Linq;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using Xwt;

namespace WelreLio.__x_x___xx_x_x_x___xx__x;

public class DataUsageStatusCompactWidget
{
    readonly __xx__xxxxx_x__xxx_x_x__ storage;
    readonly ____x_____xx_x_x_xx___xx session;
    /// <summary>
    /// Null until CreatePopup runs and again after the popup's Disposed event; BuildMenu checks it
    /// before listing users.
    /// </summary>
    _x___xx_x____xxx__x___x popup;
    Label countLabel;
    Label scopeLabel;

    /// <summary>
    /// ScrambleStep is the per-character increase of Unscramble's XOR mask. MaxEntries caps the
    /// popup query, and a count equal to it switches Refresh to its capped text.
    /// </summary>
    const int
        ScrambleStep = 7,
        MaxEntries = 10_000;

    /// <summary>
    /// Together with selectedUser this picks one of three modes: no user and singleRange false, no
    /// user and singleRange true, or a chosen user. Choosing a user always resets singleRange to
    /// false.
    /// </summary>
    bool singleRange;
    __x__xxx_xx_x_x_xxxxxxxx? selectedUser;

    /// <summary>
    /// Menu items follow this order. Since days starts at 7, the first item is checked until
    /// another is picked.
    /// </summary>
    int[] dayOptions = { 7, 14, 30, 60, 90, 180, 365 };
    int days = 7;

    public DataUsageStatusCompactWidget(
       __xx__xxxxx_x__xxx_x_x__ storage,
       ____x_____xx_x_x_xx___xx session)
    {
        this.storage = storage;
        this.session = session;
    }

    Widget BuildHeader()
    {
        var box = new HBox
        {
            Spacing = 5,
            MinHeight = 24
        };
        box.BackgroundColor = ____xx__xxxx_xx__x____xx.IsMac ? ___xxxxxxxxxxxx____x____._xxxxxxxxx___xx__x___ : ___xxxxxxxxxxxx____x____._x_xxxxx_xx_xx__x___;

        var timelineButton = new ______________xxxx__x_x_(Unscramble("Timeline", "M\"\u0087VïâSªÅ½("), null)
        {
            MinWidth = 24,
            MinHeight = 24,
            ___xx______xx__x___x_x_ = true
        };
        // The menu is rebuilt on every click, so its check marks and user list reflect the current
        // state and popup.
        timelineButton.________xxx_______xx += (sender, args) =>
        {
            var menu = BuildMenu(timelineButton);
            // On Windows the button's flag is set while the menu is open and cleared again from
            // the menu's Closed event.
            if (____xx__xxxx_xx__x____xx.IsWindows)
            {
                timelineButton._xx__x_____x_x__x = true;

                menu.Closed += (closedSender, closedArgs) =>
                {
                    timelineButton._xx__x_____x_x__x = false;
                };
            }
        };
        box.PackEnd(timelineButton);

        countLabel = new ___x_____xx_x_x_x_xx_x__
        {
            MarginLeft = 2
        };
        box.PackStart(countLabel);

        scopeLabel = new ___x_____xx_x_x_x_xx_x__
        {
            MarginRight = 2
        };
        box.PackEnd(scopeLabel);

        return box;
    }

    static string Unscramble(string text, string key)
    {
        // The seed is the sum of the key's first four characters, wrapped to 16 bits by the char
        // cast, so the key must hold at least four characters.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * ScrambleStep) % 255);
        return new string(chars);
    }

    CheckBoxMenuItem CreateDaysItem(int dayCount)
    {
        var item = _x_xx_xxx_xxxx_x___xxx_.____xxxxxxx___x_x_x___x(_xxx_xx_x_x__xx__x_____x.GetText(Unscramble("Òâíðò×éÙÙÑ¡¨§õ®\u0088\u0083\u0083ºgtg", "«ø¸#{\u009C?\u0014"), new[] { dayCount.ToString(Unscramble("µ3", "\u0016;¸ñXe")) }), false);
        item.Clicked += (sender, args) =>
        {
            days = dayCount;
            Refresh();
        };
        // Checked only for the option that equals the current days value, so exactly one day item
        // shows a tick.
        item.Checked = days == dayCount;
        return item;
    }

    CheckBoxMenuItem CreateUserItem(__x__xxx_xx_x_x_xxxxxxxx user)
    {
        var userName = user.___x_x__xx___x___xx;
        var item = _x_xx_xxx_xxxx_x___xxx_.____xxxxxxx___x_x_x___x(userName, false);
        item.Clicked += (sender, args) =>
        {
            singleRange = false;
            selectedUser = user;
            Refresh();
        };
        item.TooltipText = _xxx_xx_x_x__xx__x_____x.GetText(Unscramble("Show only ", "Q\u0019±ÀÇ\u0096C7["), new[] { userName });
        // Matches by the Id property, so a different object for the same user is still checked.
        item.Checked = selectedUser is not null && selectedUser.Id == user.Id;
        return item;
    }

    Menu BuildMenu(______________xxxx__x_x_ anchor)
    {
        var menu = _xx_xxxx_xxxxx_xx__xxx_.______xxxxx__x___xx_xx_x();
        foreach (var dayCount in dayOptions)
        {
            var daysItem = CreateDaysItem(dayCount);
            menu.Items.Add(daysItem);
        }

        menu.Items.Add(new SeparatorMenuItem());

        var modeItem = _x_xx_xxx_xxxx_x___xxx_.____xxxxxxx___x_x_x___x(_xxx_xx_x_x__xx__x_____x.GetText(Unscramble("öÎÑÜ®³\u008D½½\u008D\u008D\u0094\u008B.FbyIPOCK", "\u00A0\r\u0012äë"), 0, false), false);
        modeItem.Clicked += (sender, args) =>
        {
            singleRange = false;
            selectedUser = null;
            Refresh();
        };
        // This item is checked only in the no-user, multi-range mode that the click handler sets.
        modeItem.Checked = !singleRange && selectedUser is null;
        menu.Items.Add(modeItem);

        modeItem = _x_xx_xxx_xxxx_x___xxx_.____xxxxxxx___x_x_x___x(_xxx_xx_x_x__xx__x_____x.GetText(Unscramble("$\u0018çîüíãÏÏÛÛ¦¹ÿ\u0099³\u008A¸\u0087\u009EqyT`|C]@v'", "}\u0082K+í×Pe\u00885è"), 0, false), false);
        modeItem.Clicked += (sender, args) =>
        {
            singleRange = true;
            selectedUser = null;
            Refresh();
        };
        // This item is checked only when singleRange is on and no user is selected, which mirrors
        // its handler.
        modeItem.Checked = singleRange && selectedUser is null;
        menu.Items.Add(modeItem);

        if (popup is not null)
        {
            menu.Items.Add(new SeparatorMenuItem());

            // Users are sorted by the same name property that labels each item, and the list is
            // materialized before items are added.
            foreach (var user in popup.___xxxx__xx_______xx__x().OrderBy(u => u.___x_x__xx___x___xx).ToList())
            {
                var userItem = CreateUserItem(user);
                menu.Items.Add(userItem);
            }
        }

        _xxxxxxxxxxx_xx_x___xx_x.__xxxxx_xxx_xxx_x_____xx(menu, anchor);
        return menu;
    }

    internal _x______xxxx____x_x CreatePopup(Rectangle bounds, WindowFrame owner)
    {
        popup = new _x___xx_x____xxx__x___x(storage, bounds, owner, session, BuildHeader());
        popup.Disposed += OnPopupDisposed;

        Refresh();
        return popup;
    }

    void Refresh()
    {
        // The window runs from days ago up to now in UTC. Guid.Empty is passed when no user is
        // selected, and count comes back through the out parameter.
        popup._xx_x_x_x______xx_xxxx_(DateTime.UtcNow - TimeSpan.FromDays(days), DateTime.UtcNow, singleRange, selectedUser == null ? Guid.Empty : selectedUser.UserId, MaxEntries, out var count);

        // A count equal to the cap means the query was cut off, so the label shows the cap and the
        // tooltip carries the capped wording.
        if (count == MaxEntries)
        {
            countLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(Unscramble(
              "&\u001EáìþãÝÍÍÝÝ¤»á\u009A¼\u0090\u008E\u0081\u008DB`nxzAX{W",
              "zÃ{ºÇé\u0085L\u0013\\"),
              new[] { MaxEntries.ToString(Unscramble("x\r", "áÃm#m\tk\u008C")), days.ToString(Unscramble("ö\u008F", "\n]ª¦r$\u001FLÓ±")) });
            countLabel.TooltipText = _xxx_xx_x_x__xx__x_____x.GetText(Unscramble("", ""), new[] { MaxEntries.ToString(Unscramble(")^", ";3l\u008C©q")) });
            countLabel.TextColor = ___xxxxxxxxxxxx____x____._x__x___xxxxx_xx_xx___;
        }
        else
        {
            countLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(Unscramble("Ôè÷þÌÝóßß««¶©Ï«\u0087\u0097\u0093bi`SO", "»Ä\u009Ff\u00085"),
              new[] { count.ToString(Unscramble("óô", "\n\u0015")), days.ToString(Unscramble("~\u0007", "Íë@6")) });
            // Cleared so that a tooltip from an earlier capped refresh does not linger once the
            // count drops below the cap.
            countLabel.TooltipText = "";
            countLabel.TextColor = ___xxxxxxxxxxxx____x____.__x___x_xx_xxxx_xxx__x;
        }

        if (selectedUser is null)
        {
            if (singleRange)
                scopeLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(Unscramble("dX'.<-#\u000F\u000F\u001B\u001Bæù¿ÙóÊøÇÞ°º\u0095¯½\u0080\u009C\u0087·g", "£í!\u0083"), 0, false);
            else
                scopeLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(Unscramble("", "x¬×é\u0005ô4\t)"), 0, false);
        }
        else
        {
            var userName = selectedUser.___x_x__xx___x___xx;
            // Names over 25 characters are cut to their first 25, trimmed, and given a suffix, so
            // a 30-character name keeps 25 characters or fewer.
            if (userName.Length > 25)
                userName = userName[..25].Trim() + Unscramble("½´\u008F", "\u0081L?\u0086ð{æ\u00A0");
            scopeLabel.Text = _xxx_xx_x_x__xx__x_____x.GetText(Unscramble(
              "m#.15\u0016*\u0018\u0016\u0010âéà´îÆÃÏè·®\u00A0",
              "·iî/I)"),
              new[] { userName });
        }
    }

    /// <summary>
    /// Dropping the reference makes BuildMenu skip the user section once the popup is gone.
    /// </summary>
    void OnPopupDisposed(object sender, System.EventArgs e) => popup = null;
}
