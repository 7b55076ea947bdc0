/*
 * Sets the ParentVisibility integer field on thoughts. The field is toggled for the current
 * thought, or forced to one value across every thought in the brain. The instance overrides act on
 * CurrentEntity. The static HandlePerAllDefinitions(action) walks all thoughts on a background
 * task and reports progress through EditManager records. Both paths go through
 * HandleCheckboxScripts, which either rewrites a value already attached to the thought or fetches
 * or creates one. In both cases the result is written back with UpdateInstanceToLocal.
 */
using System;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Models;
using WelreLio.Core.Models.Collections;
using WelreLio.Sys;

namespace WelreLio.Desktop.ValviDex.Logic.EventHandlers.Scripting.PropertyContext
{
    [Comment("Thought.KeepVisibleWhenParent")]
    public class ApplyEverywhereKeepVisibleWhenParentScript : ApplyScriptToExistingEntities
    {
        public override bool IsVisibleInContext(IScriptContext context)
        {
            return IsPropertyScriptingEnabled && TobeShown(context);
        }
        public override bool TobeShown(IScriptContext context)
        {
            // The entry is offered only for thoughts whose Kind is Type.
            return IsKeepVisibleWhenParentEnabled
                && (CurrentEntity as Thought).Kind == ThoughtKind.Type;
        }
        public override bool IsEnabled(IScriptContext context)
        {
            var thought = ((EntityCollection<Thought>)CurrentBrain.GetThoughts()).GetById(CurrentEntity.Id);
            var parentVisibilityFieldDefId = FieldDefinition.GetFieldDefinitionId(CurrentBrain.BrainId, FieldDefinition.WellKnownField.ParentVisibility);
            // The action is disabled once the current thought already holds ParentVisibility 1. A
            // missing value, or any other value, leaves it enabled.
            if (thought.ChildIntegerValues.ContainsKey(parentVisibilityFieldDefId) && thought.ChildIntegerValues[parentVisibilityFieldDefId].DecimalValue == decimal.One)
            {
                return false;
            }
            return true;
        }
        protected override void HandlePerAllDefinitions(IScriptContext context)
        {
            var thought = ((EntityCollection<Thought>)CurrentBrain.GetThoughts()).GetById(CurrentEntity.Id);
            // This acts only on the current thought, with the Toggle action.
            HandleCheckboxScripts(CurrentBrain, thought);
        }
        public static void HandleCheckboxScripts(Brain brain, Thought thought)
        {
            HandleCheckboxScripts(brain, thought, ActionTypes.Toggle);
        }
        protected static void HandlePerAllDefinitions(ActionTypes action)
        {
            // This runs off the calling thread, so the method returns before any thought is
            // changed. Exceptions from the task go to EnableExceptionLogging rather than to the
            // caller.
            TaskExtensions.EnableExceptionLogging(Task.Run(() => {
                var thoughts = ((EntityCollection<Thought>)CurrentBrain.GetThoughts()).GetAll();
                // The busy indicator is ended with this id only after the loop and all reports
                // finish. An exception thrown earlier leaves it open.
                var busyId = Settings.BusyIndicator.Begin(Localization.GetText(Decode("Ëâö÷Ë\u0082ðÒ\u00A0¦¨¿³\u0083½\u009B\u008AhjcsJLN\\i!5+;(", "ö§Í\u001D-D¶&\u008C*"), 0, false));
                var client = Settings.TheCentralClient;
                var toBeEdited = EditManager.Create(Localization.GetText(Decode("\u0090«\u0081\u008E\u0080Û¿lj|~IIIcU0#34:1\u0005\u0011\u0015ÒèâòðÑ", @"Iinsteq\av~\177"), 0, false),
                    CurrentBrain.BrainId, CurrentBrain.Account.UserId, EditManager.StatusValues.InProgress, EditManagerDisplay.ShowProgress);
                // The first report carries status InProgress with progress shown, before any
                // thought is touched.
                client.EditManagerInfo(toBeEdited);
                int i = 0;
                foreach (var thought in thoughts)
                {
                    HandleCheckboxScripts(CurrentBrain, thought, action);
                    i++;
                    // Progress is the percentage of thoughts done, truncated to an int. For
                    // example, after the 3rd of 8 thoughts it is 3/8*100 = 37.5, stored as 37. An
                    // empty collection skips the loop, so no division happens.
                    toBeEdited.Progress = (int)((double)i / (double)thoughts.Count * 100.0);
                    Settings.TheCentralClient.EditManagerInfo(toBeEdited);
                }
                toBeEdited.Status = EditManager.StatusValues.Complete;
                client.EditManagerInfo(toBeEdited);
                // The closing message text depends on the action. SetVisible picks one text, and
                // every other action picks the other.
                var message = action == ActionTypes.SetVisible ?
                     Localization.GetText(Decode("ø³©¦¸ó§\u0083\u0093\u0097fmk@tWBPU%\u0010&023\u000B\u0003\u001D\u0011ò", "ý[(9\u0088øI®Iz#T,\u0098"), 0, false) :
                     Localization.GetText(Decode("\u0091¨\u0080\u0081\u0081Ø¾mm}}DLy_N-)><7\u000F\u000B\u001B,âøôöë", "¯/W\u009D}ó*\u0006"), 1, false);
                // The result is reported as a separate EditManager record with status Information
                // and progress hidden.
                Settings.TheCentralClient.EditManagerInfo(EditManager.Create(message, CurrentBrain.BrainId, CurrentBrain.Account.UserId,
                    EditManager.StatusValues.Information, EditManagerDisplay.HideProgress));
                Settings.BusyIndicator.End(busyId);
                return;
            }));
        }
        protected static void HandleCheckboxScripts(Brain brain, Thought thought, ActionTypes action)
        {
            var parentVisibilityFieldDefId = FieldDefinition.GetFieldDefinitionId(brain.BrainId, FieldDefinition.WellKnownField.ParentVisibility);
            // A value already attached to the thought in ChildIntegerValues is changed in place,
            // and the brain lookup below is skipped.
            if (thought.ChildIntegerValues.ContainsKey(parentVisibilityFieldDefId))
            {
                int existingValue;
                if (action == ActionTypes.Toggle)
                {
                    // Toggle flips the value: 1 becomes 0, and any other value, including 0,
                    // becomes 1.
                    existingValue = thought.ChildIntegerValues[parentVisibilityFieldDefId].DecimalValue == decimal.One ? 0 : 1;
                }
                else
                {
                    // SetVisible stores 0 and SetNotVisible stores 1. The same mapping is used at
                    // every place this method writes a value.
                    existingValue = action == ActionTypes.SetVisible ? 0 : 1;
                }
                thought.ChildIntegerValues[parentVisibilityFieldDefId].DecimalValue = existingValue;
                brain.UpdateInstanceToLocal(thought.ChildIntegerValues[parentVisibilityFieldDefId]);
                return;
            }
            // The field definition is made to exist before the value is looked up or created under
            // parentVisibilityFieldDefId.
            brain.EnsureFieldDefinition(FieldDefinition.WellKnownField.ParentVisibility);
            var scriptForScript = brain.GetIntegerValue(thought.Id, parentVisibilityFieldDefId);
            // If the brain has no value for this thought, a new IntegerValuesDefinition is built
            // with a fresh Guid, UTC timestamps and the thought as its source. Toggle creates it
            // as 1, since only SetVisible gives 0.
            if (scriptForScript == null)
            {
                var booleanValue = new IntegerValuesDefinition() {
                    Id = Guid.NewGuid(),
                    BrainId = brain.BrainId,
                    CreationDateTime = DateTime.UtcNow,
                    ModificationDateTime = DateTime.UtcNow,
                    FieldDefinitionId = parentVisibilityFieldDefId,
                    SourceId = thought.Id,
                    SourceType = IntegerValuesDefinition.SourceTypeValues.Thought,
                    DecimalValue = action == ActionTypes.SetVisible ? 0 : 1
                };
                scriptForScript = booleanValue;
            }
            else
            {
                int newValue;
                if (action == ActionTypes.Toggle)
                {
                    newValue = scriptForScript.DecimalValue == decimal.One ? 0 : 1;
                }
                else
                {
                    newValue = action == ActionTypes.SetVisible ? 0 : 1;
                }
                scriptForScript.DecimalValue = newValue;
            }
            // Both the newly built value and the updated existing value are saved through the same
            // local update call.
            brain.UpdateInstanceToLocal(scriptForScript);
        }
        private static string Decode(string text, string key)
        {
            // The key must have at least four characters. Their code values are summed into a char
            // that seeds the mask.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7*i) % 255. For example, with a seed of
                // 300, position 0 uses mask 45 and position 1 uses mask 52.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
        /// <summary>
        /// Toggle is used for a single thought. SetVisible and SetNotVisible are the bulk actions
        /// passed in by the two subclasses.
        /// </summary>
        public enum ActionTypes
        {
            Toggle = 0,
            SetVisible = 1,
            SetNotVisible = 2,
        }
    }
}
