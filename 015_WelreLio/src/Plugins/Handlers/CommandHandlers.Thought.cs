/*
 * Command handlers that act on the active thought: opening its attachments, opening it in a new
 * tab or window, showing only its content in a new window, and opening its item folder. Attachment
 * opening starts in Execute, which opens a lone attachment directly, looks up an attachment named
 * in clipboard text, or else builds a choice menu. OpenUrl and OpenFile send every launch through
 * RunAfterConfirmation. All handlers read shared CommandHandler state such as ActiveThought,
 * CurrentBrain and Plex.
 */
using System;
using System.IO;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Core.Entities.Kinds;
using WelreLio.Model;
using WelreLio.Model.References;
using WelreLio.Model.Views;
using WelreLio.Model.Views.Security;
using Xwt;
namespace WelreLio.Plugins.Handlers
{
	[Command("Thought.OpenItemAttachment")]
	public class OpenItemAttachmentCommandHandler : CommandHandler
	{
		/// <summary>
		/// Static, so each multi-attachment Execute replaces the menu that every instance sees.
		/// </summary>
		public static OpenItemAttachmentMenu Menu
		{
			get;
			private set;
		}
		/// <summary>
		/// Passed on to the confirmation step by the single-attachment and menu paths, but not by
		/// the clipboard path.
		/// </summary>
		public AttachmentOpenSource OpenSource
		{
			get;
			set;
		}
		public override bool ShowInToolbar => false;
		/// <summary>
		/// Offered only when the active thought has at least one attachment.
		/// </summary>
		public override bool IsAvailable(CommandContext context)
		{
			return HasActiveThought && CurrentBrain.GetAttachments(ActiveThought.Id, ActiveThought.Kind).Count > 0;
		}
		protected override void Execute(CommandContext context)
		{
			var list = CurrentBrain.GetAttachments(ActiveThought.Id, ActiveThought.Kind);
			// Execute fetches the list again, so it must also handle an empty list.
			if (list.Count == 0)
			{
				return;
			}
			// With exactly one attachment no menu is shown: an Html attachment opens its Url, and
			// any other type opens its FilePath.
			if (list.Count == 1)
			{
				if (list[0].Type == ThoughtAttachmentTypeEnum.Html)
				{
					OpenUrl(list[0].Url, OpenSource);
					return;
				}
				OpenFile(list[0].FilePath, OpenSource);
				return;
			}
			var text = "";
			// When the clipboard holds text, the method returns after this block whether or not a
			// match is found, so the menu is never shown in that case.
			if (DataTransfer.Data.TryGetText(DataTransfer.TextFormat, out text))
			{
				string prefix = ReferenceFormat.Prefix + ReferenceKind.Attachment.ToString() + Decode("y", "");
				// Each id is compared with the text after the first occurrence of prefix; for a
				// 6-character prefix at index 2, that is Substring(8). The search covers the home
				// thought's attachments, not only the active thought's.
				ThoughtAttachment attachment = CurrentBrain.QueryAttachments(((BrainEntity)CurrentBrain.HomeThought).Id, EntityKind.Thought, false, false).Item.FirstOrDefault((ThoughtAttachment item) => item.Id.ToString() == text.Substring(text.IndexOf(prefix) + prefix.Length));
				if (attachment != null)
				{
					if (attachment.Type == ThoughtAttachmentTypeEnum.Html)
					{
						// A match opens through Launcher directly and skips RunAfterConfirmation.
						Launcher.OpenUrl(attachment.Url, true);
					}
					else
					{
						Launcher.OpenPath(attachment.FilePath);
					}
				}
				return;
			}
			// The menu callback applies the same Html-or-file rule as the single-attachment path,
			// with confirmation.
			Menu = new OpenItemAttachmentMenu(CurrentBrain, View, new BelleRen(ActiveThought, ThoughtRelation.None), delegate(ThoughtAttachment selected)
			{
				if (selected.Type == ThoughtAttachmentTypeEnum.Html)
				{
					OpenUrl(selected.Url, OpenSource);
				}
				else
				{
					OpenFile(selected.FilePath, OpenSource);
				}
			}, list, PlatformServices.MenuStyle.Default, false, 0);
			// Placement order: the clicked node first, then the node whose entity id matches the
			// active thought, then the pointer. FitToScreen runs after placement so that the final
			// position is kept on screen.
			ThoughtNode activeNode = Plex.Nodes?.FirstOrDefault((ThoughtNode node) => ((BrainEntity)node.Entity).Id == (ActiveThought as ThoughtEntity)?.Id);
			if (Plex.ClickedNode != null)
			{
				Menu.PositionNear(View, Plex.ClickedNode);
			}
			else if (activeNode != null)
			{
				Menu.PositionAtNode(View, activeNode);
			}
			else
			{
				Menu.PositionAtPointer();
			}
			Menu.FitToScreen(MainWindow.Screen);
			Menu.Show();
		}
		private static void RunAfterConfirmation(AttachmentOpenSource source, Action action)
		{
			// Confirmation is asked only when a plex exists and the setting is on. Otherwise the
			// action runs at once.
			if (Plex != null && App.Settings.ConfirmOpeningAttachments)
			{
				Plex.ConfirmOpenAttachment(ActiveThought.Id, source, delegate
				{
					// After confirmation, the action runs through Launcher.Delay instead of inside
					// the confirmation callback.
					Launcher.Delay(5, delegate
					{
						action();
						return false;
					});
				});
			}
			else
			{
				action();
			}
		}
		public static void OpenUrl(string url, AttachmentOpenSource source)
		{
			RunAfterConfirmation(source, delegate
			{
				Launcher.OpenUrl(url, true);
			});
		}
		public static void OpenFile(string path, AttachmentOpenSource source)
		{
			RunAfterConfirmation(source, delegate
			{
				Launcher.OpenPath(path);
			});
		}
		private static string Decode(string value, string key)
		{
			// The base is the sum of the key's first four characters. Each character is XORed with
			// (base + i*7) % 255; for base 10 and i = 2, the mask is 24.
			char val = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (val + i * 7) % 255);
			}
			return new string(array);
		}
	}
	[Command("Thought.OpenInNewTab")]
	public class OpenInNewTabCommandHandler : CommandHandler
	{
		public override bool CanExecute(CommandContext context) => HasNavigableThought;
		protected override void Execute(CommandContext context)
		{
			// The id is read before the tab opens. It is then activated in the new tab's
			// navigator, and that view is brought to the front.
			Guid id = ActiveThought.Id;
			BrainTab tab = App.CurrentWindow.OpenTab(CurrentBrain.Session, null, CurrentBrain.Session.Preferences.DefaultViewMode, false);
			((BrainView)tab.Content).Plex.Navigator.Activate(id, true, null);
			((BrainView)tab.Content).BringToFront();
		}
	}
	[Command("Thought.OpenInNewWindow")]
	public class OpenInNewWindowCommandHandler : CommandHandler
	{
		public override bool CanExecute(CommandContext context) => HasNavigableThought;
		protected override void Execute(CommandContext context)
		{
			Guid id = ActiveThought.Id;
			App.OpenWindow(CurrentBrain.Session, id, null);
		}
	}
	[Command("Thought.OpenContentInNewWindow")]
	public class OpenContentInNewWindowCommandHandler : CommandHandler
	{
		public override bool CanExecute(CommandContext context) => HasNavigableThought;
		protected override void Execute(CommandContext context)
		{
			Guid id = ActiveThought.Id;
			Rectangle rectangle = PlatformServices.Geometry.GetScreenBounds(App.CurrentWindow.MainView.ContentPanel);
			// If the content panel is under 100 in either dimension, the main view's bounds are
			// inset by 30 on each side, so 800x600 at (0,0) becomes 740x540 at (30,30).
			if (rectangle.Width < 100.0 || rectangle.Height < 100.0)
			{
				rectangle = PlatformServices.Geometry.GetScreenBounds(App.CurrentWindow.MainView);
				rectangle.X += 30.0;
				rectangle.Y += 30.0;
				rectangle.Width -= 60.0;
				rectangle.Height -= 60.0;
			}
			// Height grows by 75 on macOS or 86 elsewhere, and Y moves up by the same amount.
			// Everything then shifts 30 right and down: 540 high at Y 30 becomes 626 high at Y
			// -26.
			int num = (SystemInfo.IsMacOS ? 75 : 86);
			rectangle.Height += num;
			rectangle.Y -= num;
			rectangle.X += 30.0;
			rectangle.Y += 30.0;
			App.OpenWindow(CurrentBrain.Session, id, rectangle).MainView.ShowContentOnly();
		}
	}
	[Command("Thought.OpenItemFolder")]
	public class OpenItemFolderCommandHandler : CommandHandler
	{
		/// <summary>
		/// Requires an item folder and file-system support.
		/// </summary>
		public override bool CanExecute(CommandContext context) => HasItemFolder && PlatformServices.SupportsFileSystem;
		protected override void Execute(CommandContext context)
		{
			OpenItemFolder(CurrentBrain, ActiveThought.Id);
		}
		public override string GetText(CommandContext context)
		{
			if (!HasActiveThought)
			{
				return string.Format(Localization.GetText(TextKey, 0, false), Localization.GetText(Decode("", "dl¡W"), 0, false));
			}
			// The label depends on whether the active entity's kind is Thought. Format index 1 is
			// used here, and index 0 is used when there is no active thought.
			bool flag = ActiveThought.Kind == EntityKind.Thought;
			return string.Format(Localization.GetText(TextKey, 1, false), flag ? Localization.GetText(Decode("&\u0017\nóæéð²÷ÂÞÍØ®¹", "\u0096ò±0\u008A×Ñ"), 0, false) : Localization.GetText(Decode("xY090?:H!\u001D\u0015é", ""), 0, false));
		}
		public override string GetToolTip(CommandContext context)
		{
			if (!HasActiveThought)
			{
				return string.Format(Localization.GetText(TextKey, 2, false), Localization.GetText(Decode("\u000B('(\u0003\u000E\u0015Y1çæöùÕ", "Ê\u0017A#Üëzuú¾I"), 0, false));
			}
			bool flag = ActiveThought.Kind == EntityKind.Thought;
			return string.Format(Localization.GetText(TextKey, 2, false), flag ? Localization.GetText(Decode("", ""), 0, false) : Localization.GetText(Decode("^\u007FR[NQXj\u0007;7\u000B", ""), 0, false));
		}
		public override string ImageName => base.ImageName + Decode("pP.#';;", "Ùõ\u008BÖÁøTkýÑ");
		public static void OpenItemFolder(Brain brain, Guid id)
		{
			string text = brain.GetItemFolderPath(id);
			// A missing folder is created first, so Launcher always receives an existing path.
			if (!Directory.Exists(text))
			{
				Directory.CreateDirectory(text);
			}
			Launcher.OpenPath(text);
		}
		private static string Decode(string value, string key)
		{
			// Same character transform as in OpenItemAttachmentCommandHandler.
			char val = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (val + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
