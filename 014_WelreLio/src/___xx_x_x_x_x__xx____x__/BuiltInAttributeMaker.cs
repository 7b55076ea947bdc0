/*
 * Builds fixed model records for built-in attributes from the flat Definitions table, which holds
 * three entries per attribute: the enum value, a name and a data type. MakeModel finds the
 * attribute's row, takes its id from MakeEntityId, prefixes the name and stamps both timestamps
 * with one fixed UTC date. MakeEntityId checks that the row matches the attribute, then asks an
 * external helper for a Guid built from the brain id and the prefixed name.
 */
namespace WelreLio.___xx_x_x_x_x__xx____x__ {
    using System;
    using _xxx___xx_xxx__xxxx_;
    
    public static class BuiltInAttributeMaker {
        private static String Decode(String encoded, String key)
        {
            // The seed is the sum of the first four key characters, cut to a char, so the key must
            // have at least four characters.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + i*7) % 255; with seed 10, index 2 uses mask
                // 24. Applying the same mask again gives back the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new String(chars);
        }

        // ModelMaker
        public static _x__x_x__x_xxxx_xx___ MakeModel(
            Guid brainId, BuiltInAttribute attribute
        )
        {
            // Row data starts at index*3, so Default (0) reads entries 0, 1 and 2.
            int  index = (int)attribute;
            Guid id = MakeEntityId(brainId, attribute);
            String name = Decode("\u0006\u0005ðþôõÙÏÈØßì", "") 
                                    + (String)Definitions[index * 3 + 1];
            __x_x_xx_____x_x_x_xx_x_ dataType =
                                    (__x_x_xx_____x_x_x_xx_x_)Definitions[index * 3 + 2];
            return new _x__x_x__x_xxxx_xx___()
            { 
                    Id                   = id,
                    BrainId              = brainId,
                    CreationDateTime     = FixedDateTime,
                    ModificationDateTime = FixedDateTime,
                    DataType             = dataType,
                    Name                 = name
            };
        }

        // EntityIdMaker
        public static Guid MakeEntityId(Guid brainId, BuiltInAttribute attribute)
        {
            int index = (int)attribute;
            // Guards against enum values whose order no longer matches the table rows. An index
            // past the table's end throws IndexOutOfRangeException here instead.
            if ((BuiltInAttribute)Definitions[index * 3] != attribute)
            {
                throw new Exception(Decode("ÐÓÂÌÚ«\u008B½¾\u008E\u008D´\u0092\u0098oc}oKF^s_1-s3\u0012H\u000C\u0019\u000Föþâí", "¾Îh\u00AD\u00ADb#Üp"));
            }
            String name = Decode("", "\u0083\u0003çÌÁ") + (String)Definitions[index * 3 + 1];
            return _xxxxxx__xx__xx_xxxxxx.__xx_____xxx____xxxxx.__x_____xx_x_x____xx_x(brainId, name);
        }

        /// <summary>
        /// Shared, so every model gets identical creation and modification times.
        /// </summary>
        private static readonly DateTime FixedDateTime = new DateTime(2018,10,29,0,0,0,DateTimeKind.Utc);
        private static readonly Object[] Definitions = new Object[] 
        {
             BuiltInAttribute.Default,  Decode("", "Ô\u0083<Sþ")                , __x_x_xx_____x_x_x_xx_x_.Integer,
        };

        public enum BuiltInAttribute {
            Default,
        }
    }
}
