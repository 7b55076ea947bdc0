/*
 * Registered under the id "Edit.CaptureImageToClipboard", the command's void override fetches a
 * service instance through a generic call and hands it a callback that receives an image path.
 * When the callback runs, SetClipboardImage loads the image at that path and puts it on the Xwt
 * clipboard. The command keeps no state between runs.
 */
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x.EditCommands
{
    [______x_x__xxx___xxx__x_("Edit.CaptureImageToClipboard")]
    public class CaptureImageToClipboardCommand : _xx_xxxx_xxxxxxxx__xxx_
    {
        protected override void __x_xx_xx_xx_x__x_xx___x(_xxx_x___x_x_x_x_x____ context)
        {
            _xx_x__xx__xxx_x_xxx_x.__xxx_xxxx_x__xx__x_____<_xx_xx___________x_x_xx_>()._xx_xx__x__x___x__x_xx(new System.Action<System.String>((System.String imagePath) => {
                SetClipboardImage(imagePath);
                return;
            }));
        }
        static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger Log = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(DecodeString("QdvXSIFX\u0013\0.!2\u0014\u0008\u001E[?ìçüùñÂÞ\u009Aø£¹¤¢¬\u0080¥\u009E\u009BelDx]IECX.)=2" , "~ìÁ×/cD\u0014N\u009AÏ"));
        /// <summary>
        /// The seed is the sum of the key's first four code points, so the key needs at least four
        /// characters; each character is then XORed with (seed + 7·i) mod 255.
        /// </summary>
        static String DecodeString(System.String encoded , System.String key) { var seed = (((char) (key[0] + (key[1]) + (key[2]) + (key[3])))); char[] chars = encoded.ToCharArray(); for (int i = 0; i < chars.Length; i ++) { chars[i] = (char)((chars[i]) ^ ((seed + (i * 7)) % 255)); } return (new System.String(chars)); }
        void SetClipboardImage(System.String imagePath)
        {
            // The using block disposes the loaded image after SetImage returns; both -1 arguments
            // go to the loader unchanged.
            using (Xwt.Drawing.Image adaptedImage = _x__x_x_xx____x____xx_xx._xx______x_xx__xx_xxxx_.__xxxxx__x__xxx__x_xx__(imagePath, -1, -1))
            {
                Xwt.Clipboard.SetImage(adaptedImage);
            }
        }
    }
}
