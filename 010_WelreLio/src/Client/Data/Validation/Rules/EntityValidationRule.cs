/*
 * Repairs an entity's Name and Label in place and records each repair. A blank Name gets a
 * generated one; otherwise the Name loses line breaks, tabs and one decoded character, and Name
 * and Label are cut to 1024 characters. If anything changed, the entity is saved once and one
 * alert is raised for its Id. Then one EntityField per kind of change is added to
 * context.Corrections. Every literal text passes through Decode before use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using WelreLio.Client.Data.Validation;
using WelreLio.Core.Logging;
using WelreLio.Sys;
using WelreLio.Sys.Entities;

namespace WelreLio.Client.Data.Validation.Rules
{
  internal sealed class EntityValidationRule : ValidationRule<WelreLioEntity>
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(Decode("WbtZmGDZ\u0015\u0001&\"2p!\r\u0007\u001BÈæûóúÖÂÆÀî\u0093¯¦·\u0090Ä´\u0095pswAtL_VPK\u0008,9>&\u0008\u0004\u00167ëøöýÓÁÛÏé¥¸¹", "+2\u0019\u008CK"));

        public override void ValidateEntity(Context context, WelreLioEntity entity)
        {
            // One flag per kind of repair: generated name, cleaned characters, truncated name,
            // truncated label. They drive both the single save and the separate correction
            // entries.
            bool updated1 = false;
            bool updated2 = false;
            bool updated3 = false;
            bool updated4 = false;
            // The original values are kept so the correction text can report how many characters
            // were cut. A 1500-character name reports 476.
            string origName = entity.Name;
            string origLabel = entity.Label;

            if (String.IsNullOrWhiteSpace(entity.Name))
            {
                if (entity.Name == null)
                {
                    _logger.LogDebug(LogMessage.Format(string.Concat(Decode("", "=2µ0Çé´\u000Bt0õfol"), $"{entity.Id}", Decode("il\u001D;\u000C\rOK]ÊÞÞÕ", "")), Array.Empty<object>()), 26);
                }
                else
                {
                    _logger.LogDebug(LogMessage.Format(string.Concat(new string[] { Decode("òÅÛÎ¥¡¤÷", ""), $"{entity.Id}", Decode("\u0008\u000B|X-\"nh|A", "]\u0091¼xºîúpÎ\n"), entity.Name, Decode("\u000F", "«7÷R¶\u008EÐ/qÎªþ9ø") }), Array.Empty<object>()), 30);
                }
                // The Id is a Guid, so the generated suffix is the first five hex digits of its
                // default string form.
                entity.Name = Decode("7\t\u0003\u001Bèúêò½ðÃÝÌ§¯ºõ", "ºÊ\u0011Î\u009C") + entity.Id.ToString().Substring(0, 5);
                updated1 = true;
            }
            else
            {
                // The third character tested is produced by Decode, like every other literal here.
                if (entity.Name.Contains('\n') || entity.Name.Contains('\t') || entity.Name.Contains(Decode(" ", "")))
                {
                    _logger.LogDebug(LogMessage.Format(string.Concat(Decode("\u0094¯¡\u00A0»\u008B\u009EÑ\u0096ajk5\u007FLDEYV(>t5\u0007\u001E\u001C\u001E\u0010à¬ðòÀÚÎÕÉ¡¹¡÷Àµ\u008B\u0098\u0093rb|~\0IKBP*$4x<\u000E\u000C\u0006\u001Aáýõåí\u008B\u008CçÒ®½¨¾©\u00AD\u008FÈÙ", ""), $"{entity.Id}", Decode("L", "Ø¸[u")), Array.Empty<object>()), 39);
                    // The decoded character is deleted outright, while newlines and tabs become
                    // spaces, so only the deletion shortens the name.
                    entity.Name = entity.Name.Replace(Decode("ç", ""), "");
                    entity.Name = entity.Name.Replace('\n', ' ');
                    entity.Name = entity.Name.Replace('\t', ' ');
                    updated2 = true;
                }
                // The limit is checked after the replacements above, but the count reported later
                // uses the length before them.
                if (entity.Name.Length > 1024)
                {
                    _logger.LogDebug(LogMessage.Format(string.Concat(new string[] { Decode("sFZI$\"%x1\u0007\0\u0011[çñóòûÁß\u0093", "\u0012\u000BS¶X¼|i\u00845"), $"{1024}", Decode("¬ðòÀÚÎÕÉ¡¹¡÷À³\u009C\u009C\u0091ib|~\u000E\u0007z]S6-9,\u0016\u0002WT", "ù°èø¯ô\u0015îxõÛß"), $"{entity.Id}", Decode("\0", "\u007F\"7U") }), Array.Empty<object>()), 50);
                    entity.Name = entity.Name.Remove(1024);
                    updated3 = true;
                }
                // Label is checked only inside this branch, so a blank Name leaves an over-long
                // Label untouched.
                if (entity.Label != null && entity.Label.Length > 1024)
                {
                    _logger.LogDebug(LogMessage.Format(string.Concat(new string[] { Decode("äßÑ°«»®Á\u0084\u008E\u0094\u0098i,vbBMJRNd", ""), $"{1024}", Decode("¹ÃÏÏÇÝ\u00A0¾´ª¬ÈÍ\u00A0\u0089jg|qqA\u0003\u0014o*&%06\u0011%\u0017@¡", "*¡4\u0099NÆ"), $"{entity.Id}", Decode("Â", "") }), Array.Empty<object>()), 57);
                    entity.Label = entity.Label.Remove(1024);
                    updated4 = true;
                }
            }
            // However many repairs happened, the entity is saved and alerted exactly once.
            if (updated1 || updated2 || updated3 || updated4)
            {
                context.Repository.Update<WelreLioEntity>(entity, true, false);
                context.Alerts.CreateAlert(new Guid[] { entity.Id });
            }
            // One variable is reused, but each branch creates a new EntityField, so the added
            // entries are separate objects.
            EntityField updated;
            if (updated1)
            {
                updated = new EntityField();
                // The generated name is passed as the argument of the localized text.
                updated.FieldName = Localizer.GetText(Decode("", "¾7`iÑáÏ\\·"), new string[] { entity.Name });
                updated.NewValue = Localizer.GetText(Decode("oSM!\u000E !9\u0004\u0018\u0018\u000C\u0006¨ÈùëÖÐäßÑ°«»®¯\u0089\u0082\u0093±jbt^D[LDT4?;6\u000E", ""), 0, false);
                updated.EntityNote = entity;
                context.Corrections.Add(updated);
            }
            if (updated2)
            {
                updated = new EntityField();
                updated.FieldName = Localizer.GetText(Decode("ÚÄØÒó¯¼ª±¯\u008D\u009F\u008B×Sm\u007FwtVNVm((;24\u0017$\u0010\u0015\u001AÕåûéÖíÕÄÝ·¥£®\u0088\u0087\u0081", "-/:\u0008[àÊ\u0083"), new string[] { entity.Name });
                updated.NewValue = Localizer.GetText(Decode("ÝÁÓÏüÒ·¯¶ª¶\u0092\u0094Ú©fzpqmCI`S-<7?*+\r\u001E\u001FÍçáñÙÁØÑË©·º¼³\u008D", "\u0010\u0004Æ¾Q<;"), 0, false);
                updated.EntityNote = entity;
                context.Corrections.Add(updated);
            }

            if (updated3)
            {
                updated = new EntityField();
                updated.FieldName = Localizer.GetText(Decode("", ""), 0, false);
                // The argument is the number of characters over the limit, taken from the original
                // name.
                updated.NewValue = Localizer.GetText(Decode("R|PJ{W4\")'5\u0017\u0013_,\rïàùþÆýØØË¢¤§\u0094\u0080\u0085\u008Aº\u0092kkW\u007FRK]_M0\"=7", ":mñ|U:Ô\u0014)?q\u001Fø{F"), new string[] { (origName.Length - 1024).ToString() });
                updated.EntityNote = entity;
                context.Corrections.Add(updated);
            }
            if (updated4)
            {
                updated = new EntityField();
                updated.FieldName = Localizer.GetText(Decode("2\u001CðêÛ÷ÔÂÉÇÕ·³ÿ\u008C\u00AD\u008F\u0080\u0099\u009Eg^ywjAE@w#+5;\r\r\u0003\u0001\u000EÅíüõïÍÛÆÐ¯©", "¹\u0085£\u0093ö&3"), 0, false);
                // origLabel is non-null here, because updated4 is set only when Label was non-null
                // and too long.
                updated.NewValue = Localizer.GetText(Decode("", "Ñ\u001C«¾"), new string[] { (origLabel.Length - 1024).ToString() });
                updated.EntityNote = entity;
                context.Corrections.Add(updated);
            }
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255. The seed is the sum of the first four key
        /// characters. Because % binds tighter than ^, the mask stays below 255. With seed 100,
        /// index 2 is XORed with 114.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char[] keyChars = key.ToCharArray();
            char seed = (char)(keyChars[0] + keyChars[1] + keyChars[2] + keyChars[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
