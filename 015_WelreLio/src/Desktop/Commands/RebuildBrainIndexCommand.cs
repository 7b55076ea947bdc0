/*
 * Rebuilds the search index of the loaded brain after the user confirms an estimated duration,
 * then reports progress through one desktop notification. Execute counts the brain's items into
 * _itemCount, asks the user, and calls RebuildIndex only on the rebuild answer. RebuildIndex gives
 * the indexer four callbacks that share that notification object, changing its state or progress
 * and showing it again; one posts a count summary and one logs an error. The progress callback
 * divides by _itemCount, so Execute must set it first.
 */
using System;
using WelreLio.Brains;
using WelreLio.Client;
using WelreLio.Search;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Commands {
	[Command("Brain.RebuildBrainIndex")]
	public class RebuildBrainIndexCommand : BrainCommand {
		private long _itemCount;

		private static readonly ILogger Log = 
			LogManager.GetLogger(Decode("", ""));

		public override Boolean IsEnabled(CommandContext context) {
			return IsBrainLoaded;
		}

		protected override void Execute(CommandContext context) {
			_itemCount = IndexStatistics.CountItems(((BrainSession) Brain).Model);

			// For 30000 items this gives 30000 * 4 / 60000 = 2.0, which is shown in the
			// confirmation text.
			var minutes = (_itemCount * 4) / (double) 60000;
			var rebuildText = Localizer.Localize(
				Decode("<ðøçõÏ\u0086àý", "á\u0090ÇD:YpÄî\u0092ìÛÏ¢"), 0, false);
			// Ask returns the text of the chosen button; any answer other than the rebuild label,
			// including the second button, ends the command without rebuilding.
			if (DesktopApp.Notifications.Ask(
					Localizer.Localize(Decode("x-$=60\u0001B1\u0008àáá¸ÏÁÉÇÐ¬£\u008C§½\u008A\u0084¸\u0096dbv", ""), 0, false),
					string.Format(
						Localizer.Localize(Decode("$\u001F\u0015\u0012ìÚõöìÆÄÖÈï\u008B\u00A0¸»\u008D\u0099\u009F«djz\u007Fq@b\\]%?", "\u000FAº[]ã3"), 0, false),
						(object) minutes.ToString(Decode("¾1", ""))),
					new string[2]
					{
						rebuildText,
						Localizer.Localize(Decode("a_ELP(c\u0017:\u000C\n\u0015\u001B", "½Èa;À"), 0, false)
					}) != rebuildText)
				return;
			RebuildIndex();
		}

		private void RebuildIndex() {
			var notifications = DesktopApp.Notifications;
			var notification = Notification.Create(
				string.Format(
					Localizer.Localize(Decode("`[Q^P\u0016)2(\u0002\0\n\u0004SÆùóðÎîÀÑÙ»£¿¿", ""), 0, false),
					(object) ((BrainSession) Brain).Model.Name),
				((BrainSession) Brain).BrainId,
				((BrainSession) Brain).Model.Store,
				Notification.NotificationState.Running,
				NotificationKind.Progress);
			DesktopApp.Indexer.RebuildIndex(
				((BrainSession) Brain).Model.Store,
				((BrainSession) Brain).BrainId,
				new Action<Guid>(brainId => {
					notifications.Show(notification);
				}),
				new Action<Guid, int, int, int>((brainId, thoughtCount, linkCount, otherCount) => {
					notification.State = Notification.NotificationState.Finished;
					notifications.Show(notification);
					var message = string.Format(
						Localizer.Localize(Decode("¸phyyM@MAY)-=x\u001F\u0016\n\u001B\u0017ÉéêðäñÏÂÍÓ²", ""), 0, false),
						(object) thoughtCount, (object) linkCount, (object) otherCount);
					DesktopApp.Notifications.Show(Notification.Create(
						message,
						((BrainSession) Brain).BrainId,
						((BrainSession) Brain).Model.Store,
						Notification.NotificationState.Information,
						NotificationKind.Message));
				}),
				new Action<Guid, int, int, int>((brainId, thoughtCount, linkCount, otherCount) => {
					// Sums all three counts against the earlier total and caps the result at 99,
					// so 500 of 1000 shows 50 and an overshoot such as 1200 of 1000 still shows
					// 99; completion is marked by the callback that sets State to Finished.
					notification.Progress = (int) Math.Min((thoughtCount + linkCount + otherCount) * 100d / _itemCount, 99d);
					DesktopApp.Notifications.Show(notification);
				}),
				new Action<Guid, string>((brainId, error) => {
					notification.State = Notification.NotificationState.Finished;
					notifications.Show(notification);
					Log.Write(LogText.Format(Decode("", "Ú\u0016Nä\u0082ï!ALa") + error + Decode("ü", "a\u0011h÷Gù'1")), 46);
					var message = string.Format(
						Localizer.Localize(Decode("", ""), 0, false),
						(object) ((BrainSession) Brain).Model.Name);
					DesktopApp.Notifications.Show(Notification.Create(
						message,
						((BrainSession) Brain).BrainId,
						((BrainSession) Brain).Model.Store,
						Notification.NotificationState.Information,
						NotificationKind.Message));
				}));
		}

		/// <summary>
		/// XORs each character with (seed + index * 7) % 255, where seed is the char sum of the
		/// first four key characters; for seed 300, index 2 gets mask 59.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(int)((uint) key[0] + (uint) key[1] +
			                        (uint) key[2] + (uint) key[3]);
			var charArray = text.ToCharArray();
			for (var index = 0; index < charArray.Length; ++index)
				charArray[index] = (char)((uint)charArray[index] ^ ((uint)seed + (uint)index * 7U) % byte.MaxValue);
			return new string(charArray);
		}
	}
}
