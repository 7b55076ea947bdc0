/*
 * Builds property definitions for built-in attributes from a flat lookup table. CreateAttribute
 * reads the attribute's name fragment and data type from its row and asks GetAttributeId for an id
 * derived from the brain Guid and the prefixed name, so the same inputs always yield the same
 * definition. All text constants pass through Decode before use.
 */
using System;
using _xxx_x__xx_x_x_xx_xxxxx_ = WelreLio._xxx_x__xx_x_x_xx_xxxxx_;


namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_ {


    public static class BuiltInAttributes {

        public enum BuiltInAttribute {
            IntegerAttribute = 0
        }

        /// <summary>
        /// Rows of three slots: enum value, name fragment, data type; value v's row starts at v *
        /// 3, so IntegerAttribute (0) uses slots 0 to 2, and rows must follow enum value order.
        /// </summary>
        private static readonly object[] AttributeTable = new object[] {
            BuiltInAttribute.IntegerAttribute, Decode("ÅÐÐ³ª¼¯Ï\u009D\u0089\u0087\u009B+dg6J@TS[+", "dâlýt\u009E'\u0002!bÖ¯ø"), WelreLio.Core.Models.PropertyDataType.Integer
        };

        /// <summary>
        /// Fills both timestamps so repeated calls produce identical definitions.
        /// </summary>
        private static readonly System.DateTime BaseDate = new System.DateTime(2018, 10, 29, 0, 0, 0, System.DateTimeKind.Utc);

        public static WelreLio.Core.Models.PropertyDefinition CreateAttribute(
            System.Guid brainId,
            _xxx_x__xx_x_x_xx_xxxxx_.BuiltInAttributes.BuiltInAttribute attribute
        )
        {
            int i = (int)attribute;
            var id = GetAttributeId(brainId, attribute);

            var name = Decode("\u0005\u0004÷ÿ÷ôæÎËÙØí", "÷PgÆþ=\u0091&yî¯´") + (string)AttributeTable[i * 3 + 1];

            var _dataType = (WelreLio.Core.Models.PropertyDataType)AttributeTable[i * 3 + 2];
            
            return new WelreLio.Core.Models.PropertyDefinition() {
                Id = id,
                BrainId = brainId,
                CreationDateTime = BaseDate,
                ModificationDateTime = BaseDate,
                DataType = _dataType,
                Name = name
            };
        }
        
        public static System.Guid GetAttributeId(
            System.Guid brainId,
            _xxx_x__xx_x_x_xx_xxxxx_.BuiltInAttributes.BuiltInAttribute attribute)
        {            
            int i= (int) attribute;
            // Throws when row i holds another enum value; a value past the table's end fails on
            // the index first.
            if((BuiltInAttributes.BuiltInAttribute) AttributeTable[i*3] != attribute)
                throw new Exception(Decode("l_^@^/\u000F922\u0001(\u0016\u001CèææâôËÅöØ´¦î¼¯Ã\u0089\u009E\u008Arr~a", "\u008E\u000Ci\u001B«ôó\u0086y"));
            var name = Decode("zidj@AuS$$+x", "«Ê«æ¸Åµ\u0089íro=\u0015Ð") + (string)AttributeTable[i * 3 + 1];
            // The id comes only from welrelio id and the name, so the same inputs always give the
            // same Guid, and changing a table name changes the id.
            return WelreLio.Common.GuidUtility.Create(brainId, name);
        }
        
        private static String Decode(String encoded, String key)
        {
            // The seed is the sum of the key's first four chars, so keys need at least four; with
            // a seed of 300 the masks run 45, 52, 59.
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            var charArr = encoded.ToCharArray();

            for (int i = 0; i < charArr.Length; i++)
               charArr[i] = (char)(charArr[i] ^ (c + i * 7) % 255);
            return new string(charArr);
        }

}
}
