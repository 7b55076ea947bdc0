/*
 * Exports a brain in two ordered stages: a resolved service gets a brain member, an archive path
 * built from brainId inside targetPath, and the progress object, and then a static call gets that
 * archive path and targetPath. A localized status message is set and reported after each stage.
 * The second call takes the path the first stage was given, so the two cannot be swapped. Both
 * stages run synchronously on the calling thread, and success is returned with a null argument.
 */
using System;
using System.IO;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x.__xxxx_xx__xx__xxx_x
{
    public class __x__xx________xxx__x___ : IBrainDataExporter
    {
        public string ____x_xxx_x__x_x__x__xx
        {
            get
            {
                return Decode("", "");
            }
        }

        public bool _xx__x__x_xxxxxx__x_xxxx
        {
            get
            {
                return false;
            }
        }

        public bool ___xx_x__x_x_x_xxxx_xx
        {
            get
            {
                return true;
            }
        }

        public string __xx_x__x_xx_x____x__
        {
            get
            {
                return null;
            }
        }

        public ExportResult _xxxx__x____xx_xxxx_x___(WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx brain, Guid brainId, string targetPath, bool selectedOnly, System.Threading.CancellationToken cancellationToken, __x__xxx_____xxxx_x__xx progress)
        {
            // CreateDirectory creates any missing parent folders and does nothing if the folder
            // already exists, so the archive path below always points into an existing folder.
            Directory.CreateDirectory(targetPath);
            string folder = targetPath;
            string archivePath;
            Guid id = brainId;
            // The file name is the GUID in its default hyphenated form plus a decoded suffix, so
            // exporting the same brainId again into the same folder gives the same archive path.
            archivePath = Path.Combine(folder, id.ToString() + Decode("3qI^Jo*=,", "ÝÒ!L!´"));
            ___xx__xx__xx___xxx_x_x.__xx_____xxxxx_x_x__x___._______x_____x__x__x__x_<WelreLio._x_____x_xxxxxx__xx___x._x_xx____x___xxxxx______>().__xxxxxx___x_xx__x__x(brain._x_xxx___xxx_xx_xx_x___._xx_x_xxx__x_x__x__x__, archivePath, true, progress);
            progress._xx_xxxx_xx_x____x___xx_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("Æòá÷íÒéÝÚ®¦·ù\u0093\u008A\u009A\u009A\u0094eOy{{V", "\u0084fÛ¼\u0090EÍé"), 0, false);
            ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(progress);
            // This call gets both the archive path and the folder it lives in, so it depends on
            // the service call above having already been given that path.
            WelreLio._xxx______xxxxx_xx__xxx_._x_x___xxx____xx____x_x_.__xx___x_x_xxxxxxx_xxxx(archivePath, targetPath, false);
            progress._xx_xxxx_xx_x____x___xx_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "£ð\\åq\u0088"), 0, false);
            ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(progress);
            return ExportResult.__xx_xx___xxx_x___xxxxx_(null);
        }

        /// <summary>
        /// Reverses the XOR below: the seed is the sum of the key's first four characters, wrapped
        /// to 16 bits by the char cast. Character i is XORed with (seed + 7 * i) % 255, because %
        /// binds tighter than ^. With a seed of 100, index 0 uses 100 and index 40 uses 380 % 255 =
        /// 125. The key must have at least four characters or indexing throws, and applying the
        /// same key twice restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
