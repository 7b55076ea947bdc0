/*
 * Builds and maintains one toolbar button for a menu entry described by a MenuWrapper. The
 * constructor chooses a creation path from the wrapper's MenuType. Each path loads the icon, plus
 * any numbered animation frames, and wires the click behaviour for that type. It then applies
 * margin and style attributes parsed from the wrapper's attribute string. SetVisible recomputes
 * sensitivity, visibility, toggle status and tooltip; it runs at the end of construction, whenever
 * Enabled changes to true, and after each click on a toggle button.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CalsaVia;
using WelreLio.Common;
using WelreLio.Common.Diagnostics;
using WelreLio.Core.Menus;
using WelreLio.Sys.Utilities;
using WelreLio.Client.Windows;
using WelreLio.Localizations;
using WelreLio.Desktop;
using WelreLio.Desktop.Handlers;

namespace WelreLio.Desktop
{
	public class MenuHelper
	{
		#region Fields

		static readonly ILogger _logger = Logging.For ("ValviDex.MenuHelper");

		/// <summary>
		/// Set by CreateButton to the name it is given; SetTooltip uses it as the message lookup
		/// key.
		/// </summary>
		string _iconName;

		bool _enabled;

		#endregion

		#region Public

		public Button Button { get; private set; }

		public MenuWrapper MenuWrapper { get; private set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is enabled.
		/// </summary>
		/// <value><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</value>
		public bool Enabled {
			get { return _enabled; }
			set {
				// Assigning the current value does nothing, so SetVisible reruns only on a real
				// change from false to true.
				if (value == _enabled)
					return;

				// Must be stored before SetVisible is called, because SetVisible returns early
				// while _enabled is false.
				_enabled = value;

				if (_enabled) {
					if (Button != null)
						Button.Visible = true;
					SetVisible ();
				} else {
					if (Button != null)
						Button.Visible = false;
				}
			}
		}

		#endregion

		/// <summary>
		/// Applies one name/value pair parsed from the attribute string. Unknown names are ignored,
		/// and margin values that are not integers make int.Parse throw FormatException.
		/// </summary>
		void SetAttribute (string name, string value)
		{
			switch (name) {
			case "margin-left":
				Button.MarginLeft = int.Parse (value);
				break;

			case "margin-right":
				Button.MarginRight = int.Parse (value);
				break;

			case "button-style":
				{
					// A match makes the button a toggle, which later causes SetVisible to keep its
					// Status in step with the wrapper.
					if (value == Decode ("çõÆÏÃÓ", "w\u0002g²\u009017ßÕz"))
						Button.IsToggle = true;
					else if (value == Decode ("ÚÛ«¹", "¯MÖã\u008Ea{®"))
						Button.FlatBorder = true;
					break;
				}
			}
		}

		internal void SetTooltip ()
		{
			if (Button == null)
				return;

			string text = "";
			// The tooltip is the message looked up for _iconName, followed by a decoded separator
			// and the shortcut text when a shortcut exists.
			string shortcutString = MenuWrapper.Shortcut;
			if (!String.IsNullOrEmpty (shortcutString)) {
				text = Decode ("'”5", "") + shortcutString;
			}
			Button.TooltipText = MessageTable.GetMessage (_iconName, 0, false) + text;
		}

		/// <summary>
		/// Loads the icon, logs loads slower than 20 ms, and requests a size 4 pixels larger than
		/// the image in each dimension (a 16x16 image gives 20x20).
		/// </summary>
		Button CreateButton (string iconId, string name)
		{
			_iconName = name;
			Xwt.Drawing.Image image = null;
			var sw = new Stopwatch ();
			sw.Start ();
			try {
				image = Resources.GetImage (iconId, demultiplexRetina: true);
			} catch (InvalidOperationException) {
				throw new Exception (Decode ("\u0006&'99\u0007J\u0005\u0017_êâõÿ\u0082ÀÝÖÙ\u00A0ìµµ\u0093È", "jCMEµÍõ<ßW") + iconId);
			}
			if (sw.ElapsedMilliseconds > 20) {
				var s = Decode ("", "") + iconId + Decode ("Ùh{/b|OB\\^`&n93\r\rQ\u000C\u0016ëèº»", "·¶l\u001F\u0018¹oÂ") + string.Format ("{0}", sw.ElapsedMilliseconds) + Decode ("\\îù¿", "");
				_logger.Debug (LogHelper.Format (s), 86);
			}

			var button = new Button (image);
			button.WidthRequest = image.Width + 4;
			button.HeightRequest = image.Height + 4;

			if (iconId.EndsWith (Decode ("\u0098Íª¬", ""))) {
				// Removes the last four characters, which is the length of the suffix just tested.
				var prefix = iconId.Substring (0, iconId.Length - 4);

				List<string> subIcons = new List<string> ();
				int frameId;
				// Probes frames 0, 1, 2 and so on until the first missing key, so a gap in the
				// numbering ends the sequence.
				for (frameId = 0; Resources.CheckImageKey (prefix + Decode ("¬", "ûÅ\u0084;½:t\nÎ\\\r") + frameId.ToString () + Decode ("Põâô", "Gõ³\u008Dàöu²ú¸&")); ++frameId) {
					subIcons.Add (prefix + Decode ("$", "ÃuxW\u008DÏÒó\"Í\\") + frameId.ToString () + Decode ("[\u000Cíí", "`ÃÚvÌ`z¤\u0086p9í\u0013"));
				}
				if (subIcons.Count > 0) {
					// After the loop, frameId equals the frame count, so the duration is 0.033 per
					// frame; for example, 10 frames give 0.33.
					button.SetMultipleImages (subIcons.ToArray (), frameId * 0.033);
				}
			}
			return button;
		}

		protected virtual string ParentPrefix {
			get {
				return Decode ("", "Së!j1\r,×ÈoC");
			}
		}

		/// <summary>
		/// Joins ParentPrefix and the key through a decoded format string to form the resource key
		/// that CreateButton loads.
		/// </summary>
		string ComputePrefixedKey (string systemKey)
		{
			return string.Format (Decode ("ôÏË÷Î¢£¿ö\u009B\u0083\u009E\u009F\u008Flz?QrGJQHl2`*p\u001E]\u000ETñæè", ""), ParentPrefix, systemKey);
		}

		static void PrepareShortcutHandler (Button button)
		{
			// picker is captured by the handler and outlives each click, so a click while the
			// previous picker is still open is ignored.
			TaskPicker picker = null;
			button.Clicked += (o, args2) => {
				if (picker != null && picker.IsOpen)
					return;

				// Uses the root margin when no window has single focus. The position is converted
				// to task coordinates for the picker and converted back to root coordinates before
				// it is applied.
				float taskDraggingPosition = Layout.Metrics.RootMargin;
				if (AppWindow.SingleFocus != null) {
					taskDraggingPosition = AppWindow.SingleFocus.TaskWindowArrowPosition;
				}
				float rootXToTaskX = TaskCoordinates.CalcRootXToTaskX (taskDraggingPosition);

				picker = new TaskPicker (button, rootXToTaskX, value => {
					var api = AppWindow.SingleFocus;
					float final_value = TaskCoordinates.CalcTaskXToRootX (value);
					if (api != null) {
						api.SetTaskWindowArrowPosition (final_value);
					}
				});

				Xwt.Point location = Layout.ScreenHelper.GetAbsoluteLocation (button);
				// Places the picker directly below the button.
				location.Y += button.ScreenBounds.Height;
				picker.Location = location;
				picker.Show ();
			};
		}

		public MenuHelper (MenuWrapper wrapper)
		{
			// MenuWrapper is still null at this point, so SetVisible returns early here; the call
			// near the end of the constructor does the first real update.
			Enabled = true;
			MenuWrapper = wrapper;
			var request = new PopupRequest (RequestOrigin.Toolbar);

			// An unmatched MenuType leaves Button null, and the attribute and visibility block
			// below is skipped.
			if (wrapper.MenuType == MenuItemType.ClosePreviousPopupsAndPerformTask) {
				try {
					Button = CreateButton (ComputePrefixedKey (wrapper.Main.Value), Decode ("æÃÞ×\u00A0¦«ø", "\u00A0\\J^¥") + wrapper.Main.Value);
				} catch (InvalidOperationException) {
					throw new Exception (Decode ("ÙÇÄØÞ¦é¤¸þ\u0086\u009E\u0096\u009Bvl0ukQX\\Ta. $}", "ðoYåÌgqî¤") + wrapper.Main.Value);
				}
				Button.Clicked += (sender, e) => {
					wrapper.Main.PerformCommandAndClosePopups (request);
				};
				Button.Sensitive = wrapper.Main.EvaluateIsMenuActive (request);
			} else if (wrapper.MenuType == MenuItemType.ClosePopupMenus) {
				Button = CreateButton (ComputePrefixedKey (wrapper.Key), Decode ("ïÌÞÂ\u0090", "") + wrapper.Key);
				Button.Clicked += (object sender, EventArgs e) => {
					Xwt.Menu menu = MenuBuilder.CreateMenu ();
					// The menu is rebuilt from wrapper.Items on every click.
					MenuBuilder.Populate (null, menu, wrapper.Items, Button.ParentWindow as AppWindow, true, true);
					PopupMenuHelper.ShowBelow (menu, Button);
				};
			} else if (wrapper.MenuType == MenuItemType.ClosePreviousPopupsInputTaskname) {
				Button = CreateButton (ComputePrefixedKey (wrapper.Key), Decode ("ðÕ¬¥®¸¹Ê", "~\u0095_@m") + wrapper.Key);
				PrepareShortcutHandler (Button);
			} else if (wrapper.MenuType == MenuItemType.Plugin) {
				Button = CreateButton (ComputePrefixedKey (wrapper.Key), Decode ("\u007F,'<91\u0002C", "I\u0006úñ!\u00858") + wrapper.Key);
				PluginButtons.Prepare (Button);
			} else if (wrapper.MenuType == MenuItemType.DisplayTask) {
				Button = CreateButton (ComputePrefixedKey (wrapper.Key), Decode ("", "çëÑ&$\u00181toò") + wrapper.Key);
				TaskHaloInteraction.Prepare (Button, wrapper.Items);
			} else if (wrapper.MenuType == MenuItemType.LegacyPluginTaskBreadCrumbUndoRedo || wrapper.MenuType == MenuItemType.LegacyPluginWhiteBoard) {
				Button = CreateButton (ComputePrefixedKey (wrapper.Key), Decode ("ÀåüõþÈÉ\u009A", "×\u0013\u001Ezæ?Õ'Ë§¦,þ«") + wrapper.Key);
				Button.Clicked += (object sender, EventArgs e) => {
					// Clicks are ignored while the main window has an open dialog.
					if (AppWindow.Main.ActiveDialog != null && AppWindow.Main.ActiveDialog.IsOpen) {
						return;
					}
					if (wrapper.MenuType == MenuItemType.LegacyPluginTaskBreadCrumbUndoRedo) {
						new TaskBreadCrumbsUndoRedoHandler ().PerformCommandAndClosePopups (new PopupRequest (RequestOrigin.Toolbar));
						return;
					}
					new WhiteboardHandler ().PerformCommandAndClosePopups (new PopupRequest (RequestOrigin.Toolbar));
				};
			}

			if (Button != null) {
				// Default margins of 1, which the attributes parsed below can override.
				Button.MarginLeft = Button.MarginRight = 1.0f;

				if (wrapper.MenuAttributes != null) {
					// Pairs are separated by ';' and split on ':'. For example, "margin-left:
					// 3;margin-right:2" sets 3 and 2; an entry that does not split into exactly
					// two parts is skipped.
					foreach (var keyValue in wrapper.MenuAttributes.Split(';')) {
						var ar = keyValue.Split (':');
						if (ar.Length == 2) {
							string pkey = ar [0].Trim ();
							string pvalue = ar [1].Trim ();

							SetAttribute (pkey, pvalue);
						}
					}
				}

				SetVisible ();
				if (Button.IsToggle) {
					// Clicking a toggle button makes SetVisible run again, which re-reads its
					// status from the wrapper.
					Button.Clicked += (sender, eventArgs) => {
						SetVisible ();
					};
				}
			}
		}

		/// <summary>
		/// XORs each character with (seed + 7*i) % 255, where seed is the sum of the key's first
		/// four characters. For example, with seed 100 the character at i=2 uses mask 114. Because
		/// it is an XOR, applying it twice with the same key restores the text.
		/// </summary>
		static string Decode (string text, string key)
		{
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] chars = text.ToCharArray ();
			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}

		/// <summary>
		/// Re-evaluates only Main's active state, without the per-type rules that SetVisible
		/// applies.
		/// </summary>
		public void UpdateSensitivity ()
		{
			Button.Sensitive = MenuWrapper.Main.EvaluateIsMenuActive (new PopupRequest (RequestOrigin.Toolbar));
		}

		public void SetVisible ()
		{
			if (!_enabled || MenuWrapper == null)
				return;

			var wrapper = MenuWrapper;
			var request = new PopupRequest (RequestOrigin.Toolbar);

			// Sensitivity depends on the type: DisplayTask, like any type not listed, falls
			// through to insensitive.
			if (wrapper.MenuType == MenuItemType.ClosePreviousPopupsAndPerformTask) {
				Button.Sensitive = wrapper.Main.EvaluateIsMenuActive (request);
			} else if (wrapper.MenuType == MenuItemType.ClosePopupMenus) {
				// With no Owner, a ClosePopupMenus button stays sensitive.
				Button.Sensitive = wrapper.Owner != null ? wrapper.Owner.CanClosePopupsAndTransferFocus (Button.ParentWindow as AppWindow) : true;
			} else if (wrapper.MenuType == MenuItemType.Plugin || wrapper.MenuType == MenuItemType.ClosePreviousPopupsInputTaskname || wrapper.MenuType == MenuItemType.LegacyPluginTaskBreadCrumbUndoRedo || wrapper.MenuType == MenuItemType.LegacyPluginWhiteBoard) {
				Button.Sensitive = true;
			} else {
				Button.Sensitive = false;
			}

			// Visibility and toggle status are updated only when Main exists; otherwise they keep
			// their current values.
			if (wrapper.Main != null) {

				Button.Visible = wrapper.Main.EvaluatePopupVisibility (request);
				if (Button.IsToggle) {
					bool status = wrapper.Main.EvaluatePopupToggleStatus (request);
					// Status is assigned only when it differs from the current value.
					if (status != Button.Status) {
						Button.Status = status;
					}
				}
			}

			SetTooltip ();
		}
	}
}
