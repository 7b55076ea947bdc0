/*
 * Builds the fixed system items for a source: a brain id, a thought, an attachment, and two field
 * definition/value pairs. Each factory first turns the source id into the system brain id through
 * SharedService.CreateGuid and SystemBrainKey. It then derives the item's own id from that brain
 * id with a per-item key. The keys are produced by the private Decode when the static fields
 * initialize. Timestamps come from SharedConstants.SystemCreationDate or from the two fixed UTC
 * dates below.
 */
using System;
using WelreLio.Services.Entities;
using WelreLio.Shared;

namespace WelreLio.Services
{
    public static class Extensions
    {
        /// <summary>
        /// Compares against the same CreateGuid(sourceId, SystemBrainKey) expression that
        /// GetSystemBrainId uses, so the two must change together.
        /// </summary>
        public static bool IsSystemBrainId(Guid brainId, Guid sourceId)
        {
            return brainId == SharedService.CreateGuid(sourceId, SystemBrainKey);
        }

        public static Thought CreateSystemThought(Guid sourceId)
        {
            var brainId = GetSystemBrainId(sourceId);
            // The thought id is derived from the brain id, not the source id. Its key is decoded
            // again on every call.
            return Thought.Create(SharedService.CreateGuid(brainId, Decode(":\u0014èüæ÷ñ÷ÒÜÚ\u0090¨§»¨", "5&ü\u001B\u001CP\u0014U")), brainId, SharedConstants.SystemCreationDate);
        }

        public static Attachment CreateSystemAttachment(Guid sourceId)
        {
            // SystemAttachmentKey is used twice: as the Create argument here and as the id key in
            // GetSystemAttachmentId.
            var attachment = Attachment.Create(SystemAttachmentKey);
            attachment.Id = GetSystemAttachmentId(sourceId);
            attachment.CreationDateTime = SharedConstants.SystemCreationDate;
            attachment.ModificationDateTime = SharedConstants.SystemCreationDate;
            attachment.BrainId = GetSystemBrainId(sourceId);
            attachment.Kind = AttachmentKind.System;
            attachment.Location = new AttachmentInfo.Location(AttachmentType.URL, "", 0, false, false, 0, null);
            return attachment;
        }

        public static Guid GetSystemBrainId(Guid sourceId)
        {
            return SharedService.CreateGuid(sourceId, SystemBrainKey);
        }

        public static Guid GetSystemAttachmentId(Guid sourceId)
        {
            // Works in two steps: source to brain id via SystemBrainKey, then brain id to
            // attachment id via SystemAttachmentKey.
            return SharedService.CreateGuid(GetSystemBrainId(sourceId), SystemAttachmentKey);
        }

        /// <summary>
        /// Applies an XOR mask, so applying it twice with the same key gives back the input. The
        /// first four key chars are summed into one char, wrapping past 65535. Then each text char
        /// i is XORed with (sum + 7i) mod 255, because % binds tighter than ^. Example: key chars
        /// summing to 394 give mask 139 at i 0 and 146 at i 1. Keys shorter than four chars throw
        /// IndexOutOfRangeException, and chars beyond the fourth are ignored.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var pwdChars = key.ToCharArray();
            char secretKey = (char)(pwdChars[0] + pwdChars[1] + pwdChars[2] + pwdChars[3]);

            var pwdBytes = text.ToCharArray();
            for (int i = 0; i < pwdBytes.Length; i++)
            {
                pwdBytes[i] = ((char)(pwdBytes[i] ^ (secretKey + i * 7) % 255));
            }
            return new string(pwdBytes);
        }

        public static FieldDefinition CreateFirstFieldDefinition(Guid sourceId)
        {
            var brainId = GetSystemBrainId(sourceId);
            // CreateFirstFieldValue recomputes this same expression for FieldDefinitionId, which
            // is what links that value to this definition. Keep the two in step.
            var definitionId = SharedService.CreateGuid(brainId, FirstFieldDefinitionKey);
            return new FieldDefinition
            {
                Id = definitionId,
                BrainId = brainId,
                CreationDateTime = FirstFieldCreationDate,
                ModificationDateTime = FirstFieldCreationDate,
                DataType = FieldDataType.Text,
                Name = Decode("êÓÍÉÓÏ¡¥±¼\u0093É\u0086\u009C\u0098`n|4BUO\\R0", "n;\u000BåÒþY")
            };
        }

