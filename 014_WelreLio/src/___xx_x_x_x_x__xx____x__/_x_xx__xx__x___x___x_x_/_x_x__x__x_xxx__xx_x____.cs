/*
 * Builds file-system paths for per-brain data and for shared folders under a root taken from the
 * injected directories object. A per-brain folder is named from the brain Guid's Base64 text,
 * shortened under one Windows condition, and most Guid-taking methods append a
 * DatabaseFolderHelpers constant to it. Other methods build paths for a folder created on demand,
 * for named files, and for attachment copies whose names combine the original name with an id.
 * Fixed folder names and suffixes come from the private Decode routine. Only
 * _x___xx___xx_x_xxxxxx___, and the methods that call it, touch the disk; the rest only compute
 * strings.
 */
namespace WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_
{
    public class _x_x__x__x_xxx__xx_x____
    {
        #region Constructor + DI

        private readonly _xxx__xx_x_xxx_x__xxx_x_ _environment;
        private readonly ___x_xx_xxx_x_x_xx_x_ _directories;

        public _x_x__x__x_xxx__xx_x____(_xxx__xx_x_xxx_x__xxx_x_ environment, ___x_xx_xxx_x_x_xx_x_ directories)
        {
            _environment = environment;
            _directories = directories;
        }

        #endregion

        /// <summary>
        /// Each of these one-line methods joins the per-brain folder from _xxx__x__xxx_xx_x_x__xx
        /// with a different DatabaseFolderHelpers name.
        /// </summary>
        public string _____xx____x_x_xxxxxx(System.Guid brainId) => System.IO.Path.Combine(_xxx__x__xxx_xx_x_x__xx(brainId), DatabaseFolderHelpers._x_x___x__xx_xxxx_xxxxx_);

        public string _xx___xxxx__xxx_x___xx(System.Guid brainId) => System.IO.Path.Combine(_xxx__x__xxx_xx_x_x__xx(brainId), DatabaseFolderHelpers._x_xx_xxx_xx_x__xx__);
        public string _xxx__x__xxx_xx_x_x__xx(System.Guid brainId)
        {
            // A Guid is 16 bytes, which Base64 encodes as 24 characters ending in "=="; keeping
            // the first 22 drops that padding.
            var folderName = System.Convert.ToBase64String(brainId.ToByteArray()).Substring(0, 22);
            // Only when the environment reports Windows and that value is 0 is the name cut to its
            // first 5 characters, so such paths depend on just the start of the Guid's encoding.
            if (_environment._x_xx__xx____x_xx_xx____ == WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.___x_x_xxx____xxx__x_xx.Windows && _environment.___x_x_xxx_xx__x___x_x_x == 0)
                folderName = folderName.Substring(0, 5);
            return System.IO.Path.Combine(_directories._____x__x_x_xx_x_x_xx_x_, folderName);
        }

        public string _xxx_x_x__x__x_x_x_xxx_x(System.Guid brainId) => System.IO.Path.Combine(_xxx__x__xxx_xx_x_x__xx(brainId), DatabaseFolderHelpers._x_xxxx__xx_x____x_x__xx);
        public string ___xx_x_xx_xx_x_x__x_xxx(System.Guid brainId) => System.IO.Path.Combine(_xxx__x__xxx_xx_x_x__xx(brainId), DatabaseFolderHelpers._x_xx_xx_x__x__xxx___x_x);
        public string ___x__xxx__xxx_xx____x__(System.Guid brainId) => System.IO.Path.Combine(_xxx__x__xxx_xx_x_x__xx(brainId), DatabaseFolderHelpers._x_xxx_x__xxxxx_xx_x_x);
        public string _x_x____x_xxxxx___xx_x__(System.Guid brainId) => System.IO.Path.Combine(_xxx__x__xxx_xx_x_x__xx(brainId), DatabaseFolderHelpers.__x____xx_x_x___xx_x___);
        public string _xx_x_xxx___xxx_x______x(System.Guid brainId) => System.IO.Path.Combine(_xxx__x__xxx_xx_x_x__xx(brainId), DatabaseFolderHelpers._xxx__xxx___xx___x___xxx);

