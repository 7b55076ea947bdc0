/*
 * Manages a per-thought flag stored as a field value of kind KeepVisibleWhenParent, where a
 * decimal value of 1 means set. For one rendered thought, PerformRun finds the brain's copy of
 * that thought and toggles the flag through PerformAfter. ShouldRunBasedOnFieldData returns false
 * once the flag is 1. The static PerformRun(filterMode) applies a mode to each thought in the
 * brain on a background task, wrapped in an operation and a progress notification. PerformAfter
 * either edits the cached field value or fetches or creates a value through the brain, then saves
 * it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Sys;

namespace WelreLio.Desktop.TierOrganizers
{
    [TierOrganizerKey("Thought.KeepVisibleWhenParent")]
    public class KeepVisibleWhenParentTierOrganizer : TierOrganizer
    {
        /// <summary>
        /// Chooses what PerformAfter writes: Toggle flips the flag, ShowAll writes 0 and HideAll
        /// writes 1.
        /// </summary>
        public enum DepthChildrenVisibilityFilter
        {
            Toggle,

            ShowAll,

            HideAll,
        }

        #region Field Methods

        #region Find Methods

        public override bool IsTierOrganizerVisible(AvailableRunOperationsParameters avaliableRunOperationsParameters)
        {
            return IsTierOrganizingEnabled && IsTierOrganizerVisibleWhenParent(avaliableRunOperationsParameters);
        }

        public override bool IsTierOrganizerVisibleWhenParent(AvailableRunOperationsParameters avaliableRunOperationsParameters)
        {
            // Only a thought rendered as a parent whose Kind is Type qualifies. The cast uses as,
            // so ThoughtBeingRendered has to be a Thought or the Kind read fails.
            return IsRenderingAsParent && (ThoughtBeingRendered as Thought).Kind == ThoughtKind.Type;
        }

        public override bool ShouldRunBasedOnFieldData(AvailableRunOperationsParameters avaliableRunOperationsParameters)
        {
            // Reads the flag from the brain's copy of the thought, looked up by Id, and not from
            // the rendered object.
            Thought cache = BrainToBeRendered.GetThoughts().GetById(ThoughtBeingRendered.Id);

            Guid id = SystemFieldDefinitions.GetFieldDefinitionId(BrainToBeRendered.Id, SystemFieldDefinitions.Kinds.KeepVisibleWhenParent);
            // A missing cache entry counts as unset, so the organizer runs. Only a value of
            // exactly 1 stops it.
            if (cache.FieldVisualsCache.ContainsKey(id))
            {
                if (cache.FieldVisualsCache[id].DecimalValue == 1)
                    return false;
            }
            return true;
        }

        #endregion

        #region Action Methods

        protected override void PerformRun(AvailableRunOperationsParameters avaliableRunOperationsParameters)
        {
            Thought cache = BrainToBeRendered.GetThoughts().GetById(ThoughtBeingRendered.Id);
            // This overload passes Toggle, so each run flips the flag on this one thought.
            PerformAfter(BrainToBeRendered, cache);
        }

        public static void PerformAfter(Brain brain, Thought thought)
        {
            PerformAfter(brain, thought, DepthChildrenVisibilityFilter.Toggle);
        }

        protected static void PerformRun(DepthChildrenVisibilityFilter filterMode)
        {
            // Task.Run queues the work, so this method returns before any thought is updated.
            TaskHelper.EnableExceptionLogging(Task.Run(() =>
             {
                 // The thought list is taken once at the start. Each entry is handled in list
                 // order.
                 List<Thought> thoughts = BrainToBeRendered.GetThoughts().GetAll();
                 Guid g = App.Operations.BeginOperation(TextResources.GetText(Decrypt("\u008A½·´\u008AÅ±\u0091`fh\u007FsC}[J)%\"0\u000B\u000B\u000F\u001F(\u001Eôèúï", ""), 0, false));
                 NotificationCenter app = App.Notifications;
                 Notification cacheProgress = Notification.Create(TextResources.GetText(Decrypt("Lg}JD\u001F{W'#32\u000C\u000E&\u001E\rìîÿÿöÀÊØí¥¹··\u0094", "Ì¤&vÜë3\u008ACÑ"), 0, false), BrainToBeRendered.Id, BrainToBeRendered.Session.UserId, Notification.States.InProgress, NotificationDisplay.Status);
                 app.ShowMessage(cacheProgress);
                 int count = 0;
                 string value;
                 foreach (Thought thought in thoughts)
                 {
                     PerformAfter(BrainToBeRendered, thought, filterMode);
                     count++;
                     // The percentage is truncated. For example, after 3 of 8 thoughts, 3/8*100 =
                     // 37.5 becomes 37, and the last thought gives 100. With an empty list the
                     // loop is skipped, so no division by a zero count happens.
                     cacheProgress.Progress = (int)(((double)count / (double)thoughts.Count) * 100);
                     // The same notification object is shown again after each update so that its
                     // progress refreshes.
                     App.Notifications.ShowMessage(cacheProgress);
                 }
                 cacheProgress.State = Notification.States.Finished;
                 app.ShowMessage(cacheProgress);
                 // Only ShowAll gets the first text. HideAll and Toggle both get the second one.
                 value = filterMode == DepthChildrenVisibilityFilter.ShowAll ? TextResources.GetText(Decrypt("5\u000Cäåý´âÀÎØÚ¡¯\u0084°\u0093\u008E\u008C\u0099\u0099ScwwpF\\PR7", "É\u009Dn¡bÒ\u0095í"), 0, false) : TextResources.GetText(Decrypt("\x0002\x0011$+Z00-%%%s<0=8??5=7!oS\x0017\t\u007f8\x0007\n#23)?K**+\u00121\x0019/)$&j..*\x00182>\x00041#88$((+3;lyuu\u007fDFRTPHJ™ž\x0003¥§Ã¦¨°ÂÆÀÈÔâÞÐØáÉÓä¬¼ºÊ¯þíðÎìïÊÏë/=8;;\u0010\u0017\x0019\x001a $ý\u00028 ./*-7/,\x0011\nÿíõã/77802\x0013#31  ,<6?  +Öóðîìà¯ÿÞ¯¼¬­¼ø·®¼¯¿Â«\u00adÁÀ¤º¡Ê¡Ð\u00bc¿È¿Ë¢»¢\x00b07*\x0019*\x0005\x0002&.&\x0005\x00184ýÔèåí;?\x001a-.--01Òâ×ÊÎÊ¨¾¾½Â\x00021&$ÊÔÙÔÝ²ÆÂÀ¹¬¼¯¿Â«\u00adÁÀ¤º¡Ê¡Ð\u00bc¿È¿Ë¢»", "^©\u008AÃ\u0002Ö"), 1, false);
                 App.Notifications.ShowMessage(Notification.Create(value, BrainToBeRendered.Id, BrainToBeRendered.Session.UserId, Notification.States.Information, NotificationDisplay.Toast));
                 App.Operations.EndOperation(g);
             }));
        }

        private static string Decrypt(string string_0, string string_1)
        {
            // The key is the sum of the first four characters of string_1, and the char cast keeps
            // that sum modulo 65536.
            char c = (char)(string_1[0] + string_1[1] + string_1[2] + string_1[3]);
            char[] array = string_0.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // Each character is XORed with (c + 7*i) mod 255. For example, c = 100 gives masks
                // 100, 107 and 114 for the first three positions. XOR with the same mask restores
                // the input.
                array[i] ^= (char)((c + i * 7) % 255);
            }
            return new string(array);
        }

        protected static void PerformAfter(Brain brain, Thought thought, DepthChildrenVisibilityFilter filterMode)
        {
            Guid fieldDefinitionId = SystemFieldDefinitions.GetFieldDefinitionId(brain.Id, SystemFieldDefinitions.Kinds.KeepVisibleWhenParent);

            // When the value is cached, it is changed in place and saved, and the method returns
            // without calling EnsureFieldDefinition or GetFieldValue.
            if (thought.FieldVisualsCache.ContainsKey(fieldDefinitionId))
            {
                if (filterMode == DepthChildrenVisibilityFilter.Toggle)
                {
                    // Toggle turns 1 into 0 and any other value, such as 0 or 2, into 1.
                    thought.FieldVisualsCache[fieldDefinitionId].DecimalValue = thought.FieldVisualsCache[fieldDefinitionId].DecimalValue != 1 ? 1 : 0;
                }
                else if (filterMode == DepthChildrenVisibilityFilter.ShowAll)
                {
                    thought.FieldVisualsCache[fieldDefinitionId].DecimalValue = 0;
                }
                else
                {
                    thought.FieldVisualsCache[fieldDefinitionId].DecimalValue = 1;
                }

                brain.SaveFieldValue(thought.FieldVisualsCache[fieldDefinitionId]);
                return;
            }

            // The definition is ensured before the value is fetched or created for it.
            brain.EnsureFieldDefinition(SystemFieldDefinitions.Kinds.KeepVisibleWhenParent);

            FieldValue fieldValue = brain.GetFieldValue(thought.Id, fieldDefinitionId);
            if (fieldValue == null)
            {
                // With no stored value, only ShowAll gives 0. Toggle and HideAll both give 1,
                // which matches flipping an unset flag.
                int decimalValue = 0;
                if (filterMode == DepthChildrenVisibilityFilter.ShowAll)
                {
                    decimalValue = 0;
                }
                else
                {
                    decimalValue = 1;
                }

                // The new value is linked to the thought through SourceId and SourceType Thought,
                // and both of its timestamps are set to the current UTC time.
                fieldValue = new FieldValue
                {
                    Id = Guid.NewGuid(),
                    BrainId = brain.Id,
                    CreationDateTime = DateTime.UtcNow,
                    ModificationDateTime = DateTime.UtcNow,
                    FieldDefinitionId = fieldDefinitionId,
                    SourceId = thought.Id,
                    SourceType = FieldValue.SourceTypes.Thought,
                    DecimalValue = decimalValue,
                };
            }
            else
            {
                int decimalValue = 0;
                if (filterMode == DepthChildrenVisibilityFilter.Toggle)
                {
                    decimalValue = fieldValue.DecimalValue != 1 ? 1 : 0;
                }
                else if (filterMode == DepthChildrenVisibilityFilter.ShowAll)
                {
                    decimalValue = 0;
                }
                else
                {
                    decimalValue = 1;
                }
                fieldValue.DecimalValue = decimalValue;
            }

            // Both a newly created value and a fetched value are saved by this same call.
            brain.SaveFieldValue(fieldValue);
        }

        #endregion

        #endregion
    }
}
