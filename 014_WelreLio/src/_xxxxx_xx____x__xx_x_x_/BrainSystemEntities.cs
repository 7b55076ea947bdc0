/*
 * Builds a set of system entities tied to a brain: a view-image root, definition and field pairs
 * for view image, source, is-associated and original filename, and a temporary definition. Every
 * builder first turns the incoming id into a brain id with GetBrainId, then derives each entity id
 * by passing that brain id and a per-entity salt to the same helper, so the only inputs to each id
 * are the incoming id and the salts. Salts and names are held scrambled and restored by
 * Unscramble, and timestamps come from fixed constants, so nothing in the entities depends on the
 * current time.
 */
using System;
using WelreLio;
using WelreLio._xx___x___xxxxxx_xxxxxx;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;

namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public static class BrainSystemEntities
    {
        /// <summary>
        /// Recomputes the brain id with the same call GetBrainId makes and compares it with
        /// brainId, so it agrees with GetBrainId for any pair of ids.
        /// </summary>
        public static bool IsBrainIdOf(Guid brainId, Guid id)
        { 
            return brainId == _xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(id, BrainSalt);
        }

        /// <summary>
        /// Builds the root from a salted id under the brain, the brain id itself, and the same
        /// static value CreateTemporaryDefinition writes to its dates.
        /// </summary>
        public static _x__xx__x_xxxxxxxxx_x CreateViewImageRoot(Guid id)
        {
            var brainId = GetBrainId(id);

            return _x__xx__x_xxxxxxxxx_x.___xx__x__x__xxx____xxx(_xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(brainId, Unscramble("", "\\\u0084²ü-Ö")), brainId, _xx_xx__x___x__xx___x_x.___x__x____xxx__xxxx___x);
        }

        public static ___x__xxxxxxx___xxx_x___._xx___x____xx__xx___x__ CreateViewImageFieldDefinition(Guid id)
        {
            var brainId = GetBrainId(id);
            // The definition id is the brain id salted with ViewImageDefinitionSalt;
            // CreateViewImageField repeats this exact call for its FieldDefinitionId, so both must
            // keep the same salt for the field to point at this definition.
            var definitionId = _xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(brainId, ViewImageDefinitionSalt);
            // Both dates take the fixed ViewImageDate and the data type is Text, so nothing here
            // varies between calls for the same id.
            return new ___x__xxxxxxx___xxx_x___._xx___x____xx__xx___x__()
            {                
                Id = definitionId,

                BrainId = brainId,

                CreationDateTime = ViewImageDate,

                ModificationDateTime = ViewImageDate,

                DataType = ___x__xxxxxxx___xxx_x___.__xx____x___x__x_xx____x.Text,

                Name = Unscramble("", "")
            };
        }

        public static ___x__xxxxxxx___xxx_x___._x__xxx_xx___x_x_xx__ CreateViewImageField(Guid id)
        {
            var brainId = GetBrainId(id);

            // The field hangs off the brain itself (SourceId is the brain id), links to its
            // definition through the same salted id, starts with an empty TextValue and reuses the
            // definition's fixed date.
            return new ___x__xxxxxxx___xxx_x___._x__xxx_xx___x_x_xx__
            {                
                Id = GetViewImageFieldId(id),

                BrainId = brainId,

                CreationDateTime = ViewImageDate,

                ModificationDateTime = ViewImageDate,

                FieldDefinitionId = _xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(brainId, ViewImageDefinitionSalt),

                SourceId = brainId,

                SourceType = ___x__xxxxxxx___xxx_x___._x__xxx_xx___x_x_xx__._____x_x_xx_xxxxx__x___x._xxx__xx___xx__xx_xxxxx,

                TextValue = ""
            };
        }

        /// <summary>
        /// Two-step derivation: the input id becomes a brain id, which is then salted with
        /// ViewImageFieldSalt; CreateViewImageField uses the result as its Id.
        /// </summary>
        public static Guid GetViewImageFieldId(Guid id)
        {
            return _xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(GetBrainId(id), ViewImageFieldSalt);
        }

        public static ___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x CreateTemporaryDefinition(Guid id)
        {
            // The factory seeds the definition from TemporaryDefinitionSalt; its id, dates, brain
            // id and System kind are then overwritten below.
            var definition = ___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x._x_x__xxx_xxxxxx___xxx(TemporaryDefinitionSalt);
            
            // The id follows the same two-step scheme as the field ids, through
            // GetTemporaryDefinitionId.
            definition.Id = GetTemporaryDefinitionId(id);
            definition.CreationDateTime = _xx_xx__x___x__xx___x_x.___x__x____xxx__xxxx___x;
            definition.ModificationDateTime = _xx_xx__x___x__xx___x_x.___x__x____xxx__xxxx___x;
            
            definition.BrainId = GetBrainId(id);
            definition.Kind = ___x__xxxxxxx___xxx_x___._x__x_x__xxx_x__xx_x_xx_.System;
            definition._xxxx_x___x__x__x_x__xxx = new ___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.__xxx___xxxxx__xxxx____x(___x__xxxxxxx___xxx_x___.___x__x_xx___xx___xxx_x_._xx_x_x____x_x____x__xxx, "", 0, false, false, 0, null);

            return definition;
        }

        
        /// <summary>
        /// First step of every derivation in this class: the input id salted with BrainSalt; all
        /// other ids are built on this result, so a change to BrainSalt changes every id produced
        /// here.
        /// </summary>
        public static Guid GetBrainId(Guid id)
        {
            return _xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(id, BrainSalt);
        }

        public static Guid GetTemporaryDefinitionId(Guid id)
        {
            return _xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(GetBrainId(id), TemporaryDefinitionSalt);
        }


        /// <summary>
        /// Adds the first four characters of keyText into one key and XORs each character at
        /// position i with (key + 7i) % 255; keyText therefore needs at least four characters, and
        /// since XOR with the same mask undoes itself, a second call with the same keyText restores
        /// the input. Example: with a key sum of 300, position 2 is XORed with (300 + 14) % 255 =
        /// 59.
        /// </summary>
        private static string Unscramble(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {                
                // The mask never exceeds 254, so only the low eight bits of each character change.
                chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(chars);
        }
        public static ___x__xxxxxxx___xxx_x___._xx___x____xx__xx___x__ CreateSourceFieldDefinition(Guid id)
        {
            var brainId = GetBrainId(id);
            // Same layout as the view-image pair, with SourceDefinitionSalt and the fixed
            // SourceDate; CreateSourceField repeats this salted call for its FieldDefinitionId.
            var definitionId = _xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(brainId, SourceDefinitionSalt);

			return new ___x__xxxxxxx___xxx_x___._xx___x____xx__xx___x__()
            {                
                Id = definitionId,

                BrainId = brainId,

                CreationDateTime = SourceDate,

                ModificationDateTime = SourceDate,

                DataType = ___x__xxxxxxx___xxx_x___.__xx____x___x__x_xx____x.Text,

                Name = Unscramble("\u009E\u0087\u0099bn`|NDKF\u0012+#5<:\u0008@\u0016\tãàþä", "@*~\u0006ènAbzt")
            };
        }
        public static ___x__xxxxxxx___xxx_x___._x__xxx_xx___x_x_xx__ CreateSourceField(Guid id)
        {
            var brainId = GetBrainId(id);

            // Id comes from GetSourceFieldId; the other members mirror CreateViewImageField, apart
            // from the salt and the date.
            return new ___x__xxxxxxx___xxx_x___._x__xxx_xx___x_x_xx__
            {                
                Id = GetSourceFieldId(id),

                BrainId = brainId,

                CreationDateTime = SourceDate,

                ModificationDateTime = SourceDate,

                FieldDefinitionId = _xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(brainId, SourceDefinitionSalt),

                SourceId = brainId,

                SourceType = ___x__xxxxxxx___xxx_x___._x__xxx_xx___x_x_xx__._____x_x_xx_xxxxx__x___x._xxx__xx___xx__xx_xxxxx,

                TextValue = ""
            };
        }

        public static Guid GetSourceFieldId(Guid id)
        {
            return _xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(GetBrainId(id), SourceFieldSalt);
        }
        public static ___x__xxxxxxx___xxx_x___._xx___x____xx__xx___x__ CreateIsAssociatedFieldDefinition(Guid id)
        {
            var brainId = GetBrainId(id);

            // Here the definition id is computed inline with IsAssociatedDefinitionSalt;
            // CreateIsAssociatedField repeats the same call to link to it.
            return new ___x__xxxxxxx___xxx_x___._xx___x____xx__xx___x__
            {                
                Id = _xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(brainId, IsAssociatedDefinitionSalt),

                BrainId = brainId,

                CreationDateTime = IsAssociatedDate,

                ModificationDateTime = IsAssociatedDate,

                DataType = ___x__xxxxxxx___xxx_x___.__xx____x___x__x_xx____x.Text,

                Name = Unscramble("x}s{AYWW#\"={?\u0016\u0019\u0005\u0017\u0012«ýýõÑ", "")
            };
        }

        public static ___x__xxxxxxx___xxx_x___._x__xxx_xx___x_x_xx__ CreateIsAssociatedField(Guid id)
        {
            var brainId = GetBrainId(id);
		
            return new ___x__xxxxxxx___xxx_x___._x__xxx_xx___x_x_xx__
            {                
                Id = GetIsAssociatedFieldId(id),

                BrainId = brainId,

                CreationDateTime = IsAssociatedDate,

                ModificationDateTime = IsAssociatedDate,

                FieldDefinitionId = _xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(brainId, IsAssociatedDefinitionSalt),

                SourceId = brainId,

                SourceType = ___x__xxxxxxx___xxx_x___._x__xxx_xx___x_x_xx__._____x_x_xx_xxxxx__x___x._xxx__xx___xx__xx_xxxxx,

                TextValue = ""
            };
        }

        /// <summary>
        /// The brain id salted with IsAssociatedFieldSalt, a different salt from the one the
        /// definition uses.
        /// </summary>
        public static Guid GetIsAssociatedFieldId(Guid id)
        {
            return _xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(GetBrainId(id), IsAssociatedFieldSalt);
        }
        public static ___x__xxxxxxx___xxx_x___._xx___x____xx__xx___x__ CreateOriginalFilenameFieldDefinition(Guid id)
        {
            var brainId = GetBrainId(id);

            return new ___x__xxxxxxx___xxx_x___._xx___x____xx__xx___x__
            {                
                Id = _xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(brainId, OriginalFilenameSalt),

                BrainId = brainId,

                CreationDateTime = OriginalFilenameDate,

                ModificationDateTime = OriginalFilenameDate,

                DataType = ___x__xxxxxxx___xxx_x___.__xx____x___x__x_xx____x.Text,

                Name = Unscramble("ÕÞÖÜ¤ºª¸¾\u0081\u0098Ü\u009At{{yp\tI@X))c&9\u0017\u001E\u0018\u0016\u0018õ", "!ºûÍë0îxSfP")
            };
        }
        
        public static ___x__xxxxxxx___xxx_x___._x__xxx_xx___x_x_xx__ CreateOriginalFilenameField(Guid id)
        {
            var brainId = GetBrainId(id);

            // Same layout as the other fields, with OriginalFilenameDate and OriginalFilenameSalt.
            return new ___x__xxxxxxx___xxx_x___._x__xxx_xx___x_x_xx__
            {                
                Id = GetOriginalFilenameFieldId(id),

                BrainId = brainId,

                CreationDateTime = OriginalFilenameDate,

                ModificationDateTime = OriginalFilenameDate,

                FieldDefinitionId = _xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(brainId, OriginalFilenameSalt),

                SourceId = brainId,

                SourceType = ___x__xxxxxxx___xxx_x___._x__xxx_xx___x_x_xx__._____x_x_xx_xxxxx__x___x._xxx__xx___xx__xx_xxxxx,

                TextValue = ""
            };
        }
        
        public static Guid GetOriginalFilenameFieldId(Guid id)
        {
            return _xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_(GetBrainId(id), OriginalFilenameSalt);
        }
        /// <summary>
        /// Fixed UTC timestamps, one per entity pair, keep creation and modification dates the same
        /// on every build; changing one alters every entity of that pair.
        /// </summary>
        static readonly DateTime ViewImageDate = new DateTime(2022, 12, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Each salt and name is restored once, when the class's static fields are initialized on
        /// first use, so the scrambled literals are not processed again on each call.
        /// </summary>
        static readonly string ViewImageDefinitionSalt = Unscramble("", "");
        static readonly string ViewImageFieldSalt = Unscramble("", "c78¯\u00AD§\u001C\"$6\u008E");

        static readonly DateTime SourceDate = new DateTime(2020, 4, 1, 0, 0, 0, DateTimeKind.Utc);
        static readonly string SourceDefinitionSalt = Unscramble("BBWU$j*0:\n\u0004\u0018\u000C\u0016éãçµÒÛÕÑÛ·©½¹\u0084\u009BÁ\u009E\u0094ahvt\u000CJ]WT*8", "");

        static readonly string SourceFieldSalt = Unscramble("°´\u0081\u0087\u0096ÔwiccxW\u0005BK%!+'9\r\t\u0014\u000BQîäðÿÇÇ\u009DÕÌ¤¥½©", "Ðæñ-QKõaP\u00A0\u0005á");

        static readonly DateTime IsAssociatedDate = new DateTime(2021, 3, 1, 0, 0, 0, DateTimeKind.Utc);
        static readonly string IsAssociatedDefinitionSalt = Unscramble("Û\u00AD®¾½Í\u0083\u008B\u0093\u0095jbfpOI]\u001BL1/7=-\u0003\u0003\u0017\u001Eñ§óâíÑÃÞ\u0097±¡¡¥", "¹ö¿M6<\u001B:Ï¢;ð");

        static readonly string IsAssociatedFieldSalt = Unscramble("", "Í\u00ADmÍÞ");

        static readonly DateTime OriginalFilenameDate = new DateTime(2023, 9, 1, 0, 0, 0, DateTimeKind.Utc);
        static readonly string OriginalFilenameExtraSalt = Unscramble("\u008B\u009D\u009Eon<|z@DZR6 ?9-K\u001C\u0001\u001FçíýóóÇÎÁ\u0097£²½¡³\u008EÇ\u0093\u008Aan`8oF^EQQ!>", "ù}>8K2®4");

        static readonly string OriginalFilenameSalt = Unscramble("¾¶\u0083\u0081\u0090Öuk}mzU\u0003DI'/5%;\u000B\u000F\u0016\t¯ëúåéËÆ\u009FÛ²¦§»ñ\u0090\u008F\u0085\u008Ciiif", "");

        static readonly string BrainSalt = Unscramble("", "");

        static readonly string TemporaryDefinitionSalt = Unscramble("", "");
    }
}
