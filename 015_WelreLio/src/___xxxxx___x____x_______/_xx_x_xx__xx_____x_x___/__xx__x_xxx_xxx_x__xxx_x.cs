/*
 * Exports a brain as a folder. outputPath is created, and a file path named from brainId inside it
 * is handed first to a call that also gets the brain's content and activity, then, with
 * outputPath, to a second call. The file at that path is removed after both calls. Nothing here
 * catches exceptions, so failures reach the caller instead of becoming failure results.
 */
using System;
using System.IO;
using System.Threading;
using System.Text.Json;

using Xwt;

using Ixlerio;

using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio._x_xx__xx_____xxx___x__x;

namespace WelreLio.___xxxxx___x____x_______._xx_x_xx__xx_____x_x___
{
    public class __xx__x_xxx_xxx_x__xxx_x : IBrainDataExporter
    {
        public string _x_xx_xx_xxx_xxx__x_
        {
            get
            {
                return Decode("½xwaghFX\u001FrL)#\u00122\u000E\f\x03", "");
            }
        }

		/// <summary>
		/// These flags are the reverse of the single-file exporter's, and this exporter gives no
		/// extension string.
		/// </summary>
		public bool _x_x___x__xxxxxx__x__xxx => false;

		public bool _______xxx___x__x_xx_xx => true;

        public string __x_xx_xx_xxxx_x___x => null;

        public ExportResult _xxx___xx_x_xx____x_x(
            __x_xx_x______x__x_x__x_ brainData, Guid brainId, string outputPath, bool selectedOnly, CancellationToken cancellationToken,
            _x_xxxxx___xxxx_x__x_x activity)
        {
            // Does nothing if the folder already exists.
            Directory.CreateDirectory(outputPath);

            // The name is brainId in its default hyphenated form followed by a decoded suffix.
            string archivePath = Path.Combine(outputPath, brainId.ToString() + Decode("", "®¯c\u001Dy=È"));

            _xx__xx__x_x_xxx_xx_x_x_._____xx__xxxx___x___xx_.__x_x__x__x______xx_x_x<__x_x_xx_xxxxxx__x__x_>().__xx_xx_____x_xx___x_xx_(
                ((_xx_x___xx_xx____xx_xxx_)brainData).____x_x___x__x_xx___x_xx.___x__x___x_xxxxxx_x__x_, archivePath, true, activity);

            activity.___x___x_x_x_x_x____xx__ = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("PdSECL{/,84\u0005G=\u0018\u0008ìâôÜÈÄÊÅ", ""), 0, false);
            _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(activity);

            WelreLio.__xxxxxx_x_x___x_xx___x._x__xx_x_x__xx_xx_x___xx._xxx_xx_x_x_xxxxxxxxxxx_(archivePath, outputPath, false);

            // File.Delete does not throw if the file is already gone.
            File.Delete(archivePath);

            activity.___x___x_x_x_x_x____xx__ = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("`TCU3<\u000B?<\b\x04\u0015WÅÿþúî×éÞÕÏª¨\u00A0¾", "\u0094»hlYÞ©õ"), 0, false);
            _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._xx_x_x_x_x_xx__xxxxxx_x(activity);

            // Success carries null.
            return ExportResult.__x_xx_xx_xxx_xxxx_xxxx_(null);
        }

        /// <summary>
        /// Uses the same scheme as the other exporters: seed is the sum of key[0] to key[3], and
        /// (seed + 7i) % 255 is XORed into each character.
        /// </summary>
        private static string Decode(string text, string key)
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
}