        /// <summary>
        /// A fresh Guid on each call gives a new file name inside the on-demand folder every time.
        /// </summary>
        public string ___x____x_xx_xx___xx_xx_() => System.IO.Path.Combine(_x___xx___xx_x_xxxxxx___(), System.Guid.NewGuid().ToString(Decode("K", "C\u001CÀäv\u0087")));
        public string _xxx____x_xxxx_xxx______() => System.IO.Path.Combine(_x___xx___xx_x_xxxxxx___(), DatabaseFolderHelpers._x_x_xx_x___xx_____x____);
        public string _x___xx___xx_x_xxxxxx___()
        {
            var path = System.IO.Path.Combine(_directories.__x__x__xx___x__xxxxx, Decode("\u0014\"#%", ""));
            // Checking before creating means callers can call this repeatedly and still get the
            // same existing folder.
            if (!System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);
            return path;
        }

        public string __xx________x__x_xxxxxx(string fileName) => System.IO.Path.Combine(_x___xx___xx_x_xxxxxx___(), fileName);

        public string ____x_xxxx_xxx_xx_x_x_xx(string name) => System.IO.Path.Combine(_directories.__x__x__xx___x__xxxxx, Decode("É÷ëÍÈÝ×³", "ÖuuÍbZW"), name + Decode("", "ÀDöQdeÌué"));
        public string ____xx_x_x___xxx___xx(string name) => System.IO.Path.Combine(_directories.__x__x__xx___x__xxxxx, Decode("hTJ*)>6,", "ZE«â¶#]"), Decode("»\u0093BjdpCH@", "É\u0019Ò@YÓ\u009D7º"), name + Decode("", "&)z\u0080\u0013"));
        public string __x__xxx___xx_xxx___x_(string fileName) => System.IO.Path.Combine(_directories.__x__x__xx___x__xxxxx, Decode("ÈäñøÌÎÔÔÈª¥¿", ""), fileName);

        public string _x__x_____x_x_xx_xx_xx__(System.Guid brainId) => System.IO.Path.Combine(_x_xx__xxxxx_x_x_xx(), brainId.ToString());
        public string _x_xx__xxxxx_x_x_xx() => System.IO.Path.Combine(_directories.__x__x__xx___x__xxxxx, Decode("", "´HP\u0007©«(¼\nÙ\u0011ð\u0091"));

        /// <summary>
        /// Folder and web-link attachments are named from attachment.Name, and other types from the
        /// file name in Location. In both cases the id is appended, and other types keep Location's
        /// extension.
        /// </summary>
        public string __xxx_x____xx_xx__x_xx(WelreLio.Core.Model.Attachment attachment, System.Guid id)
        {
            string fileName;
            if (attachment.Type == WelreLio.Core.Model.AttachmentType.Folder || attachment.Type == WelreLio.Core.Model.AttachmentType.WebLink)
                fileName = attachment.Name + Decode("\u0087", "XR\u0008&\u001F±3k-") + id.ToString(Decode("ô", "\u001D]è7\u0014"));
            else
                fileName = System.IO.Path.GetFileNameWithoutExtension(attachment.Location) + Decode("\u0091", "") + id.ToString(Decode("\u0086", "w\u0096Í\räù1þÐÐ²&\u0001c")) + System.IO.Path.GetExtension(attachment.Location);
            return System.IO.Path.Combine(_x__x_____x_x_xx_xx_xx__(attachment.BrainId), fileName);
        }

        /// <summary>
        /// Computed once when the type initializes, through Decode like the other fixed names.
        /// </summary>
        public static readonly string __x_xxx_x_xxx___x__x_x_ = Decode("f^_L", "ö\u0090¥ünü\u0089Y1");
        /// <summary>
        /// Turns an encoded string into plain text using a key: every character is XORed with a
        /// mask that changes with its position.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // The seed is the sum of the key's first four characters, so keys that differ only
            // after the fourth character give the same result.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        public string __xxx_x____xx_xx__x_xx(System.Guid brainId, System.Guid id, string fileName)
        {
            var nameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(fileName);
            var extension = System.IO.Path.GetExtension(fileName);
            // For "report.pdf" the name part is "report" and the extension ".pdf", so the id goes
            // between them and the extension stays last.
            return System.IO.Path.Combine(_x_xx__xxxxx_x_x_xx(), brainId.ToString(), nameWithoutExtension + Decode("â", "`î'G\u008Eô±s") + id.ToString(Decode("x", "2ô\u008F_\u00125")) + extension);
        }
    }
}
