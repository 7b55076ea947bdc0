/*
 * Builds file and folder paths under roots taken from the injected folders object, naming entries
 * from GUIDs, caller input and strings produced at run time by the private Decode helper.
 * GetWorkFolder and GetShortIdFolder create their folder before returning it, so every path built
 * on them has an existing parent. The other methods only combine strings and create nothing. Both
 * versioned-path overloads place files under GetBrainsFolder followed by the brain id.
 */
using System;
using System.IO;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

namespace WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_
{
    public class PathProvider
    {
        private readonly __x_x_xx__x__xx__xxxx_x_ _environment;
        private readonly _xxxx_x_x_xx______x__x_x _folders;

        public PathProvider(
            __x_x_xx__x__xx__xxxx_x_ environment,
            _xxxx_x_x_xx______x__x_x folders)
        {
            _environment = environment;
            _folders = folders;
        }

        public string GetShortIdPath(Guid id)
        {
            string shortId;
            // A Guid's 16 bytes encode to 24 Base64 characters, the last two being '=' padding, so
            // taking 22 keeps all the data and drops the padding.
            shortId = Convert.ToBase64String(id.ToByteArray()).Substring(0, 22);
            // When both conditions on the environment hold, only the first five of the 22
            // characters are kept.
            if (_environment.___x_xx________xxx_x__xx == __xxx_xx__x_x__xxxx__x_x._xxx_____x_xx__xx_xx__x_.Windows && (Int32)_environment._xxx_x_xx_x__x_xx_xx_xx_ == 0)
            {
                shortId = shortId.Substring(0, 5);
            }

            return Path.Combine(GetShortIdFolder(), shortId);
        }

        public string GetNewTempFilePath()
        {
            return Path.Combine(GetWorkFolder(), Guid.NewGuid().ToString(Decode("\u0090", "+B\u0005l}?ÜÅ\rÎ")));
        }

        public string GetDefaultWorkFilePath()
        {
            return Path.Combine(GetWorkFolder(), _x___xx_xxxx__x____xxx__.___x_x_xxx_x__xxx_xx_x);
        }

        public string GetFixedWorkFilePath()
        {
            return Path.Combine(GetWorkFolder(), Decode(".Ô", "\u0007\u00A0®x}Xö*\u009FÏËänV¤"));
        }

        public string GetWorkFolder()
        {
            String folder = Path.Combine(_folders.__xxx____xxxxxxx_xxxx__, Decode("àÞ¯¹", "I\u000E{áâ\u009Bùûk"));
            // CreateDirectory does nothing if the folder already exists, so repeating it on each
            // call is harmless and guarantees the parent exists.
            Directory.CreateDirectory(folder);
            return folder;
        }

        public string GetShortIdFolder()
        {
            String folder = _folders._____x_xx__xxxx____xxx_x;
            Directory.CreateDirectory(folder);
            return folder;
        }

        public string GetWorkFilePath(String fileName)
        {
            return Path.Combine(GetWorkFolder(), fileName);
        }

        public string GetNamedFilePath(String name)
        {
            // No directory is created here, unlike the work-folder paths, so the caller must
            // create it before writing.
            return Path.Combine(_folders.__xxx____xxxxxxx_xxxx__, Decode("îÈ¹Ê", "õ\u000FVúHáóÙ´o"), name + Decode("C°Ì8.ÎÖ´m2", "s£@y·W\u0012\u000FpUô«"));
        }

        public string GetNestedNamedFilePath(String name)
        {
            return Path.Combine(_folders.__xxx____xxxxxxx_xxxx__, Decode("{%=;:\u000F\t\u001D", "dWì\u0094ärj{V~ "), Decode("e]\u007F!1'63\r", "ÔÀ¡¯Ìï¹Á»´"), name + Decode("¾üÀÞÆÕÒªå¢·\u0087", "£\u0084C(Y\u001A"));
        }

        public string GetSubFolderFilePath(String fileName)
        {
            return Path.Combine(_folders.__xxx____xxxxxxx_xxxx__, Decode("òéüïö", "\u0013°ÔL"), fileName);
        }

        public string GetBrainFolder(Guid brainId)
        {
            return Path.Combine(GetBrainsFolder(), brainId.ToString());
        }

        public string GetBrainsFolder()
        {
            return Path.Combine(_folders.__xxx____xxxxxxx_xxxx__, Decode("@iCZX", "óFÁ\u0018Ù\u0005ì"));
        }

        public string GetVersionedFilePath(__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x item, Guid versionId)
        {
            String fileName;

            // For these two item types the name comes from item.Name. Other types take the base
            // name of item.Location and keep its extension after the version id.
            if (item.Type == _xx___xxx____xxxxxxxxxxx.___xx_xx_xxxx__x___x__ || item.Type == _xx___xxx____xxxxxxxxxxx.__x__xx_x___x_x___x_xx_x)
            {
                fileName = item.Name + Decode("Æ", "\u0098ÔË`<Ø") + versionId.ToString(Decode("Ý", "²ÀÉv²F=£49Æ"));
            }
            else
            {
                fileName = Path.GetFileNameWithoutExtension(item.Location) + Decode("×", "\r©Ï\u00022Í§") + versionId.ToString(Decode("~", "Î'6ãª"))
 + Path.GetExtension(item.Location);
            }

            return Path.Combine(GetBrainFolder(item.BrainId), fileName);
        }

        private static String Decode(string value, string key)
        {
            // The seed is the sum of the key's first four characters, so the key needs at least
            // four. For example, a key "abcd" sums to 394.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] buffer = value.ToCharArray();
            for (int i = 0; i < buffer.Length; i++)
            {
                // The % binds before ^, so each character is XORed with (seed + 7i) mod 255. With
                // seed 394 that gives 139 for i = 0 and 146 for i = 1.
                buffer[i] = (char)(buffer[i] ^ (seed + (i * 7)) % 255);
            }

            return new string(buffer);
        }

        public string GetVersionedFilePath(Guid brainId, Guid versionId, string filePath)
        {
            String baseName = Path.GetFileNameWithoutExtension(filePath);
            String extension = Path.GetExtension(filePath);

            // The name is the base name, a decoded separator, the formatted version id, and then
            // the original extension. GetExtension includes the dot, or returns empty when there
            // is no extension.
            String fileName = baseName + Decode("Ð", "¶±á¾ø");
            fileName += versionId.ToString(Decode("\u0005", "3\u008D\u0081)"));

            fileName += extension;

            return Path.Combine(GetBrainsFolder(), brainId.ToString(), fileName);
        }

        /// <summary>
        /// Set once when the class is first used, through the same Decode helper.
        /// </summary>
        public static readonly string SharedName = Decode("×ÍÎÃ", "G«#\u0085\u0085áß");
    }
}
