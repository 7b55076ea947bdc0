/*
 * Command tagged "Notes.UpgradeToPro" on top of the note-generation base. Both overridden checks
 * are true only while the settings flag that the base's check requires is false. Running it shows
 * a message built from two GetText strings.
 */
namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [___x_________xxxx______x("Notes.UpgradeToPro")] 

    public class _x_____x___x_xx_x____x : __xx______xxxx_xx___x__x
    {        
        /// <summary>
        /// Replaces the base check entirely, so none of the base's other conditions apply.
        /// </summary>
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx context)
        {
            return !_xx_____xx_xxxx_xx__xxx_.___xx_x_xx____xx_xxx_x_x;
        }

        public override bool ___x_x___xxxx__xxx_____(_x__x__x__xxxx__x_x__xx context)
        {
            return !_xx_____xx_xxxx_xx__xxx_.___xx_x_xx____xx_xxx_x_x;
        }

        protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._x______xx_xxx_x__x(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("½qot]{OY]T,g\u0005'9\u0017\r\u0017\u001FÕçßäò", "\u0091iW©pei(L7A"), 0, false), WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("vS.'06;H#\u001B\u000Fçú¾ÂîÂÞÒÞ¤\u009C\u00A0\u0086¯\u008B", "÷¾\u0081üÆb\rágCºì"), 1, false));
        }

        /// <summary>
        /// Completes at once without doing anything.
        /// </summary>
        protected override async System.Threading.Tasks.Task _xxx_x_x__xxx__xxxx__x(_______x_xxx__xx_xxxx_x notesPanel, string prompt, System.Threading.CancellationToken cancellationToken, System.Threading.SynchronizationContext synchronizationContext, WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x_x_x__x_x_xxxxx_ statusMessage = null)
        {
        }

        /// <summary>
        /// The same algorithm as the base's Decode, which is private and therefore not visible
        /// here.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] privateCode = text.ToCharArray();
            for (int by = 0; by < privateCode.Length; by++)
            {
                privateCode[by] = (char)(privateCode[by] ^ (seed + by * 7) % 255);
            }
            return new string(privateCode);
        }

     
    }
}
