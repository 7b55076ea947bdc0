/*
 * Builds the built-in Tag record for a given brain, with an id derived from the brain id and the
 * tag kind, so repeated calls for the same pair give the same id. TagDefinitions is a flat table
 * with three slots per kind: the kind itself, a name part and a data type. CreateTag and GetTagId
 * both find a kind's row at index kind * 3. GetTagId first checks that the row matches the kind,
 * then has GuidExtensions turn the brain id plus a suffix into the tag id.
 */
using System;
using WelreLio.Common;
using WelreLio.Core.PersistableObjects;

#pragma warning disable 1591
namespace WelreLio.Core
{
    public static class BuiltInTags
    {
        public static Tag CreateTag(Guid brainId, BuiltInTagKind kind)
        {
            var iModel = (int) kind;
            var id = GetTagId(brainId, kind);
            // The display name is a decoded prefix plus the definition's name slot, kind * 3 + 1.
            var name = Unscramble("ãîíÑÉÞü¨\u00AD£²ó", "Vû\u0086·\u0015rh") + (string)TagDefinitions[ iModel * 3 + 1];
            var type = (TagDataType)TagDefinitions[ iModel * 3 + 2];

            var res = new Tag
            {
                Id = id
                ,
                BrainId = brainId
                ,
                CreationDateTime = FixedTimestamp
                ,
                ModificationDateTime = FixedTimestamp
                    ,
                DataType = type
                ,
                Name = name
                ,
            };
            return res;
        }

        private static string Unscramble(string text, string key)
        {
            // Only the first four key characters count, so the key must have at least four or
            // indexing throws; each text character is XORed with (sum + i * 7) % 255, e.g. with
            // sum 100 the character at index 2 uses 114.
            var sufix = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; ++i)
                chars[i] = (char) (chars[i] ^ (sufix + i * 7) % 255);
            return new string(chars);
        }

        public static Guid GetTagId( Guid brainId, BuiltInTagKind kind )
        {
            var iModel = (int)kind;
            // Guards table order: each row must sit at the position of its enum value, so Primary
            // = 0 must occupy slots 0 to 2.
            if ( (BuiltInTagKind) TagDefinitions[ iModel * 3] != kind )
            {
                throw new Exception(Unscramble("¿õÊÚÎËßã¤Õí¼¯øõỹ´ý¨ù»¼", "ÅÞ¯²²\x009eÌÆËÿ£NQN"));
            }
            var sufix = Unscramble("a`SSKXz*/=<q", "o\u0088MÌcÕº") + (string)TagDefinitions[ iModel * 3 + 1];
            return GuidExtensions.ConvertToGuidWithProperCharsOrFail(brainId, sufix);
        }

        /// <summary>
        /// Both timestamps use this constant, so every built-in tag record carries identical dates.
        /// </summary>
        private static readonly DateTime FixedTimestamp = new DateTime(2018, 10, 29, 0, 0, 0, DateTimeKind.Utc);

        private static readonly object[ ] TagDefinitions =
        {
            BuiltInTagKind.Primary,
            Unscramble( "ì÷ÉØÓÓ¶ä¤®®\u0080Á\u009A\u0089/aysz@B", "©ò{\u0080_Ëa["),
            TagDataType.Integer
        };

        public enum BuiltInTagKind
        {
            Primary = 0
        }
    }
}
