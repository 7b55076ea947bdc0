/*
 * Keeps a decimal "hide when parent" meta field on type thoughts, where 1 means hidden and any
 * other value counts as visible. The command toggles it for the active thought, and subclasses
 * call ApplyToAllTypes for bulk changes. SetHideWhenParent does all the writing: it changes a
 * value already loaded on the thought, or makes sure the field definition exists and then loads or
 * creates the stored value before saving it. Bulk runs happen on a background task that reports
 * through the progress indicator and notifications.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Repositories;
using WelreLio.Engine;
using WelreLio.Utilities;

namespace WelreLio.Addins.MetaThoughtPluginUI
{
	[Command("Thought.KeepVisibleWhenParent")]
	public class KeepVisibleWhenParentCommand : CommandHandler
	{
		public override bool IsEnabled(CommandContext context)
		{
			// Reuses the visibility rule, so the command is enabled only for an active type
			// thought in an editable brain.
			return CommandHandler.IsBrainEditable && IsVisible(context);
		}

		public override bool IsVisible(CommandContext context)
		{
			return CommandHandler.HasActiveThought && (CommandHandler.ActiveThought as Thought).Kind == ThoughtKind.Type;
		}

		/// <summary>
		/// "Checked" means visible: it returns false only when the stored value is exactly 1, so a
		/// thought without the field reads as visible.
		/// </summary>
		public override bool IsChecked(CommandContext context)
		{
			Thought thought = ((IRepository<Thought>)((Brain)CommandHandler.CurrentBrain).GetThoughtRepository()).GetById(CommandHandler.ActiveThought.Id);
			Guid fieldId = MetaFields.GetFieldDefinitionId(((Brain)CommandHandler.CurrentBrain).BrainId, MetaFields.Kind.HideWhenParent);
			if (thought.Fields.ContainsKey(fieldId) && thought.Fields[fieldId].DecimalValue == 1M)
			{
				return false;
			}
			return true;
		}

		protected override void Execute(CommandContext context)
		{
			Thought thought = ((IRepository<Thought>)((Brain)CommandHandler.CurrentBrain).GetThoughtRepository()).GetById(CommandHandler.ActiveThought.Id);
			ToggleHideWhenParent((Brain)CommandHandler.CurrentBrain, thought);
		}

		public static void ToggleHideWhenParent(Brain brain, Thought thought)
		{
			SetHideWhenParent(brain, thought, VisibilityChange.Toggle);
		}

		protected static void ApplyToAllTypes(VisibilityChange change)
		{
			// The task is handed to TaskLogging.EnableExceptionLogging and not awaited, so the
			// caller returns at once.
			TaskLogging.EnableExceptionLogging(Task.Run(new Action(() =>
			{
				List<Thought> types = ((IRepository<Thought>)((Brain)CommandHandler.CurrentBrain).GetThoughtRepository()).GetTypes();
				Guid progressId = DesktopServices.ProgressIndicator.Start(Localization.GetText(DecodeString("\u001A-\u0007\u0004\u001AUÁáñùùÌÂÔì¨»¦´±\u0081¼\u009A\u009CoXndxJ_", "lØÒ@9\"\u009DÚ2"), 0, false));
				NotificationCenter notifications = DesktopServices.Notifications;
				Notification progress = Notification.Create(Localization.GetText(DecodeString("âÕÏÜÒí\u0089¹¹±\u0081\u0084\u009A\u009CUcbq}JHcS''\06,\0\u0002\u0007", "Ç\u0086§ª?/"), 0, false),
					((Brain)CommandHandler.CurrentBrain).BrainId, ((Brain)CommandHandler.CurrentBrain).Info.Name, Notification.States.InProgress, NotificationPriority.Low);
				notifications.Post(progress);

				int count = 0;
				foreach (Thought type in types)
				{
					SetHideWhenParent((Brain)CommandHandler.CurrentBrain, type, change);
					count++;
					// Percentage of types done, e.g. 3 of 4 gives 75. An empty list skips the
					// loop, so no division by zero happens.
					progress.Progress = (Int32)(((Double)count / (Double)types.Count) * 100);
					DesktopServices.Notifications.Post(progress);
				}

				// Completion is posted on the same notification object. After that, a separate
				// message is posted, and its text depends on the requested change.
				progress.State = Notification.States.Completed;
				notifications.Post(progress);

				string message = change == VisibilityChange.Visible
					? Localization.GetText(DecodeString("\u008F¦º\u008B\u0087Þ´\u0096gcs~F\u007FYDW' 6\r\t\r\u0001&\u001Cöîüí", ""), 0, false)
					: Localization.GetText(DecodeString("ÝÔÌÝÕì\u008A¸¶°\u0082\u0089\u0097¬kzyur@{[_/\u0018.$8\n\u001F", ""), 1, false);
				DesktopServices.Notifications.Post(Notification.Create(message, ((Brain)CommandHandler.CurrentBrain).BrainId,
					((Brain)CommandHandler.CurrentBrain).Info.Name, Notification.States.Message, NotificationPriority.Normal));

				DesktopServices.ProgressIndicator.Stop(progressId);
			})));
		}

		protected static void SetHideWhenParent(Brain brain, Thought thought, VisibilityChange change)
		{
			var fieldId = MetaFields.GetFieldDefinitionId(brain.BrainId, MetaFields.Kind.HideWhenParent);
			// The thought already carries a loaded value for this field, so that value is changed
			// in place and saved.
			if (thought.Fields.ContainsKey(fieldId))
			{
				// Toggle turns 1 into 0 and any other value into 1; Visible writes 0; NotVisible
				// writes 1.
				thought.Fields[fieldId].DecimalValue = change == VisibilityChange.Toggle ?
					(thought.Fields[fieldId].DecimalValue == 1M ? 0 : 1)
					: change == VisibilityChange.Visible ?
					0 : 1;
				brain.SaveFieldValue(thought.Fields[fieldId]);
				return;
			}

			// The field definition must exist before a value pointing at fieldId is looked up or
			// created.
			brain.EnsureMetaField(MetaFields.Kind.HideWhenParent);
			var fieldValue = brain.GetFieldValue(thought.Id, fieldId);
			if (fieldValue is null)
			{
				// A new value has nothing to flip, so both Toggle and NotVisible start it at 1.
				fieldValue = new FieldValue
				{
					Id = Guid.NewGuid(),
					BrainId = brain.BrainId,
					CreationDateTime = DateTime.UtcNow,
					ModificationDateTime = DateTime.UtcNow,
					FieldDefinitionId = fieldId,
					SourceId = thought.Id,
					SourceType = FieldValue.SourceTypes.Thought,
					DecimalValue = change == VisibilityChange.Visible ? 0 : 1
				};
			}
			else
			{
				fieldValue.DecimalValue = change == VisibilityChange.Toggle ?
					(fieldValue.DecimalValue == 1M ? 0 : 1)
					: change == VisibilityChange.Visible ?
					0 : 1;
			}
			brain.SaveFieldValue(fieldValue);
		}

		private static string DecodeString(string encoded, string key)
		{
			// The seed is the sum of the first four key characters, cast to char.
			char char2 = (char)(key[0] + key[2] + key[1] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// Each character is XORed with (seed + 7*i) % 255, for example seed % 255 at index
				// 0 and (seed + 14) % 255 at index 2. Running the same key over the output again
				// restores the input.
				array[i] = (char)(array[i] ^ (char2 + i * 7) % 255);
			}
			return new string(array);
		}

		public enum VisibilityChange
		{
			Toggle,
			Visible,
			NotVisible
		}
	}
}