        public static FieldValue CreateFirstFieldValue(Guid sourceId)
        {
            var brainId = GetSystemBrainId(sourceId);
            return new FieldValue
            {
                Id = GetFirstFieldValueId(sourceId),
                BrainId = brainId,
                CreationDateTime = FirstFieldCreationDate,
                ModificationDateTime = FirstFieldCreationDate,
                FieldDefinitionId = SharedService.CreateGuid(brainId, FirstFieldDefinitionKey),
                SourceId = brainId,
                SourceType = FieldValue.SourceKind.Brain,
                TextValue = ""
            };
        }

        public static Guid GetFirstFieldValueId(Guid sourceId)
        {
            return SharedService.CreateGuid(GetSystemBrainId(sourceId), FirstFieldValueKey);
        }

        public static FieldDefinition CreateSecondFieldDefinition(Guid sourceId)
        {
            var brainId = GetSystemBrainId(sourceId);
            return new FieldDefinition
            {
                Id = SharedService.CreateGuid(brainId, SecondFieldDefinitionKey),
                BrainId = brainId,
                CreationDateTime = SecondFieldCreationDate,
                ModificationDateTime = SecondFieldCreationDate,
                DataType = FieldDataType.Text,
                Name = Decode("nWIU_3-!58\u0017E\u0011\u000Cóóáø±ÓÃßË", ";¯Ælbâ")
            };
        }

        public static FieldValue CreateSecondFieldValue(Guid sourceId)
        {
            var brainId = GetSystemBrainId(sourceId);
            return new FieldValue
            {
                Id = GetSecondFieldValueId(sourceId),
                BrainId = brainId,
                CreationDateTime = SecondFieldCreationDate,
                ModificationDateTime = SecondFieldCreationDate,
                FieldDefinitionId = SharedService.CreateGuid(brainId, SecondFieldDefinitionKey),
                SourceId = brainId,
                SourceType = FieldValue.SourceKind.Brain,
                TextValue = ""
            };
        }

        public static Guid GetSecondFieldValueId(Guid sourceId)
        {
            return SharedService.CreateGuid(GetSystemBrainId(sourceId), SecondFieldValueKey);
        }

        /// <summary>
        /// These static fields initialize in textual order on first use of the class. Decode reads
        /// no other field, so their order does not matter.
        /// </summary>
        static readonly DateTime FirstFieldCreationDate = new DateTime(2020, 4, 1, 0, 0, 0, DateTimeKind.Utc);
        static readonly string FirstFieldDefinitionKey = Decode("ðôÁÇÖ\u0094¤¢¨¼²\u008A\u009E\u0098\u0097nt enFLTJZ(.1(L\u0001\u0019\u0013\u001Aàâ¾øÓÉÆØÎ", "\u000BF\r8Ølµ)");
        static readonly string FirstFieldValueKey = Decode("\u0015\u0013ääë»ëÅÇÇÜ³é¾§¹\u0085\u008F\u0083\u009Dndkf2KCU\\Z(`6)\u0003\0\u001E\u0004", "u.üÒ&!á\u009Enm\u009F`0\u0001");
        static readonly DateTime SecondFieldCreationDate = new DateTime(2021, 3, 1, 0, 0, 0, DateTimeKind.Utc);
        static readonly string SecondFieldDefinitionKey = Decode("<\u0008\r\u0003\u0012PàîôðÎÎÚÜÓ\u00AD¹ÿ¨\u00AD\u0083\u008B\u0091\u0089fdr}l\u0008NAH6&=z.\u000C\u0002\0", "F3\u00A0@è)vû³");
        static readonly string SecondFieldValueKey = Decode("", "");
        static readonly string SystemBrainKey = Decode("¾\u0081\u009CsEjb|fYSP.", "<\u000C\u009A\teø");
        static readonly string SystemAttachmentKey = Decode(")\t\u000C\u001A\u0004×âþíøÎÙ", "\u0001RËAÇSè±\u0098");
    }
}
