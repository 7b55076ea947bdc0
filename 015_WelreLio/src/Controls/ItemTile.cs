/*
 * Builds a fixed 256-unit square tile for one item: a frame holding a thumbnail, a name label and
 * a rounded border, plus a row of three small icons along the bottom edge. The constructor starts
 * the thumbnail load, which picks a file path (through the thumbnail cache when the item is
 * available) and then reads and sets the image on the UI thread through Application.Invoke. Button
 * presses on the tile, and optionally on the frame's border, reach one handler that either opens
 * the tile menu after storing the item in the static ContextItem, or raises Clicked. SetItem swaps
 * the item and refreshes only the icons, not the thumbnail or the label.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Diagnostics.Logging;
using WelreLio.Items;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Controls
{
	public class ItemTile : Canvas
	{
		/// <summary>
		/// Side of the square tile; the frame, thumbnail and icon layout below use the same 256.
		/// </summary>
		public const int TileSize = 256;

		public const int TileMargin = 20;

		private ItemInfo _item;
		private bool _isSelected;

		/// <summary>
		/// Raised for a single left press outside the icons; it is called without a null check, so
		/// it must be assigned before the tile can be clicked.
		/// </summary>
		public Action<ItemInfo> Clicked;

		/// <summary>
		/// Icon rectangles in tile coordinates, kept so OnButtonPressed can tell which icon a press
		/// landed on.
		/// </summary>
		private Rectangle _kindIconBounds;

		private Rectangle _accessIconBounds;

		private Rectangle _infoIconBounds;

		/// <summary>
		/// Static, so it holds the item of whichever tile most recently opened the menu, across all
		/// tiles.
		/// </summary>
		public static ItemInfo ContextItem { get; set; }

		private ImageView _kindIcon;

		private ImageView _accessIcon;
		private ImageView _thumbnail = new ImageView();

		public ItemTile(ItemInfo item, bool isSelected)
		{
			_item = item;
			_isSelected = isSelected;
			// The load may finish after the constructor returns; the empty _thumbnail is placed in
			// the frame meanwhile and gets its image later.
			LoadThumbnail();
			TileFrame frame = new TileFrame(_thumbnail, item.Name, isSelected);
			// Unavailable items are drawn at 25% opacity, and OnButtonPressed ignores every press
			// on them.
			if (!item.IsAvailable)
			{
				frame.Opacity = 0.25;
			}
			AddChild(frame, 0.0, 0.0);
			_thumbnail.WidthRequest = _thumbnail.HeightRequest = 256.0;
			_thumbnail.VerticalPlacement = WidgetPlacement.Center;
			_kindIcon = new ImageView();
			_accessIcon = new ImageView();
			UpdateIcons();
			ImageView infoIcon = new ImageView(ImageResources.Load(Unscramble("_z|bUO\\Rm\u000E4+4\u0012\u0002\u0004UËäñðûÖ\u0082ñÈ\u00A0¡¡\u0085©\u0085\u009F\u0087\u008A/IlbtKE\u001CI. ", "åî"), false));
			Rectangle iconBounds = default(Rectangle);
			// Three 14-unit icons spaced 19 apart end at the right edge: left = 256 - 57 = 199,
			// then 218 and 237; top 237 puts their bottom at 251, 5 units above the tile edge.
			double spacing = 19.0;
			iconBounds.Left = 256.0 - spacing * 3.0;
			iconBounds.Top = 237.0;
			iconBounds.Height = 14.0;
			iconBounds.Width = 14.0;
			// Left to right: access, kind, info; each rectangle is copied before Left is advanced,
			// since Rectangle is a struct.
			AddChild(_accessIcon, iconBounds);
			_accessIconBounds = iconBounds;
			iconBounds.Left += spacing;
			AddChild(_kindIcon, iconBounds);
			_kindIconBounds = iconBounds;
			iconBounds.Left += spacing;
			AddChild(infoIcon, iconBounds);
			_infoIconBounds = iconBounds;
			// When enabled, presses received by the frame's border also go to the same handler as
			// presses on the tile.
			if (AppSettings.ForwardChildButtonEvents)
			{
				frame.Border.ButtonPressed += OnButtonPressed;
			}
			base.ButtonPressed += OnButtonPressed;
			base.WidthRequest = 256.0;
			base.Margin = 20.0;
		}

		public void SetItem(ItemInfo item)
		{
			_item = item;
			UpdateIcons();
		}

		/// <summary>
		/// Adds the first four key characters into a 16-bit seed, then XORs character i with (seed
		/// + 7 * i) % 255; only the low eight bits change, and applying it twice with the same key
		/// gives back the input.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		/// <summary>
		/// Kinds other than Local, Cloud and Team, and access levels other than Shared and Private,
		/// leave the matching icon unchanged.
		/// </summary>
		private void UpdateIcons()
		{
			if (_item.Kind == ItemKind.Local)
			{
				_kindIcon.Image = Image.FromResource(Unscramble("'\u0012äÊý÷ôÊ\u0085öÜ³¬ºº¬Í£\u009C\u0099gb};^QKXVl2, .\u0011G\"\u0012\u0013êøö´ÑÆÈ", "ODcãÉ±¡§Ïå"));
				_kindIcon.TooltipText = Localization.GetText(Unscramble("", "ì\u0087tÎ¥ó¶w\u001EN©"), 0, false);
			}
			else if (_item.Kind == ItemKind.Cloud)
			{
				_kindIcon.Image = Image.FromResource(Unscramble("¦ÚÝÿøüÜïáèèÖäëá¤ÌÇ@LMZL\\@1+IXW±¹¾½­\u009B~Ç\u0083Á¢³¾ÌÄÄ<\u001Aàà¾", "¦É®³ºÝ¬ñ"));
				_kindIcon.TooltipText = Localization.GetText(Unscramble("v':#69\0B1\u0008àááÅéÅßÇÊî\u0094·»¿\u0086\u008E", "¿¦"), 0, false);
			}
			else if (_item.Kind == ItemKind.Team)
			{
				_kindIcon.Image = Image.FromResource(Unscramble("[Ù©ÉÀÍË\u0083ÅÆ³·ÁÃÆ¶Éó", "\u0003µè¯e"));
				_kindIcon.TooltipText = Localization.GetText(Unscramble("¡\u0096\u0089qhwr0g^RS/\u001B;7)\u0011\u0018\\5ïäïù", "«à"), 0, false);
			}
			if (_item.Access == SharingInfo.AccessLevel.Shared)
			{
				_accessIcon.Image = Image.FromResource(Unscramble("ÈËÏóÊÞ¯£ú\u009F\u0087\u009A\u009B\u0083\u0091v#]vCNUD\u0010\u0007>23\u000F;\u001B\u0017\tñø¼ÉÕÅÂÜßíº¿¿", "î´q\u0087O<xD\u0089Ô"));
				_accessIcon.TooltipText = Localization.GetText(Unscramble("", "\u000Bv]\u0084¨}\u0097gð"), 0, false);
			}
			else if (_item.Access == SharingInfo.AccessLevel.Private)
			{
				_accessIcon.Visible = false;
				_accessIcon.TooltipText = Localization.GetText(Unscramble("Ã²²¼óøó·×´ÕøôôÀê·°ñõ¿üë¿ßÊ7*9;+(8331;<,+:-:+;<(>,>6<+:és", "¨Ø2£\u009C+\u008Eó\u000C¢û"), 0, false);
			}
		}

		/// <summary>
		/// Unavailable items use their stored local thumbnail path directly, with no cache lookup.
		/// </summary>
		private async Task LoadThumbnail()
		{
			string thumbnailPath;
			if (!_item.IsAvailable)
			{
				thumbnailPath = _item.LocalThumbnailPath;
			}
			else
			{
				string cachedPath = await DesktopApp.ThumbnailCache.GetThumbnailPathAsync(_item);
				thumbnailPath = cachedPath;
			}
			Xwt.Application.Invoke((Action)delegate
			{
				Image image = null;
				// The file check and read happen inside the UI-thread callback; a missing file
				// leaves the thumbnail empty.
				if (File.Exists(thumbnailPath))
				{
					try
					{
						image = DesktopApp.ImageLoader.Load(thumbnailPath, -1, -1);
					}
					catch (Exception ex)
					{
						Log.Error(LogText.Format(Unscramble("Åÿíðì×ÃÞÖ\u009Fª¢µ¿\u008B\u0087\u0097×\u008AnxyyLHY[\u001Ehl53\r\rO\u0001\u0014èç²ûÅ\u0087ÊÐÐ¦¾´¼ÿ\u0080\u009F\u009B\u0096#", "S\u0004eÃW") + thumbnailPath + Unscramble("ùÇðûÖçëáÔÚÚÐÆà¡£", "½") + string.Format("{0}", ex), Array.Empty<object>()), 154);
						// A file that fails to load is logged and deleted, and the thumbnail stays
						// empty.
						File.Delete(thumbnailPath);
					}
				}
				if (image != null)
				{
					// Scaled to the 256-unit tile size.
					_thumbnail.Image = image.WithSize(256.0);
				}
			}, true);
		}

		/// <summary>
		/// Every press is marked handled, including presses that are then ignored.
		/// </summary>
		private void OnButtonPressed(object sender, ButtonEventArgs args)
		{
			args.Handled = true;
			if (!_item.IsAvailable)
			{
				return;
			}
			if (ButtonHelper.IsContextMenuClick(args))
			{
				ContextItem = _item;
				TileMenu.Show();
				return;
			}
			// Double presses and presses on the kind or access icon do nothing; the info icon
			// opens the same menu as a context click.
			if (args.Button == PointerButton.Left && args.MultiplePress == 1 && !_kindIconBounds.Contains(args.X, args.Y) && !_accessIconBounds.Contains(args.X, args.Y))
			{
				if (_infoIconBounds.Contains(args.X, args.Y))
				{
					ContextItem = _item;
					TileMenu.Show();
				}
				else
				{
					Clicked(_item);
				}
			}
		}

		/// <summary>
		/// Shared by all tiles; used to report thumbnail files that fail to load.
		/// </summary>
		private static readonly ILogger Log = LogManager.GetLogger(Unscramble("\"\u0015áÉàøÉÉ\u0080ñÙ°¡¥·¯È¯\u0086\u009Ajd]qlRd@^/", "\u009C³WÎ*"));

		/// <summary>
		/// Stacks the label, thumbnail and border in the same 256-unit square, in that order; the
		/// corner radius 25.6 is one tenth of the side.
		/// </summary>
		private class TileFrame : Canvas
		{
			private Label _label;

			public TileBorder Border;

			public TileFrame(ImageView thumbnail, string name, bool isSelected)
			{
				base.WidthRequest = base.HeightRequest = 256.0;
				Rectangle bounds = new Rectangle(0.0, 0.0, 256.0, 256.0);
				// Label text joins the item name with a localized string between fixed pieces.
				_label = new TileLabel(string.Concat(name, Unscramble("$\u001D", "ê>[© \nÏ&"), Localization.GetText(Unscramble("", "¾ã\u001D3@1Ð"), 0, false), Unscramble("'", "°\u001BcÞï")))
				{
					Wrap = WrapMode.WordAndCharacter,
					TextAlignment = Alignment.Center,
					VerticalPlacement = WidgetPlacement.Center
				};
				AddChild(_label);
				SetChildBounds(_label, bounds);
				AddChild(thumbnail);
				SetChildBounds(thumbnail, bounds);
				Border = new TileBorder(25.6, ThemeColors.TileCornerColor, ThemeColors.TileBorderColor, ThemeColors.TileSelectedColor, isSelected);
				AddChild(Border);
				SetChildBounds(Border, bounds);
			}

			/// <summary>
			/// Same transform as ItemTile.Unscramble.
			/// </summary>
			private static string Unscramble(string text, string key)
			{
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
}
