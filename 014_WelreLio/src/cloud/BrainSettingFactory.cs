/*
 * Builds BrainSetting records for a brain from SettingTable, which holds three entries per setting
 * kind: the kind itself, a name suffix and a data type. NewBrainSetting first calls
 * GetBrainSettingId, which checks that the table row matches the kind and derives the Id from the
 * brain id and setting name through GuidGenerator.FromGuidAndName. Both timestamps are set to one
 * fixed UTC instant.
 */
using System;
using WelreLio.cloud.Types;
using WelreLio.Utilities;

namespace WelreLio.cloud
{
    public static class BrainSettingFactory
    {
        private static string Decode(string text, string key)
        {
            // Only the first four key chars are summed into the seed, so a key shorter than four
            // chars throws IndexOutOfRangeException.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % binds tighter than ^, so each char is XORed with (seed + i*7) % 255; for a
                // seed of 100, position 2 uses (100 + 14) % 255 = 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public static BrainSetting NewBrainSetting(Guid brainId, BrainSettingKind settingKind)
        {
            int index = (int)settingKind;
            Guid id = GetBrainSettingId(brainId, settingKind);
            // Row layout is kind*3 for the kind, +1 for the name and +2 for the data type; a kind
            // with no row throws IndexOutOfRangeException.
            string name = Decode("\u008F}xf|MaGPP'd", "Å\u009EÅÒö]í") + (string)SettingTable[index * 3 + 1];
            BrainSettingDataType dataType = (BrainSettingDataType)SettingTable[index * 3 + 2];
            return new BrainSetting
            {
                Id = id,
                BrainId = brainId,
                CreationDateTime = FixedDateTime,
                ModificationDateTime = FixedDateTime,
                DataType = dataType,
                Name = name
            };
        }

        public static Guid GetBrainSettingId(Guid brainId, BrainSettingKind settingKind)
        {
            int index = (int)settingKind;
            // This guards against SettingTable rows getting out of step with the enum order; it
            // also covers NewBrainSetting, which calls this method first.
            if ((BrainSettingKind)SettingTable[index * 3] != settingKind)
            {
                throw new Exception(Decode("\u009A\u0089\u0084\u008Ac`RrGETs[#%=3\u0015\u0001\0\u00189åÿó¹ÉÔ\u008EÖÓ±¸¤¨«", "°ðÃ\u0084o>"));
            }
            string settingName = Decode("", "\u007F¢TÐ*") + (string)SettingTable[index * 3 + 1];
            return GuidGenerator.FromGuidAndName(brainId, settingName);
        }

        private static readonly DateTime FixedDateTime = new DateTime(2018, 10, 29, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Default (0) maps to entries 0 to 2, and each new enum member needs its own three-entry
        /// row in the same order.
        /// </summary>
        private static readonly object[] SettingTable = new object[]
        {
            BrainSettingKind.Default,
            Decode("", "Ù\u0089PD¬d"),
            BrainSettingDataType.Integer
        };

        public enum BrainSettingKind : int
        {
            Default = 0,
        }
    }

}
