/*
 * Starts synchronization for a brain after confirming it can and should run. SynchronizeBrain
 * commits pending edits, stops with a notice when sync is enabled but the app is offline, and asks
 * the user for confirmation when sync is Off or Paused. It starts sync directly when the brain's
 * account is known; otherwise it makes the user choose a signed-in account and assigns it first.
 */
using System.Linq;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.ViewModels.Menu;
using ValviDex.Dialogs;

namespace WelreLio.Desktop.Actions {
	[ActionInfo("Brain.Sync")]
	public class SyncBrainAction : ActionBase {
		protected override void Execute(BrainMenuHierarchyItem item) {
			SynchronizeBrain(((BrainView)ActiveView).BrainInfo);
		}
		public override bool IsEnabled(BrainMenuHierarchyItem item) {
			// Disabled while a sync for the open brain is already running.
			return IsBrainOpen && !BrainApp.Sync.IsSyncing(((BrainView)ActiveView).BrainInfo);
		}
		public static void SynchronizeBrain(BrainInfo brainInfo) {
			// Committing first lets the sync include any edit still in progress.
			DesktopShell.CommitEditing(false);
			// Only the Off mode gets past here while offline; On and Paused end with the notice.
			if (brainInfo.SyncMode != SyncType.Off && !BrainApp.IsOnline) {
				BrainNotification notification = BrainNotification.Create(Localization.GetText(Decode("tW[_m\u000F#*0\u0014C$\tíÚõåèÌÏÖÉ\u0093\u00AD¾£´\u0096\u008E\u0096", "ô=¬HÑ6ìF¥èC\u0014"), 0, false), brainInfo.Id, brainInfo.Owner.UserId, BrainNotification.NotificationKind.Information, NotificationPriority.Normal);
				BrainApp.Ui.ShowNotification(notification);
				return;
			}
			// A mode other than On, Off or Paused leaves proceed false, so nothing happens.
			bool proceed = false;
			if (brainInfo.SyncMode == SyncType.On) {
				proceed = true;
			} else if (brainInfo.SyncMode == SyncType.Off) {
				// Ask returns the label of the clicked button, and sync proceeds only if it equals
				// the expected localized label.
				proceed = BrainApp.Ui.Ask(Localization.GetText(Decode("øÛ¢£\u0099\u0096\u0083¥°£²ÖÈÆé", "Lb¡(â"), 0, false), Localization.GetText(Decode("y-*>6\u0007I=\u000C\u0012à¤ÃýòÉÙÑù°¨¹¹", "µ\u0015~«kÝZ¶v&"), 1, false), new string[]{Localization.GetText(Decode("(\u0004\u000C\u000BéãºßÍÞÞÛÑ¤¨", "±áz>Qã"), 0, false), Localization.GetText(Decode("\u0085»¡¨\u008C\u0084ß»aimpp", "[XØ;\u0086\u0010(ª\t"), 0, false)}) == Localization.GetText(Decode("ø´¼»¹³Ê¯\u009D\u008Eod`wy", "ÅtD<i±\t\u0096_}Ì\u0003/ª"), 0, false);
			} else if (brainInfo.SyncMode == SyncType.Paused) {
				proceed = BrainApp.Ui.Ask(Localization.GetText(Decode("÷Ó\u00A0¤\u00A0±ó·\u0092\u009C\u009A/D`u|Hi@X))", "×$ß×q\u00852\u008EIÓl"), 0, false), Localization.GetText(Decode("z,-?5\u0006F<\u000F\u0013ç¥ÞöÃÆÂ÷Î¢£¿", "Í\u0008E#T¬õ[¦å\u0081"), 1, false), new string[]{Localization.GetText(Decode("áÌ¯½·¾ðÔÒ¾·¹\u008F", "íÕighqs"), 0, false), Localization.GetText(Decode("¦\u009E\u0086\u008Dnf!U|JHWU", ")\u00909ñ`ß"), 0, false)}) == Localization.GetText(Decode("", "ÄTbb&ìp\u009C"), 0, false);
			}
			if (!proceed) {
				return;
			}
			// When the brain's account is already registered, sync starts without any account
			// selection.
			if (BrainApp.Accounts.All.SingleOrDefault(account => account.Id == brainInfo.AccountId) != null) {
				BrainApp.Sync.Start(brainInfo, false, false, null);
				return;
			}
			// With no signed-in account there is nothing to choose from, so an error is shown
			// instead of the dialog.
			if (BrainApp.Accounts.All.Count(account => account.IsSignedIn) == 0) {
				BrainApp.Ui.ShowError(Localization.GetText(Decode("", ""), 0, false), Localization.GetText(Decode("ÕñþÊÂÓ\u0095\u0091°¾´ð«\u0083²\u0099afeyjdZRS-)-:8", "Dy°#,0P$"), 1, false));
				return;
			}
			SelectAccountDialog dialog = new SelectAccountDialog(brainInfo.Id);
			dialog.Run(ParentWindow);
			// A null selection, for example a closed dialog, ends the method without syncing.
			if (dialog.SelectedAccount != null) {
				BrainApp.Accounts.SetOwnerAccount(brainInfo.Owner, dialog.SelectedAccount);
				if (IsBrainOpen) {
					((BrainView)ActiveView).Brains.SetAccount(brainInfo.Id, dialog.SelectedAccount.Id);
					// brainInfo is re-read from the view after the account change, so Start
					// receives the updated info.
					brainInfo = ((BrainView)ActiveView).Brains.CurrentInfo;
				}
				BrainApp.Sync.Start(brainInfo, false, false, null);
			}
		}
		private static string Decode(string encoded, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
