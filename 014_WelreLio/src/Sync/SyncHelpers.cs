using System;
using System.Security.Cryptography;
using WelreLio.Common;
using static WelreLio.Sync.SyncModel;

namespace WelreLio.Sync
{
    /// <summary>
    /// Klasa za manje pomocne metode koje se koriste u SYNC
    /// </summary>
    public static class SyncHelpers
    {
        /// <summary>
        /// Poredi da li se Id poklapa sa BrainId-jem datog Guid-a
        /// </summary>
        /// <param name="brainId">Id koji se poredi</param>
        /// <param name="id">Guid na osnovu kog se dobija BrainId</param>
        /// <returns></returns>
        public static bool IsBrainId(Guid brainId, Guid id)
        {
            return brainId.Equals(GuidExtensions.Combine(id, BrainKey));
        }

        /// <summary>
        /// Kreira Primary key
        /// </summary>
        /// <param name="id">Guid na osnovu kog se dobija BrainId na koji se odnosi kreirani Primary key</param>
        /// <returns></returns>
        public static PrimaryKey CreatePrimaryKey(Guid id)
        {
            var brainId = GetBrainId(id);
            return PrimaryKey.Create(GuidExtensions.Combine(brainId, Unscramble("", "r¶²Ní\\ê7@\u0004Õ\u008C")), brainId, DateTimeDefaults.Origin);
        }

        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Kreira Brain
        /// </summary>
        /// <param name="id">Guid na osnovu kog se kreira Brain</param>
        /// <returns></returns>
        public static Brain CreateBrain(Guid id)
        {
            var brain = Brain.Create(ModificationKey);
            brain.Id = GetModificationId(id);
            brain.CreationDateTime = DateTimeDefaults.Origin;
            brain.ModificationDateTime = DateTimeDefaults.Origin;
            brain.BrainId = GetBrainId(id);
            brain.Kind = BrainKind.System;
            brain.Validation = new Validation(ValidationKind.Default, "", 0, false, false, 0, null);
            return brain;
        }

        /// <summary>
        /// Vraca BrainId
        /// </summary>
        /// <param name="id">Guid na osnovu kog se dobija BrainId</param>
        /// <returns></returns>
        public static Guid GetBrainId(Guid id)
        {
            return GuidExtensions.Combine(id, BrainKey);
        }

        private static readonly DateTime InitialDate = new DateTime(2020, 4, 1, 0, 0, 0, DateTimeKind.Utc);
        private static readonly string FieldDefinitionKey = Unscramble("gajzy\tOW_))'!5\u000C\u0004\u0002V\u000FôèòþÐÌÞÔÛ¶â»³\u0085\u008C\u008A\u0098Ðg~rsO[", "");
        private static readonly string FieldKey = Unscramble("", "");
        private static readonly DateTime SecondDate = new DateTime(2021, 3, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Kreira Modification ID koji se koristi kao Id za Brain
        /// </summary>
        /// <param name="id">Na osnovu kog se kreira Modification ID</param>
        /// <returns></returns>
        public static Guid GetModificationId(Guid id)
        {
            return GuidExtensions.Combine(GetBrainId(id), ModificationKey);
        }
        private static readonly string ModificationKey = Unscramble("=\u0015àæèÃöÊÙÔÒµ", "ébåBÀ§ÈqN");

        /// <summary>
        /// Kreira FieldDefinition
        /// </summary>
        /// <param name="id">Guid na osnovu kog se kreira FieldDefinition</param>
        /// <returns></returns>
        public static FieldDefinition CreateFieldDefinition(Guid id)
        {
            var brainId = GetBrainId(id);
            return new FieldDefinition()
            {
                Id = GuidExtensions.Combine(brainId, FieldDefinitionKey),
                BrainId = brainId,
                CreationDateTime = InitialDate,
                ModificationDateTime = InitialDate,
                DataType = FieldValueKind.Text,
                Name = Unscramble("kPLVRL \"0?\u0012F\u0007\u001F\u0019àîü´ÂÕÏÜÒ°", "+ÖGÑig")
            };
        }

        /// <summary>
        /// Kreira Field
        /// </summary>
        /// <param name="id">Guid na osnovu kog se kreira Field</param>
        /// <returns></returns>
        public static Field CreateField(Guid id)
        {
            var brainId = GetBrainId(id);
            return new Field()
            {
                Id = GetFieldId(id),
                BrainId = brainId,
                CreationDateTime = InitialDate,
                ModificationDateTime = InitialDate,
                FieldDefinitionId = GuidExtensions.Combine(brainId, FieldDefinitionKey),
                SourceId = brainId,
                SourceType = Field.FieldSourceType.Subject,
                TextValue = "",
            };
        }
        private static readonly string SubjectKey = Unscramble("", "");

        /// <summary>
        /// Kreira Id za Field
        /// </summary>
        /// <param name="id">Guid na osnovu kog se kreira Id za Field</param>
        /// <returns></returns>
        public static Guid GetFieldId(Guid id)
        {
            return GuidExtensions.Combine(GetBrainId(id), FieldKey);
        }

        /// <summary>
        /// Kreira Subject
        /// </summary>
        /// <param name="id">Guid na osnovu koga se kreira Subject</param>
        /// <returns></returns>
        public static FieldDefinition CreateSubject(Guid id)
        {
            var brainId = GetBrainId(id);
            return new FieldDefinition()
            {
                Id = GuidExtensions.Combine(brainId, SubjectKey),
                BrainId = brainId,
                CreationDateTime = SecondDate,
                ModificationDateTime = SecondDate,
                DataType = FieldValueKind.Text,
                Name = Unscramble("\u0088rbhpnFDR]Lh.!(\u0016\u0006\u001DZ\u000Eìâà", ""),
            };
        }
        private static readonly string CardKey = Unscramble("\u0013\u0015ææõµéÇÁÁÞ±ç\u00A0¥»\u0083\u0089\u0081\u009Fljud0FY@N.%b&4\n\u0018", "Ú\u00082`N¬G\u009D");
        private static readonly string BrainKey = Unscramble("", "L\u0005°Ô");

        /// <summary>
        /// Kreira Default card
        /// </summary>
        /// <param name="id">Guid na osnovu koga se kreira Default card</param>
        /// <returns></returns>
        public static Field CreateDefaultCard(Guid id)
        {
            var brainId = GetBrainId(id);
            return new Field()
            {
                Id = GetCardId(id),
                BrainId = brainId,
                CreationDateTime = SecondDate,
                ModificationDateTime = SecondDate,
                FieldDefinitionId = GuidExtensions.Combine(brainId, SubjectKey),
                SourceId = brainId,
                SourceType = Field.FieldSourceType.Subject,
                TextValue = "",
            };
        }

        /// <summary>
        /// Kreira Id za Default card
        /// </summary>
        /// <param name="id">Guid na osnovu koga se kreira Id</param>
        /// <returns></returns>
        public static Guid GetCardId(Guid id)
        {
            return GuidExtensions.Combine(GetBrainId(id), CardKey);
        }
    }
}
