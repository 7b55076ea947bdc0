/*
 * After a delete, checks whether a reminder's source thought or link still exists in the
 * repository. If the source is gone, or its kind is not recognised, it clears the reference, saves
 * the reminder, marks it changed and queues a client message. Reminders without a SourceId are
 * left alone. The delete context supplies the repository for lookup and saving, the change tracker
 * and the message list, and they are used in that order.
 */
using System;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Model;
namespace WelreLio.Client.Sync.DeleteHandlers
{

    /// <summary>
    /// After deleting the source of a reminder
    /// </summary>
    internal sealed class ReminderSourceHandler : AfterDeleteHandler<Reminder>
    {
        private static readonly ILogger Logger = LogManager.GetLogger(DecryptString("\u00ADimMd|ME\u001Cz/5+{\u0018\u0002\u001E\u00101\u0011òèóéËÝÉ\u0099ê¤¿¸©Ï¥\u0086\u0085\u008ElbtY@DJXY%9\u0017/\u0005\t\u001A&\u0013öøòýÛÇÙÕò¬½µ°¬\u008C\u0098\u008A®cz{", "¬ô¢µÈt¡"));

        /// <summary>
        /// Execeute a handler
        /// </summary>
        public override void Execute(DeleteContext context, Reminder reminder)
        {
            // A null SourceId means there is no source to check, so nothing happens.
            if (reminder.SourceId != null)
            {
                bool sourceMissing;
                // The entity type used for the lookup follows SourceType. A null result from Find
                // counts as a missing source.
                if (reminder.SourceType == Reminder.SourceKind.Thought)
                {
                    sourceMissing
                        = context.Repository.Find<Thought>(reminder.SourceId.Value)
                        == null;
                }
                else if (reminder.SourceType == Reminder.SourceKind.Link)
                {
                    sourceMissing
                        = context.Repository.Find<Link>(reminder.SourceId.Value)
                        == null;
                }
                else
                {
                    // A SourceKind other than Thought or Link is logged and treated as missing, so
                    // its reference is cleared as well.
                    Logger.Warn(LogMessage.Create(DecryptString("", "7ãÆl¹·") + $"{reminder.Id}" + DecryptString("L", ""), Array.Empty<object>()));
                    sourceMissing = true;
                }
                if (sourceMissing)
                {
                    Logger.Warn(LogMessage.Create(
                        DecryptString("", "6×òg¥sD¼D\n")
                        + $"{reminder.Id}"
                        + DecryptString("", "")
                        + $"{reminder.SourceId.Value}"
                        + DecryptString("AT\u0019÷ý°äñÐÞÐßá¼§¹¨\u0083\u0083\u0086Ömaa}=MX\u0012T)4=<2\u0004DQ+\u001AòùýõÅ\u0089ÕÁÛ«¸ô©Á\u009B\u0080\u0083\u008Ffi3sE\u0008[Y\u001D*>>5N", ""),
                        Array.Empty<object>()));
                    // The reference is cleared before saving so that the stored reminder no longer
                    // points at the deleted source.
                    reminder.SourceId = null;
                    // The save happens before the id is marked changed, so the tracker records an
                    // already persisted reminder.
                    context.Repository.Save(reminder, true, true, false);
                    // Only this reminder's id is recorded as changed.
                    context.ChangeTracker.MarkChanged(new Guid[]
                    {
                        reminder.Id
                    });
                    // Adds one message for each reminder whose source was cleared, passing 0 and
                    // false as the remaining arguments.
                    context.Messages.Add(ClientMessage.Create(DecryptString("jTH\"\u0003?,:\u0001\u001F\u001D\u000Fû§ÝþíÖÅÝÝ\u0082©£³³\u0080\u008A\u0080¼wmabNK^@Z%", "å\nÞ_Å"), 0, false));
                }
            }
        }

        /// <summary>
        /// Works the same as in the attachment handler: each char is XORed with (seed + 7·i) % 255,
        /// where seed is the sum of the first four key chars. For example, with a seed of 50, index
        /// 0 uses 50 and index 1 uses 57.
        /// </summary>
        private static string DecryptString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
