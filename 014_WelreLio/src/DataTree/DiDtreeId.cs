/*
 * Builds identifiers for tree data in three shapes: a combined path (path, path-reference and
 * predefined kinds), a brain/source/location triple (key and key-reference kinds), or a source
 * with no location. Public static factories choose the kind and pass to one of three private
 * constructors, so the constructors never mix shapes. Path segments go through Create, which logs
 * and returns Empty instead of throwing when combining fails. The predefined ids and the logger
 * name are produced by Decrypt when the type initializes.
 */
using System;
using WelreLio.DataTree.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.DataTree
{
    /// <summary>
    /// DTree data Id: BrainId, SourceId and location path.
    /// </summary>
    public struct DiDtreeId
    {
        /// <summary>
        /// Only Create's failure branch writes to this logger.
        /// </summary>
        private static readonly ILogger Logger = LoggerFactory.GetLogger(Decrypt("TokWnBC_\u0016|)?1u+\u0004\u0011\u0010\u001B×éâïÄÛÛ", ""));

        /// <summary>
        /// Empty is the all-default value: null Location and ids, IsChanged false. Create returns
        /// it when path combining fails.
        /// </summary>
        public static readonly DiDtreeId Empty = default;

        /// <summary>
        /// Predefined ids carry only a Location, and BrainId and SourceId stay null.
        /// </summary>
        public static readonly DiDtreeId PredefinedId1 = new DiDtreeId(DiMutateKind.Predefined, Decrypt("", "Aéºæ¶)ä"));

        public static readonly DiDtreeId PredefinedId2 = new DiDtreeId(DiMutateKind.Predefined, Decrypt("NIMmD\\-%|\u001A\u000F\u0015\u000B[.æùþííÅÈÇ\u0095\u008Bª¿¹\u00ADË¡\u0092\u0093n'`yy", ""));

        public static readonly DiDtreeId PredefinedId3 = new DiDtreeId(DiMutateKind.Predefined, Decrypt("", "%\u0090Í_\u0080"));

        public static readonly DiDtreeId PredefinedId4 = new DiDtreeId(DiMutateKind.Predefined, Decrypt("ªnhViC@^\u0019}*>6t3\r\u001C\u0019\u0008öè÷ê\u008EîÍÚÒ°ä\u0084ª³È\u009D\u009A\u009C", "cZ`à"));

        public static readonly DiDtreeId PredefinedId5 = new DiDtreeId(DiMutateKind.Predefined, Decrypt("ÞùýÝÔÌÝÕì\u008A¿¥»Ë¾\u0096\u0089m|bt{V\u0002zY.&<x\u001B\u000B\u0007\u0016\u001Cò©þûû", ""));

        public static readonly DiDtreeId PredefinedId6 = new DiDtreeId(DiMutateKind.Predefined, Decrypt("", "~JÒh<'èãÇ"));

        public static readonly DiDtreeId PredefinedId7 = new DiDtreeId(DiMutateKind.Predefined, Decrypt("ÞùýÝÔÌÝÕì\u008A¿¥»Ë¾\u0096\u0089m|bt{V\u0002zY.&<x\r\u0008\n\u0011\u001CèèâñùÑ\u0084ÁÖØ", ""));

        public static readonly DiDtreeId PredefinedId8 = new DiDtreeId(DiMutateKind.Predefined, Decrypt("", "Aû¹s·"));

        public static readonly DiDtreeId PredefinedId9 = new DiDtreeId(DiMutateKind.Predefined, Decrypt("Z}yaXPQQh\u000E;)\u0007G\"\u0012\rêùáùÄÛ\u0081ÿÞ«¥¡÷¨\u0086\u009D»\u0093pna7PII", "ó(v{\u0091"));

        public static readonly DiDtreeId PredefinedId10 = new DiDtreeId(DiMutateKind.Predefined, Decrypt("", "5%CÆøg¤ù]z\u0082"));

        /// <summary>
        /// Define if key is empty/default.
        /// </summary>
        public bool IsEmpty => MutateKind == DiMutateKind.None;

        /// <summary>
        /// Every constructor sets this to false. The struct is copied by value, so setting it on a
        /// copy leaves the stored original unchanged.
        /// </summary>
        public bool IsChanged { get; set; }

        public DiMutateKind MutateKind { get; set; }

        public string Location { get; set; }

        public Guid? BrainId { get; set; }

        public Guid? SourceId { get; set; }

        /// <summary>
        /// Used by path, path-reference and predefined ids. The value is stored as Location, with
        /// no ids.
        /// </summary>
        private DiDtreeId(DiMutateKind mutateKind, string value)
        {
            MutateKind = mutateKind;
            Location = value;
            BrainId = null;
            SourceId = null;
            IsChanged = false;
        }

        /// <summary>
        /// Used by the key and key-reference factories, which pass the same three values and differ
        /// only in kind.
        /// </summary>
        private DiDtreeId(DiMutateKind mutateKind, Guid brainId, Guid sourceId, string location)
        {
            MutateKind = mutateKind;
            Location = location;
            BrainId = brainId;
            SourceId = sourceId;
            IsChanged = false;
        }

        /// <summary>
        /// Takes BrainId from the source and uses source.Id as SourceId, leaving Location null.
        /// </summary>
        private DiDtreeId(DiSource source)
        {
            MutateKind = DiMutateKind.Source;
            Location = null;
            BrainId = source.BrainId;
            SourceId = source.Id;
            IsChanged = false;
        }

        /// <summary>
        /// Main method for create tree data unique key.
        /// </summary>
        public static DiDtreeId FromPath(params string[] paths)
        {
            // For example, ("a", "b") gives Location "a" and "b" joined by the platform directory
            // separator. A rooted later segment drops the segments before it.
            return Create(DiMutateKind.Path, paths);
        }

        public static DiDtreeId FromKeyId(DiKeyId keyId)
        {
            return FromKeyId(keyId.BrainId, keyId.SourceId, keyId.Location);
        }

        public static DiDtreeId FromKeyId(Guid brainId, Guid sourceId, string location)
        {
            return new DiDtreeId(DiMutateKind.Key, brainId, sourceId, location);
        }

        public static DiDtreeId ReferenceFromKeyId(DiKeyId keyId)
        {
            return new DiDtreeId(DiMutateKind.KeyReference, keyId.BrainId, keyId.SourceId, keyId.Location);
        }

        public static DiDtreeId ReferenceFromPath(params string[] paths)
        {
            return Create(DiMutateKind.PathReference, paths);
        }

        private static DiDtreeId Create(DiMutateKind mutateKind, string[] paths)
        {
            try
            {
                // A null array throws ArgumentNullException, which derives from ArgumentException,
                // so it is caught below as well.
                var fullPath = System.IO.Path.Combine(paths);
                return new DiDtreeId(mutateKind, fullPath);
            }
            catch (System.ArgumentException ex)
            {
                Logger.Error(LogText.Format(Decrypt("\u009dÕÕëÐÓ\u0089ÎÎÕñ\u008cÒ\u0094ÚÌ\u0099ÒÓ\u009a²Ò½¼ÍÐ×\u008eÅÔÈÂÁÄââ×", "¯\u0093ÃiºÈ") + string.Join(Decrypt("¡¡´¼", "4\n\u008Dº\r\u0083"), paths) + Decrypt("`go|", "\u001F9xvOpÐ³J") + ex, Array.Empty<object>()), 69);
                // Failure shows up only as Empty and a log entry, never as an exception.
                return Empty;
            }
        }

        public static DiDtreeId FromSource(DiSource source)
        {
            return new DiDtreeId(source);
        }

        private static string Decrypt(string value, string key)
        {
            // key1 is the sum of the first four key characters, truncated to char. A key therefore
            // needs at least four characters.
            var key1 = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (key1 + 7i) mod 255. For example, if key1 is 300,
                // the masks are 45 for i = 0 and 52 for i = 1.
                chars[i] = (char)(chars[i] ^ (((key1 + (i * 7)) % 255)));
            }
            return new string(chars);
        }
    }
}
