/*
 * Asks the user to pick an enabled account to give access to one brain. Accounts that already have
 * access to that brain are listed in a help label and left out of the combo box. The combo entries
 * and l_ComboItems are filled in the same order, so the selected index maps straight back to an
 * Account. When no account can be offered, the combo is disabled and shows a placeholder, and only
 * a single closing button is added. SelectedAccount is set only when the default button is pressed
 * with at least one choice available.
 */
using System;
using System.Linq;
using Xwt;
using WelreLio.Client.Brain;
using WelreLio.Core;

namespace WelreLio.Desktop.Dialogs;

public class SimpleListBoxDialog : ButtonDialog
{
    public Account SelectedAccount { get; set; }

    public SimpleListBoxDialog(
        Guid brainId
    )
    {
        Title = Localizer.GetText(
            Decode(
                "Y[n`OMN==t!vsy+\x17n",
                "\tªRË¤tÁ§ë\n"
            ),
            0,
            false
        );

        Width = 400;

        var l_Container = new VBox()
        {
            Margin = 10
        };

        Content = l_Container;

        l_Container.PackStart(
            new TextLabel
            (
                Localizer.GetText(
                    Decode(
                        "\u0002$57\r\u000E^4\u0016êãàÿàËÌÙÈª¿ü\u008A\u0085\u008B\u008B\u0096\u0088EhqvUIZaS\u00103?;\u000B\t",
                        "÷ÎâˆËÆÃąųŖāū"
                    ),
                    0,
                    false
                )
            )
        );

        var l_ListControl = new DialogComboBox();
        l_Container.PackStart(l_ListControl);

        // Collects the user ids that already have access to this brain, excluding the system user.
        // These ids drive both the help text and the exclusion from the combo.
        var l_UserIds = AccountManager.Instance.BrainAccesses.Where(x =>
            x.BrainId == brainId &&
            x.UserId != Account.SystemUserId).Select(x =>
                x.UserId).ToList();

        var l_Servers = AccountManager.Instance.GetServers();

        var l_Help = "";

        var l_HasUserIds = l_UserIds.Count > 0;

        if (l_HasUserIds)
        {
            l_Help = Localizer.GetText(
                Decode(
                    "\u0014>?\t\u0003\u0014TÂààùîÁêÑÚ¯²\u00A0¡ò·\u0082\u0094¾okbzkJDVy\\%\"!5\u0016\u001A",
                    "½2~á)²\u008DõÏ"
                ),
                0,
                false
            ) + Environment.NewLine;

            foreach (var l_UserId in l_UserIds)
            {
                // Single throws if no account, or more than one account, has this user id. The
                // same holds for the server lookup below, which matches on ServerId.
                var l_User = AccountManager.Instance.Accounts.Single(x =>
                    x.UserId == l_UserId);

                var l_SaveTemplate = l_Servers.Single(x =>
                    ((ServerBase)x).Id ==
                    l_User.ServerId
                );

                // Each help line joins the user name and server name with decoded separator text.
                l_Help +=
                    Decode(
                        "",
                        "UP6Æ9\u008DØ\u0093"
                    ) +
                    l_User.UserName +
                    Decode(
                        "kz",
                        "\u0016Â>47y"
                    ) +
                    l_SaveTemplate.Name +
                    Decode(
                        "[",
                        "\u0004@ö7¶H&\"\u001Fgïg"
                    ) +
                    Environment.NewLine;
            }

            l_Container.PackStart(
                new TextLabel()
                {
                    Text = l_Help,
                    MarginTop = 10,
                }
            );
        }

        // Only enabled accounts that do not already have access can be chosen.
        var l_ComboItems = AccountManager.Instance.Accounts
            .Where(x2 => x2.IsEnabled && !l_UserIds.Contains(x2.UserId))
            .ToList();

        foreach (var l_User in l_ComboItems)
        {
            var l_SaveTemplate = l_Servers.Single(x =>
                ((ServerBase)x).Id ==
                l_User.ServerId
            );
            
            l_ListControl.Items.Add(
                l_User.UserName +
                Decode(
                    "SR",
                    "E~KdþÏãs¹"
                ) +
                l_SaveTemplate.Name +
                Decode(
                    "w",
                    "áŅĮŅÅÐĻŅãŅđŅļŅÅŅũŅō"
                )
            );
        }

        // A placeholder entry is added so the disabled combo still shows a message instead of an
        // empty selection.
        if (l_ComboItems.Count == 0)
        {
            l_ListControl.Items.Add(Localizer.GetText(
                Decode(
                ">èéãùú\u008AèÚÖ¯´«\u0094¿\u0080\u0085\u0084\u0096t)@z]GNXLV)#57#\n\u0013\u0018\u000Bëøà",
                "Æí\u0011´¶kã\u0094õ`"
                ),
                0,
                false
            ));

            l_ListControl.Sensitive = false;
        }

        // Index 0 is either the first selectable account or the placeholder.
        l_ListControl.SelectedIndex = 0;

        if (l_ComboItems.Count > 0)
        {
            AddCancelButton();

            AddDefaultButton(delegate
            {
                // This relies on the combo order matching l_ComboItems. Removing or reordering
                // entries in only one of them would select the wrong account.
                SelectedAccount =
                    l_ComboItems.ElementAt(l_ListControl.SelectedIndex);
                Close();
            });
        }
        else
        {
            // With nothing to choose, only a labeled close button is offered. SelectedAccount
            // keeps its previous value, which is null for a new dialog.
            AddDefaultButton(
                Localizer.GetText(
                    Decode(
                        "¦\u009E\u0086\u008Dnf!U|JHWU",
                        "æÎŨÞŦáŪę"
                    ),
                    0,
                    false
                ),
                delegate
                {
                    Close();
                }
            );
        }
    }

    /// <summary>
    /// Builds the same XOR mask as the other dialogs: each character is XORed with (seed + index*7)
    /// % 255. The seed is the char sum of the first four key characters, so a key shorter than four
    /// characters throws.
    /// </summary>
    private static string Decode(string p_Text, string p_Key)
    {
        var l_Seed = (char)(p_Key[0] + p_Key[1] + p_Key[2] + p_Key[3]);
        var l_Chars = p_Text.ToCharArray();
        for (var l_Index = 0; l_Index < l_Chars.Length; l_Index++)
        {
            l_Chars[l_Index] = (char)(l_Chars[l_Index] ^ (l_Seed + l_Index * 7) % 255);
        }
        return new string(l_Chars);
    }
}
