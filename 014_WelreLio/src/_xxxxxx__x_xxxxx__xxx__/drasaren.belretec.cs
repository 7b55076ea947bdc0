/*
 * Builds and holds location identifiers: a mutable struct pairing a kind value with a path string
 * and, for some kinds, a brain id and source id. Static factories pick the kind for each case and
 * call one of three private constructors. Path-based factories join their parts with Path.Combine;
 * when that throws, the failure is logged through the static logger and Empty is returned, so
 * callers see no exception. Static fields provide Empty and a set of fixed instances, all of one
 * kind, whose paths are decoded from stored strings when the type initializes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    public struct LocationId
    {
        #region Static Methods
        // Factory method to simplify building LocationId from parameters paths
        public static LocationId FromPaths(params string[] paths)
        {
            // Uses the same helper as FromAlternatePaths; only the kind passed in differs, so both
            // share its error handling.
            return FromPathParts(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_._______xxx__x_x__xxxx__x, paths);
        }

        public static LocationId ForLocation(____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ item)
        {
            // Copies the item's BrainId, SourceId and Location into the overload below, which sets
            // the kind.
            return ForLocation(item.BrainId, item.SourceId, item.Location);
        }

        public static LocationId ForLocation(Guid brainId, Guid sourceId, string location)
        {
            // The id-carrying constructor is used, so BrainId and SourceId end up non-null here,
            // unlike the path-only factories.
            return // Use the constructor that takes explicit parameters
                new LocationId(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_._xxxxx__x______xx___x_xx, brainId, sourceId, location);
        }

        /// <summary>
        /// Takes the same three item fields as ForLocation but gives a different kind, so the two
        /// results differ only in Kind.
        /// </summary>
        public static LocationId ForSecondaryLocation(____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ item)
        {
            return // Use the constructor that takes explicit parameters
                new LocationId(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_._xx___xxx__x__x_xx__x_x, item.BrainId, item.SourceId, item.Location);
        }

        public static LocationId FromAlternatePaths(params string[] paths)
        {
            return // Factory method to simplify building LocationId from parameters paths
                FromPathParts(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_._x_x___xx___xx_x_x_xx_xx, paths);
        }

        private static LocationId FromPathParts(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_ kind, string[] paths)
        {
            try
            {
                // A null array or a null entry raises ArgumentNullException, which derives from
                // ArgumentException and so is caught below.
                string path = System.IO.Path.Combine(paths);

                return new LocationId(kind, path);
            }
            catch (ArgumentException ex)
            {
                // The message joins the given parts and appends the full exception text after the
                // decoded pieces.
                string message = string.Concat(
                    Decode("NjzEWZ\\S-j29*\u0001\u0005\0[äæâ·¶\u0082", ""),
                    string.Join(Decode("rpCM", ""), paths),
                    Decode("cbhy", ""),
                    $"{ex}");
                Logger.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(message, Array.Empty<object>()), 69);
                // Returns default rather than rethrowing, so a failed combine yields null Value
                // and null ids.
                return Empty;
            }
        }

        /// <summary>
        /// Builds an id from data rather than a path: SourceId comes from data.Id and Value is left
        /// null.
        /// </summary>
        public static LocationId FromData(____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x data)
        {
            return new LocationId(data);
        }

        private static string Decode(string text, string key)
        {
            // Sums the first four key characters, so the key needs at least four; the sum wraps
            // within the char range.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7i) mod 255, e.g. seed 300 gives masks 45,
                // 52, 59 for i = 0, 1, 2. Masks stay below 255, so only the low byte of each
                // character changes, and applying the same key again restores the text.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
        #endregion

        #region Properties
        public bool IsUndefined
        {
            get { return Kind == ____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_.____xx_xx__x__xxx___xxx_; }
        }

        /// <summary>
        /// Every constructor starts this at false; since this is a struct, setting it on a copy
        /// leaves the original unchanged.
        /// </summary>
        public bool IsModified { get; set; }

        public ____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_ Kind { get; set; }

        public string Value { get; set; }

        public Guid? BrainId { get; set; }

        public Guid? SourceId { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Path-only constructor: both ids stay null, as for every path-based factory and the fixed
        /// instances.
        /// </summary>
        private LocationId(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_ kind, string value)
        {
            Kind = kind;
            Value = value;
            BrainId = null;
            SourceId = null;
            IsModified = false;
        }

        private LocationId(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_ kind, Guid brainId, Guid sourceId, string value)
        {
            Kind = kind;
            Value = value;
            BrainId = brainId;
            SourceId = sourceId;
            IsModified = false;
        }

        private LocationId(____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x data)
        {
            // This kind is fixed for data-built ids regardless of the data's contents.
            Kind = ____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_.___x_x_x____xxx_x____;
            Value = null;
            BrainId = data.BrainId;
            SourceId = data.Id;
            IsModified = false;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Static initializers run in declaration order, so the logger exists before the fixed
        /// instances below are built.
        /// </summary>
        private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Logger =
            WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(Decode("gR$\n=74\nE1\u0016òâ\u00A0ÜñÂÍÔêÚ·¸±¨\u0096", "Xä\u0004ñbò\u001Bµbö"));

        /// <summary>
        /// All members take default values: Kind is the enum's zero value, Value and both ids are
        /// null, and IsModified is false.
        /// </summary>
        public static readonly LocationId Empty = default(LocationId);

        /// <summary>
        /// Each fixed instance shares this kind and uses the path-only constructor, so none carries
        /// ids.
        /// </summary>
        public static readonly LocationId KnownLocation1 = new LocationId(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_._xxxx___x__xxx_xx__x, Decode("\u001B>8&\u0019\u0013\u0010î©ÍúîÆ\u0084ãÝÌ©¸¦¸\u0087\u009AÞ¾\u009Dicg5vHW\u0019N++", "¶5#@ÒA³\u0094d"));
        public static readonly LocationId KnownLocation2 = new LocationId(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_._xxxx___x__xxx_xx__x, Decode("ØûÿãÚÎßÓê\u0088½«\u0085É¼\u0090\u008Fk~`zET\0|_,$\"v\u0012\u0007\u0004\u0018Uòç÷", "\u0086Á:\n¿E"));
        public static readonly LocationId KnownLocation3 = new LocationId(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_._xxxx___x__xxx_xx__x, Decode("ë®¨\u0096©\u0083\u0080\u009EÙ½i\u007Fq5pLCXK7/6)O!\u000C\u0019\u0013÷¥ßìÌÓÇÅÐ¦\u008C¸´º²\u0094\u0084\u009Ep$avx", "mß0BMþA["));
        public static readonly LocationId KnownLocation4 = new LocationId(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_._xxxx___x__xxx_xx__x, Decode("àÓ§\u008B¢¶·\u008BÂ°\u0095pl>E{VCFH\"-<x\u0014\u0007\u0004\u001C\n®Òüù²ÓÄÖ", "5ª£1¦±ÒY\u001C»üÍ\u0095"));
        public static readonly LocationId KnownLocation5 = new LocationId(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_._xxxx___x__xxx_xx__x, Decode("\u000C7\u0003/\u0006\u001Aëç¾Ôñ×É\u009Dè¤»\u00A0£¯\u0087\u008E\u0081×Hk`xn\nm]U$\"<{,\r\r", "5eÅ÷ìÍ"));
        public static readonly LocationId KnownLocation6 = new LocationId(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_._xxxx___x__xxx_xx__x, Decode("î©\u00AD\u008D¤¼\u008D\u0085Üºnzj8OAX]L2$+&r*\t\u001E\u0016\u000C¨ÈìïÇÛÞÖÒ\u0083¥¿¿Ï\u0098\u0081\u0091", ""));
        public static readonly LocationId KnownLocation7 = new LocationId(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_._xxxx___x__xxx_xx__x, Decode("ÞùýÝÔÌÝÕì\u008A¿¥»Ë¾\u0096\u0089m|bt{V\u0002zY.&<x\r\u0008\n\u0011\u001CèèâñùÑ\u0084ÁÖØ", "\nÙØÍ\u0019CA}"));
        public static readonly LocationId KnownLocation8 = new LocationId(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_._xxxx___x__xxx_xx__x, Decode("", ""));
        public static readonly LocationId KnownLocation9 = new LocationId(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_._xxxx___x__xxx_xx__x, Decode("/êìÒåÿÌÂ\u009Dù®ºªø\u008F\u0081\u0098\u009D\u008Cskje3mH]W3i\u00064/-\u0005\u0005\u001D\u000C¨ýúü", "7\u001D¡\u0085Æ\tôô"));
        public static readonly LocationId KnownLocation10 = new LocationId(____xx_xxxxx__x__xx_._xxxx__x_x_xx__xxxx_._xxxx___x__xxx_xx__x, Decode("\\gs_VJ[Wn\u0004!'9M8\u0014\u000B\u0010óÿ÷þÑ\u0087ùÔÑ«¿ý\u0092\u0080\u009Bª\u0080\u0098kx=jOO", "&âã\u001B"));
        #endregion
    }
}
