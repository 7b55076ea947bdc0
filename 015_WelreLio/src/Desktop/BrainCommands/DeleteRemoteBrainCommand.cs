/*
 * Deletes a brain from the server once the user confirms in a dialog. If IsBrainOwner is false,
 * ownership is checked again on a worker thread by fetching the brain's accessor list. The result
 * is then passed back to the application thread, which either takes the same delete path or shows
 * a message. DeleteBrain refreshes the brain list on success and otherwise shows the first error
 * the server returned.
 */
namespace WelreLio.Desktop.BrainCommands
{
	using System.Linq;

	using WelreLio.BrainModel;
	using WelreLio.Common;
	using WelreLio.Common.Api;
	using WelreLio.Common.Models;
	using WelreLio.Common.Models.Sharing;
	using WelreLio.Processing;

	[CommandName("Brain.DeleteRemoteBrain")]
	public class DeleteRemoteBrainCommand : BrainCommand
	{
		protected override void Execute(CommandContext context)
		{
			// The brain is captured once, so both delegates work on the brain selected when the
			// command started, whatever Brain returns later.
			BrainInfo brain = Brain;
			if (IsBrainOwner)
			{
				this.DeleteBrain(brain);
				return;
			}
			// The ownership check blocks on a network call, so it runs off the UI thread; the
			// dialog or message is shown back on the application thread.
			System.Threading.Tasks.Task.Run(delegate
			{
				bool isOwner = this.IsOwnedByUser(brain);
				Xwt.Application.ExecuteOnApplicationThread(delegate
				{
					if (isOwner)
					{
						this.DeleteBrain(brain);
						return;
					}
					App.Messages.Show(Strings.Get(DecodeString("¿jk}wx\u0008iQW'=5\u0015,\u0004\u0005\u001DTÕáûúøöÎßÖ´¢", "\a\u001C\n\u00176Q6'\u0019y'\u001E\u001C\u0016!z\u00065U70Xe\u001C$\r\u0002"), 0, false), Strings.Get(DecodeString("vP!+!2r'\u000F\u001D\u001D\u000BãÏæúËÇ\u009EöÚ¨¥½³\u0092\u009C\u009D\u0097\u0089j~RyBM\\Eo!:'0\u0012\u0002\n!\u0013ÇïýýëÃÿÑÖ\u00AD½µ\u0095¬\u0084\u0085\u009D", "Î{Y\u008E©"), 0, false));
				}, true);
			});
		}

		private bool IsOwnedByUser(BrainInfo brain)
		{
			// Result blocks this worker thread until the response arrives, and a failed response
			// counts as not owned.
			BrainResponse response = App.Brains.GetClient(brain.UserId).GetBrainAsync(brain.BrainId).Result;
			if (response.HasFailed())
			{
				return false;
			}
			// Round-tripping through JSON turns whatever BrainAccessors holds into a
			// List<BrainAccessor> that can be queried.
			string accessorsJson = Newtonsoft.Json.JsonConvert.SerializeObject(response.BrainAccessors);
			// SingleOrDefault yields null when the user is not listed, which makes the method
			// return false, and throws if the user appears more than once.
			BrainAccessor accessor = (from item in Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<BrainAccessor>>(accessorsJson)
				where item.AccessorId == brain.UserId
				select item).SingleOrDefault();
			return accessor != null && accessor.AccessType == AccessLevel.Owner;
		}

		private void DeleteBrain(BrainInfo brain)
		{
			DeleteBrainDialog dialog = new DeleteBrainDialog(brain.Name, true);
			// The delete request is sent only when the dialog result equals the localized string
			// looked up here; any other result does nothing.
			if (dialog.Run(MainWindow) == Strings.Get(DecodeString("ÁÿåìðÈ\u0083ðÞ®¬¤²", "b«Y\u001CV{Ü¾-R"), 0, false))
			{
				// This call runs on the UI thread and waits for the server's answer.
				DeleteBrainResponse response = App.Brains.GetClient(brain.UserId).DeleteBrain(brain.BrainId);
				if (response.Succeeded())
				{
					Workspace.BrainList.Refresh(false);
					return;
				}
				// The first entry of Errors is passed as the argument of the localized message.
				App.Messages.Show(Strings.Get(DecodeString("-\u0019\u0016\u0012êë½ÞÄÄÊÂØ\u0086¹³°\u008EÉº\u009C\u0088hn@|MHZP", "\u0004[,Ý]L]¢v+É"), 0, false), Strings.Get(DecodeString("ÞÈÉÃÙÚê\u008F·µ\u0085\u0093\u008B·\u008Eeb|7fFGYY'\u001E>\u001C:\n\u0008\0\u001EÐìýøêÀîÁÛ¨¦", "½Ã²f\"aqXà\u008Bâ"), new string[1]
				{
					response.Errors[0]
				}));
			}
		}

		public override bool CanExecute(CommandContext context)
		{
			if (HasBrain)
			{
				// Cloud brains pass because Execute checks ownership again; Synced brains need
				// IsBrainOwner, and any other location is refused.
				return Brain.Location == BrainLocation.Cloud || (Brain.Location == BrainLocation.Synced && IsBrainOwner);
			}
			return false;
		}

		public override bool RequiresOpenBrain => false;

		public override bool RequiresSelection => false;

		/// <summary>
		/// Each character is XORed with (c + 7i) % 255, where c is the sum of the first four key
		/// characters, so key needs at least four characters.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
