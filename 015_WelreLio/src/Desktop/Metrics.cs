/*
 * Collects fixed layout, sizing, timing and font values as constants, plus three values computed
 * once at type initialization. DefaultZoomPercent depends on the platform. HiddenName is built by
 * running Decode over two embedded strings. Because Decode runs inside the static initializer, a
 * failure there surfaces when Metrics is first used.
 */
using WelreLio.Sys;

namespace WelreLio.Desktop
{
	public class Metrics
	{
		/// <summary>
		/// Computed once when the type initializes; a key shorter than four characters would throw
		/// here and make every later use of Metrics fail.
		/// </summary>
		public static readonly string HiddenName = Decode ("ÿÚÜ\u0082µ¯¼²", "\u0012Z\u00AD\u0091\u0093X´Ô-¸ËâÑ\u000C");
		/// <summary>
		/// Evaluated at startup from Platform, giving 100 on Mac and 85 elsewhere.
		/// </summary>
		public static readonly int DefaultZoomPercent = Platform.IsMac ? 100 : 85;
		public static readonly long MaxFileSize = 2000000;

		/// <summary>
		/// Const values are copied into each calling assembly at compile time, so changing one
		/// requires rebuilding those callers. The static readonly fields above do not have this
		/// requirement.
		/// </summary>
		public const double SmallMargin = 5;

		public const double TinyMargin = 2;

		public const double SmallPadding = 5;

		public const double ItemSpacing = 5;
		public const double DefaultMargin = 10;

		public const double LargeMargin = 20;

		public const double MediumMargin = 15;

		public const double ExtraLargeMargin = 25;
		public const double CornerRadius = 5;
		public const double SmallCornerRadius = 3;
		public const double HairlineWidth = 0.5;
		public const double FocusRingWidth = 3;

		public const int ToolbarIconSize = 24;
		public const int ToolbarButtonSize = 24;
		public const int MinPanelWidth = 150;
		public const int DefaultPanelWidth = 350;
		public const int DefaultSidebarWidth = 300;
		public const int MinSidebarWidth = 200;
		public const int MinEditorHeight = 200;

		public const int RowHeight = 22;
		public const int HeaderHeight = 40;
		public const int BorderWidth = 1;
		public const int SeparatorWidth = 1;
		public const double LineWidth = 1;

		public const double DisabledOpacity = 0.6;
		public const double ShadowOpacity = 0.2;
		public const double HoverOpacity = 0.3;
		public const int TabHeight = 34;

		public const int SmallIconSize = 12;

		public const int DialogWidth = 325;
		public const int DialogHeight = 270;
		public const int LargeDialogWidth = 400;
		public const int LargeDialogHeight = 300;
		public const int ButtonHeight = 30;
		public const int ButtonWidth = 130;
		public const int WideButtonWidth = 160;

		public const int GridSpacing = 4;

		public const int ListSpacing = 4;
		public const int ListBorderWidth = 1;
		public const int ListIconSize = 24;
		public const int MenuIconSize = 24;

		public const int TabIconSize = 24;
		public const int TabBorderWidth = 1;

		public const double SmallFontScale = 0.8235294117647058;

		public const int DefaultFontSize = 14;
		public const int ThumbnailSize = 75;
		public const int SmallThumbnailSize = 55;
		public const int SearchBoxHeight = 22;
		public const int LabelFontSize = 13;
		public const int SmallFontSize = 12;
		public const int LargeFontSize = 16;


		public const int TooltipDelay = 300;
		public const int DefaultOffset = 0;
		public const int ScrollBarWidth = 17;
		public const int AnimationDuration = 150;
		public const int ColumnWidth = 70;
		public const int NarrowColumnWidth = 65;

		public const int PopupWidth = 320;

		public const int StatusBarHeight = 38;
		public const int DoubleClickInterval = 500;
		public const int NotificationDuration = 4000;

		public const double SplitRatio = 0.33;
		public const double MinSplitRatio = 0.2;

		public const int MaxRecentItems = 30;
		public const int SearchDelay = 250;
		public const int ScrollStep = 75;
		public const int FirstIndex = 0;
		public const int MaxSearchResults = 5;
		public const float DragThreshold = 5f;
		public const int MaxLabelWidth = 180;
		public const int MaxNameWidth = 180;
		public const int NameColumnWidth = 165;
		public const int DateColumnWidth = 150;
		public const int PreviewWidth = 250;

		public const int PreviewHeight = 170;
		public const int MaxPreviewHeight = 250;

		public const int BadgePadding = 4;
		public const int BadgeSize = 20;
		public const int MaxTitleLength = 200;

		public const byte DefaultAlpha = 216;
		public const int PageSize = 10;
		public const float LineSpacing = 1.2f;

		/// <summary>
		/// Reverses a per-character XOR: each character is combined with a value derived from the
		/// key and its position. Applying the same operation to the output with the same key
		/// restores the input.
		/// </summary>
		static string Decode (string text, string key)
		{
			// Only the first four key characters count; their sum is cast to char, so it wraps
			// modulo 65536 before use.
			var seed = (char)(key [0] + key [1] + key [2] + key [3]);
			var chars = text.ToCharArray ();
			for (var i = 0; i < chars.Length; i++) {
				// The mask is (seed + 7i) mod 255, always 0 to 254, so only the low eight bits
				// change. For example, seed 100 at i = 2 gives mask 114.
				chars [i] = (char)(chars [i] ^ ((seed + (i * 7)) % 255));
			}
			return new string (chars);
		}

	}
}
