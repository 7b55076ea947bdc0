/*
 * Builds built-in property definitions for a given brain from a table of (kind, name suffix, data
 * type) triples. GetDefinitionId checks the table slot against the kind, then passes brainId and a
 * prefixed name to GuidGenerator.FromName. CreateDefinition reuses that id and fills a
 * PropertyDefinition with a differently prefixed name, the table's data type and a fixed creation
 * time.
 */
using System;
using WelreLio.Core.Models;

namespace WelreLio.Core
{
    public static class StaticDefinitions
    {
        /// <summary>
        /// Fixed UTC constant, so every created definition has the same creation and modification
        /// time.
        /// </summary>
        private static readonly DateTime CreationDate = new DateTime(2018, 10, 29, 0, 0, 0, DateTimeKind.Utc);

        public enum StaticDefinitionKind
        {
            Default = 0
        }


        /// <summary>
        /// Three slots per kind, indexed by the kind value times 3. Default (0) uses slots 0 to 2,
        /// and any other kind value would index past this table.
        /// </summary>
        private static readonly object[] Definitions = {
                                                                        StaticDefinitionKind.Default,
                                                                        Decode("óæúéÄÂÅ\u0095Ë¿½±ö\u008B\u009AÝ\u009F\u0097biqu", "¯Nw\u0012ça8ÛòÅ\u0004"),
                                                                        PropertyDataType.Integer
                                                                    };

    private static string Decode(string encoded, string key)
    {
    char decryptKey = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] chars = encoded.ToCharArray();
    for (int i = 0; i < chars.Length; i++)
    {
        chars[i] = (char)(chars[i] ^ ((decryptKey + i * 7) % 255));
    }
    return new string(chars);
    }

        public static PropertyDefinition CreateDefinition(Guid brainId, StaticDefinitionKind kind)
        {
            int index = (int)kind;

            Guid id = GetDefinitionId(brainId, kind);

            string name = Decode("#.-\u0011\t\u001E<èíãò³", "Ï`8ç\u001DÞ") + (string)Definitions[index * 3 + 1];
            var type = (PropertyDataType)Definitions[index * 3 + 2];

            return new PropertyDefinition
            {
                Id = id,
                BrainId = brainId,
                CreationDateTime = CreationDate,
                ModificationDateTime = CreationDate,
                DataType = type,
                Name = name,
            };
        }

        public static Guid GetDefinitionId(Guid brainId, StaticDefinitionKind kind)
        {
            int index = (int)kind;

            // Guards that the table's triple order matches the enum value before its suffix is
            // used.
            if ((StaticDefinitionKind)Definitions[index * 3] != kind)
            {
                throw new Exception(Decode("\u009A\u0089\u0084\u008Ac`RrGETs[#%=3\u0015\u0001\0\u00189åÿó¹ÉÔ\u008EÖÓ±¸¤¨«", ""));
            }

            string name = Decode("oZYE]R\0$17\u0006G", "4<ÐÚñT#´#\u0096TÃ0\u0097¹~") + (string)Definitions[index * 3 + 1];
            return WelreLio.Utilities.GuidGenerator.FromName(brainId, name);
        }
    }
}
