/*
 * Defines view-menu commands, each pairing a CanExecute test on the selected thought, drawer state
 * or client connection with an InternalExecute that acts on it. The commands open the active
 * thought in the web client, remember a forgotten thought, set or clear a dynamic wallpaper
 * through a file dialog, show history and properties frames, and swap a thought's name and label.
 * They read shared members such as SelectedThought, Client, DB and the static
 * ThoughtPropertiesCFrame.Current. InternalExecute mostly skips the null checks CanExecute made,
 * so it relies on CanExecute having passed first.
 */
using System;
using System.IO;
using System.Linq;
using SkiaSharp;
using WelreLio;
using WelreLio.Sys;
using WelreLio.Desktop;
using WelreLio.Potiron;
using WelreLio.Desktop.Thoughtful;
using WelreLio.Data.Client;
using WelreLio.Bl;

using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Menus
{
	#region Open

	/// <summary>
	/// Opens the active thought in the browser when it has a web-client link whose account is the
	/// default one; other accounts only produce an error log.
	/// </summary>
	[Spec("Thought.OpenThoughtInWebClient")]
	public  class OpenThoughtInWebClientViewMenuSpecification : MenuSpecification
	{
		/// <summary>
		/// Static, so every instance shares one logger; its name comes from Decode.
		/// </summary>
		private static readonly ILogger logger = Log.GetLogger(Decode("ïª¬\u0092¥¿\u008C\u0082Ý¾gz{cqU\u0002pU,%.89\u0017E=\tåéÚýóÖÍÙÌö¨\u009A±¹¡\u0085\u0099\u0092\u0090rN{vOH^S", "\u001EçEp9ësó"));
		
		/// <summary>
		/// All three conditions short-circuit in order, so the lookup of the web-client link runs
		/// only when connected and in normal mode.
		/// </summary>
		public override bool CanExecute(ActionInstance action)
		{
			return ViewMenuSpecification.IsConnectedToWebClientAccount && 
				Globals.CurrentMode == ActionInstanceMode.Normal && 
				GetBelleRen(ViewMenuSpecification.Host.ActiveThoughtId.Value) != null;
		}
		
		protected override void InternalExecute(ActionInstance action)
		{
			BelleRen selected = GetBelleRen(ViewMenuSpecification.Host.ActiveThoughtId.Value);
			// Single throws if no account, or more than one account, matches the link's AccountId.
			Account account = App.WebClient.GetAccounts().Single(a => a.Id == selected.AccountId);
			// Only the default account builds a URL; any other account falls through to the error
			// log with code 27.
			if (account.Id == Account.DefaultAccountId)
			{
				// The URL joins the web-client base, a decoded path segment, the user id, a second
				// decoded segment and the current brain id.
				WebUtils.GoTo(Account.WebClientUrl + Decode("", "!\u0008\u0085B¬Ý¥p©=¨0") + Globals.UserId.ToString() + Decode("¢àóÍÜ×ßÊ¶ã", "õ¸íð") + ViewMenuSpecification.Client.Brain.Id.ToString(), true);
				return;
			}
			logger.Error(LogMessage.Format(Decode("ÙÐáµ·\u007Fzrod{", "dðd¡\u0007\u0019<") + account.Name, Array.Empty<object>()), 27);
		}
		
		#region Helper
		
		/// <summary>
		/// Returns null for the empty-thought id without querying. Otherwise SingleOrDefault gives
		/// null when no link exists and throws if two links share the thought id.
		/// </summary>
		private BelleRen GetBelleRen(Guid thoughtId)
		{
			if (thoughtId == BelleRen.EmptyThoughtId) 
				return null;
			
			return App.WebClient.BelleRens.SingleOrDefault(tl => tl.ThoughtId == thoughtId);
		}
		
		#endregion

        /// <summary>
        /// The seed is the sum of the key's first four characters, and each output char is the
        /// input XORed with (seed + 7 * index) % 255. A key shorter than four characters throws.
        /// With a seed of 100, index 0 is XORed with 100 and index 1 with 107. Applying it twice
        /// with the same key restores the text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The sum is truncated to a 16-bit char before it is used as the seed.
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)num + i * 7) % 255);
            }
            return new string(array);
        }
	}
	
	#endregion

	#region Thought

	/// <summary>
	/// Restores a forgotten thought, which the code recognises by a non-null ForgottenDateTime.
	/// </summary>
	[Spec("Thought.RememberThought")]
	public class RememberThoughtMenuSpecification : ViewMenuSpecification
	{
		public override bool CanExecute(ActionInstance action)
		{
			// Adds a field check for the selected thought's type and id on top of CanBePerformed.
			return CanBePerformed(action) && MainWindow.Fields.IsChecked(SelectedThought.Type, SelectedThought.Id);
		}

		public override bool CanBePerformed(ActionInstance action)
		{
			// A hidden drawer rules the command out before any client lookup.
			if (! IsDrawerVisible)
				return false;
			var thoughtData = Client.GetEntry(SelectedThought.Id).Thought;
			if (thoughtData == null)
				return false;
			return thoughtData.ForgottenDateTime != null;
		}

		public override string GetCaption(ActionInstance action)
		{
			// The localization key is a decoded prefix followed by SpecId. The thought's name
			// fills the placeholder, or an empty string when nothing is selected.
			return Localization.GetText(Decode("o\\W,)!2s", "hçöäçÝc") + SpecId, new string[] { SelectedThought == null ? "" : SelectedThought.Name });
		}

		protected override void InternalExecute(ActionInstance action)
		{
			Client.RememberThought(SelectedThought.Id);
			// The forgotten list is refreshed only if it exists, so it drops the thought just
			// remembered.
			if (Client.ForgottenThoughts != null)
				Client.ForgottenThoughts.Refresh();
		}

        private static string Decode(string text, string key)
        {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)num + i * 7) % 255);
            }
            return new string(array);
        }
	}


	/// <summary>
	/// Shared base for the wallpaper commands. CanExecute checks the global editing permission,
	/// then the thought's editability, then that it is a plain thought in a visible drawer.
	/// </summary>
	public abstract class DynamicWallpaperMenuSpecification : ViewMenuSpecification
	{
		public override bool CanExecute(ActionInstance action)
		{
			return App.IsEditingAllowed && IsEditable && CanBePerformed(action);
		}
		
		public override bool CanBePerformed(ActionInstance action)
		{
			return IsDrawerVisible && (SelectedThought as ThoughtData).Kind == ObjectKind.Thought;
		}

		/// <summary>
		/// True only when the thought is found and its DynamicWallpaper string is non-empty; the
		/// remove command uses this test.
		/// </summary>
		protected bool DynamicWallpaperIsSet()
		{
			var thoughtData = Client.GetThoughts().Get(SelectedThought.Id);

			return thoughtData != null && !string.IsNullOrEmpty(thoughtData.DynamicWallpaper);
		}

        private static string Decode(string text, string key)
        {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)num + i * 7) % 255);
            }
            return new string(array);
        }

		/// <summary>
		/// Protected and static, so both wallpaper subclasses log through this one instance.
		/// </summary>
		protected static readonly ILogger logger = Log.GetLogger(Decode("\u0084¿»§\u009E\u0092\u0093l'TrmNX\\Jo\u000B ;0\u0005\u0005\u0016\n®Ã÷ûýÎÃÒïÞª¡¤º\u0092\u008C\u0082´\u0091k`uuFkQD[", "1ç×ßÅÅz\u001Cþ"));
	}

	[Spec("Thought.SetDynamicWallpaper")]
	public class SetDynamicWallpaperThoughtMenuSpecification : DynamicWallpaperMenuSpecification
	{
		protected override void InternalExecute(ActionInstance action)
		{
			// The thought record is fetched before the dialog opens, and its Id is the one passed
			// to SetFavorite.
			var thoughtId = SelectedThought.Id;
			var selectedDb = Client.GetThoughts().Get(thoughtId);
			var fd = new OpenFileDialog(Localization.GetText(Decode("lacybqa`xS", "\\\u000FX¿ky Ê\u0019?"), 0, false));
			DialogHelper.Prepare();
			// Starts browsing in the folder remembered from the last successful pick.
			fd.CurrentFolder = App.Settings.DynamicWallpaperFolder;
			FileDialogFilter filter;

			// The filter's name and patterns differ between Windows and other platforms.
			if (Io.IsMsWindows)
			{
				filter = new FileDialogFilter(Decode("ñÒ§ª±¨", "Ê±\u000C0ëb:"), Decode(",=3", ""), Decode("fc\u007FF", "Û:\u0086o\u00A05I"), Decode("¯\u0088\u008A", "UµÉ\u000B\u008Aqä\u0080ë'"));
			}
			else
			{
				filter = new FileDialogFilter(Decode("ÄùúÅÌÃ", "\u001A\u00ADÒòÄ\u00AD%"), Decode("ne8)\u0007", ""), Decode("BA\u001C\ráì", "¡±0äæ>òÎ6J\u0081]"), Decode("&\u0088\u0018\u001bø<m º§œ±Í´|\u00AD", "*î\u000C>¬:"));
			}
			fd.Filters.Add(filter);
			fd.ActiveFilter = filter;
			// A cancelled dialog or an empty file name changes nothing, neither the wallpaper nor
			// the remembered folder.
			if (fd.Run() && !string.IsNullOrEmpty(fd.FileName))
			{
				Client.SetFavorite(selectedDb.Id, fd.FileName);
				// Stores the chosen file's parent directory so the next dialog opens there.
				App.Settings.DynamicWallpaperFolder = System.IO.Directory.GetParent(fd.FileName).FullName;
			}
		}

        private static string Decode(string text, string key)
        {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)num + i * 7) % 255);
            }
            return new string(array);
        }
	}

	[Spec("Thought.RemoveDynamicWallpaper")]
	public class RemoveDynamicWallpaperThoughtMenuSpecification : DynamicWallpaperMenuSpecification
	{
		/// <summary>
		/// Offered only when a wallpaper is already set, on top of the base conditions.
		/// </summary>
		public override bool CanBePerformed(ActionInstance action)
		{
			return base.CanBePerformed(action) && DynamicWallpaperIsSet();
		}

		protected override void InternalExecute(ActionInstance action)
		{
			// Passing null as the file clears the stored wallpaper.
			Client.SetFavorite(SelectedThought.Id, null);
		}
	}
	
	/// <summary>
	/// Opens a history frame for the selected item, or a message frame when nothing is selected.
	/// </summary>
	[Spec("Thought.ShowThoughtHistory")]
	public class ShowThoughtHistoryMenuSpecification : ViewMenuSpecification
	{
		public override bool CanExecute(ActionInstance action)
		{
			return IsDrawerVisible;
		}

		protected override void InternalExecute(ActionInstance action)
		{
			// The complexes panel is hidden before the frame is built and shown.
			MainWindow.ShowOrHideComplexesPanel(false);
			var f = new ThoughtHistoryCFrame(DbPanel, Client, DB.TopologyGraph.Id, HistoryKind.Thought);
			var model = DB.Selected;
			if (model != null)
				f.SetModel(DbPanel, model);
            else
				f.SetMessage();
			// The frame is sized to the host screen before Show, for both the model and the
			// message case.
			f.CalculateToSize(Host.Screen);
            f.Show();
		}
	}
	
	[Spec("Thought.ShowThoughtProperties")]
	public class ShowThoughtPropertiesMenuSpecification : ViewMenuSpecification
	{
		public override bool CanExecute(ActionInstance action)
		{
			return IsDrawerVisible;
		}

		public override string Name
		{
			get
			{
				return Decode("æéñ·è", "vûzä");
			}
		}
		protected override void InternalExecute(ActionInstance action)
		{
			// Only one properties frame may be open; a second invocation does nothing.
			if (ThoughtPropertiesCFrame.Current != null)
				return;
			bool isEditable = false;
			var port = DB.Selected;
			if (port != null)
			{
				// The frame is editable only when an item is selected and its access mode is
				// Editable; with no selection it stays read-only.
				isEditable = DB.GetAccessMode(port.Attributes) == AccessMode.Editable;
			}
			var f = new ThoughtPropertiesCFrame(DbPanel, Client, DB.TopologyGraph.Id, isEditable);
			if (port != null)
				f.SetModel(DbPanel, port);
            else
				f.SetMessage();
			f.CalculateToSize(Host.Screen);
            f.Show();
		}

        private static string Decode(string text, string key)
        {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)num + i * 7) % 255);
            }
            return new string(array);
        }
	}
	
	[Spec("Thought.SwitchNameAndLabel")]
	public class SwitchNameAndLabelViewMenuSpecification : ViewMenuSpecification
	{
		/// <summary>
		/// While a properties frame is open it decides. Otherwise the thought must be editable,
		/// have a non-empty label, and both name and label must yield non-blank text from
		/// Os.GetLabelFrom.
		/// </summary>
		public override bool CanExecute(ActionInstance action)
		{

			if (ThoughtPropertiesCFrame.Current != null && IsEditable)
				return ThoughtPropertiesCFrame.Current.SwitchNameAndLabelIsPossible;
			if (IsDrawerVisible && IsEditable)
			{
				ThoughtData td = (ThoughtData)SelectedThought;
				if (string.IsNullOrEmpty(td.Label)) return false;
				return Os.GetLabelFrom(td.Name).Trim().Length > 0 && Os.GetLabelFrom(td.Label).Trim().Length > 0;
			}
			return false;
		}

		protected override void InternalExecute(ActionInstance action)
		{
			// An open properties frame performs the swap itself, so its unsaved edits are used
			// instead of the stored thought.
			if (ThoughtPropertiesCFrame.Current != null)
			{
				ThoughtPropertiesCFrame.Current.SwitchNameAndLabel();
				return;
			}
			ThoughtData td = (ThoughtData)SelectedThought;
			string name = td.Name;
			string label = td.Label;
			// Replace removes every occurrence of the extracted text. For name "BAB", extracted
			// "B" and label "C", newName is "A" and the new name becomes "AC".
			string aname = Os.GetLabelFrom(name);
			var newName = string.Empty;
			if (aname.Length > 0)
			{
				newName = name.Replace(aname, "");
			}
			ThoughtPropertiesCFrame.SwapNameAndLabel(Client, td.Id, td.Kind, newName + label, name, aname);
			// The extracted text is passed to MarkAsToCheck with the thought's id after the swap.
			Client.MarkAsToCheck(aname, td.Id);
		}
	}
	#endregion
}
