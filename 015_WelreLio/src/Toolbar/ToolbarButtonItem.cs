/*
 * Wraps a ToolbarItem in a ToolbarImageButton whose behaviour depends on the item's kind. Command
 * buttons run their command, menu buttons pop up a freshly built menu, and the other kinds attach
 * a volume popup, view options, a dropdown, or a sign-in or upgrade action. The constructor builds
 * the button through CreateButton, which loads the icon, records the tooltip label and gathers
 * numbered animation frames; it then applies the item's style string and calls Refresh. Refresh
 * derives sensitivity, visibility and toggle state from a new CommandState each time, and does
 * nothing while the item is hidden. Literal text is produced at runtime by DecodeString.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio.Commands;
using WelreLio.Core.Logging;
using WelreLio.Localizations;
using WelreLio.Media.Playback;
using WelreLio.Desktop;
using WelreLio.Desktop.Controls;
using WelreLio.Desktop.Menus;
using WelreLio.Toolbar.Commands;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Toolbar
{
	public class ToolbarButtonItem
	{
		/// <summary>
		/// Set by CreateButton and later passed through TextLocalizer.Translate in UpdateTooltip,
		/// ahead of the item description.
		/// </summary>
		private string tooltipLabel;

		private static readonly ILogger Log = LogManager.GetLogger(DecodeString("ì×£\u008F¦º\u008B\u0087Þ³\u009Buf`tR\u0007dXQ).2(#\u001D\u001B\u0002\u0012êÂüÿÏ", "¡®sô§¿\u0017¶¬É"));

		private bool isVisible;

		protected virtual string IconFolder
		{
			get
			{
				return DecodeString("ÑãüöÃÉÝ", "\u0002ç£÷³");
			}
		}

		public ToolbarItem Item
		{
			get;
			private set;
		}

		public ToolbarImageButton ToolbarButton
		{
			get;
			private set;
		}

		public bool IsVisible
		{
			get
			{
				return isVisible;
			}
			set
			{
				// Returning on an unchanged value keeps repeated assignments from re-running
				// Refresh.
				if (value == isVisible)
				{
					return;
				}
				isVisible = value;
				if (!isVisible)
				{
					if (ToolbarButton != null)
					{
						ToolbarButton.Visible = false;
					}
				}
				else
				{
					if (ToolbarButton != null)
					{
						ToolbarButton.Visible = true;
					}
					// Refresh returns early while hidden, so any state changes made meanwhile are
					// applied here, once the item is shown again.
					Refresh();
				}
			}
		}

		/// <summary>
		/// Unknown names are ignored. Margin values go through int.Parse, so a non-integer value
		/// throws FormatException out of the constructor.
		/// </summary>
		private void ApplyStyle(string name, string value)
		{
			if (name == "margin-left")
			{
				ToolbarButton.MarginLeft = int.Parse(value);
			}
			else if (name == "margin-right")
			{
				ToolbarButton.MarginRight = int.Parse(value);
			}
			else if (name == "button-style")
			{
				if (value == DecodeString("LP!*8>", "úº+WÈ¸\u0019\u00A0ÅÀ¸ç*é"))
				{
					ToolbarButton.IsToggle = true;
				}
				else
				{
					if (value == DecodeString("ÙÞ¬¼", ""))
					{
						ToolbarButton.IsFlat = true;
					}
				}
			}
		}

		public ToolbarButtonItem(ToolbarItem item)
		{
			// This runs before Item and ToolbarButton are set. The setter's Refresh call therefore
			// reaches the Item == null check and returns without touching the button.
			IsVisible = true;
			Item = item;
			// This single state is captured by the Clicked handler below, so every click executes
			// the command with the state built at construction.
			CommandState state = new CommandState(DesktopSession.Current);
			if (item.Kind == ToolbarItemKind.Command)
			{
				try
				{
					ToolbarButton = CreateButton(GetIconPath(item.Command.IconName), DecodeString("Ïü÷ÌÉÁÒ\u0093", "\u008DA=\u0080") + item.Command.IconName);
				}
				catch (InvalidOperationException)
				{
					throw new Exception(DecodeString("É\u0098\u0090ãîÑö\u001C¨\u008B¬Àót>?39°\u0083\u00AEÚ¨\u001B<+t$\u0013<}Â®Õ\u008A¤ôêú\u00079¯\u009EÙÎåÌÑ¾¨£wÔÐí÷õ", "\u0087ìþ°ÈÇü²À¯Ð") + item.Command.IconName);
				}
				ToolbarButton.Clicked += delegate
				{
					item.Command.Execute(state);
				};
				ToolbarButton.Sensitive = item.Command.CanExecute(state);
			}
			else if (item.Kind == ToolbarItemKind.Menu)
			{
				ToolbarButton = CreateButton(GetIconPath(item.IconName), DecodeString("CprV\u0004", "") + item.IconName);
				ToolbarButton.Clicked += delegate
				{
					Menu menu = MenuBuilder.CreateMenu();
					MenuBuilder.Populate(null, menu, item.MenuItems, ToolbarButton.ParentWindow as MainWindow, true, true);
					PopupMenuHelper.ShowBelow(menu, ToolbarButton);
				};
			}
			else if (item.Kind == ToolbarItemKind.Volume)
			{
				ToolbarButton = CreateButton(GetIconPath(item.IconName), DecodeString("bGB[\\*/|", "") + item.IconName);
				AttachVolumePopup(ToolbarButton);
			}
			else if (item.Kind == ToolbarItemKind.ViewOptions)
			{
				ToolbarButton = CreateButton(GetIconPath(item.IconName), DecodeString("0\u0015ìåîøù\u008A", ")ÐzþXó8") + item.IconName);
				ViewOptionsMenu.Attach(ToolbarButton);
			}
			else if (item.Kind == ToolbarItemKind.DropDown)
			{
				ToolbarButton = CreateButton(GetIconPath(item.IconName), DecodeString("´\u0091k`uuF\u0007", "¨gM\u009A2") + item.IconName);
				DropDownMenu.Attach(ToolbarButton, item.MenuItems);
			}
			else if (item.Kind == ToolbarItemKind.Account || item.Kind == ToolbarItemKind.Upgrade)
			{
				ToolbarButton = CreateButton(GetIconPath(item.IconName), DecodeString("Æãþ÷ÀÆË\u0098", "þ¬³&I\u009C") + item.IconName);
				ToolbarButton.Clicked += delegate
				{
					// Clicks are ignored while the main window has a dialog showing. Each allowed
					// click builds its own CommandState.
					if (MainWindow.Instance.ActiveDialog != null && MainWindow.Instance.ActiveDialog.IsShowing)
					{
						return;
					}
					if (item.Kind == ToolbarItemKind.Account)
					{
						new SignInCommand().Execute(new CommandState(DesktopSession.Current));
					}
					else
					{
						new UpgradeCommand().Execute(new CommandState(DesktopSession.Current));
					}
				};
			}
			// ToolbarButton stays null when the kind matches none of the branches above, and then
			// no styling or refresh happens.
			if (ToolbarButton != null)
			{
				// Both margins default to 1 before the style string can override them.
				ToolbarButton.MarginLeft = (ToolbarButton.MarginRight = 1.0);
				if (item.Style != null)
				{
					// For example, "margin-left: 4; margin-right:2" yields two pairs that are
					// trimmed to ("margin-left","4") and ("margin-right","2"). Entries without
					// exactly one colon are skipped.
					string[] array = item.Style.Split(new char[]
					{
						';'
					});
					for (int i = 0; i < array.Length; i++)
					{
						string[] array2 = array[i].Split(new char[]
						{
							':'
						});
						if (array2.Length == 2)
						{
							string text = array2[0].Trim();
							string text2 = array2[1].Trim();
							ApplyStyle(text, text2);
						}
					}
				}
				Refresh();
				// This handler is added after any kind-specific Clicked handler, so it runs after
				// that action. The refresh then updates IsActive to the new IsChecked result.
				if (ToolbarButton.IsToggle)
				{
					ToolbarButton.Clicked += delegate
					{
						Refresh();
					};
				}
			}
		}

		public void UpdateSensitivity()
		{
			// Only valid for items that carry a Command, because Item.Command is dereferenced
			// without a check.
			ToolbarButton.Sensitive = Item.Command.CanExecute(new CommandState(DesktopSession.Current));
		}

		public void Refresh()
		{
			if (!IsVisible || Item == null)
			{
				return;
			}
			CommandState state = new CommandState(DesktopSession.Current);
			// Sensitivity is chosen per kind. Menu items default to enabled when no EnabledCheck
			// is given, and any kind not listed is made insensitive.
			if (Item.Kind == ToolbarItemKind.Command)
			{
				ToolbarButton.Sensitive = Item.Command.CanExecute(state);
			}
			else if (Item.Kind == ToolbarItemKind.Menu)
			{
				ToolbarButton.Sensitive = Item.EnabledCheck != null ? Item.EnabledCheck.IsEnabled(ToolbarButton.ParentWindow as MainWindow) : true;
			}
			else if (Item.Kind == ToolbarItemKind.ViewOptions || Item.Kind == ToolbarItemKind.Volume || Item.Kind == ToolbarItemKind.Account || Item.Kind == ToolbarItemKind.Upgrade)
			{
				ToolbarButton.Sensitive = true;
			}
			else
			{
				ToolbarButton.Sensitive = false;
			}
			if (Item.Command != null)
			{
				// For items with a command, IsAvailable decides visibility here, independently of
				// the IsVisible flag.
				ToolbarButton.Visible = Item.Command.IsAvailable(state);
				if (ToolbarButton.IsToggle)
				{
					bool flag = Item.Command.IsChecked(state);
					// IsActive is only written when it differs from the command's checked state,
					// so unchanged refreshes leave it alone.
					if (flag != ToolbarButton.IsActive)
					{
						ToolbarButton.IsActive = flag;
					}
				}
			}
			UpdateTooltip();
		}

		internal void UpdateTooltip()
		{
			if (ToolbarButton == null)
			{
				return;
			}
			// Without a description the tooltip is just the translated label.
			string text = "";
			string description = Item.Description;
			if (!string.IsNullOrEmpty(description))
			{
				text = DecodeString("j⁂x", "") + description;
			}
			ToolbarButton.TooltipText = TextLocalizer.Translate(tooltipLabel, 0, false) + text;
		}

		private ToolbarImageButton CreateButton(string iconPath, string label)
		{
			tooltipLabel = label;
			Image image = null;
			// Times the icon load. A load that takes longer than 20 ms is logged with its path and
			// elapsed milliseconds.
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			try
			{
				image = ImageResources.Load(iconPath, true);
			}
			catch (InvalidOperationException)
			{
				throw new Exception(DecodeString("ÅëøôúÂ\u008DÀÔâ¥¿¶ºÅ\u0085\u009E\u009Bel0qqW\u000C", "") + iconPath);
			}
			if (stopwatch.ElapsedMilliseconds > 20L)
			{
				string text = DecodeString("7íèôþðÌÂÔ\u009A³\u00AD¼¹¨\u0096\u0088\u0097Ù", "ÒñÜÙ\u00991\u0099´Ùp") + iconPath + DecodeString("\u008CÚÉá¼®½´\u008A\u008CÒ\u0098!d`xz\u0004_[T%in", "") + stopwatch.ElapsedMilliseconds.ToString() + DecodeString("d&!w", "r8NK\u0016\u008FäLÙN");
				Log.Write(LogMessage.Format(text, Array.Empty<object>()), 86);
			}
			ToolbarImageButton button = new ToolbarImageButton(image);
			// Each dimension gets 4 units of padding, so a 16x16 image gives a 20x20 request.
			button.WidthRequest = image.Width + 4.0;
			button.HeightRequest = image.Height + 4.0;
			// Paths with this four-character suffix are checked for numbered sibling frames,
			// starting at 0 and stopping at the first missing one. If frames 0, 1 and 2 exist, num
			// ends at 3 and the duration is 3 * 0.033 = 0.099.
			if (iconPath.EndsWith(DecodeString("ï¸¡±", "Nû<;Ç\u000EA\t>|")))
			{
				string text2 = iconPath.Substring(0, iconPath.Length - 4);
				List<string> list = new List<string>();
				int num = 0;
				while (ImageResources.Exists(text2 + DecodeString("\u009E", "Ð\\;Ké\u000C\u000BsÂ\u008E,") + num.ToString() + DecodeString("\u009EÇÐ¢", "")))
				{
					list.Add(text2 + DecodeString(":", "×\u0010¿o\u001CùSY\\8%TmD") + num.ToString() + DecodeString("\u0080ÅÒ¤", "3\u0099®3õ2Áb»_\u0019"));
					num++;
				}
				if (list.Count > 0)
				{
					button.SetAnimationFrames(list.ToArray(), (double)num * 0.033);
				}
			}
			return button;
		}

		private string GetIconPath(string iconName)
		{
			return string.Format(DecodeString("", ""), IconFolder, iconName);
		}

		private static void AttachVolumePopup(ToolbarImageButton button)
		{
			// The popup reference is shared by all clicks through the closure, so a click while it
			// is showing does nothing.
			VolumePopup popup = null;
			button.Clicked += delegate
			{
				if (popup != null && popup.IsShowing)
				{
					return;
				}
				// The settings default is used only when no media player exists.
				float volume = DesktopPlatform.Settings.DefaultVolume;
				if (MainWindow.MediaPlayer != null)
				{
					volume = MainWindow.MediaPlayer.Volume;
				}
				float num = VolumeScale.ToSlider(volume);
				// The callback maps each slider value back to a volume and applies it to whichever
				// player exists at that moment. Without a player the change is dropped.
				popup = new VolumePopup(button, num, delegate(double value)
				{
					MediaPlayer player = MainWindow.MediaPlayer;
					float value2 = VolumeScale.FromSlider(value);
					if (player != null)
					{
						player.SetVolume(value2);
					}
				});
				Point pos = DesktopPlatform.Screen.GetScreenLocation(button);
				// The popup is placed directly below the button by adding the button's height to
				// its screen position.
				pos.Y += button.ScreenBounds.Height;
				popup.Location = pos;
				popup.Show();
			};
		}

		private static string DecodeString(string text, string key)
		{
			// The seed is the char sum of the key's first four characters. Each character is XORed
			// with (seed + 7i) % 255; with a seed of 100, index 0 uses 100 and index 3 uses 121.
			// Applying the same key twice restores the input.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
