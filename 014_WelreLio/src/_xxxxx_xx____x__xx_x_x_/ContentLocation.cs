/*
 * Describes where content lives: a kind plus a path string, a pair of brain and source ids, or
 * both. Constructors are private, so the static factories pick the kind and decide which fields
 * are filled. The path factories join their parts with Path.Combine; if that throws, they log the
 * parts and exception and return Empty. The fixed presets, the logger name and the log message
 * pieces all come from DecodeText. IsProcessed starts false in every constructor and changes only
 * when a caller sets it.
 */
using System;

using LocationKind = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x__xxx____xx_x__x_xx_x_;
using SourceReference = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__;
using BrainEntity = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x;

namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    /// <summary>
    /// This is a value type, so assignment copies all five properties. The presets are readonly
    /// static fields, so a caller must copy one to a local before setting IsProcessed or any other
    /// property.
    /// </summary>
    public struct ContentLocation
    {
        #region Constructors

        /// <summary>
        /// Used for path-based kinds. Both ids stay null, so BrainId.HasValue is false for these
        /// locations.
        /// </summary>
        private ContentLocation(LocationKind kind, string value)
        {
            Kind = kind;
            Location = value;
            BrainId = null;
            SourceId = null;
            IsProcessed = false;
        }

        /// <summary>
        /// Shared by FromSource and FromSourceReference, which pass the same fields and differ only
        /// in the kind.
        /// </summary>
        private ContentLocation(LocationKind kind, Guid brainId, Guid sourceId, string location)
        {
            Kind = kind;
            Location = location;
            BrainId = brainId;
            SourceId = sourceId;
            IsProcessed = false;
        }

        /// <summary>
        /// Location stays null. The entity's BrainId and Id become BrainId and SourceId.
        /// </summary>
        private ContentLocation(BrainEntity entity)
        {
            Kind = LocationKind.__xxx_x_xx__x_x__x;
            Location = null;
            BrainId = entity.BrainId;
            SourceId = entity.Id;
            IsProcessed = false;
        }

        #endregion Constructors

        #region Properties

        public bool IsSpecialKind => Kind == LocationKind._x__xx_x_xx_x___x_x_x__;

        public bool IsProcessed { get; set; }

        public LocationKind Kind { get; set; }

        public string Location { get; set; }

        public Guid? BrainId { get; set; }

        public Guid? SourceId { get; set; }

        #endregion Properties

        #region Public Members

        /// <summary>
        /// Static initializers run in textual order, so this is set before the presets below. In
        /// this struct, only FromPathParts uses it.
        /// </summary>
        private static readonly WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger Logger = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(DecodeText("öÁÕõÌ¤¥½ô¢\u0087\u009D\u0093ÓLar}DzJGH!8&", "I-»p\r\\l="));

        /// <summary>
        /// default leaves Location and both ids null, IsProcessed false, and Kind at the enum's
        /// zero value. FromPathParts returns this on failure.
        /// </summary>
        public static readonly ContentLocation Empty = default(ContentLocation);
        /// <summary>
        /// Every preset uses the same kind and carries only a decoded Location, with both ids null.
        /// </summary>
        public static readonly ContentLocation Preset1 = new ContentLocation(LocationKind._____xx_xx_x_x__xxx___, DecodeText("", ""));
        public static readonly ContentLocation Preset2 = new ContentLocation(LocationKind._____xx_xx_x_x__xxx___, DecodeText("TokWnBC_\u0016|)?1u0\u000C\u0003\u0018\u000B÷ïöé\u008FáÌÙÓ·å\u009F¸\u0089\u008BÀ\u0085\u0092c", "l8~ÜA)Åì"));
        public static readonly ContentLocation Preset3 = new ContentLocation(LocationKind._____xx_xx_x_x__xxx___, DecodeText("", "zB¾\u0085Û¤"));
        public static readonly ContentLocation Preset4 = new ContentLocation(LocationKind._____xx_xx_x_x__xxx___, DecodeText("y\\^\0;1>0K/\u001C\u0008ä¦ÝóîËÞÀÚ¥´à\u009C¿\u008C\u0084\u0082ÖUub;lMM", "ÊÌ²â:<"));
        public static readonly ContentLocation Preset5 = new ContentLocation(LocationKind._____xx_xx_x_x__xxx___, DecodeText("", "F\u0086x\"\u0080"));
        public static readonly ContentLocation Preset6 = new ContentLocation(LocationKind._____xx_xx_x_x__xxx___, DecodeText("", "ß²\u0088ÀõÑ"));
        public static readonly ContentLocation Preset7 = new ContentLocation(LocationKind._____xx_xx_x_x__xxx___, DecodeText("òÅÑù°¨¹¹ð¦\u0083\u0081\u009F,[udqP^P_2f\u000652\n\u0018\\)ìæíðôÌÆÕÝÍè½º¼", "\u0007«\néÐø"));
        public static readonly ContentLocation Preset8 = new ContentLocation(LocationKind._____xx_xx_x_x__xxx___, DecodeText("ÆñÅåÜÔÕ\u00ADä\u0092·\u00AD\u0083Ã¦\u009Epedj|C^\u001Ar!&>$p,\u001F#\u0008èþîâø\u008AÛÜÞ", "ã\t¯õ\u008DQðM\u0089"));
        public static readonly ContentLocation Preset9 = new ContentLocation(LocationKind._____xx_xx_x_x__xxx___, DecodeText("", "\u0090£<\u0002º¡ß"));
        public static readonly ContentLocation Preset10 = new ContentLocation(LocationKind._____xx_xx_x_x__xxx___, DecodeText("QdvXSIFX\u0013\u0007$ <N5\u000B\u0006\u0013öøòýì\u0088ä×Ô¬ºþ\u009F¿\u0096©\u0085\u009Fl}>gpB", "\u0095òW%dp¤,\u008CN9"));

        /// <summary>
        /// FromLocalPath and FromAlternatePath differ only in the kind passed to FromPathParts.
        /// </summary>
        public static ContentLocation FromLocalPath(params string[] parts)
            => FromPathParts(LocationKind.__x_xx__xxx_xx_x_______x, parts);

        public static ContentLocation FromSource(SourceReference source)
            => FromSource(source.BrainId, source.SourceId, source.Location);

        public static ContentLocation FromSource(Guid brainId, Guid sourceId, string location)
            => new ContentLocation(LocationKind._xxxx_x__xxxxx__xx___x__, brainId, sourceId, location);

        public static ContentLocation FromSourceReference(SourceReference source)
            => new ContentLocation(LocationKind._xx_xxxx___xx____xxx_xx, source.BrainId, source.SourceId, source.Location);

        public static ContentLocation FromAlternatePath(params string[] parts)
            => FromPathParts(LocationKind.___xx____xxx____xx_xxxxx, parts);

        public static ContentLocation FromEntity(BrainEntity entity)
            => new ContentLocation(entity);

        #endregion Public Members

        /// <summary>
        /// Path.Combine throws ArgumentNullException, a subclass of ArgumentException, when any
        /// part is null. So FromLocalPath("a", null) logs the joined parts and the exception text,
        /// then returns Empty instead of throwing.
        /// </summary>
        private static ContentLocation FromPathParts(LocationKind kind, string[] parts)
        {
            try
            {
                string path = System.IO.Path.Combine(parts);
                return new ContentLocation(kind, path);
            }
            catch (ArgumentException exception)
            {
                Logger.__x___x_xxxxx_xxx___xx__(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(string.Concat(DecodeText("", "Ò´Wî v\u008F©"), string.Join(DecodeText("\u007FsFJ", "ß\\&õ½ò¶n"), parts), DecodeText("SR¸©", "G\u000F´i\u007FÕ7Uü"), $"{exception}"), Array.Empty<object>()), 69);
                return Empty;
            }
        }

        /// <summary>
        /// Reversible XOR. The seed is the sum of the key's first four chars, cut to 16 bits by the
        /// char cast. Char i is XORed with (seed + 7*i) % 255, because % binds tighter than ^. For
        /// example, a seed of 300 masks index 0 with 45 and index 1 with 52. Running it twice with
        /// the same key gives back the input, and a key shorter than four chars throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static string DecodeText(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = value.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
                characters[index] = (char)(characters[index] ^ (seed + (index * 7)) % 255);
            return new string(characters);
        }
    }
}
