/*
 * Builds the fixed system records that every owner's brain starts with, and derives their ids so
 * each one can be rebuilt from the owner id alone. The owner id goes through GuidUtility.Derive
 * with BrainIdKey to give the brain id. Every root node, field definition and field value id is
 * then derived from that brain id with its own key. Each field definition is paired with a field
 * value whose FieldDefinitionId repeats the definition's derivation. The keys and names come from
 * Decode when the class is first used.
 */
using System;
using WelreLio.Common;
using WelreLio.Core.Model;

namespace WelreLio.Core
{
    public static class BrainDefaults
    {
        #region Public Methods

        /// <summary>
        /// Recomputes the brain id with the same key that GetBrainId uses and compares it to
        /// brainId, so it is true when brainId equals GetBrainId(ownerId).
        /// </summary>
        public static bool IsBrainIdOf(Guid brainId, Guid ownerId)
        {
            return brainId == GuidUtility.Derive(ownerId, BrainIdKey);
        }

        /// <summary>
        /// The first argument to Brain.Create is derived from the brain id, and the brain id is
        /// passed second. The date is DateDefaults.BaseDateTime, not one of this class's group
        /// dates.
        /// </summary>
        public static Brain CreateBrain(Guid ownerId)
        {
            Guid brainId = GetBrainId(ownerId);
            return Brain.Create(GuidUtility.Derive(brainId, Decode("", "")), brainId, DateDefaults.BaseDateTime);
        }

        /// <summary>
        /// Id comes from the brain id and StandardFieldKey. CreateStandardFieldValue repeats that
        /// derivation for its FieldDefinitionId, which is how the value points at this definition.
        /// Creation and modification share StandardCreationDate, so the record reads as never
        /// modified.
        /// </summary>
        public static FieldDefinition CreateStandardFieldDefinition(Guid ownerId)
        {
            Guid brainId = GetBrainId(ownerId);

            Guid id = GuidUtility.Derive(brainId, StandardFieldKey);

            return new()
            {
                Id = id,

                BrainId = brainId,

                CreationDateTime = StandardCreationDate,

                ModificationDateTime = StandardCreationDate,

                DataType = FieldDataType.Text,

                Name = Decode("", "èíÜ\u000FlÒáH}§þ")
            };
        }

