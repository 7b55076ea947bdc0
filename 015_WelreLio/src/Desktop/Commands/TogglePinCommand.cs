/*
 * Pins or unpins the active thought and reports the result as a notification. Both title and
 * action follow IsPinned, which reads the current brain's pin list. When the pins panel is ready,
 * the change goes through the panel. Otherwise the pin store is updated directly and a
 * PinsChangedMessage is published. Displayed texts are produced at run time by DecodeString and
 * passed to Localization.GetText.
 */
using System.Linq;

using WelreLio.Data;

namespace WelreLio.Desktop.Commands;

[CommandName("Thought.TogglePin")]
public class TogglePinCommand : BrainCommand
{
	public override string GetTitle(CommandContext context)
	{
		// The title offered by the command changes with the current pin state.
		if (IsPinned)
		{
			return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ßõ\u007F\u00858|HÀïÁX"), 0, false);
		}
		return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "w;|t\u008C\u0002"), 0, false);
	}

	protected override void ExecuteCore(CommandContext context)
	{
		// Execution does nothing unless CanTogglePin allows it.
		if (!BrainCommand.CanTogglePin)
		{
			return;
		}
		string message;
		if (IsPinned)
		{
			if (BrainCommand.IsPinsPanelReady)
			{
				BrainCommand.PinsPanel.UnpinActiveThought();
			}
			else
			{
				// Without the panel, the store is changed directly, and a PinsChangedMessage
				// carrying the brain's catalog reference is published after it.
				AppServices.PinStore.Unpin(((LocalBrain)BrainCommand.CurrentBrain).BrainId, ((LocalBrain)BrainCommand.CurrentBrain).Info.PinsKey, BrainCommand.ActiveEntity.Id);
				global::WelreLio.Core.MessageHub.Publish(new global::WelreLio.Core.PinsChangedMessage(global::WelreLio.Core.BrainCatalog.Find(((LocalBrain)BrainCommand.CurrentBrain).BrainId).ToReference()));
			}
			message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ª\u008B\u0086\u008Felw7pN@gY.%'=;", "ÓT©\u0016ýýt\u0011"), 0, false);
		}
		else
		{
			if (BrainCommand.IsPinsPanelReady)
			{
				BrainCommand.PinsPanel.PinActiveThought();
			}
			else
			{
				AppServices.PinStore.Pin(((LocalBrain)BrainCommand.CurrentBrain).BrainId, ((LocalBrain)BrainCommand.CurrentBrain).Info.PinsKey, BrainCommand.ActiveEntity.Id);
				global::WelreLio.Core.MessageHub.Publish(new global::WelreLio.Core.PinsChangedMessage(global::WelreLio.Core.BrainCatalog.Find(((LocalBrain)BrainCommand.CurrentBrain).BrainId).ToReference()));
			}
			message = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0008) )\0\u000F\nX-íåÑëÅÆÚÐØ", ""), 0, false);
		}
		global::WelreLio.Core.Notification notification = global::WelreLio.Core.Notification.Create(message, ((LocalBrain)BrainCommand.CurrentBrain).DisplayName, global::WelreLio.Core.Notification.Severity.Info, global::WelreLio.Core.NotificationChannel.Clients);
		AppServices.Notifications.Show(notification);
	}

	private bool IsPinned
	{
		get
		{
			// A brain that cannot be edited always counts as unpinned, so the title and action
			// then take the pin branch.
			if (!BrainCommand.CanEdit)
			{
				return false;
			}
			return ((LocalBrain)BrainCommand.CurrentBrain).PinList.ThoughtIds.Contains(BrainCommand.ActiveEntity.Id);
		}
	}

	/// <summary>
	/// Each character is XORed with (c + 7 * i) % 255, where c is the sum of the first four key
	/// characters; e.g. with c = 10 the character at index 2 is XORed with 24. Applying it twice
	/// gives back the input, and the key needs at least four characters.
	/// </summary>
	private static string DecodeString(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}
}
