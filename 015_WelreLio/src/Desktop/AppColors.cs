/*
 * Holds the application's shared color palette as static state. Every color starts with a
 * light-theme initializer, and ApplyDarkTheme rewrites most of them in place. It either assigns
 * fixed dark values or passes the current value through ToDark, which inverts the color and blends
 * it with a light gray base. Callers read the static members after any theme call, so the theme
 * methods need to run before UI code captures colors. UseLightBackground changes only
 * BackgroundColor and records that it ran.
 */
using WelreLio.Sys;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
	public class AppColors
	{
		/// <summary>
		/// Set to true by UseLightBackground; no code here resets it to false.
		/// </summary>
		static bool lightBackgroundApplied;

		/// <summary>
		/// Common gray base for every dark-theme blend, both the fixed colors in ApplyDarkTheme and
		/// those passed through ToDark.
		/// </summary>
		static Color darkBlendBase = new Xwt.Drawing.Color (0.9, 0.9, 0.9);
		static float darkBlendAmount = Platform.IsMac ? 0.85f : 0.85f;
		/// <summary>
		/// This must stay declared above the properties that copy it, because static initializers
		/// run in textual order; moved below them, those properties would start as the default
		/// Color.
		/// </summary>
		static Color defaultPanelColor = Platform.IsMac ? new Xwt.Drawing.Color (0.95, 0.95, 0.95) : new Xwt.Drawing.Color (0.9255, 0.9255, 0.9255);

		/// <summary>
		/// Order matters with ApplyDarkTheme: called afterwards, this replaces the dark
		/// BackgroundColor with 0.95 gray; called before, ApplyDarkTheme overwrites it with its own
		/// fixed value.
		/// </summary>
		public static void UseLightBackground ()
		{
			lightBackgroundApplied = true;
			BackgroundColor = new Color (0.95, 0.95, 0.95);
		}

		/// <summary>
		/// Background, content, border and editor colors get fixed dark values blended with
		/// darkBlendBase. Most others are converted from their current values by ToDark, so the
		/// result depends on what they hold at call time. A second call would invert already-dark
		/// colors again. Error, warning, alert, delete, dark-red, overlay, inactive,
		/// selection-text, tab-text, subtle-highlight and drop-target colors are not touched and
		/// keep their light values.
		/// </summary>
		public static void ApplyDarkTheme ()
		{
			BackgroundColor = new Color (0.05, 0.05, 0.05);
			ContentBackgroundColor = new Color (0.15, 0.15, 0.15);
			BorderColor = new Color (0, 0, 0);
			// Worked through BlendWith, which moves from darkBlendBase toward the argument by
			// darkBlendAmount: 0.9 + (0.05 − 0.9) × 0.85 = 0.1775 for the background, 0.2625 for
			// content and 0.135 for the border.
			BackgroundColor = darkBlendBase.BlendWith (BackgroundColor, darkBlendAmount);
			ContentBackgroundColor = darkBlendBase.BlendWith (ContentBackgroundColor, darkBlendAmount);
			BorderColor = darkBlendBase.BlendWith (BorderColor, darkBlendAmount);

			ListBackgroundColor = ToDark (ListBackgroundColor);
			AlternateRowColor = ToDark (AlternateRowColor);
			GridLineColor = ToDark (GridLineColor);
			FrameColor = ToDark (FrameColor);
			// On Windows the window background is a fixed gray that skips the blend; elsewhere it
			// goes through ToDark like the rest.
			WindowBackgroundColor = Platform.IsWindows ? new Color (0.2078, 0.2078, 0.2078) : ToDark (WindowBackgroundColor);
			TabBorderColor = ToDark (TabBorderColor);
			DividerColor = ToDark (DividerColor);
			HoverColor = ToDark (HoverColor);
			PressedColor = ToDark (PressedColor);
			DimColor = ToDark (DimColor);
			FocusRingColor = ToDark (FocusRingColor);
			ForegroundColor = ToDark (ForegroundColor);
			InverseForegroundColor = ToDark (InverseForegroundColor);
			SeparatorColor = ToDark (SeparatorColor);
			HighlightOverlayColor = ToDark (HighlightOverlayColor);
			HeaderBackgroundColor = ToDark (HeaderBackgroundColor);
			ShadowColor = ToDark (ShadowColor);
			DropShadowColor = ToDark (DropShadowColor);
			// Toolbar and sidebar copy WindowBackgroundColor, so these assignments must stay after
			// the one that darkens it, or they would take the light panel color.
			ToolbarBackgroundColor = WindowBackgroundColor;
			DisabledTextColor = ToDark (DisabledTextColor);
			SidebarBackgroundColor = WindowBackgroundColor;
			ButtonBackgroundColor = ToDark (ButtonBackgroundColor);
			TextColor = ToDark (TextColor);
			DarkTextColor = ToDark (DarkTextColor);
			SecondaryTextColor = ToDark (SecondaryTextColor);
			StatusBarBackgroundColor = ToDark (StatusBarBackgroundColor);
			TabBackgroundColor = ToDark (TabBackgroundColor);
			SplitterColor = ToDark (SplitterColor);
			IconColor = ToDark (IconColor);
			PopupBackgroundColor = ToDark (PopupBackgroundColor);
			DialogBackgroundColor = ToDark (DialogBackgroundColor);
			InputBackgroundColor = ToDark (InputBackgroundColor);
			MenuBackgroundColor = ToDark (MenuBackgroundColor);
			InputBorderColor = ToDark (InputBorderColor);
			SearchBackgroundColor = ToDark (SearchBackgroundColor);
			PlaceholderTextColor = ToDark (PlaceholderTextColor);
			MenuSeparatorColor = ToDark (MenuSeparatorColor);
			CellBackgroundColor = ToDark (CellBackgroundColor);
			ScrollBarColor = ToDark (ScrollBarColor);
			ScrollTrackColor = ToDark (ScrollTrackColor);
			PanelBackgroundColor = ToDark (PanelBackgroundColor);
			PanelBorderColor = ToDark (PanelBorderColor);
			CardBackgroundColor = ToDark (CardBackgroundColor);
			CardBorderColor = ToDark (CardBorderColor);
			NoteBackgroundColor = ToDark (NoteBackgroundColor);
			MutedColor = ToDark (MutedColor);
			ItemBorderColor = ToDark (ItemBorderColor);
			LabelTextColor = ToDark (LabelTextColor);
			BadgeBackgroundColor = ToDark (BadgeBackgroundColor);
			BadgeTextColor = ToDark (BadgeTextColor);
			CaptionTextColor = ToDark (CaptionTextColor);
			HintTextColor = ToDark (HintTextColor);
			LinkLineColor = ToDark (LinkLineColor);

			// This replaces the yellow highlight with the same unblended RGBA as DropTargetColor
			// rather than converting it.
			SearchMatchColor = new Color (0, 0.65, 1, 0.6);

			EditorBackgroundColor = new Color (0.15, 0.15, 0.15);
			// Same start and blend as ContentBackgroundColor, giving 0.2625 gray.
			EditorBackgroundColor = darkBlendBase.BlendWith (EditorBackgroundColor, darkBlendAmount);

			DisabledOverlayColor = ToDark (DisabledOverlayColor);
		}

		/// <summary>
		/// Passes the color through ColorHelper.Invert, then blends from darkBlendBase toward it by
		/// 85%. The result is 0.9 + (inverted − 0.9) × 0.85 per channel.
		/// </summary>
		static Color ToDark (Color color)
		{
			color = ColorHelper.Invert (color);
			return darkBlendBase.BlendWith (color, darkBlendAmount);
		}


		/// <summary>
		/// Reads TabBackgroundColor at call time, so after ApplyDarkTheme it returns the darkened
		/// value. The false argument omits alpha from the hex string.
		/// </summary>
		public static string TabBackgroundColorHex {
			get {
				return TabBackgroundColor.ToHexString (false);
			}
		}

		/// <summary>
		/// Properties with a private setter can only be changed by this class's theme methods. The
		/// plain public fields further down can also be reassigned by any caller.
		/// </summary>
		public static Color BackgroundColor { get; private set; } = new Color (0.9, 0.9, 0.9);

		public static Color ContentBackgroundColor { get; private set; } = new Color (1, 1, 1);

		public static Color BorderColor { get; private set; } = new Color (0.7, 0.7, 0.7);

		public static Color SeparatorColor { get; private set; } = new Color (0.5, 0.5, 0.5, 0.5);

		public static Color HighlightOverlayColor { get; private set; } = new Color (1, 1, 1, 0.5);
		public static Color HeaderBackgroundColor { get; private set; } = new Color (0.85, 0.85, 0.85);
		public static Color ShadowColor { get; private set; } = new Color (0.1, 0.1, 0.1, 0.5);
		public static Color DropShadowColor { get; private set; } = new Color (0.1, 0.1, 0.1, 0.5);
		public static Color ToolbarBackgroundColor { get; private set; } = defaultPanelColor;
		public static Color SidebarBackgroundColor { get; private set; } = defaultPanelColor;
		public static Color DisabledTextColor { get; private set; } = new Color (0.6, 0.6, 0.6);
		public static Color ButtonBackgroundColor { get; private set; } = new Color (0.85, 0.85, 0.85);
		public static Color SecondaryTextColor { get; private set; } = new Color (0.5, 0.5, 0.5);
		public static Color TextColor { get; private set; } = new Color (0, 0, 0);
		public static Color DarkTextColor { get; private set; } = new Color (0.25, 0.25, 0.25);
		public static Color ListBackgroundColor { get; private set; } = new Color (1, 1, 1);
		public static Color AlternateRowColor { get; private set; } = Color.FromBytes (248, 248, 248);
		public static Color GridLineColor { get; private set; } = new Color (0.7, 0.7, 0.7);
		public static Color FrameColor { get; private set; } = new Color (0.7, 0.7, 0.7);
		public static Color InactiveColor { get; private set; } = new Color (0.5, 0.5, 0.5);
		public static Color SelectionTextColor { get; private set; } = new Color (1, 1, 1);
		/// <summary>
		/// Public fields rather than properties, so code outside this class can overwrite them, and
		/// ApplyDarkTheme still converts whatever value they hold.
		/// </summary>
		public static Color ForegroundColor = new Color (0, 0, 0);
		public static Color InverseForegroundColor = new Color (1, 1, 1);
		public static Color DividerColor = Color.FromBytes (204, 204, 204);

		public static Color WindowBackgroundColor { get; private set; } = defaultPanelColor;

		public static Color HoverColor = new Color (0.9, 0.9, 0.9);
		public static Color PressedColor = new Color (0.7, 0.7, 0.7);
		public static Color OverlayColor = new Color (0, 0, 0, 0.5);
		public static Color DimColor = new Color (0, 0, 0, 0.6);

		public static Color FocusRingColor { get; private set; } = Platform.IsWindows ? new Color (0.30196078431372547, 0.5686274509803921, 0.9411764705882353, 0.5) : new Color (0, 0, 0);

		public static Color StatusBarBackgroundColor { get; private set; } = defaultPanelColor;
		public static Color TabBackgroundColor { get; private set; } = new Color (0.8, 0.8, 0.8, 1);
		public static Color TabBorderColor { get; private set; } = new Color (0.85, 0.85, 0.85, 0.85);
		public static Color TabTextColor { get; private set; } = new Color (0, 0, 0, 1);
		public static Color SplitterColor { get; private set; } = new Color (0.5, 0.5, 0.5, 0.5);
		public static Color IconColor { get; private set; } = new Color (0.5, 0.5, 0.5);
		public static Color PopupBackgroundColor { get; private set; } = new Color (1, 1, 1, 0.8);
		public static Color DialogBackgroundColor { get; private set; } = defaultPanelColor;
		public static Color InputBackgroundColor { get; private set; } = new Color (0.95, 0.95, 0.95, 1);
		public static Color MenuBackgroundColor { get; private set; } = defaultPanelColor;
		public static Color InputBorderColor { get; private set; } = new Color (0.7, 0.7, 0.7, 1);
		public static Color SearchBackgroundColor { get; private set; } = defaultPanelColor;
		public static Color PlaceholderTextColor { get; private set; } = new Color (0, 0, 0, 0.5);
		/// <summary>
		/// Copies SeparatorColor's light value at type initialization. It relies on SeparatorColor
		/// being declared earlier; the dark theme converts this copy separately.
		/// </summary>
		public static Color MenuSeparatorColor { get; private set; } = SeparatorColor;

		/// <summary>
		/// Takes ListBackgroundColor's initial white, which is declared above; later changes to
		/// ListBackgroundColor do not flow into it.
		/// </summary>
		public static Color CellBackgroundColor { get; private set; } = ListBackgroundColor;

		public static Color ScrollBarColor { get; private set; } = Xwt.Drawing.Colors.LightGray;

		public static Color ScrollTrackColor { get; private set; } = Xwt.Drawing.Colors.White;

		public static Color ErrorColor { get; private set; } = Xwt.Drawing.Colors.Red;
		public static Color PanelBackgroundColor { get; private set; } = defaultPanelColor;

		public static Color PanelBorderColor { get; private set; } = SeparatorColor;
		public static Color CardBackgroundColor { get; private set; } = Xwt.Drawing.Colors.White;
		public static Color CardBorderColor { get; private set; } = SeparatorColor;
		public static Color NoteBackgroundColor { get; private set; } = Xwt.Drawing.Colors.White;
		public static Color WarningColor { get; private set; } = Xwt.Drawing.Colors.Red;


		public static Color SubtleHighlightColor { get; private set; } = new Color (0.5, 0.5, 0.5, 0.05);

		public static Color ModalOverlayColor { get; private set; } = new Color (0, 0, 0, 0.5);

		public static Color AlertColor { get; private set; } = new Color (1, 0, 0, 1);

		public static Color MutedColor { get; private set; } = Color.FromBytes (168, 168, 168, 255);

		public static Color ItemBorderColor { get; private set; } = new Color (0.85, 0.85, 0.85);


		public static Color BadgeBackgroundColor { get; private set; } = new Color (0.85, 0.85, 0.85);
		public static Color BadgeTextColor { get; private set; } = new Color (1, 1, 1);
		public static Color LabelTextColor { get; private set; } = new Color (0, 0, 0);
		public static Color DarkRedColor { get; private set; } = new Color (0.5, 0, 0);
		public static Color DeleteColor { get; private set; } = new Color (0.8117647171020508, 0.27450981736183167, 0.27843138575553894);
		public static Color CaptionTextColor { get; private set; } = new Color (0.4, 0.4, 0.4);
		public static Color HintTextColor { get; private set; } = new Color (0.6, 0.6, 0.6);
		public static Color LinkLineColor { get; private set; } = new Color (0.4588235318660736, 0.4588235318660736, 0.4588235318660736);

		public static Color SearchMatchColor = new Color (1, 0.92, 0, 0.85);
		public static Color DropTargetColor = new Color (0, 0.65, 1, 0.6);

		public static Color EditorBackgroundColor { get; private set; } = new Color (1, 1, 1);
		public static Color DisabledOverlayColor { get; private set; } = new Color (0.5, 0.5, 0.5, 0.5);
	}
}
