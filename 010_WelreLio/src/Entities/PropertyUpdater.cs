/*
 * Repairs an entity's name and label before storage, then tells the user what was changed. A blank
 * name is replaced with a generated one. Otherwise line breaks, tabs and one more decoded
 * character are removed from the name, and an overlong name or label is cut to MaxLength. Whenever
 * something changed, the entity is saved and marked changed once, and one warning per kind of
 * change is added to the database's warning list. Log and text keys are stored scrambled and
 * decoded by Decrypt at each use.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Logging;

namespace WelreLio.Entities
{
    internal sealed class PropertyUpdater : EntityUpdater<IHaveProperties>
    {
        /// <summary>
        /// Cap in characters for both name and label; Remove(MaxLength) keeps characters 0 to 1023
        /// and drops the rest.
        /// </summary>
        private const int MaxLength = 1024;

        private static readonly ILogger logger = LoggerFactory.GetLogger(Decrypt("y\\^\0;1>0K/\u001C\u0008ä¦Ë÷éÅâÜÍ¥\u00A0¼¼¨\u009AÄ¥\u0099sl};YNZEAk.\"!<\n\u001D>\u0016\u0013àÈòîÀáÁÂØ£¹»\u00AD\u0099³\u008F\u0086\u0097", ""));

        public override void Update(IDatabase database, IHaveProperties entity)
        {
            // Edits set these flags first so that the save, the change mark and the warnings
            // happen after every fix has been applied.
            bool nameGenerated = false;
            bool nameCleaned = false;
            bool nameTruncated = false;
            bool labelTruncated = false;

            // The values before any edit are kept so that the truncation warnings can report how
            // many characters were cut.
            string name = entity.Name;
            string label = entity.Label;

            if (string.IsNullOrWhiteSpace(entity.Name))
            {
                // Null and whitespace names only differ in the log text; both are replaced below.
                if (entity.Name == null)
                    logger.Warn(LogFormatter.Format(Decrypt("¸\u009B\u0095wnxc>", "") + ((IEntity)entity).Id + Decrypt("", "Ô¹é\tÌ¶Õ¼Zßë4á"), Array.Empty<object>()), 26);
                else
                    logger.Warn(LogFormatter.Format(Decrypt("AtL_VPKf", "t2\u0088åÝ") + ((IEntity)entity).Id + Decrypt("ØÛMk|}?\u001B\r\u0016", "") + entity.Name + Decrypt("ð", "E\u0017]\u00199Ð´"), Array.Empty<object>()), 30);
                // Id is a Guid, whose string form starts with eight hex digits, so taking five
                // characters cannot fail.
                entity.Name = Decrypt("\"\u0012\u000EäåáÿÅ\u0088ûÞÒ±¬º\u00ADÀ", "p¢ió_,") + ((IEntity)entity).Id.ToString().Substring(0, 5);
                nameGenerated = true;
            }
            else
            {
                if (entity.Name.Contains("\n") || entity.Name.Contains("\t") || entity.Name.Contains(Decrypt("g", "")))
                {
                    logger.Warn(LogFormatter.Format(Decrypt("\u001B>2\u0011\u000C\u001A\r\u00A0éïøù\u0083ÉÞÖË§¤º¨Â\u0087\u0095\u0080\u0092ocq;AAQE_&86(\u0012FO$\u0018éääðÎÀ\u008EÛÙ´¦¸¶ºÆ\u008E\u009C\u009AqkrlzT^\u001A\u001B\u0016!?\"9\r\u0018:\u001E»¨", "Á9I\u000B5÷B\u008BeÔ-") + ((IEntity)entity).Id + Decrypt("g", "\u0003µ³Ü8øß=Ì\u0087("), Array.Empty<object>()), 39);
                    // Cleaning runs before the length check, so truncation measures the cleaned
                    // name; tab and newline become spaces, which keeps the length unchanged.
                    entity.Name = entity.Name.Replace(Decrypt("\u000F", ""), "");
                    entity.Name = entity.Name.Replace('\n', ' ');
                    entity.Name = entity.Name.Replace('\t', ' ');
                    nameCleaned = true;
                }
                if (entity.Name.Length > MaxLength)
                {
                    logger.Warn(LogFormatter.Format(Decrypt("gR.=(>)D\u0005\u0013\u0014å§ëíÿÆÏÕË\u009F", "ÍlÙ\u001FÂ\u0007H,") + MaxLength + Decrypt("j20>\u0014\u000C\u0017\u000Fçûã¹¾ñÞÚ×¬¡¡±óÄ¿\u009A\u0096togbT@\u0011\u0012", "é\u008F\u008DC²ñ¿") + ((IEntity)entity).Id + Decrypt("X", ""), Array.Empty<object>()), 50);
                    entity.Name = entity.Name.Remove(MaxLength);
                    nameTruncated = true;
                }
                // The label is only checked when the name was not blank, and a null label is
                // skipped.
                if (entity.Label != null && entity.Label.Length > MaxLength)
                {
                    logger.Warn(LogFormatter.Format(Decrypt("aT,?60+F\u0001\u0015\u0019çå°òæÆÉÖÞ²è", "") + MaxLength + Decrypt("¥ïûûÓÉÌÂØ¶¸üù´\u0095\u0087\u0098\u0091meu7\0sFZI$\"%\u0011;\\M", "pÄÎ\u0081Xw") + ((IEntity)entity).Id + Decrypt("5", "ÛDW£\u009DÈ"), Array.Empty<object>()), 57);
                    entity.Label = entity.Label.Remove(MaxLength);
                    labelTruncated = true;
                }
            }

            // Several fixes still lead to one save and one change mark.
            if (nameGenerated | nameCleaned | nameTruncated | labelTruncated)
            {
                database.Store.Save<IHaveProperties>(entity, true, true, false);
                database.ChangeTracker.MarkChanged(new Guid[] { ((IEntity)entity).Id });
            }

            if (nameGenerated)
            {
                database.Warnings.Add(new UpdateWarning
                {
                    Title = Localization.GetText(Decrypt(":äøòÓÏÜÊÑÏ\u00AD¿«÷¥\u008A\u009E\u0081\u0085Pc}lGOZ{]./\u000200\u0014\u00190\u001EñêâþîÑÅÜÔ", "®þJ\u0086»Ö«\u008B×±èõ"), new string[] { entity.Name }),
                    Message = Localization.GetText(Decrypt("", "}xò{¯"), 0, false),
                    Entity = entity
                });
            }
            if (nameCleaned)
            {
                database.Warnings.Add(new UpdateWarning
                {
                    Title = Localization.GetText(Decrypt("Coa}jDE]X4$ \"L;\u0015\u0007\u001FìþöþõÀÀÃÚ¬¿\u009C¸\u008D\u0082½\u009D\u0093v\u007FV|SD\\\\L7#>6", ""), new string[] { entity.Name }),
                    Message = Localization.GetText(Decrypt("", "ËU¶R,Å4k\u0089"), 0, false),
                    Entity = entity
                });
            }
            // The count uses the original name length, for example 1500 characters gives "476",
            // even if cleaning had shortened the name.
            if (nameTruncated)
            {
                database.Warnings.Add(new UpdateWarning
                {
                    Title = Localization.GetText(Decrypt("", "\u009A¢y\u008C\\2{ý"), 0, false),
                    Message = Localization.GetText(Decrypt("¶\u0098uiFxiAL@P4>`\u0001.\n\u0007\u001C\u001D\u001BÒåûîÅÁÄùß¨©\u009Fµ\u008F\u008F«\u0093\u008Ef~zjUA@X", ""), new string[] { (name.Length - MaxLength).ToString() }),
                    Entity = entity
                });
            }
            if (labelTruncated)
            {
                database.Warnings.Add(new UpdateWarning
                {
                    Title = Localization.GetText(Decrypt("", "¢þ\u008A\u0098\"kì"), 0, false),
                    Message = Localization.GetText(Decrypt("", "±\u009E×¦q"), new string[] { (label.Length - MaxLength).ToString() }),
                    Entity = entity
                });
            }
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters. Each character of data is XORed
        /// with a mask that grows by 7 per position.
        /// </summary>
        private static string Decrypt(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % is applied before the ^, so with seed 100 the mask at position 2 is (100 +
                // 14) % 255 = 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
