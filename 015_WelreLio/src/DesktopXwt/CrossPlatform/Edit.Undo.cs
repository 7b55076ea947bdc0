/*
 * Undo command with two paths. When the first flag is set and the current window's flag is also
 * set, the window component undoes its own edit. Otherwise the command steps back through a
 * history list held by another object. In that case the description of the last entry in the list
 * goes into the title and into a status notification. The localized text ids are built from a
 * decoded prefix plus a value from the base class.
 */
using Ixlerio;
using WelreLio;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.DesktopXwt.CrossPlatform
{
    [_xx__xxx______x_____x_xx("Edit.Undo")]
    public class EditUndoCommand : ____xx___x__x__xxxxxxx__
    {
        public override string GetTitle(___________x_xxxxx_xx_x context)
        {
            if (____xx___x__x__xxxxxxx__._x___xxxx_x_x_xxx____ && ____xx___x__x__xxxxxxx__._xx_xx_x___x__x_x__xx.HasFocus)
            {
                // When the first flag is set and the component has focus, the title uses its own
                // text id and passes one empty string as the argument.
                return WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("˨ǨčĩѱƼѿȺ̱ɼɾǳͲżĺɨɨԤ˥˧", "d¨H\u0085\u0008bè") + ____xx___x__x__xxxxxxx__._x__xx_____x_____xx_x_x, new string[] { "" });
            }

            // Stays empty unless the history flag is set and the list has a last entry.
            string description = "";
            if (____xx___x__x__xxxxxxx__._x__xxxxx_x____x_x_x_x)
            {
                // LastOrDefault returns null for an empty list, which the check below handles.
                WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_.__x_x____x_x___xx_x__x lastAction = System.Linq.Enumerable.LastOrDefault<WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_.__x_x____x_x___xx_x__x>(____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._xx_x___x___xxx__x_xx__()._xxx_x_____x__x_x____x_);
                if (lastAction != null)
                {
                    description = lastAction.____x_xxxx_x__x___xxx__x;
                }
            }
            return WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("ÎûöÏÈÞÓ\u0090", "ãÁ\u0099NË") + ____xx___x__x__xxxxxxx__._x__xx_____x_____xx_x_x, new string[] { description });
        }

        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            if (____xx___x__x__xxxxxxx__._x___xxxx_x_x_xxx____ && ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.__xxxxxxx__x_xx_xxxx)
            {
                return ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_._xxx__xxxxx_xxx___x_x__x.____xx_xxxx__x_x_xx__xxx;
            }

            // The history path needs both its flag and at least one entry.
            return ____xx___x__x__xxxxxxx__._x__xxxxx_x____x_x_x_x && ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._xx_x___x___xxx__x_xx__()._xxx_x_____x__x_x____x_.Count > 0;
        }

        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            if (____xx___x__x__xxxxxxx__._x___xxxx_x_x_xxx____ && ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.__xxxxxxx__x_xx_xxxx)
            {
				// The window component handles the undo, and the history list is left untouched.
				____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_._xxx__xxxxx_xxx___x_x__x.__x_x_____x____x_xxx__x();
				return;
			}

			// This path relies on CanExecute having confirmed that the history list is not empty.
			// The description is captured before the call below runs, so the notification reports
			// the entry that was last when the command started.
			WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_.__x_x____x_x___xx_x__x lastAction = System.Linq.Enumerable.LastOrDefault<WelreLio._____x__x__x__xxx_______._xxx_x__x___xxxx__x_xx_.__x_x____x_x___xx_x__x>(____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._xx_x___x___xxx__x_xx__()._xxx_x_____x__x_x____x_);
			var description = lastAction.____x_xxxx_x__x___xxx__x;

			// The history owner's method is called with -1 only after the description has been
			// read.
			____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._xx___x___x_xx_x_x_x_x__(-1);

			// The notification combines the localized text with two values from the history owner
			// and the user id.
			var status = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_.___xxxx_x_xx_xx_____x_x(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("±axaxGB\0", "\u007F?\u0003;À=néüêmÎ") + ____xx___x__x__xxxxxxx__._x__xx_____x_____xx_x_x, new string[] { description }), ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx.___x__x_xxxx__x__xxx__x_, ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._xx_x_xx___xx____xxxxx.UserId, WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.DoAction, WelreLio._____x__x__x__xxx_______.NotificationPriority.LocalView);

			// The notification is shown through the application-wide dialog service rather than
			// the selection's own notifier.
			_x_xx__xx__x_xxx___x_xx_.Dialogs.ShowNotification(status);
        }
        public override bool RecordsUndo { get { return false; } }

        /// <summary>
        /// The mask for index i is (sum of key[0..3] + 7*i) % 255. It always stays below 255, so
        /// only the low byte of each character changes.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char pwd = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] arr = encoded.ToCharArray();
            for (int i = 0; i < arr.Length; ++i)
            {
                arr[i] = (char)(arr[i] ^ (pwd + (i * 7)) % 255);
            }
            return new string(arr);
        }
    }
}
