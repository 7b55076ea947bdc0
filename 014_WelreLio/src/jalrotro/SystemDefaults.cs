/*
 * Builds a fixed set of default records for one source and derives each id from the source Guid
 * through a Guid helper that takes a Guid and a string key. GetBrainId passes sourceId with
 * BrainKey, and the other ids pass that brain id with a per-record key. Each field definition and
 * value pair shares one key and one fixed UTC timestamp. The value's FieldDefinitionId repeats the
 * definition's id computation, which links the two without holding a reference. Decode turns
 * encoded string constants into keys and names at runtime.
 */
using WelreLio._xx_x__x__x_x__x_x_xx;

namespace WelreLio.jalrotro
{
    public static class SystemDefaults
    {
        /// <summary>
        /// True only when brainId equals the value GetBrainId(sourceId) computes with the same
        /// helper and BrainKey.
        /// </summary>
        public static bool IsBrainId(Guid brainId, Guid sourceId)
        {
            return brainId == ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(sourceId, BrainKey);
        }

        /// <summary>
        /// Passes a factory on the record type three things: an id derived from the brain id and a
        /// decoded key, the brain id itself, and a shared timestamp constant.
        /// </summary>
        public static ___x_xx_x___xxx_x__xxxx_.__x___x_xx_x_xx_xx___xx_ CreateBrainEntry(Guid sourceId)
        {
            var brainId = GetBrainId(sourceId);
            return ___x_xx_x___xxx_x__xxxx_.__x___x_xx_x_xx_xx___xx_.___x_x___xxxx__x_xx___(____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(brainId,
                Decode("-\u0005\u001B\réæâÆåÍÉá×Ö¨¹", "?¥\u0098æ\u001C®ZºlRÞÛ\n")), brainId, __xxxxxxx_xxxx_xxxx_xxx._xxxxx_xxx__x_x_xx__xxxx);
        }

        /// <summary>
        /// Derives Id from the brain id and FirstFieldKey, so CreateFirstFieldValue can recompute
        /// it for FieldDefinitionId. Creation and modification times are both FirstFieldDate.
        /// </summary>
        public static ___x_xx_x___xxx_x__xxxx_.CustomFieldDefinition CreateFirstFieldDefinition(
            Guid sourceId)
        {
            var brainId = GetBrainId(sourceId);
            var id = ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(brainId, FirstFieldKey);
            return new ___x_xx_x___xxx_x__xxxx_.CustomFieldDefinition
            {
                Id = id,
                BrainId = brainId,
                CreationDateTime = FirstFieldDate,
                ModificationDateTime = FirstFieldDate,
                DataType = ___x_xx_x___xxx_x__xxxx_.___x_x_x__xxxx___x__xx.Text,
                Name = Decode("kPLVRL \"0?\u0012F\u001A\u0005\u0018ö¦áüÔÓÇÛÛ°", "Ø\u0004ß^´Y")
            };
        }

        /// <summary>
        /// Its own Id comes from FirstValueKey and its FieldDefinitionId from FirstFieldKey.
        /// SourceId points back at the brain id, and TextValue starts empty.
        /// </summary>
        public static ___x_xx_x___xxx_x__xxxx_.CustomFieldInstance CreateFirstFieldValue(
            Guid sourceId)
        {
            var brainId = GetBrainId(sourceId);

            var id = GetFirstFieldValueId(sourceId);
            return new ___x_xx_x___xxx_x__xxxx_.CustomFieldInstance
            {
                Id = id,
                BrainId = brainId,
                CreationDateTime = FirstFieldDate,
                ModificationDateTime = FirstFieldDate,
                FieldDefinitionId = ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(brainId, FirstFieldKey),
                SourceId = brainId,
                SourceType = ___x_xx_x___xxx_x__xxxx_.CustomFieldInstance
                    .__x____xx__xxx_____x___._xx_________x___xxx___xx,
                TextValue = ""
            };
        }

