/*
 * Registered as Thought.ShowThoughtProperties, this command opens a properties window for the
 * active brain. It is available only while one base-class flag is set. The window learns whether
 * the current selection is a thought, receives that selection or a default setup, is placed
 * against a screen and is shown. Nothing happens while the window type's static member is already
 * set.
 */
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Thought.ShowThoughtProperties")]
    public class _xxx_______x_xx___x_x_x : ________x__x_x_x_xx__x_
    {
        public override bool CanExecute(CommandContext context) =>
            ________x__x_x_x_xx__x_._x___x__xxxx__xx_xxxxxx_;

        public override string _____x_x_x_xx_x__xx___x => DecodeString("(\u0003ÙÏÉÈ¦", "Êk\u008D¦ÏÙã+ÚTGâ");

        static string DecodeString(string encoded, string key)
        {
            char chKey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chArray = encoded.ToCharArray();
            for (int i = 0; i < chArray.Length; i++) chArray[i] = (char)(chArray[i] ^ (chKey + i * 7) % 255);
            return new string(chArray);
        }

        protected override void OnExecute(CommandContext context)
        {
            // A non-null static member on the window type stops a second window from being
            // created.
            if (___xx_xxxx_x_x_x__xxxxx.___xxx_xxx_x__x_x__xx_xx != null) return;

            bool isThoughtSelected = false;
            WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x__x___x_x___x_x_xx_ selection = ________x__x_x_x_xx__x_._x_xxxxx_xxx___xx__._x___xxx_xxx__xx__xxx__x;
            // The flag stays false when nothing is selected. It becomes true only when the
            // selected item's classification equals Thought.
            if (selection != null) isThoughtSelected = ________x__x_x_x_xx__x_._x_xxxxx_xxx___xx__._xxxxx_x__x____x_x_x___x(selection.__x_xxx____xxxxxxxx__xx) == WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_.Thought;

            ___xx_xxxx_x_x_x__xxxxx propertiesWindow = new ___xx_xxxx_x_x_x__xxxxx(
                ________x__x_x_x_xx__x_._xxx___xxx_x_x____xx_xxx,
                ________x__x_x_x_xx__x_.ActiveBrain,
                ________x__x_x_x_xx__x_._x_xxxxx_xxx___xx__._xx___x__x__x____x_xx.Id,
                isThoughtSelected);
            // The selection is checked again because the window needs it, or its default setup,
            // before it is shown.
            if (selection != null)
                propertiesWindow.__x___xx__xx_x_xx__x_x_x(________x__x_x_x_xx__x_._xxx___xxx_x_x____xx_xxx, selection);
            else
                propertiesWindow._x_xxx_xx_xx__x__xxxxx__();
            propertiesWindow._x__xx_xx_xx__xxxxx_x_xx(________x__x_x_x_xx__x_.__xxx___xx__x__x_xx_____.Screen);
            propertiesWindow.Show();
        }
    }
}
