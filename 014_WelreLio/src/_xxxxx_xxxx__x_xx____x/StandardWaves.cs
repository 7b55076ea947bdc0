/*
 * Builds property definitions for the waves listed in WaveKind, reading each one's name suffix and
 * data type from a flat table indexed by the kind. GetId checks that the table matches the kind
 * and derives the definition's id from the brain id and a name string. Create calls GetId and
 * stamps both timestamps with one fixed value, so repeated calls give equal field values.
 */
using System;
using WelreLio;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    /// <summary>
    /// Creates simple brainwave references.
    /// </summary>
    public static class StandardWaves
    {
        public enum WaveKind
        {
            Primary
        }

        /// <summary>
        /// One shared value for creation and modification, so definitions do not depend on when
        /// Create runs.
        /// </summary>
        private static readonly DateTime FixedDate = new DateTime(2018, 10, 29, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Holds three slots per kind, in the order kind, name suffix and data type, at (int)kind *
        /// 3 plus 0, 1 or 2. A new enum member needs its three entries appended in enum order, or
        /// GetId throws.
        /// </summary>
        private static readonly object[] Definitions = new object[]
        {
            WaveKind.Primary, Decode("ÅÐÐ³ª¼¯Ï\u009D\u0089\u0087\u009B+dg6J@TS[+", "xSß\u0006AM\u001DÐª'"),
            WelreLio.Core.Models.PropertyDataType.Integer
        };

        private static string Decode(string text, string key)
        {
            // Same XOR scheme as SearchItem's Decode; the key still needs at least four
            // characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public static WelreLio.Core.Models.PropertyDefinition Create(Guid brainId, WaveKind kind)
        {
            int idx = (int)kind;
            // GetId runs first and throws on a table mismatch before any cast below runs.
            Guid wId = GetId(brainId, kind);
            string name = Decode("~mhVL]qW  7t", "ê\u000C\u0096\u007F\u00A0jµ1") + (string)Definitions[idx * 3 + 1];
            WelreLio.Core.Models.PropertyDataType dataType = (WelreLio.Core.Models.PropertyDataType)Definitions[idx * 3 + 2];
            return new WelreLio.Core.Models.PropertyDefinition
            {
                Id = wId,
                BrainId = brainId,
                CreationDateTime = FixedDate,
                ModificationDateTime = FixedDate,
                DataType = dataType,
                Name = name
            };
        }

        public static Guid GetId(Guid brainId, WaveKind kind)
        {
            int i = (int)kind;
            // Guards against the table and the enum drifting apart; an out-of-range kind fails
            // earlier with an index exception.
            if ((WaveKind)Definitions[i * 3] != kind)
            {
                throw new Exception(Decode("", "~8<\u009A.\u007F\t"));
            }
            // The id depends only on brainId and this fixed string plus the table's suffix.
            string str = Decode("gbQ]UZx,)?>O", "eè6\u008F\u0013ËR") + (string)Definitions[i * 3 + 1];
            return WelreLio.Utilities.GuidGenerator.FromName(brainId, str);
        }
    }
}
