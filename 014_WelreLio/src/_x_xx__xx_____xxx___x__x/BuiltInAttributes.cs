/*
 * Builds field definitions for built-in attributes from a flat table in which each attribute takes
 * three consecutive slots: its enum value, a name suffix and a data type. CreateDefinition reads
 * those slots by the attribute's integer value, gets the id from GetDefinitionId and stamps
 * creation and modification with one fixed UTC time. GetDefinitionId checks that the table slot
 * holds the requested attribute, then passes brainId and the name text to GuidUtility.Create.
 */
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;
using System;

namespace WelreLio._x_xx__xx_____xxx___x__x {
    public static class BuiltInAttributes {
        public enum BuiltInAttribute {
            Primary = 0
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, because % binds tighter than ^; seed is
        /// the char sum of the first four key characters, so the key needs at least four.
        /// </summary>
        static string Decode(string text, string key) {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        static readonly DateTime FixedTimestamp = new DateTime(2018, 10, 29, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Stride is three, so attribute n sits at slots 3n, 3n+1 and 3n+2; Primary = 0 uses slots
        /// 0, 1 and 2. New attributes must be appended in enum order.
        /// </summary>
        static readonly object[] AttributeTable = {
                BuiltInAttribute.Primary, Decode("È«¥¤¿·\u0092À\u0080\u0082so<ql\u000BE]_&,>", "®×&\u0010+r0"),
                __xx__xxxx_xx__xx__x__.Integer
                };

        public static FieldDefinition CreateDefinition(System.Guid brainId, BuiltInAttribute attribute) {
            int index = (int)attribute;
            System.Guid id = GetDefinitionId(brainId, attribute);
            string name = Decode("utgoGDv^[)(}", "\u000EÂCñ\u0007?¢f:") + (string)AttributeTable[index * 3 + 1];
            __xx__xxxx_xx__xx__x__ dataType = (__xx__xxxx_xx__xx__x__)AttributeTable[index * 3 + 2];
            return new FieldDefinition {
                Id = id,
                BrainId = brainId,
                CreationDateTime = FixedTimestamp,
                ModificationDateTime = FixedTimestamp,
                DataType = dataType,
                Name = name
            };
        }

        public static Guid GetDefinitionId(Guid brainId, BuiltInAttribute attribute) {
            int index = (int)attribute;
            // An enum value past the table throws IndexOutOfRangeException at the array index
            // before this check runs.
            if ((BuiltInAttribute)AttributeTable[index * 3] != attribute) {
                throw new Exception(Decode("J94:01%\u0003\u0014\u0014\u001BÂèòòÌÀÄÞÑ«\u0088²®\u0080È\u0086\u0085ÝfcahTX[", "\u008A®£\\Æ¶×·"));
            }
            string seedText = Decode("", "omF¢\u000C(¬CnÈ") + (string)AttributeTable[index * 3 + 1];
            return WelreLio.Sys.GuidUtility.Create(brainId, seedText);
        }
    }
}
