/*
 * Builds file and folder paths under the configured data and cache folders, naming entries by
 * GUIDs, caller-supplied names and fixed segments produced by Decode. The temp and cache folder
 * getters create their folder on each call, while the other path builders only combine strings and
 * create nothing. Decode turns each stored string and key pair into a segment or GUID format
 * string every time a path is built.
 */
using System;
using System.IO;
using WelreLio.BrainService.API;

namespace WelreLio.BrainServiceStorage
{
    public class FilePaths
    {
        private readonly ClientConfig _clientConfig;
        private readonly ServerConfig _serverConfig;

        public FilePaths(ClientConfig clientConfig, ServerConfig serverConfig)
        {
            this._clientConfig = clientConfig;
            this._serverConfig = serverConfig;
        }

        public string GetCachePath(Guid id)
        {
            // A 16-byte GUID encodes to 24 Base64 characters whose last two are padding, so
            // keeping the first 22 drops only the padding.
            string shortId = Convert.ToBase64String(id.ToByteArray())[..22];

            // Features is compared with ==, so this applies only when ExtraSecurity is the exact
            // value, not one flag among several; the name then keeps its first 5 of 22 characters.
            if (_clientConfig.Platform == ClientType.Windows && _clientConfig.Features == OptionalFeatures.ExtraSecurity)
                shortId = shortId[..5];

            return Path.Combine(GetCacheFolder(), shortId);
        }

        public string NewTempFilePath()
        {
            string path = Path.Combine(GetTempFolder(), Guid.NewGuid().ToString(Decode("J", "@\u000Cþ¸5O\u0091ãÏÉ\u008Eø")));
            return path;
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of the key's first four characters, truncated to a char;
            // characters after the fourth have no effect.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + 7 * index)
                // mod 255, so the mask is 0 to 254 and shifts by 7 per position.
                chars[index] = (char)(chars[index] ^ (seed + (index * 7)) % 255);
            }
            return new string(chars);
        }

        public string GetTempDataFilePath()
        {
            return Path.Combine(GetTempFolder(), KnownFiles.DataFileName);
        }

        public string GetTempFolder()
        {
            string folder = Path.Combine(this._serverConfig.DataFolder, Decode("»\u0093\u0090u", "©\u0016Ï`\u00AD\u0086 \nú"));
            // CreateDirectory also creates missing parents and does nothing if the folder already
            // exists, so repeat calls are harmless.
            Directory.CreateDirectory(folder);
            return folder;
        }

        public string GetCacheFolder()
        {
            string folder = this._serverConfig.CacheFolder;
            Directory.CreateDirectory(folder);
            return folder;
        }

        public string GetTempFilePath(string fileName)
        {
            return Path.Combine(GetTempFolder(), fileName);
        }

        public string GetSuffixedFilePath(string name)
        {
            return Path.Combine(this._serverConfig.DataFolder, Decode("&\"'7", "\u001CW×ýô\u0013\u0016+\u001DÎ°b"), name + Decode("(jrlHK@X\u00134%5", "\u000Cù\u0002üù#·È+)ÄW"));
        }

        public string GetNestedFilePath(string name)
        {
            return Path.Combine(this._serverConfig.DataFolder, Decode("@lbrAF^D", "»\u00A0í»]ÕÉ»"), Decode("VA?Ôõ¥ìÏ/|C?£\u0007zÔj28", "ãR2s\u001B\u0004\u000FÇx)$\u0018ú"), name);
        }

        public string GetSubfolderFilePath(string name)
        {
            return Path.Combine(this._serverConfig.DataFolder, Decode("mGLWQ-13-\t\u0008\0", "»\u00042/"), name);
        }

        public string GetBrainFolder(Guid brainId)
        {
            // Unlike the temp and cache getters, this only builds the path and leaves creating the
            // folder to the caller.
            return Path.Combine(this.GetBrainsFolder(), brainId.ToString());
        }

        public string GetBrainsFolder()
        {
            return Path.Combine(this._serverConfig.DataFolder, Decode("v[QDV", "¢ØÕ¦ÞÐ"));
        }

        public string GetSynapseFilePath(SynapseInfo info, Guid id)
        {
            // Category synapses are named from info.Name with no extension; other types keep the
            // base name and extension of info.Location and put the formatted id between them.
            string fileName = info.Type == SynapseType.StoryCategory || info.Type == SynapseType.SwitchCategory ? info.Name + Decode("Þ", "\u001Aû_\u000C") + id.ToString(Decode("¤", "ñVÂ¿Ü")) : Path.GetFileNameWithoutExtension(info.Location) + Decode("ì", "½ë") + id.ToString(Decode("{", "¡Z\u0092\u0086à")) + Path.GetExtension(info.Location);
            return Path.Combine(GetBrainFolder(info.BrainId), fileName);
        }

        public string GetSynapseFilePath(Guid brainId, Guid id, string originalFileName)
        {
            string baseName = Path.GetFileNameWithoutExtension(originalFileName);
            string extension = Path.GetExtension(originalFileName);
            // Gives the same folder as GetBrainFolder(brainId) but uses the name and extension of
            // the given file name.
            return Path.Combine(GetBrainsFolder(), brainId.ToString(), baseName + Decode("\n", "õø¶ÐÂ") + id.ToString(Decode("m", "Ð\u001Cæ/")) + extension);
        }

        /// <summary>
        /// Decoded once, when the class's static fields are initialized.
        /// </summary>
        public static readonly string FileVaultWarningFile = Decode("\u0083¹º\u0097", "ìÖ®]¹]");
    }
}