        /// <summary>
        /// Gives the same id that CreateFirstFieldValue assigns, computed from the source Guid
        /// alone.
        /// </summary>
        public static Guid GetFirstFieldValueId(Guid sourceId)
        {
            return ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(GetBrainId(sourceId), FirstValueKey);
        }

        /// <summary>
        /// Starts from the item the factory builds for SystemItemKey, then overwrites Id with
        /// GetSystemItemId, so identity follows the source. The brain id is computed twice, once
        /// inside GetSystemItemId and once for BrainId.
        /// </summary>
        public static ___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx CreateSystemItem(
            Guid sourceId)
        {
            var item = ___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx._xx_____xx_xx_xxx__xx_x_(SystemItemKey);
            item.Id = GetSystemItemId(sourceId);
            item.CreationDateTime = __xxxxxxx_xxxx_xxxx_xxx._xxxxx_xxx__x_x_xx__xxxx;
            item.ModificationDateTime = __xxxxxxx_xxxx_xxxx_xxx._xxxxx_xxx__x_x_xx__xxxx;
            item.BrainId = GetBrainId(sourceId);
            item.Kind = ___x_xx_x___xxx_x__xxxx_.__x_xx__x_xx__xx___x_xx_.System;
            item._x_x_x___xx_x____x___x_ =
                new ___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.__x_xxxx_x___xxx_x___(
                    ___x_xx_x___xxx_x__xxxx_._xx__x_xx__x_xxxxxx_x_x_._x_xxxxx__xxxx_xxxxxxxxx, "", 0, false,
                    false, 0, null);
            return item;
        }

        /// <summary>
        /// Root of the id tree: every other id here passes this result back into the helper, so
        /// changing BrainKey changes all of them.
        /// </summary>
        public static Guid GetBrainId(Guid sourceId)
        {
            return ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(sourceId, BrainKey);
        }

        /// <summary>
        /// Two steps from sourceId: the brain id first, then the brain id with SystemItemKey.
        /// </summary>
        public static Guid GetSystemItemId(Guid sourceId)
        {
            return ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(GetBrainId(sourceId), SystemItemKey);
        }

        /// <summary>
        /// Uses the same scheme as EncryptedKeyEnvelope.Decode, and XOR undoes itself, so a second
        /// pass restores the input. The key needs at least four chars, and only the first four
        /// count. The mask runs 0 to 254, so only the low eight bits of a char change. Example:
        /// four key chars summing to 300 give index 0 the mask 300 % 255 = 45 and index 1 the mask
        /// 307 % 255 = 52.
        /// </summary>
        private static string Decode(string value, string key)
        {
            const int Modulus = 255;
            const int Step = 7;

            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var index = 0;
                 index < chars.Length;
                 index++)
                chars[index] = (char)(chars[index] ^
                                      (seed +
                                       index * Step) % Modulus);
            return new string(chars);
        }

