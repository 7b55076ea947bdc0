/*
 * Shortens a link's name to its first 1024 characters when it is longer, then stores the change
 * and reports it. Check logs the oversize name with the entity's Id, cuts it, saves the entity
 * through the context's repository, marks its Id modified in the change tracker, and then appends
 * an IntegrityIssue to the context's shared Issues list. Null, whitespace-only or short names
 * change nothing.
 */
using System;
using System.Collections.Generic;
using WelreLio.Client.Integrity.Checks;

namespace WelreLio.___x___________xx_x_xx._xx__xxx_x_x_____xxx_x__.____x____xx___x_xx__x {
    internal sealed class NameLengthRepair : IntegrityCheck<WelreLio.Core.Model.Link> {
        private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Logger = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(DecodeString("ÊÍÉñÈ\u00A0¡¡ø\u009E\u008B\u0099\u0097×Ei{wTJ_W^2.:,r7\u000B\u0002\u0013\u000C¨ÁýõÉçÑÚÛ\u0081\u00AD§»¨\u0086\u009B\u0093\u009AwegcuI\\]", ""));

        public override void Check(IntegrityCheckContext context, WelreLio.Core.Model.Link entity) {
            bool truncated = false;
            // The untruncated name is kept so the resolution text can say how many characters were
            // dropped.
            string originalName = entity.Name;
            if (!string.IsNullOrWhiteSpace(entity.Name) && entity.Name.Length > 1024) {
                Logger.___x_____xx_x__x____xx__(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(string.Concat(new string[]{DecodeString("°mey9NFCP\u001C&22=:\u0002\u001ET", ""), $"{1024}", DecodeString("\u00AD÷óÃÛÑÔÊ\u00A0¾\u00A0ôÁ¼\u009D\u009F\u0090he}}\u000F\u0008c_S/\u00026c@", ""), $"{((WelreLio.Core.Model.SyncEntityBase)entity).Id}", DecodeString("+", "")}), Array.Empty<object>()), 22);
                // Remove(1024) keeps indexes 0 to 1023, so a 1500-character name ends up exactly
                // 1024 characters long.
                entity.Name = entity.Name.Remove(1024);
                truncated = true;
            }
            if (truncated) {
                // The entity is saved before the issue is recorded, so the issue refers to the
                // already shortened name.
                context.Repository.Save<WelreLio.Core.Model.Link>(entity, true, false);
                context.ChangeTracker.MarkModified(new Guid[]{((WelreLio.Core.Model.SyncEntityBase)entity).Id});
            }
            if (truncated) {
                List<IntegrityIssue> issues = context.Issues;
                IntegrityIssue issue = new IntegrityIssue();
                issue.Description = ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ñÝ·«\u0098¶«\u0083\u008A\u0086\u0092ws?LmO@Y^&\u0005995+\r\u001E\u001FÒààäéàÎÁÚ²®¾¡µ\u008C\u0084", "}à\u0099½8âËA]µLÌ|nz"), 0, false);
                // The dropped-character count is the only argument; a 1500-character original
                // gives 1500 - 1024 = 476.
                issue.Resolution = ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("eI[Wt*?7>\u0012\u000E\u001A\u000CR×øøõòÃÉøÒ¬¢\u009E¶³\u0080\u00A0\u009C\u0094eMud}WECN('!", ""), new string[]{(originalName.Length - 1024).ToString()});
                issue.Entity = entity;
                issues.Add(issue);
            }
        }
        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
        /// first four characters, so the mask shifts with position and a second pass with the same
        /// key restores the input.
        /// </summary>
        private static string DecodeString(string value, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
