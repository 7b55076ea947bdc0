/*
 * Describes where stored data lives as a small value: a kind, plus either a path or a pair of
 * brain and source ids. Static factories pick the constructor: path-based kinds combine their
 * parts with Path.Combine and leave the ids null, attachment kinds carry both ids and the
 * attachment's location string, and an entity yields its ids with no path. Path building that
 * throws is logged and becomes Empty, and the Preset fields hold fixed locations of a single kind
 * with decoded paths.
 */
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x {
    public struct StorageLocation {
        public static StorageLocation FromLocalPath(params string[] pathParts) {
            return FromPathParts(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.___x_____x_xx____xx_x__x, pathParts);
        }

        public static StorageLocation ForAttachment(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx attachment) {
            // Copies the attachment's ids and location, so the result matches calling the
            // three-argument overload directly.
            return ForAttachment(attachment.BrainId, attachment.SourceId, attachment.Location);
        }

        public static StorageLocation ForAttachment(System.Guid brainId, System.Guid sourceId, string location) {
            return new StorageLocation(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.___xx_x_x_xx__x_xx_xxx_, brainId, sourceId, location);
        }

        public static StorageLocation ForAttachmentData(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx attachment) {
            // Takes the same inputs as ForAttachment but a different kind, so the two locations
            // for one attachment differ only in Kind.
            return new StorageLocation(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.____x__xx__xx_x__x__xxxx, attachment.BrainId, attachment.SourceId, attachment.Location);
        }

        public static StorageLocation FromSharedPath(params string[] pathParts) {
            return FromPathParts(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_._xx_x__xxxxx_xx_xxxxx___, pathParts);
        }

        private static StorageLocation FromPathParts(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_ kind, string[] pathParts) {
            try {
                // Path.Combine throws an ArgumentException, including its null-argument subclass
                // for a null array or part, which the catch below handles.
                string path = System.IO.Path.Combine(pathParts);
                return new StorageLocation(kind, path);
            } catch (System.ArgumentException ex) {
                // Logs the joined parts and the exception text with the numeric code 69 instead of
                // rethrowing.
                Logger.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(string.Concat(DecodeString("9ûéôèëÏÂÚ\u009B¡¨¥°¶\u0091Ì\u0095\u0095p)80", "\u0097\u0017id"), string.Join(DecodeString("\u009F\u0093æê", ""), pathParts), DecodeString("\u009F\u0096üí", "AÌ]M\u0099=6\u001B©"), $"{ex}"), System.Array.Empty<object>()), 69);
                // Callers get Empty rather than an exception: default kind, null path and null
                // ids.
                return Empty;
            }
        }

        public static StorageLocation FromEntity(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ entity) {
            return new StorageLocation(entity);
        }

        public bool IsSpecial {
            get {
                // True for exactly one kind value; Path, the ids and IsMarked play no part.
                return Kind == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_._xx_x_xx_xxx_x________;
            }
        }

        /// <summary>
        /// Starts false from every constructor and from default; none of the shown code sets it to
        /// true.
        /// </summary>
        public bool IsMarked { get; set; }

        public WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_ Kind { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// Null for path-based locations and for Empty; only the attachment and entity constructors
        /// fill it.
        /// </summary>
        public System.Nullable<System.Guid> BrainId { get; set; }

        public System.Nullable<System.Guid> SourceId { get; set; }

        private StorageLocation(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_ kind, string value) {
            // Each constructor assigns every property, so no part of the struct is left unassigned
            // when it returns.
            Kind = kind;
            Path = value;
            BrainId = default(System.Nullable<System.Guid>);
            SourceId = default(System.Nullable<System.Guid>);
            IsMarked = false;
        }
        private StorageLocation(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_ kind, System.Guid brainId, System.Guid sourceId, string location) {
            Kind = kind;
            Path = location;
            BrainId = new System.Nullable<System.Guid>(brainId);
            SourceId = new System.Nullable<System.Guid>(sourceId);
            IsMarked = false;
        }
        private StorageLocation(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ entity) {
            // Takes its ids from the entity, the source id being the entity's own Id, and leaves
            // Path null.
            Kind = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.___x_x_x_x__xxxx_____x__;
            Path = null;
            BrainId = new System.Nullable<System.Guid>(entity.BrainId);
            SourceId = new System.Nullable<System.Guid>(entity.Id);
            IsMarked = false;
        }

        private static string DecodeString(string encoded, string key) {
            // Same scheme as the signature class: a key of at least four characters, a seed from
            // their sum, then XOR with (seed + 7i) mod 255, e.g. seed 260 at i = 1 gives 267 mod
            // 255 = 12.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Static fields are initialised in textual order, so Logger is set before Empty and the
        /// Preset fields are built.
        /// </summary>
        private static readonly WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger Logger = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(DecodeString("", ""));
        /// <summary>
        /// default gives the zero kind value, null Path, null ids and IsMarked false.
        /// </summary>
        public static readonly StorageLocation Empty = default;
        /// <summary>
        /// Every Preset field uses the two-argument constructor with one shared kind, so they
        /// differ only in their decoded Path and never carry ids.
        /// </summary>
        public static readonly StorageLocation Preset1 = new StorageLocation(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.____xx_xx_x__x_x____x___, value: DecodeString("", ""));
        public static readonly StorageLocation Preset2 = new StorageLocation(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.____xx_xx_x__x_x____x___, value: DecodeString("úÝÙ\u0081¸°±±È®\u009B\u0089f$C}lIXFX':~\u001E=\n\u0002\0TÌéæú³ÔÅÕ", ""));
        public static readonly StorageLocation Preset3 = new StorageLocation(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.____xx_xx_x__x_x____x___, value: DecodeString("OJLrE_,\"}\u0019\u000E\u001A\nX/áøýìÒÄËÆ\u0092\u008A©¾¶¬È\u00A0\u0081\u0097wcatz`DX^\u00160 2-K\u001C\u001D\u001D", "\u00AD/Rë#^\u00A0"));
        public static readonly StorageLocation Preset4 = new StorageLocation(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.____xx_xx_x__x_x____x___, value: DecodeString("\u0089\u008C\u008E°\u008B`aa8^KYW\u0017\u0012\"=:)\u0011\t\u0014\u000BQÏîûõÑ\u0087åÅÒë¼½½", "Àn\u0095\u0019Ãóh#"));
        public static readonly StorageLocation Preset5 = new StorageLocation(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.____xx_xx_x__x_x____x___, value: DecodeString("", ""));
        public static readonly StorageLocation Preset6 = new StorageLocation(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.____xx_xx_x__x_x____x___, value: DecodeString("", "Àzé¥>(\u0096"));
        public static readonly StorageLocation Preset7 = new StorageLocation(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.____xx_xx_x__x_x____x___, value: DecodeString("\u0019<> \u001B\u0011\u001E\u0010«ÏüèÄ\u0086ýÓÎ«¾\u00A0º\u0085\u0094À¼\u009Fkea7pKOVY+%=<:\u0014C\u0004\u0015å", ""));
        public static readonly StorageLocation Preset8 = new StorageLocation(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.____xx_xx_x__x_x____x___, value: DecodeString("ÎÉÍíÄÜ\u00AD«ü\u009A\u0095\u0095;ÎÒÔÅÇÑÏÍÓÙÙþ\u0002\u0004\r¿\u0010\u001E\r¸Àèæø°Ø®Ìµ»ÅÔ¸¥ÆØ°¶²·Ö", "`+\u0090¹"));
        public static readonly StorageLocation Preset9 = new StorageLocation(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.____xx_xx_x__x_x____x___, value: DecodeString("ÎÉÍíÄÜ\u00AD¥ü\u009A\u008F\u0095\u008BÛ®ax}lRDKF\u0012\n)>6,H%\u0015\u0008Ìæäòí\u008BÜÝÝ", "è\u009Bì)ÆP"));
        public static readonly StorageLocation Preset10 = new StorageLocation(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.____xx_xx_x__x_x____x___, value: DecodeString("", "\u009EùÖõ\u001ExxÌ®T\u009EÈ¼Ý8 "));
    }
}
