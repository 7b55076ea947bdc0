/*
 * Registered under the id "Edit.CenterSelectionInVisibleArea", the command reads a shared static
 * object on its base type. The bool override reports true only when that object exists and two
 * nested flags on it are set. The void override passes one Height taken from that object's chain
 * to another method on the same chain.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x.EditCommands
{
    [______x_x__xxx___xxx__x_("Edit.CenterSelectionInVisibleArea")]
    public class CenterSelectionInVisibleAreaCommand : _xx_xxxx_xxxxxxxx__xxx_
    {
        /// <summary>
        /// A null object at the first check returns false before either flag is read, so the later
        /// member accesses never see null.
        /// </summary>
        public override bool _x_x_xxxx__xxxxx_____x(_xxx_x___x_x_x_x_x____ context)
        {
            if (_xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x != null)
            {
                if (_xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x._x____x__xxx____xx___x__)
                {
                    if (_xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x.__x___xx____xxxxxxxxxxxx._x_xxxxxxxx_xxx_xx_.____x_x___x_x__.__xxxx_x___xx_______x__x)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        static String DecodeString(System.String encoded , System.String key) { var seed = (((char) (key[0] + (key[1]) + (key[2]) + (key[3])))); char[] chars = encoded.ToCharArray(); for (int i = 0; i < chars.Length; i ++) { chars[i] = (char)((chars[i]) ^ ((seed + (i * 7)) % 255)); } return (new System.String(chars)); }
        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
        {
            // Only the Height of the value returned by the inner call is passed on; no other part
            // of that value is used.
            _xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x.__x___xx____xxxxxxxxxxxx._x_xxxxxxxx_xxx_xx_.__x__x_______x_xx_xxx__(_xx_xxxx_xxxxxxxx__xxx_.__x_x___x__x__x_xxx_x_x.__x___xx____xxxxxxxxxxxx._x_x__x__xxx__xxx___x__.___xx______xxx_x___().Height);
        }
        static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger Log = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(DecodeString("\t\u000C\u000E0\u000Báîà»ØÆÙÚÌÐ¶ã\u0097´\u008F\u0084\u0091\u0099\u009Au#W~L]UEm  69\u0015\u0001\0\u00184êÝûêÉÅÂÐý±¯°" , "Ã\u00ADß\u000CG"));
    }
}