        /// <summary>
        /// Fixed UTC timestamps make each built record the same on every call. Static readonly
        /// fields initialise in textual order, but these depend only on nameof and on Decode, which
        /// reads no static state.
        /// </summary>
        private static readonly DateTime FirstFieldDate = new DateTime(2022, 12, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// nameof yields the member's simple name at compile time, so renaming that member changes
        /// this key and every id derived from it.
        /// </summary>
        private static readonly string FirstFieldKey =
            nameof(___x_xx_x___xxx_x__xxxx_.__x___x_xx_x_xx_xx___xx_.__xx_x__xx_xxxxxxx___);

        private static readonly string FirstValueKey =
            nameof(___x_xx_x___xxx_x__xxxx_.__x___x_xx_x_xx_xx___xx_.___x_x___xxxx__x_xx___);

        private static readonly DateTime SecondFieldDate = new DateTime(2020, 4, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Decoded once at type initialisation; CreateSecondFieldValue reuses it for
        /// FieldDefinitionId.
        /// </summary>
        private static readonly string SecondFieldKey = Decode(
            "X,)?>L\u000C\n\u0010\u0014êâæðÏÉÝ\u009BÌ±¯·½\u00AD\u0083\u0083\u0097\u009Ep$yq{BHZ\u0016 ;1>0\u0016",
            "xÕ!Î\u0094R|)wð-ô");

        private static readonly string SecondValueKey =
            nameof(___x_xx_x___xxx_x__xxxx_.__x___x_xx_x_xx_xx___xx_.___x_x___xxxx__x_xx___);

        private static readonly DateTime ThirdFieldDate = new DateTime(2021, 3, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// ThirdFieldKey and the third definition's Name come from the same nameof, so they are the
        /// same string.
        /// </summary>
        private static readonly string ThirdFieldKey =
            nameof(___x_xx_x___xxx_x__xxxx_.__x__x__xxx____xxxxx_.__x__xxx___x_xx__xxxxxxxxx_x_x_.______xxx___x_xx___x_);

        private static readonly string ThirdValueKey =
            nameof(___x_xx_x___xxx_x__xxxx_.__x__x__xxx____xxxxx_.__x__xxx___x_xx__xxxxxxxxx_x_x_.__xx___x_xx___xxxxxxxxx);

        private static readonly DateTime FourthFieldDate = new DateTime(2023, 9, 1, 0, 0, 0, DateTimeKind.Utc);

        private static readonly string FourthFieldKey = Decode(
            "ôðÅËÊ\u0098Ê¢¦¤½¬È\u009D\u0086\u009Eeoc}qEHG\u0015!<##1\u0008A\u0011\u0008àáá»îÁßÆÐ®\u00A0½",
            "\u001B\u001AçuÏ¯â\u00A0<í$\u0016");

        /// <summary>
        /// Decoded once at type initialisation; every id this class returns passes through
        /// GetBrainId and so depends on this value.
        /// </summary>
        private static readonly string BrainKey = Decode("»\u0086\u0099vFwmAe\\TU-", ",Z80\u0087");

        private static readonly string SystemItemKey =
            nameof(___x_xx_x___xxx_x__xxxx_.__x___x_xx_x_xx_xx___xx_.__xx___x_xx___xxxxxxxxx);

        /// <summary>
        /// Same shape as the first definition, with SecondFieldKey, SecondFieldDate and a nameof
        /// string as Name.
        /// </summary>
        public static ___x_xx_x___xxx_x__xxxx_.CustomFieldDefinition CreateSecondFieldDefinition(Guid sourceId)
        {
            var brainId = GetBrainId(sourceId);
            var id = ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(brainId, SecondFieldKey);
            return new ___x_xx_x___xxx_x__xxxx_.CustomFieldDefinition
            {
                Id = id,
                BrainId = brainId,
                CreationDateTime = SecondFieldDate,
                ModificationDateTime = SecondFieldDate,
                DataType = ___x_xx_x___xxx_x__xxxx_.___x_x_x__xxxx___x__xx.Text,
                Name = nameof(___x_xx_x___xxx_x__xxxx_.__x___x_xx_x_xx_xx___xx_.___x______xx___x_x)
            };
        }

        /// <summary>
        /// Links to CreateSecondFieldDefinition by recomputing its id from the brain id and
        /// SecondFieldKey.
        /// </summary>
        public static ___x_xx_x___xxx_x__xxxx_.CustomFieldInstance CreateSecondFieldValue(Guid sourceId)
        {
            var brainId = GetBrainId(sourceId);
            var id = GetSecondFieldValueId(sourceId);
            return new ___x_xx_x___xxx_x__xxxx_.CustomFieldInstance
            {
                Id = id,
                BrainId = brainId,
                CreationDateTime = SecondFieldDate,
                ModificationDateTime = SecondFieldDate,
                FieldDefinitionId = ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(brainId, SecondFieldKey),
                SourceId = brainId,
                SourceType = ___x_xx_x___xxx_x__xxxx_.CustomFieldInstance
                    .__x____xx__xxx_____x___._xx_________x___xxx___xx,
                TextValue = ""
            };
        }

        public static Guid GetSecondFieldValueId(Guid sourceId)
        {
            return ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(GetBrainId(sourceId), SecondValueKey);
        }

        public static ___x_xx_x___xxx_x__xxxx_.CustomFieldDefinition CreateThirdFieldDefinition(Guid sourceId)
        {
            var brainId = GetBrainId(sourceId);
            // Keyed by ThirdFieldKey, which CreateThirdFieldValue repeats for FieldDefinitionId.
            var id = ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(brainId, ThirdFieldKey);

            return new ___x_xx_x___xxx_x__xxxx_.CustomFieldDefinition
            {
                Id = id,
                BrainId = brainId,
                CreationDateTime = ThirdFieldDate,
                ModificationDateTime = ThirdFieldDate,
                DataType = ___x_xx_x___xxx_x__xxxx_.___x_x_x__xxxx___x__xx.Text,
                Name = nameof(___x_xx_x___xxx_x__xxxx_.__x__x__xxx____xxxxx_.__x__xxx___x_xx__xxxxxxxxx_x_x_.______xxx___x_xx___x_)
            };
        }

        public static ___x_xx_x___xxx_x__xxxx_.CustomFieldInstance CreateThirdFieldValue(
            Guid sourceId)
        {
            var brainId = GetBrainId(sourceId);
            var id = GetThirdFieldValueId(sourceId);
            return new ___x_xx_x___xxx_x__xxxx_.CustomFieldInstance
            {
                Id = id,
                BrainId = brainId,
                CreationDateTime = ThirdFieldDate,
                ModificationDateTime = ThirdFieldDate,
                FieldDefinitionId = ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(brainId, ThirdFieldKey),
                SourceId = brainId,
                SourceType = ___x_xx_x___xxx_x__xxxx_.CustomFieldInstance
                    .__x____xx__xxx_____x___._xx_________x___xxx___xx,
                TextValue = ""
            };
        }

        public static Guid GetThirdFieldValueId(Guid sourceId)
        {
            return ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(GetBrainId(sourceId), ThirdValueKey);
        }

        /// <summary>
        /// The Name is decoded at runtime, as in the first definition.
        /// </summary>
        public static ___x_xx_x___xxx_x__xxxx_.CustomFieldDefinition CreateFourthFieldDefinition(
            Guid sourceId)
        {
            var brainId = GetBrainId(sourceId);
            var id = ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(brainId, FourthFieldKey);
            return new ___x_xx_x___xxx_x__xxxx_.CustomFieldDefinition
            {
                Id = id,
                BrainId = brainId,
                CreationDateTime = FourthFieldDate,
                ModificationDateTime = FourthFieldDate,
                DataType = ___x_xx_x___xxx_x__xxxx_.___x_x_x__xxxx___x__xx.Text,
                Name = Decode("\u0083\u0088goue{KOVIo+:%)\u000B\u0006_\u001Bòæçû±ÐÏÅÌÖ¨ª§", "¬w#¬ þPÒÔ¨\u0085")
            };
        }

        public static ___x_xx_x___xxx_x__xxxx_.CustomFieldInstance CreateFourthFieldValue(Guid sourceId)
        {
            var brainId = GetBrainId(sourceId);
            var id = GetFourthFieldValueId(sourceId);
            return new ___x_xx_x___xxx_x__xxxx_.CustomFieldInstance
            {
                Id = id,
                BrainId = brainId,
                CreationDateTime = FourthFieldDate,
                ModificationDateTime = FourthFieldDate,
                FieldDefinitionId = ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(brainId, FourthFieldKey),
                SourceId = brainId,
                SourceType = ___x_xx_x___xxx_x__xxxx_.CustomFieldInstance
                    .__x____xx__xxx_____x___._xx_________x___xxx___xx,
                TextValue = ""
            };
        }

        public static Guid GetFourthFieldValueId(Guid sourceId)
        {
            return ____xxx__xx_x__x__x_x_xx.__x__xxx__x__x_x_x_xxxx(GetBrainId(sourceId), FourthFieldKey);
        }
    }
}