        /// <summary>
        /// The value's own id comes from GetStandardFieldValueId, which uses a separate key from
        /// the definition. The brain id serves as SourceId with a System source, and the text
        /// starts empty.
        /// </summary>
        public static FieldValue CreateStandardFieldValue(Guid ownerId)
        {
            Guid brainId = GetBrainId(ownerId);

            return new()
            {
                Id = GetStandardFieldValueId(ownerId),

                BrainId = brainId,

                CreationDateTime = StandardCreationDate,

                ModificationDateTime = StandardCreationDate,

                FieldDefinitionId = GuidUtility.Derive(brainId, StandardFieldKey),

                SourceId = brainId,
                SourceType = FieldValue.SourceKind.System,
                TextValue = ""
            };
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// XORs each character with a mask built from the first four characters of key, so key must
        /// hold at least four characters. Because XOR undoes itself, running Decode twice with the
        /// same key returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The four characters are summed as ints and cast to char, which wraps at 65536. Four
            // characters of value 75 give a start of 300.
            char c = (char)((char)key[0] + key[1] + key[2] + key[3]);
            char[] inputChars = text.ToCharArray();
            for (int i = 0; i < inputChars.Length; i++)
            {
                // The mask is (c + 7i) mod 255, which stays in 0..254 and so changes only the low
                // byte of each character. With c = 300 the masks are 45, 52 and 59 for i = 0, 1
                // and 2.
                inputChars[i] = (char)(inputChars[i] ^ ((c + i * 7) % 255));
            }
            return new string(inputChars);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Callers can get the standard value's id without building the record, and
        /// CreateStandardFieldValue uses the same call, so the two always agree.
        /// </summary>
        public static Guid GetStandardFieldValueId(Guid ownerId)
        {
            return GuidUtility.Derive(
                GetBrainId(ownerId),
                StandardFieldValueKey
            );
        }

        /// <summary>
        /// Node.Create receives RootNodeKey, and its id is then replaced with GetRootNodeId so the
        /// root can be found from the owner id. The root is System kind, dated
        /// DateDefaults.BaseDateTime, and has empty plain content.
        /// </summary>
        public static Node CreateRootNode(Guid ownerId)
        {
            Node root = Node.Create(RootNodeKey);
            root.Id = GetRootNodeId(ownerId);
            root.CreationDateTime = DateDefaults.BaseDateTime;
            root.ModificationDateTime = DateDefaults.BaseDateTime;
            root.BrainId = GetBrainId(ownerId);
            root.Kind = NodeKind.System;
            root.Content = new NodeContent.Package(ContentFormat.Plain, "", 0, false, false, 0, null);
            return root;
        }

        /// <summary>
        /// Every other id in this class starts here, so changing BrainIdKey changes every derived
        /// id for every owner.
        /// </summary>
        public static Guid GetBrainId(Guid ownerId)
        {
            return GuidUtility.Derive(ownerId, BrainIdKey);
        }

        /// <summary>
        /// The root id is derived from the brain id with RootNodeKey, two Derive steps away from
        /// the owner id.
        /// </summary>
        public static Guid GetRootNodeId(Guid ownerId) { return GuidUtility.Derive(GetBrainId(ownerId), RootNodeKey); }

        #endregion

        #region Default Fields

        /// <summary>
        /// Each group has one fixed UTC date, used as both creation and modification time whenever
        /// its records are built.
        /// </summary>
        private static readonly System.DateTime StandardCreationDate = new System.DateTime(2022, 12, 1, 0, 0, 0, System.DateTimeKind.Utc);

        /// <summary>
        /// Static readonly fields are initialized in declaration order when the class is first
        /// used, so each key is decoded once and then reused.
        /// </summary>
        private static readonly string StandardFieldKey = Decode("", "õOú)");

        private static readonly string StandardFieldValueKey = Decode("ÓÕ¦¦µõ©\u0087\u0081\u0081\u009Ep$ajz@HF^,*5$p\u0010\u001F\u0016\u0008¬ûêâéÍÅÕÊ", "");

        private static readonly string BrainIdKey = Decode("", "qg\u0080üÈ\u0012±");

        #endregion

        #region Base Memories

        /// <summary>
        /// This follows the same pattern as the standard group, using BaseFieldKey and
        /// BaseCreationDate. Its matching value derives FieldDefinitionId with the same key.
        /// </summary>
        public static FieldDefinition CreateBaseFieldDefinition(Guid ownerId)
        {
            Guid brainId = GetBrainId(ownerId);

            Guid id = GuidUtility.Derive(brainId, BaseFieldKey);

            return new()
            {
                Id = id,

                BrainId = brainId,

                CreationDateTime = BaseCreationDate,

                ModificationDateTime = BaseCreationDate,

                DataType = FieldDataType.Text,

                Name = Decode("x}s{AYWW#\"={4\n\u000E\u0015\u001D\u0011«ïæúËÇÃ", "ÙÄoùz\u0097_ç\u0090")
            };
        }

        /// <summary>
        /// The id comes from GetBaseFieldValueId. FieldDefinitionId repeats
        /// CreateBaseFieldDefinition's derivation, and the text starts empty.
        /// </summary>
        public static FieldValue CreateBaseFieldValue(Guid ownerId)
        {
            Guid brainId = GetBrainId(ownerId);

            return new()
            {
                Id = GetBaseFieldValueId(ownerId),

                BrainId = brainId,

                CreationDateTime = BaseCreationDate,

                ModificationDateTime = BaseCreationDate,

                FieldDefinitionId = GuidUtility.Derive(brainId, BaseFieldKey),

                SourceId = brainId,
                SourceType = FieldValue.SourceKind.System,
                TextValue = ""
            };
        }

        public static Guid GetBaseFieldValueId(Guid ownerId) { return GuidUtility.Derive(GetBrainId(ownerId), BaseFieldValueKey); }

        #endregion

        #region Default Memories

        /// <summary>
        /// Same shape as the other groups, with DefaultFieldKey for the id and DefaultCreationDate
        /// for both timestamps.
        /// </summary>
        public static FieldDefinition CreateDefaultFieldDefinition(Guid ownerId)
        {
            System.Guid brainId = GetBrainId(ownerId);

            return new()
            {
                Id = GuidUtility.Derive(brainId, DefaultFieldKey),

                BrainId = brainId,

                CreationDateTime = DefaultCreationDate,

                ModificationDateTime = DefaultCreationDate,

                DataType = FieldDataType.Text,

                Name = Decode("´¹·¿\u0085\u0095\u008B\u009B\u009Fax<zUTZZQn:86,", "Æëï\"Â|rh~G\u001A:")
            };
        }

        /// <summary>
        /// FieldDefinitionId matches the Id of CreateDefaultFieldDefinition because both use
        /// DefaultFieldKey on the same brain id.
        /// </summary>
        public static FieldValue CreateDefaultFieldValue(Guid ownerId)
        {
            System.Guid brainId = GetBrainId(ownerId);

            return new()
            {
                Id = GetDefaultFieldValueId(ownerId),

                BrainId = brainId,

                CreationDateTime = DefaultCreationDate,

                ModificationDateTime = DefaultCreationDate,

                FieldDefinitionId = GuidUtility.Derive(brainId, DefaultFieldKey),

                SourceId = brainId,
                SourceType = FieldValue.SourceKind.System,
                TextValue = ""
            };
        }

        /// <summary>
        /// Uses DefaultFieldValueKey, a different key from the definition's, so the value and the
        /// definition get distinct ids.
        /// </summary>
        public static Guid GetDefaultFieldValueId(Guid ownerId) { return GuidUtility.Derive(GetBrainId(ownerId), DefaultFieldValueKey); }

        private static readonly string DefaultFieldValueKey = Decode("Ø¬©¿¾Ì\u009E\u008E\u009A\u0088`\u007F=jSMISO!%1<\u0013I\r\0\u000F÷åüµïÏÃÇ", "");

        private static readonly string DefaultFieldKey = Decode("çáêúù\u0089Ï×ß©©§¡µ\u008C\u0084\u0082ÖpuksyQO_[Z5c7.\u0011\u001D\u001F\u001ASõåýé", "¾\u0005Kr\u0092j");

        /// <summary>
        /// Base records carry this date on both timestamps.
        /// </summary>
        private static readonly System.DateTime BaseCreationDate = new System.DateTime(2020, 4, 1, 0, 0, 0, System.DateTimeKind.Utc);
        private static readonly string BaseFieldValueKey = Decode("", "ÍLYñ2ÂÆj>\u000F<§ÅAÛÕ©É");
        private static readonly string BaseFieldKey = Decode("+=>\u000E\r]\u0013\u001BãåýóÕÁÀØÎê»\u00A0¼\u0086\u0082\u009C\u0090\u0092gna7HNJQY-g3*>\u000F\u0003\u0007", "");

        private static readonly System.DateTime DefaultCreationDate = new System.DateTime(2021, 3, 1, 0, 0, 0, System.DateTimeKind.Utc);

        private static readonly string RootNodeKey = Decode("", "\u008A&\u007F A'±<`x.ÏF¶¸");

        #endregion

        #region Extended Memories

        /// <summary>
        /// Extended group: the id comes from ExtendedFieldKey and both timestamps are
        /// ExtendedCreationDate.
        /// </summary>
        public static FieldDefinition CreateExtendedFieldDefinition(Guid ownerId)
        {
            Guid brainId = GetBrainId(ownerId);

            return new()
            {
                Id = GuidUtility.Derive(brainId, ExtendedFieldKey),

                BrainId = brainId,

                CreationDateTime = ExtendedCreationDate,

                ModificationDateTime = ExtendedCreationDate,

                DataType = FieldDataType.Text,

                Name = Decode("úãýùÃßÑÕ¡¬£ù½\u0090\u009F\u0087\u0095o$re\u007FLB\u001EI$<;?3\u0003\u0018", "")
            };
        }

        /// <summary>
        /// The value's FieldDefinitionId is derived the same way as CreateExtendedFieldDefinition's
        /// Id, which links the pair.
        /// </summary>
        public static FieldValue CreateExtendedFieldValue(Guid ownerId)
        {
            Guid brainId = GetBrainId(ownerId);

            return new()
            {
                Id = GetExtendedFieldValueId(ownerId),

                BrainId = brainId,

                CreationDateTime = ExtendedCreationDate,

                ModificationDateTime = ExtendedCreationDate,

                FieldDefinitionId = GuidUtility.Derive(brainId, ExtendedFieldKey),

                SourceId = brainId,
                SourceType = FieldValue.SourceKind.System,
                TextValue = ""
            };
        }

        private static readonly System.DateTime ExtendedCreationDate = new System.DateTime(2023, 9, 1, 0, 0, 0, System.DateTimeKind.Utc);
        private static readonly string ExtendedLabel = Decode("«½¾\u008E\u008DÝ\u0093\u009B`dzrV@_YMk<!?\u0007\r\u001D\u0013\u0013çîá·ÃÒÝÁÓ®ç³ª¾\u008F\u0083Ù\u0088f~eqqA^", "\u0019¦0Ýô^É");

        public static Guid GetExtendedFieldValueId(Guid ownerId) { return GuidUtility.Derive(GetBrainId(ownerId), ExtendedFieldKey); }

        private static readonly string ExtendedFieldKey = Decode(";\r\u000E\u001E\u001D\u00ADñïùéÆÙ\u009FÈÍ£«±©\u0087\u0087\u0093\u0092\u008D(nahVF]\u001A\\7-:4L\u001B\n\u0002\tíåõê", "\\\u0010¾2ªls](\u0019");

        #endregion
    }
}
