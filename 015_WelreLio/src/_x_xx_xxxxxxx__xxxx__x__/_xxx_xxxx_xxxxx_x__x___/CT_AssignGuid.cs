/*
 * Command that asks for confirmation in a dialog and then runs an operation over the target
 * brain's data in the background. It stops early with a notification when a query over the brain
 * yields any items. Otherwise the dialog's answer gates a task that holds a busy token and a
 * service scope, and reports progress through one notification item. If the operation fails, the
 * task shows a message chosen by the first error.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___;

[_xx_xx____xxx___xx_x_x__("Brain.AssignGuid")]
public class CT_AssignGuid : BrainCommandBase
{
    protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx context)
    {
        WelreLio.__xxx_x_xxxx_____x_xxx_.__xx___x_x____x_xx_xxx__ brain = TargetBrain;
        _x__x_x__x_xxxx________x._____x_x_x_xx__x___x___.__xx__x_x_xxx_x___x_xxx_();
        // Count enumerates the query's results, and any result at all ends the command here with
        // only the notification that names the brain.
        if (System.Linq.Enumerable.Count<WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_>(_x__x_x__x_xxxx________x.___xxx_x_xxx_x__xx__x_.__xxxxxx__x__x___x_x___(brain._xx_x_xx_x_x____xx__x___)) > 0)
        {
            _x__x_x__x_xxxx________x.__x___xx__xx_________x_._x_xx_xxx__x__x_xxxxxxxx(brain.__x_xx__xx_x___x_xx_x_x, WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "þ;.&gýÞ\u008Cê\u0018öh\u001C"), 0, false));
            return;
        }
        // The dialog flag is true only for kind value 2; since the check below admits only kinds 2
        // and 3, kind 3 always gets false.
        _xx_xxxxxx_x__x__x_ dialog = new _xx_xxxxxx_x__x__x_(TargetBrain.__x_xx__xx_x___x_xx_x_x, TargetBrain.__x_xx__xx_x_x_xxx__xxx_ == (WelreLio.__xxx_x_xxxx_____x_xxx_._x___x___x_xx__)2);
        // Only a result equal to that localized text starts the work; any other result returns
        // without touching the brain.
        if (dialog.___xx_xxxxx_________xx_x(_xx____x__x___x___xx_x_.__x_xx_x__x__xxx____x___) == WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("YMJ^V'i\u000F&/\n\r\u001F:\rçäúÜ×ÀÔ\u0099ÿ¶¿º½\u008F", "2,sK\u0092%\u000C"), 0, false))
        {
            // The work runs on the thread pool through Task.Run, and the task is handed to
            // EnableExceptionLogging without being awaited, so Execute returns at once.
            WelreLio._x_x_x_xx____xx__x_xx___._x_x_xxx_xx__x_xx___x___.EnableExceptionLogging(System.Threading.Tasks.Task.Run(new System.Action(() => {
                // The busy token taken here is released only after the using block has been
                // disposed.
                System.Guid busyToken = _x__x_x__x_xxxx________x._x__xx__xxx_xx_x__x_x_.__x_xx_xxx__x__x______(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "fÄÀÂ\u0008¡\n"), 0, false));
                using (_x__x_x__x_xxxx________x._xx___xxxxxxx_x__x___.___x_____xxx__xx_xx__xx<WelreLio.__xxx_x_xxxx_____x_xxx_.___xxx__xxxx_x__xx__xxx_>().________x_xx_xx__xxx_xx_((System.Tuple<System.Guid, System.Guid>)null))
                {
                    WelreLio._xx__xx___xxxx_x___x____.GuiEvents notifications = _x__x_x__x_xxxx________x.__x___xx__xx_________x_;
                    // A single progress item is created at level 0, formatted with the brain name,
                    // posted now and reposted on every update.
                    WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx progressItem = WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._x__xx_xxx_______(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", ""), new string[]{brain.__x_xx__xx_x___x_xx_x_x}), (WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_)0, (WelreLio._xx__xx___xxxx_x___x____.___x__xxx__xx___x_x_x)1);
                    notifications.____xxx__x_x____x_x_xxxx(progressItem);
                    // Each progress value the operation reports is stored on the item, and the
                    // item is posted again.
                    WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___x_xxx____x_x_____x_xx result = _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__.__xx__x__xxx__x_____xx(brain._xx_x_xx_x_x____xx__x___, new System.Action<int>((int progress) => {
                        progressItem._x_xx__x_x__xx___xxx__xx = progress;
                        _x__x_x__x_xxxx________x.__x___xx__xx_________x_.____xxx__x_x____x_x_xxxx(progressItem);
                        return;
                    }));
                    // Level moves to 1 once the operation returns, whether or not it produced
                    // errors.
                    progressItem.Level = (WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_)1;
                    notifications.____xxx__x_x____x_x_xxxx(progressItem);
                    // On errors only the first one picks the message: two known values get their
                    // own texts, and any other error keeps the default.
                    if (((WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___xxx_____xxxx___x_x_x<WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___x_xxx____x_x_____x_xx>)result).__x_xxx_xx_xxx__xxxx__x_())
                    {
                        string message = DecodeString("'\u0003\u0010\u0014\u0010á£ÕèÑÀ×Ùü·\u00ADº´¦\u009D\u0086\u0092ÓPbxtN_AsO6$ ", "");
                        if (((WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___xxx_____xxxx___x_x_x<WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___x_xxx____x_x_____x_xx>)result).Errors[0] == WelreLio.__xxx_x_xxxx_____x_xxx_.__x_garvabexx_._xxx_x__x_x_xxx_xx_x__)
                        {
                            message = DecodeString("ÖðÁËÁÒ\u0092\u0082¹¢±¸\u0088¯\u0086\u009AjdVmvB\u0003zT6\u00084:7\u000B", "öL\u001A5éwwß\n");
                        }
                        else if (((WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___xxx_____xxxx___x_x_x<WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___x_xxx____x_x_____x_xx>)result).Errors[0] == WelreLio.__xxx_x_xxxx_____x_xxx_.__x_garvabexx_.___xx_xxxx____x_xxx_xxx_)
                        {
                            message = DecodeString("", "Ç\u008Bû¸ZÃéýÂ");
                        }
                        _x__x_x__x_xxxx________x.__x___xx__xx_________x_._x_xx_xxx__x__x_xxxxxxxx(brain.__x_xx__xx_x___x_xx_x_x, WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(message, 0, false));
                    }
                }
                _x__x_x__x_xxxx________x._x__xx__xxx_xx_x__x_x_._xxx_xxx_xx_x__xx_xxx(busyToken);
                return;
            })));
        }
    }

    /// <summary>
    /// Requires a brain, manage rights (not read-only and access role 3 in the base class) and a
    /// kind value of 2 or 3.
    /// </summary>
    public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx context)
    {
        return HasBrain && CanManageBrain && (TargetBrain.__x_xx__xx_x_x_xxx__xxx_ == (WelreLio.__xxx_x_xxxx_____x_xxx_._x___x___x_xx__)3 || TargetBrain.__x_xx__xx_x_x_xxx__xxx_ == (WelreLio.__xxx_x_xxxx_____x_xxx_._x___x___x_xx__)2);
    }

    /// <summary>
    /// Both of these overrides are fixed to false for this command.
    /// </summary>
    public override bool _x_xx_xxxx_xxx__x_xxxxxx => false;

    public override bool _x__x_x_x__x__xxxxxx__xx => false;

    /// <summary>
    /// XOR transform: the seed is the sum of the key's first four characters, and character i is
    /// XORed with (seed + 7i) mod 255, so each mask is between 0 and 254; a seed of 400 gives masks
    /// 145, 152 and 159 for the first three characters.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }
        return new string(chars);
    }
}
