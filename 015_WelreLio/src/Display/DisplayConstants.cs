using WelreLio.Core;

namespace WelreLio.Display
{
	public class DisplayConstants
	{
		static string Decode(string value, string key)
		{
			char seed = (char)(key[0] + key[1]
					+ key[2] + key[3]);

			var chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); 
			return new string(chars);
		}

        // Default render image size pixels for the dimensions of edges
        public const double EdgeImageMargin = 5.0;

        // Default arrow head width
        public const double ArrowHeadWidth = 2;

        // Default arrow head length
        public const double ArrowHeadLength = 5.0;

        // Default arrow body length of an edge
        public const double ArrowBodyLength = 5.0;

        /// <summary>How high above ground the zero level is</summary>
        public const double GroundLevelHeight = 10;

        // Minimal zoom is the size of arrow head needed to select a relationship
        public const double MinimalZoomArrowHeadSize = 20;

        // space above an edge's label
        public const double EdgeLabelTopSpace = 15;

        // info box (when the node is open) height
        public const double InfoBoxHeight = 25;

        // space right after the thought picture but before the label
        public const double PictureLabelGap = 5;

        public const double PanelPadding = 3;

        public const double HalfScale = 0.5;
        
        // gap between the elements in the foldable panel
        public const double FoldablePanelGap = 3;
        
        // info text height
        public const int InfoTextHeight = 24;

        // height of the label
		public const int LabelHeight = 24;

		public const int PanelWidthSmall = 150;
		public const int PanelWidthLarge = 350;
		public const int PanelWidthMedium = 300;

		// default width and height of an edge if the image is missing
		public const int DefaultEdgeImageWidth = 200;
		public const int DefaultEdgeImageHeight = 200;

        // height of the manager toolbar
		public const int ManagerToolbarHeight = 22;

		// Default thought width
		public const int DefaultThoughtWidth = 40;

		// Default render image size pixels for the heavier border of a thought
		public const int ThoughtBorderThickness = 1;

        // sensitive area around an edge in pixels
		public const int EdgeSensitiveArea = 1;

        // default thickness of an edge
        public const double DefaultEdgeThickness = 1.0;

		// transparency for the sensitive area around edges
		public const double SensitiveAreaOpacity = 0.6;
		
		// transparency for the sensitive area around edges
		public const double SensitiveAreaLightOpacity = 0.2;

		public const double DimmedOpacity = 0.3;

		public const int SmallButtonSize = 34;

		// initial size of the open thought window
		public const int OpenThoughtWindowInitialSize = 12;

		public const int SearchPanelWidth = 325;
		public const int SearchPanelMinWidth = 270;
		public const int SelectionPanelWidth = 400;
		public const int SelectionPanelMinWidth = 300;
		public const int ListPanelWidth = 300;
		public const int ListRowSpacing = 30;

		// Infolabel width when displaying and entire thought
		public const int InfoLabelWidth = 130;

		// initial height of a thought's info box in full mode
		public const int FullModeInfoBoxHeight = 160;

		public const int SearchShortcutLimit = 4;
		public const int SearchShortcutMinimum = 4;
		public const int SearchMinLength = 1;
		public const int SearchRowHeight = 24;

		//Timer counter for autoscrolling when a thought is open
		public const int AutoScrollTimerCount = 24;

		public const int ListItemHeight = 24;
		public const int SearchStep = 1;

		// zoom - for macs
		public const double MacZoomFactor = 0.8235294117647058;

		// Dash + gap pixels for heavier border render for thoughts
		public const int BorderDashLength = 14;

		public const int NavigationPanelWidth = 75;

		//default littlethought width
		public const int LittleThoughtWidth = 55;

		// described in displayoptions.sethoveringthought
		public const int HoveringThoughtOffset = 22;

		// excluding root and with short menu width
		public const int ShortMenuWidth = 13;

		public const int MinimumDisplayWidth = 12;

		public const int OpenedInfoHeight = 16;

		// number of points needed to start sequential draw when rendering edge
		public const int SequentialDrawThreshold = 300;

		public const int ZeroOffset = 0;

		public const int CharacterLimitWarning = 17;

		public const int DefaultPanelHeight = 150;

        // default width of a thought 
        public const int DefaultLabelWidth = 70;

        public const int ConnectorThoughtWidth = 65;

		public const int WideShortcutWidth = 320;

		//extreme x and y points in 2x zoomout for default view
		public const int ZoomOutExtremePoint = 38;

		public const int EdgeSensitiveRange = 500;

		public const int LargeThreshold = 4000;

		// scaler for displaying brain in vertical mode
		public const double VerticalModeScale = 0.33;

		// arrow heads shorter and wider
		public const double ArrowHeadShortening = 0.2;

		public const int MaxShortcutSize = 250;

		//default littlethought width when auto trim is selected
		public const int AutoTrimLittleThoughtWidth = 75;

		public const int EditWarningThreshold = 0;

		public const int SmallMargin = 5;
		public const float TextMargin = 5f;

		public const int ShortcutPanelWidth = 180;
		public const int ShortcutPanelMinWidth = 180;
		public const int ShortcutColumnWidth = 165;
		public const int ShortcutColumnMinWidth = 150;

		// Shortcut: when thought bigger of smaller as default - deactivate this
		public const int ThoughtSizeShortcutLimit = 250;

		// Shortcut: when thought bigger of smaller as connector node - deactivate this
		public const int ConnectorSizeShortcutLimit = 170;

		public const int ShortcutMaxWidth = 250;

		public const int ShortcutItemLimit = 4; 
		public const int ShortcutItemHeight = 20;

		//shortcut how much under selected thought
		public const int CenterOffset = 200;

		public const byte HighlightAlpha = 216;

		public const int MaxYFromCenter = 10;

		public const float HoverScale = 1.2f;

        public static int EmailImageSize => DisplaySettings.ContactImageSize;

		public static readonly string UnknownEmailKey = Decode("", "T¿û@\u009DÝbIÊ");

        public static readonly int IconScalePercent = WelreLio.Core.AppSettings.UseLargeIcons ? 100 : 85;

		public static readonly long LargeFileSize = 2000000L;
	}
}
