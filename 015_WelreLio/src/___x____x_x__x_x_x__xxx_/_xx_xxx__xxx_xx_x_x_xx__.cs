/*
 * Defines a resizable window that lists items in titled groups, each item with three option
 * columns. The constructor builds a fixed header table, adds a group for each non-empty set on the
 * conflicts argument with its own title, second-option rule and default column, and puts the list
 * table in a scroll view. It then registers ApplyChoices, realigns title columns on resize and
 * calls RebuildList. The outcome is the public result property, filled by ApplyChoices and cleared
 * by Cancel.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public partial class _xx_xxx__xxx_xx_x_x_xx__ : __x_x_x_xxxx________x_xx
	{
		/// <summary>
		/// Title column plus three option columns; it bounds the placement loops in RebuildList and
		/// CollectChoices, so the fifth child cell stays unplaced.
		/// </summary>
		private const int ColumnCount = 4;

		private const int MinimumWidth = 347;

		/// <summary>
		/// Used for option cells in the top header and in group header rows; child option cells
		/// request -1 instead.
		/// </summary>
		private const int OptionColumnWidth = 52;

		/// <summary>
		/// Indents child title labels against their group header.
		/// </summary>
		private const double OptionIndentation = 20d;

		/// <summary>
		/// Taller lists scroll instead of growing the window.
		/// </summary>
		private const int MaxListHeight = 520;

		/// <summary>
		/// Width of the empty fifth header cell; the list has no fifth column and its vertical
		/// scrollbar is always shown.
		/// </summary>
		private int ScrollbarSpacerWidth => WelreLio.Common.ClientInfo.IsMacOS ? 1 : 18;

		private VBox mainBox;
		private VBox listBox;

		/// <summary>
		/// Group titles double as keys in expandedGroups and as the routing test in ApplyChoices,
		/// matched by string equality.
		/// </summary>
		private string titleText = _x___xx__x_____x__xxxxxx.GetText(Decode("Ws@D@Q\u0013\u0014*!-\u0005$\u0001\u001B\u001Aïãòì±òÄÀ×§", "ë\u0011ÃRø¡Y5lí«v\u0098\u001F."), 0, false);
		private string descriptionText = _x___xx__x_____x__xxxxxx.GetText(Decode("0\u0012ãåÿð°õÍÀÎ¤\u008B\u00A0¸»\u0088\u0082\u0091\u008D/@jwyAY", "3Ï®ÂGn\u0010"), 0, false);
		private string groupTitle1 = _x___xx__x_____x__xxxxxx.GetText(Decode("\u00137\u0004\0\u001C\u001D¯ØîåéÁèÝ×¦«§¶¨Í¾\u0099\u0097u`fao", ""), 0, false);
		private string groupTitle2 = _x___xx__x_____x__xxxxxx.GetText(Decode("¡\u0085\u0092\u0096mn>G\u007FVXVy.&):4\u0007\u001F\\-ù÷ëæ", "ÜÔåN·ÊSN\u008A"), 0, false);
		private string groupTitle3 = _x___xx__x_____x__xxxxxx.GetText(Decode("", "_Ïæ0\u0007®ã\u0012q\\¶"), 0, false);
		private string groupTitle4 = _x___xx__x_____x__xxxxxx.GetText(Decode("¼ifbz{\rzPKK#\u000E;5\u0004\u0005\u0019\u0014\n«ÀúôÊÛ", ""), 0, false);
		private string groupTitle5 = _x___xx__x_____x__xxxxxx.GetText(Decode("", "êýéYÔ\u0080\u0080üoò\u0016Ûù"), 0, false);
		private string groupTitle6 = _x___xx__x_____x__xxxxxx.GetText(Decode("mYVR*+}\n\0\u001B\u001B\u0013>ëåôõÉÄÚ\u009Bú¬¸¶·«\u0092\u0088\u009A¯ked\u007FwR^", "ÕÇ\u008Cþéy\u000B\u0005"), 0, false);
		private string groupTitle7 = _x___xx__x_____x__xxxxxx.GetText(Decode(")\u001D\u001Aîæ÷¹ÎÄßÇß\u0082§¡°±\u008D\u0088\u0086×Gg}qrP_WW\u000C. >/", "\u0006ízþ\u000BsC;G`"), 0, false);
		private string itemColumnTitle = _x___xx__x_____x__xxxxxx.GetText(Decode("ÜöÇÁÛÜì\u0099±¤ª\u0080¯\u009C\u0094deytj\u000BiKS2<&8:+\t\u0018\u001Cãó", "¹Jy\u001B\u0011xøZG4"), 0, false);
		private string firstOptionTitle = _x___xx__x_____x__xxxxxx.GetText(Decode("", ""), 0, false);
		private string secondOptionTitle = _x___xx__x_____x__xxxxxx.GetText(Decode("\u001B\u000F\u000C\u0018\u0014å§ÀöíÑÉðÕ¯®£¿¾\u0090Å±\u0096qq", "Áä¤\u0014"), 0, false);
		private string thirdOptionTitle = _x___xx__x_____x__xxxxxx.GetText(Decode("ñÕ¢¦¾¿ñ¶\u008C\u0087\u008FfI~vyJDWOl\u001A;>.", "ýQ^\u0008"), 0, false);

		private Label descriptionLabel;

		/// <summary>
		/// UpdateTitleColumnWidths copies its WidthRequest to every child title cell.
		/// </summary>
		private _x__xx__xx__x_x_xxx___ titleHeaderCell;

		private ScrollView scrollView;

		/// <summary>
		/// Each entry holds its header row's cells and a list of child entries with their own
		/// cells; handlers capture entry indexes, so entries must not be reordered or removed.
		/// </summary>
		private List<___x___xx_x_x_x_x_x_x___<List<Widget>>> groups;
		/// <summary>
		/// Keyed by group title; true means the group's children are placed in the list.
		/// </summary>
		private Dictionary<string, bool> expandedGroups;

		private Xwt.Drawing.Image expandedIcon, collapsedIcon;

		private Table headerTable = new Table();
		private Table listTable = new Table();

		/// <summary>
		/// Null until ApplyChoices runs, and null again after Cancel.
		/// </summary>
		public ___xxx_x__xx__xxxx__x__x.___xxxxxxxxx__xxxx_____x ____xxxxx__x_x____x____ { get; private set; }

		public _xx_xxx__xxx_xx_x_x_xx__(__x__x_xx_x___xx_______x conflicts)
		{
			Resizable = true;
			mainBox = new VBox();
			Title = titleText;

			descriptionLabel = new _x_x__xxxx_x_xx_xx_x____(descriptionText);
			descriptionLabel.MarginBottom = LabelMargin;
			mainBox.PackStart(descriptionLabel);

			// The collections and icons must exist before the AddGroup calls, which use all of
			// them.
			expandedGroups = new Dictionary<string, bool>();
			groups = new List<___x___xx_x_x_x_x_x_x___<List<Widget>>>();

			expandedIcon = _x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x(ExpandedIconPath, true);
			collapsedIcon = _x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x(CollapsedIconPath, true);

			headerTable.DefaultRowSpacing = 0;
			headerTable.DefaultColumnSpacing = 0;

			// Column 0 expands to take spare width, while columns 1 to 3 use OptionColumnWidth
			// like the group header option cells.
			titleHeaderCell = new _x__xx__xx__x_x_xxx___(new _x_x__xxxx_x_xx_xx_x____(itemColumnTitle), 0, _x__xx__xx__x_x_xxx___._xxx_xxx_x_____xxx_xx_x.____xxx_x_x_x__xxx_x_xxx, -1, 5) {
				BackgroundColor = HeaderColor
			};
			titleHeaderCell._x____x___xxxx__xxxxx_xx = 15;
			headerTable.Add(titleHeaderCell, 0, 0, 1, 1, true, false, WidgetPlacement.Fill, WidgetPlacement.Fill);

			var headerCell = new _x__xx__xx__x_x_xxx___(new _x_x__xxxx_x_xx_xx_x____(firstOptionTitle), 0, _x__xx__xx__x_x_xxx___._xxx_xxx_x_____xxx_xx_x._xxx_x___x____xx___x_xx, OptionColumnWidth, 5) {
				BackgroundColor = HeaderColor
			};
			headerCell._x____x___xxxx__xxxxx_xx = 14;
			headerTable.Add(headerCell, 1, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);

			headerCell = new _x__xx__xx__x_x_xxx___(new _x_x__xxxx_x_xx_xx_x____(secondOptionTitle), 0, _x__xx__xx__x_x_xxx___._xxx_xxx_x_____xxx_xx_x._xxx_x___x____xx___x_xx, OptionColumnWidth, 5) {
				BackgroundColor = HeaderColor
			};
			headerCell._x____x___xxxx__xxxxx_xx = 14;
			headerTable.Add(headerCell, 2, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);

			headerCell = new _x__xx__xx__x_x_xxx___(new _x_x__xxxx_x_xx_xx_x____(thirdOptionTitle), 0, _x__xx__xx__x_x_xxx___._xxx_xxx_x_____xxx_xx_x._xxx_x___x____xx___x_xx, OptionColumnWidth, 5) {
				BackgroundColor = HeaderColor
			};
			headerCell._x____x___xxxx__xxxxx_xx = 14;
			headerTable.Add(headerCell, 3, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);

			headerCell = new _x__xx__xx__x_x_xxx___(null, 0, _x__xx__xx__x_x_xxx___._xxx_xxx_x_____xxx_xx_x.____xxx_x_x_x__xxx_x_xxx, ScrollbarSpacerWidth, 5);
			headerCell._x____x___xxxx__xxxxx_xx = 8;
			headerTable.Add(headerCell, 4, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill);

			// Groups 4, 5 and 7 omit the second option, matching how ApplyChoices routes them.
			AddGroup(conflicts.__x_xx__x____xx___x, groupTitle1, true, 1);
			AddGroup(conflicts._x__x_____xxxxx__xxx___x, groupTitle2, true, 2);
			AddGroup(conflicts._xxxx_x__xx__x_x_xx_x_x, groupTitle3, true, 2);
			AddGroup(conflicts.__x__xxx__xx_x__x_xx__, groupTitle4, false, 0);
			AddGroup(conflicts.__xx__xx__x__xxx___x_x_x, groupTitle5, false, 0);
			AddGroup(conflicts.__x___xxx_____xxx_x_xx__, groupTitle6, true, 1);
			AddGroup(conflicts.__x_xxx___x_x_x______x_x, groupTitle7, false, 0);

			listTable.DefaultColumnSpacing = 0;
			listTable.DefaultRowSpacing = 0;

			scrollView = new _x_xx____xx_xx__xx_x_x__();
			scrollView.Margin = 1;
			scrollView.MarginTop = 0;
			scrollView.Content = listTable;
			scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
			scrollView.VerticalScrollPolicy = ScrollPolicy.Always;

			mainBox.Spacing = 0;

			listBox = new VBox();
			listBox.Spacing = 0;
			listBox.BackgroundColor = GroupBackgroundColor;
			listBox.PackStart(scrollView);

			mainBox.PackStart(headerTable);
			mainBox.PackStart(listBox);
			mainBox.MinWidth = MinimumWidth;

			Content = mainBox;

			__x_____x___xx__xxxx__(new Action(ApplyChoices));
			_xxx_xx_x_x_xxx_x__xxx();

			// Keeps child title cells aligned with the header as the window is resized.
			BoundsChanged += (sender, e) => UpdateTitleColumnWidths();

			// Needs scrollView and listTable set up above, since it reassigns the scroll view's
			// content.
			RebuildList();
			UpdateTitleColumnWidths();
		}
	}
}
