/*
 * Wraps either one attachment with its local file path or a list of entries that stand in for
 * several attachments, and exposes one set of display properties over both cases. Each property
 * reads from the attachment when it is set and otherwise falls back to the entry list or a fixed
 * value. As a result, an entry-based item has no Location and a Position of 0.5. A temporary path
 * set later takes priority over the stored local path in LocalPath, while StoredLocalPath still
 * returns the original.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;

namespace WelreLio._x__x__xx_______xxxxx__x {
    public class AttachmentViewItem {
        public __x__xx_x__xx__xx__xx___ Attachment {
            get { return _attachment; }
            set { _attachment = value; }
        }

        public List<____xxxx_x_x___xx_x__xx> Entries {
            get { return _entries; }
        }

        /// <summary>
        /// With no attachment this returns one fixed enum member, so entry-based items all report
        /// the same type.
        /// </summary>
        public _xxx__xx_x____x___xx_xxx Type {
            get {
                if (_attachment == null) return _xxx__xx_x____x___xx_xxx.___x___xxx____x_xx_xxx__;
                return _attachment.Type;
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the name comparison only applies to the second
        /// type. The first type counts as text whatever its name.
        /// </summary>
        public bool IsText {
            get {
                return Type == _xxx__xx_x____x___xx_xxx.__x_xxxxxx______x__xx__ ||
                       Type == _xxx__xx_x____x___xx_xxx._xx_xx_x__x_____x__x__x_ &&
                       _attachment.Name ==
                       WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx.__x__xxx_xxxxxx___xx_x_(_x_xx_xxx___x__x_xx_x__x.MarkdownText);
            }
        }

        /// <summary>
        /// Used as the Id of every entry-based item, so such items cannot be told apart by Id.
        /// </summary>
        private static readonly Guid MultipleId;

        public Guid Id {
            get {
                if (_attachment != null) return _attachment.Id;
                return MultipleId;
            }
        }

        /// <summary>
        /// For entry-based items only the first entry is consulted. An empty list, or a first entry
        /// whose SourceId has no value, throws here.
        /// </summary>
        public Guid SourceId {
            get {
                if (_attachment != null) return _attachment.SourceId;
                return _entries[0].SourceId.Value;
            }
        }

        /// <summary>
        /// Entry-based names are built from translated text. A single entry gets a fixed prefix,
        /// while several entries get the count formatted with a fixed format string followed by a
        /// separator.
        /// </summary>
        public string Name {
            get {
                if (_attachment != null) return _attachment.Name;
                if (_entries.Count == 1) return Decode("\u0082\u009A", "\u008DïëJ@Û5!\u001Bª¤\u0097ý\u009C") + Translator.GetText(Decode("", ""), 0, false);
                return _entries.Count.ToString(Decode("8M", ")KÒ/\u0083Ú")) + Decode("\u0018", "%\u0090B@\u0087Zä9") + Translator.GetText(Decode("", "UêÌµ>¥Û1³\u00A0"), 0, false);
            }
        }

        /// <summary>
        /// The key is the sum of the first four characters of keyText, truncated to a char. Each
        /// character is XORed with (key + 7·i) % 255. For example, a key of 300 gives position 2
        /// the mask (300 + 14) % 255 = 59. XOR is its own inverse, so the same routine also
        /// produces the encoded form.
        /// </summary>
        private static string Decode(string value, string keyText) {
            char key = (char) (keyText[0] +
                               keyText[1] +
                               keyText[2] +
                               keyText[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char) (chars[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(chars);
        }

        public string Location
        {
            get {
                if (_attachment != null) return _attachment.Location;
                return null;
            }
        }

        /// <summary>
        /// For one attachment type the attachment's Location is shown; every other type shows
        /// LocalPath, which may be the temporary path.
        /// </summary>
        public string DisplayPath
        {
            get {
                if (Type == _xxx__xx_x____x___xx_xxx._xx_x______xxx_xx_xxx__)
                    return Location;
                return LocalPath;
            }
        }

        public double Position {
            get {
                if (_attachment != null) return _attachment.Position;
                return 0.5;
            }
        }

        /// <summary>
        /// The first entry's SourceType is cast straight to the nested enum, so the two enums need
        /// matching numeric values.
        /// </summary>
        public __x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__ SourceType {
            get {
                if (_attachment != null) return _attachment.SourceType;
                return (__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__)_entries[0].SourceType;
            }
        }

        /// <summary>
        /// Leaves the attachment, entry list and paths all unset. An attachment can be supplied
        /// afterwards through the Attachment setter.
        /// </summary>
        public AttachmentViewItem() {
        }

        public AttachmentViewItem(__x__xx_x__xx__xx__xx___ attachment, string localPath) {
            _attachment = attachment;
            LocalPath = localPath;
            _entries = null;
        }

        public AttachmentViewItem(List<____xxxx_x_x___xx_x__xx> entries) {
            _attachment = null;
            LocalPath = null;
            _entries = entries;
        }

        private __x__xx_x__xx__xx__xx___ _attachment;
        private readonly List<____xxxx_x_x___xx_x__xx> _entries;
        private string _localPath;

        /// <summary>
        /// The setter only changes the stored path. A temporary path keeps winning until
        /// SetTemporaryPath(null) clears it.
        /// </summary>
        public string LocalPath {
            get {
                if (_temporaryPath != null) return _temporaryPath;
                return _localPath;
            }
            set { _localPath = value; }
        }

        public string StoredLocalPath {
            get { return _localPath; }
        }

        private string _temporaryPath;

        /// <summary>
        /// Passing null makes LocalPath return the stored path again.
        /// </summary>
        public void SetTemporaryPath(string temporaryPath) {
            _temporaryPath = temporaryPath;
        }

        public override string ToString() {
            return string.Format(Decode("", "Çö87Ç?\u0085J"), Attachment, Type, Id, SourceId, Name, Location, SourceType, LocalPath);
        }
    }
}
