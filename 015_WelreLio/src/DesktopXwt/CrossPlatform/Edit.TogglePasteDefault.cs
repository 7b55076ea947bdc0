/*
 * Toggles a boolean application setting and shows a notification whose text depends on the new
 * value. The command is shown only when a window exists and that window's flag is set. It is
 * enabled only when a second flag is also true. ModeText reads the same setting, so it changes
 * after every toggle.
 */
using Ixlerio;
using WelreLio;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.DesktopXwt.CrossPlatform
{
    [_xx__xxx______x_____x_xx("Edit.TogglePasteDefault")]
    public class EditTogglePasteDefaultCommand : ____xx___x__x__xxxxxxx__
    {
        /// <summary>
        /// With no window there is nothing to read, so the command is hidden rather than throwing.
        /// </summary>
        public override bool IsVisible(___________x_xxxxx_xx_x context)
        {
			if (____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_ == null)
			{
				return false;
			}

			return ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.__xxxxxxx__x_xx_xxxx;
		}

        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            // Adds a second requirement on top of visibility. A visible command can therefore
            // still be disabled.
            return IsVisible(context) && ____xx___x__x__xxxxxxx__._xxxx__x_x__x_xx_xx__xx_;
        }

        public override string Key { get { return DecodeString("èÝÔ\u00AD¦\u00A0±ò¦\u008E\u0098\u008C.Sar{OOaYL2(\u0010>\u0004\u0008\u0005\u001B\n", ""); } }

        /// <summary>
        /// Chooses between two texts based on the setting's current value.
        /// </summary>
        public override string ModeText { get { return _x_xx__xx__x_xxx___x_xx_.Settings.__x_xxx_x__xxxxxx___xxx_ ? DecodeString("%4-:-\'*>=&*!*&)\n", "") : DecodeString("¤\u0081\u0098\u0091eev7eCGA\u0012\u0013+\",:1\u0004\0\u0013íüäÑñ×ÁÒÎµ¡¡±", ""); 
	} }
		
        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
			// Writes the setting first, so the branch below tests the value that has just been
			// set.
			_x_xx__xx__x_xxx___x_xx_.Settings.__x_xxx_x__xxxxxx___xxx_ = !_x_xx__xx__x_xxx___x_xx_.Settings.__x_xxx_x__xxxxxx___xxx_;

			// The two branches differ only in the localized text they show. Both use DoAction and
			// LocalView priority.
			if (_x_xx__xx__x_xxx___x_xx_.Settings.__x_xxx_x__xxxxxx___xxx_)
			{
				____xx___x__x__xxxxxxx__._x__x__x__xx_____xx.Selection.__x__xxxxxxxxx_xx_x_____.ShowNotification(WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx_xx___x_x_xx__xxxxx__(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", ""), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.DoAction, WelreLio._____x__x__x__xxx_______.NotificationPriority.LocalView));
			}
			else
			{
				____xx___x__x__xxxxxxx__._x__x__x__xx_____xx.Selection.__x__xxxxxxxxx_xx_x_____.ShowNotification(WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx_xx___x_x_xx__xxxxx__(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("KhghCNU\u0019{!%'t1\t\u001C\u0002\u0018ÓâæñæÈÜØÝ·¾¸¶¸¢\u0088\u0092\u009Avfe", ""), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x.DoAction, WelreLio._____x__x__x__xxx_______.NotificationPriority.LocalView));
			}
        }
		
		/// <summary>
		/// The mask for the character at index i is (sum of key's first four characters + 7*i) %
		/// 255, and it is XORed into the character.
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
