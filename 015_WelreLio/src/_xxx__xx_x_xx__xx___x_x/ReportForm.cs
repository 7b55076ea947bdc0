/*
 * Shows a popup placed next to an owner widget where the user searches a categorised list of
 * names, pages through the results and sees a preview for the highlighted name. The constructor
 * stores the anchor, the starting name and the context text before BuildLayout runs, because
 * layout and the first preview read all three. Changes to the search text, the category or the
 * filter reset `_offset` and run RefreshResultsAsync. That method queries with the current
 * settings and fills the list, the page label and the paging buttons. Highlighting a row updates
 * SelectedName and the preview, and activating a row closes the popup and raises ItemChosen.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio._______xxx_x_x_x_x_x__x;
using Ixlerio._x______xx__xxxxxxx_xxx;
using Ixlerio._x__xx__x_xxxxx_xx______;
using Ixlerio._xx_xxx__x___x_x_____x;
using SkiaSharp;
using WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using Xwt;
using Xwt.Drawing;
using Context = Xwt.Drawing.Context;
#nullable enable
namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	/// <summary>
	/// Carries SelectedName as it stands when a row is activated, so ChosenName is null if the
	/// result lookup gave null.
	/// </summary>
	public class ItemChosenEventArgs : EventArgs
	{
		public readonly string? ChosenName;

		public ItemChosenEventArgs(string? chosenName)
		{
			ChosenName = chosenName;
		}
	}
	public class ReportForm : _x__xxx_xxx_x_x_x__x
	{
		private Widget? _anchorWidget;

		/// <summary>
		/// Set once in BuildLayout. It chooses the 17-unit body margin and, in the drawing
		/// override, whether the bounds move down by 12.
		/// </summary>
		private _xx_xxx__x___x_x_____x._xx___x_x_xxxxx__x_xxxxx _arrowPosition;

		/// <summary>
		/// A public delegate field, invoked only by OnResultActivated after the popup has closed.
		/// </summary>
		public EventHandler<ItemChosenEventArgs?>? ItemChosen;

		/// <summary>
		/// Starts as the constructor argument and is replaced on every highlight or activation.
		/// PreviewText returns null while it is null.
		/// </summary>
		public string? SelectedName { get; private set; }

		/// <summary>
		/// Capped at 500 characters by the constructor. When it is null or empty, PreviewText uses
		/// only DefaultContextText.
		/// </summary>
		private string? _contextText;

		/// <summary>
		/// Chosen once per instance between two decoded strings by a static flag, then passed to
		/// every query and inserted into the preview.
		/// </summary>
		private string? _platformText = (___xx__xx__xx___xxx_x_x._x_x_xxxxx__x__xxxxx_x_x ? Decode("", "Z\u0003Ø\u00AD%~zíAÃ") : Decode("~elSZA", "\u0007/QÆ3Ó"));

		private WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_? _previewBox;

		private WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_? _searchBox;

		private ComboBox? _categoryCombo;

		private __x__x_x______xxxxxxx__x? _filterCheckBox;

		private Ixlerio.IIxlerioWrapperView? _resultsView;

		private Label? _pageLabel;

		private Button? _previousButton;

		private Button? _nextButton;

		/// <summary>
		/// Zero-based index of the first row on the current page. The paging buttons move it in
		/// steps of 25, and new search, category or filter input sets it back to 0.
		/// </summary>
		private int _offset;

		private const int PopupHeight = 585;

		/// <summary>
		/// Null until the first query finishes, and the row handlers do nothing while it is null.
		/// </summary>
		private Ixlerio._____xx_xxxx_x__xx_x_xx_._xxxxx_xx_x__x__xx_x___x.____xxxxx___x___x_? _results;

		/// <summary>
		/// Time of the latest search edit, read by the debounce callback in OnSearchTextChanged.
		/// </summary>
		private System.DateTime _lastSearchEdit = System.DateTime.UtcNow;

		public ReportForm(Widget owner, string selectedName, string? contextText, Point location)
			: base(owner)
		{
			_anchorWidget = owner;
			SelectedName = selectedName;
			// Long context is cut to its first 500 characters, so an 800-character string keeps
			// characters 0 to 499, while null passes through unchanged.
			if (contextText != null && contextText.Length > 500)
			{
				contextText = contextText.Substring(0, 500);
			}
			_contextText = contextText;
			// Runs last because it reads `_anchorWidget`, and the preview it builds reads
			// SelectedName and `_contextText`.
			BuildLayout(location);
		}

		/// <summary>
		/// Gap between the anchor and the popup: 5 on macOS and 10 elsewhere.
		/// </summary>
		private static readonly int PopupGap = (WelreLio.Common.ClientInfo.IsMacOS ? 5 : 10);

		/// <summary>
		/// Built once per type from two decoded parts. PreviewText appends it after any caller
		/// context.
		/// </summary>
		private static readonly string DefaultContextText = string.Concat(Decode("r*>67A\u0001\u001F\u0005\u0008é«ööÌÈÜ\u0095Ïª¾ñ¹²\u0083\u0099ØÛ`e\u007FkzEYQO7;p6:\u000C\u001C\u001A\tâááñ½ÁÇÛÍìç½°¸Ã\u008E\u009EØen{fqLN\u0011LZ+=;)B\0\u001E\u0014\u0017áå÷ïÏÜ\u008FÃÉä§³»\u008F\u0095\u008BÕ\u0099p+vvLH\\P\u001C.+66>F\u000C\u0018\u0012óüñ¹¾", ""), Decode("\u001D\u000F\u000B\u0001\u0007\\ðïõ¸éÏÛÑÉ°¨ð¾®\u0096\u0099\u009EÚl|~t>D@ZK4-;v?\r\t\u0017\u0017äòãµùÍÃÜ\u0096\u009F\u008F£ô¶\u0083\u009A\u0083\u0096ÞrhykM[\u0010Y[&l5?\u0014\u000F\u0006\u0017\tª«ÜìÎÄ\u008EÔÐª»¤½«Æ\u008F\u009D\u0099fdumr\u0006HZR/i66=\u000C\0\u001A\tèû¯ñïÅÝÛÝ¡éî\u009Bµ\u0090\u0086Ñ\u0096uim5qJ\nXHL3 t=\u0003\u001C\u0013\u001E\u001Cðÿ³ìÈÜÎÓ\u009D¥§»¨\u0095\u0082\u009AÕ\u0092ah2lLKOX_,8!=-H", "GNG|æ>÷¨\u00136\u0089V:ÜÌ5Ï"));

		/// <summary>
		/// Maps five category values to localized titles and returns null for any other value. The
		/// combo box lists four of them.
		/// </summary>
		private string? GetCategoryTitle(Ixlerio.____xx_xx_x_x_______xxx category)
		{
			return category switch
			{
				Ixlerio.____xx_xx_x_x_______xxx._x_x_xx___xxx__xx_ => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("&\0\u0011\u001B\u0011â¢ÕõÏÜüÓÑ¡¨¦¶\u0092É¯\u0099\u008Cljp|TNMTP/3", "\u0096\u0018Éé¢ÆÝ")), 
				Ixlerio.____xx_xx_x_x_______xxx._x__x_xxx_xxxxx_x_ => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "\u000F~F²\u0080UQ=")), 
				Ixlerio.____xx_xx_x_x_______xxx._x_xxxx_x_x__xx__ => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÝÉÆÂÚÛí\u008C¾¶«µ\u0088\u0098\u009E`~~j1vBDN.(\">*\u001C", "W\u0004ôI%\u008Få\u00A0\u008D8¦HÀ")), 
				Ixlerio.____xx_xx_x_x_______xxx._xx_x__xxxxx_x_x_x_ => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0007#040\u0001C2\u0014ìýÃòòÀÏÇÕ³æ\u0081£°\u0086\u008E\u0080¶g[{oqAX", "O¾ÂrÀVãcªÇ")), 
				Ixlerio.____xx_xx_x_x_______xxx._xx_x__xxxx_x_x_x_ => WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "«ì[Põß\u008Fc\r2gkÎ¼ø")), 
				_ => null, 
			};
		}

		private void BuildLayout(Point location)
		{
			base.Width = 500.0;
			base.Height = 585.0;
			base.Padding = new WidgetSpacing(0.0);
			VBox outer = new VBox();
			VBox body = new VBox
			{
				Spacing = 0.0,
				Margin = 5.0
			};
			// A zero location means placing the popup under the anchor, centred. For an anchor
			// centred at (300, 600) with height 20 and gap 10, the position is (50, 620). If the
			// screen bottom is 1000, then 620 + 585 overflows, so Y becomes 620 − (585 + 20 + 20)
			// = −5, and the popup's bottom edge at 580 sits 10 above the anchor's top at 590.
			if (location == Point.Zero)
			{
				Rectangle anchorBounds = MenuPopup._xxxx_____x_x__xxxx(_anchorWidget);
				Point position = anchorBounds.Center;
				position.X += -(base.Width / 2.0);
				position.Y += anchorBounds.Height / 2.0 + (double)PopupGap;
				Rectangle screenBounds = _anchorWidget.ParentWindow.Screen.VisibleBounds;
				if (position.Y + base.Height > screenBounds.Bottom)
				{
					position.Y = position.Y - (base.Height + _anchorWidget.ScreenBounds.Height + (double)PopupGap * 2.0);
					_arrowPosition = _xx_xxx__x___x_x_____x._xx___x_x_xxxxx__x_xxxxx.___xxx___x_xx_x_x__xxxx_;
				}
				else
				{
					_arrowPosition = _xx_xxx__x___x_x_____x._xx___x_x_xxxxx__x_xxxxx.___xx_xxx___x___x_x_x_x;
				}
				base.Location = position;
			}
			else
			{
				// An explicit location goes to the base-class placement method, and the third
				// arrow value gives neither extra margin nor the 12-unit drawing shift.
				__xx__x__x_xxxx_____x_xx(location.X, location.Y, _anchorWidget);
				_arrowPosition = _xx_xxx__x___x_x_____x._xx___x_x_xxxxx__x_xxxxx.____x_xx_x_xx____x_xx;
			}
			// Reserves 17 units on the side facing the anchor: the bottom when the popup is above
			// it, the top when it is below.
			if (_arrowPosition == _xx_xxx__x___x_x_____x._xx___x_x_xxxxx__x_xxxxx.___xxx___x_xx_x_x__xxxx_)
			{
				body.MarginBottom = 17.0;
			}
			else if (_arrowPosition == _xx_xxx__x___x_x_____x._xx___x_x_xxxxx__x_xxxxx.___xx_xxx___x___x_x_x_x)
			{
				body.MarginTop = 17.0;
			}
			body.Spacing = 0.0;
			outer.PackStart(body);
			base.Content = outer;
			VBox previewHolder = new VBox
			{
				HeightRequest = 100.0
			};
			body.PackStart(previewHolder);
			// The preview text comes from PreviewText here, so SelectedName must already be set.
			_previewBox = new WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_(Ixlerio._x__xx__x_xxxxx_xx______._x_xxx_xxxx_xx__x_x_x_x.___xx_xx_xx_x___x_x_xx_, false, true, false)
			{
				_x_xxxxx__xxxxx_____xxxx = PreviewText
			};
			_previewBox.__xxx_______x_xxxxxxx_xx.___xxx_xx_xx_x___x_xxxx_._xx_xx___x___xxx_____x_x(0, 0, 0, 10);
			previewHolder.PackStart(_previewBox);
			HBox searchRow = new HBox
			{
				MarginTop = 5.0,
				MarginBottom = 10.0
			};
			body.PackStart(searchRow);
			_searchBox = new WelreLio._xxx__xx_x_xx__xx___x_x._x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_(Ixlerio._x__xx__x_xxxxx_xx______._x_xxx_xxxx_xx__x_x_x_x.____xx_x___xx_x_x___x_xx__, true, false, true)
			{
				WidthRequest = 150.0
			};
			_searchBox._x___xx__x____x_xx___ = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u007F+(<89K*\u001C\u0014õÛêúøÇßÝËî\u0094«´®\u0080\u0082·\u0097ns}", "É\u0093ñëvp"));
			// Edits are not queried at once. OnSearchTextChanged debounces them before refreshing.
			_searchBox._xxx_x_xx__x_x__xxxx_x_ += OnSearchTextChanged;
			_searchBox._xxx_xxxxxxx____x____x_ = true;
			searchRow.PackStart(_searchBox);
			searchRow.PackStart(new Label(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "èèú\u0097;O/")) + Decode("kx", ":m¾êÙ\u001A\u000B\u0093q")));
			_categoryCombo = new ___xxxx__x___xx__x__x___();
			_categoryCombo.Items.Add(Ixlerio.____xx_xx_x_x_______xxx._x_x_xx___xxx__xx_, GetCategoryTitle(Ixlerio.____xx_xx_x_x_______xxx._x_x_xx___xxx__xx_));
			_categoryCombo.Items.Add(Ixlerio.____xx_xx_x_x_______xxx._x_xxxx_x_x__xx__, GetCategoryTitle(Ixlerio.____xx_xx_x_x_______xxx._x_xxxx_x_x__xx__));
			_categoryCombo.Items.Add(Ixlerio.____xx_xx_x_x_______xxx._x__x_xxx_xxxxx_x_, GetCategoryTitle(Ixlerio.____xx_xx_x_x_______xxx._x__x_xxx_xxxxx_x_));
			_categoryCombo.Items.Add(Ixlerio.____xx_xx_x_x_______xxx._xx_x__xxxxx_x_x_x_, GetCategoryTitle(Ixlerio.____xx_xx_x_x_______xxx._xx_x__xxxxx_x_x_x_));
			// The initial selection is set before SelectionChanged is hooked, so it does not start
			// a second query alongside the one at the end of BuildLayout.
			_categoryCombo.SelectedItem = Ixlerio.____xx_xx_x_x_______xxx._x_xxxx_x_x__xx__;
			_categoryCombo.SelectionChanged += OnCategoryChanged;
			searchRow.PackStart(_categoryCombo);
			_filterCheckBox = new __x__x_x______xxxxxxx__x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\\vGA[\\l\u000F?9*6\t\u001F\u001Fâüàä³ëÅÞÀ\u0092¢\u00AD°²\u0097¬\u009E\u0096tt", "")))
			{
				MarginTop = 4.0,
				MarginBottom = 4.0,
				TooltipText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "\nÚ\n´öî¡\u0017TR×M"), 1)
			};
			_filterCheckBox.Toggled += OnFilterToggled;
			searchRow.PackStart(_filterCheckBox);
			// The factory returns the widget to pack and hands back the view through `out`. Both
			// row events below hit-test the pointer position against that view.
			Widget resultsWidget = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._xxx_x___x____x_xx__x(Ixlerio._____xx_____x_x___xxxx_x.___xxx_xx_xx_x___x_xxxx_, true, out _resultsView);
			_xxx_x_x_xxx___xx_xxxx__.__xx_xxxx__xx_____xx_x__(_resultsView.___xxx_xx_xx_x___x_xxxx_);
			_resultsView.___xxx_xx_xx_x___x_xxxx_._xx_xx___x___xxx_____x_x(5, 5, 5, 5);
			_resultsView.___xxx_xx_xx_x___x_xxxx_.__x_xxxx___xx_xxxx_xx_xx();
			_resultsView.___xxx_xx_xx_x___x_xxxx_.__xxxx_xx_x__x_xxxx_x__ = true;
			_resultsView.___xxx_xx_xx_x___x_xxxx_._x__x_x_xx_______xx_ = true;
			_resultsView.___xxx_xx_xx_x___x_xxxx_.____xxxxx_x_x_x_x_x____x = true;
			_resultsView.__x_xxx_xx_x_xx_xxxx += OnResultActivated;
			_resultsView._x____x__xxxx__x_x__x__ += OnResultHighlighted;
			resultsWidget.HeightRequest = 400.0;
			resultsWidget.Margin = 1.0;
			HBox resultsFrame = new HBox
			{
				BackgroundColor = __x_____x_x_xxx__x_x_x_._x_xxxxx___xxx_____xx_xx
			};
			resultsFrame.PackStart(resultsWidget, expand: true);
			body.PackStart(resultsFrame, expand: true, fill: true);
			HBox pagingRow = new HBox();
			pagingRow.MarginTop = 3.0;
			// Packed at the end so the paging row stays at the bottom while the results frame
			// takes the spare height.
			body.PackEnd(pagingRow);
			_pageLabel = new _x_xx__xx_x__xxx_xx_x_x();
			pagingRow.PackStart(_pageLabel);
			_previousButton = new __x_xx___xx_x___x__x_xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "")));
			_nextButton = new __x_xx___xx_x___x__x_xx_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u008C¦·±\u008B\u008CÜ¿nf{ExHNQM/5`\u001B9\u001B\u001E", "")));
			// Each click moves `_offset` by one page of 25. RefreshResultsAsync then enables each
			// button only while the move stays within 0 and the total. The returned task is not
			// awaited, so the handler returns at once.
			_nextButton.Clicked += delegate
			{
				_offset += 25;
				RefreshResultsAsync();
			};
			_previousButton.Clicked += delegate
			{
				_offset -= 25;
				RefreshResultsAsync();
			};
			pagingRow.PackStart(_previousButton);
			pagingRow.PackStart(_nextButton);
			// Starts the first query without awaiting it, then gives the search box focus.
			RefreshResultsAsync();
			_searchBox.SetFocus();
		}

		/// <summary>
		/// Finds the row under the event's coordinates, maps its index to a name through
		/// `_results`, and rebuilds the preview from that name.
		/// </summary>
		private void OnResultHighlighted(object sender, Ixlerio._x______xx__xxxxxxx_xxx._xxxxxxx_xx___x_xx__x___ e)
		{
			if (_results == null)
			{
				return;
			}
			Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x hit = _resultsView.___xxx_xx_xx_x___x_xxxx_._xx_______x__xx__(new SKPoint(e._x_x_xxx_x_xx______x, e._xxxx____x_xxx__xxx_xx__), true);
			SelectedName = _results._x_xxxx_x_x_x_xx_xx_x__x(hit.____x_x___x__xxxxx_x_x_);
			_previewBox._x_xxxxx__xxxxx_____xxxx = PreviewText;
		}

		private void OnResultActivated(object sender, Ixlerio._x______xx__xxxxxxx_xxx._xxxxxxx_xx___x_xx__x___ e)
		{
			if (_results == null)
			{
				return;
			}
			// Sets a flag on the event arguments before the popup closes.
			e._x_xx___x_x__x__xx_x_ = true;
			Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x hit = _resultsView.___xxx_xx_xx_x___x_xxxx_._xx_______x__xx__(new SKPoint(e._x_x_xxx_x_xx______x, e._xxxx____x_xxx__xxx_xx__), true);
			SelectedName = _results._x_xxxx_x_x_x_xx_xx_x__x(hit.____x_x___x__xxxxx_x_x_);
			// Closes first, so ItemChosen handlers run after the popup is gone, and they receive
			// the name just looked up.
			base.Close();
			ItemChosen?.Invoke(this, new ItemChosenEventArgs(SelectedName));
		}

		protected override void OnClosed()
		{
			base.OnClosed();
		}

		private void OnFilterToggled(object sender, EventArgs e)
		{
			// A different filter changes the result set, so paging starts again from the first
			// row.
			_offset = 0;
			RefreshResultsAsync();
		}

		private void OnCategoryChanged(object sender, EventArgs e)
		{
			// A different category likewise restarts paging at the first row.
			_offset = 0;
			RefreshResultsAsync();
		}

		private void OnSearchTextChanged(object sender, Ixlerio._x__xx__x_xxxxx_xx______._xxxx_xxx__xxx__xxx_x__ e)
		{
			// Each edit stamps its time, and the callback queued with a delay of 500 refreshes
			// only if no later edit replaced the stamp. With edits at t and t + 200, the first
			// callback sees the newer stamp and does nothing, and only the second refreshes.
			_lastSearchEdit = System.DateTime.UtcNow;
			System.DateTime editTime = _lastSearchEdit;
			____xxxxx_xxx__xx___x_x_._x_x__xxxx_x_xx_xxx___x_(500, delegate
			{
				if (_lastSearchEdit == editTime)
				{
					_offset = 0;
					RefreshResultsAsync();
				}
				return false;
			});
		}

		private async Task RefreshResultsAsync()
		{
			// Reads the combo's selected item as a category value and sends it with the search
			// text, the filter state, the context, the platform text and the offset.
			_results = await Ixlerio._____xx_xxxx_x__xx_x_xx_._xxxxx_xx_x__x__xx_x___x._xxx__x_xx_xxx___x_x____((Ixlerio.____xx_xx_x_x_______xxx)_categoryCombo.SelectedItem, _searchBox._x_xxxxx__xxxxx_____xxxx, _filterCheckBox.State == CheckBoxState.On, _contextText, _platformText, _offset);
			_resultsView.___xxx_xx_xx_x___x_xxxx_._xx_xxx_x_____xx___xx__._x___xx____x_xxx_x_xx__x(_resultsView.___xxx_xx_xx_x___x_xxxx_._xx_xxx_x_____xx___xx__._xx_xxx__xx____x___xx__, _results._x_xxx__xx_xxx_x__xx_x);
			// The label gets the first row number, the last row number and the total. With offset
			// 25, 25 rows returned and a total of 60, that gives 26, 50 and 60. Previous is then
			// enabled because 25 > 0, and Next because 60 > 50. At offset 50 with 10 rows, 60 > 60
			// is false, so Next is disabled.
			_pageLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "\u0005X©\u00974ÜaÐ¤"), (1 + _offset).ToString(), (_results.__x__x__x__xx__x___xxx_x + _offset).ToString(), _results._x__xx_____xx_xx_x_____.ToString());
			_previousButton.Sensitive = _offset > 0;
			_nextButton.Sensitive = _results._x__xx_____xx_xx_x_____ > _offset + _results.__x__x__x__xx__x___xxx_x;
		}

		private string? PreviewText
		{
			get
			{
				if (SelectedName == null)
				{
					return null;
				}
				string? nameBlock = Decode("bw\u0015\u0019\r\u0017ç´²ññËØ\u009EÜ\u00A0¥¦º¤ÞÅ", "øÐÁÌ\u0098¬DCG¸ÞÂÕ") + SelectedName + Decode("wuY", "\u007F\u0094ËuL2\n$¾¾");
				// With no context, the block is the default text followed by the name block.
				// Otherwise it is the context, the name block, a separator, the default text and
				// the name block again.
				string? contextBlock = (string.IsNullOrEmpty(_contextText) ? (DefaultContextText + nameBlock) : (_contextText + nameBlock + Decode("Vi", "²\u0015$p£i-") + DefaultContextText + nameBlock));
				return SelectedName + Decode("", "\r5\u0017+þ*U\u0094Ã") + SelectedName + Decode("*~pHY\u0019H+35mlKY\u0016\u0017ºëàúòÖ\u0091\u0091", "") + _platformText + Decode("¿\u008D\u0091¸", "") + contextBlock;
			}
		}

		protected override void ___x_xx_xxx__x_xx_x_x__(Context context, Rectangle dirtyRect, Rectangle bounds)
		{
			// Moves the edges onto half-unit positions and shrinks the size by one before the base
			// members are added.
			bounds.X += 0.5;
			bounds.Y += 0.5;
			bounds.Width -= 1.0;
			bounds.Height -= 1.0;
			bounds.Height += (double)__xx_x_xx__x_x_xxx____xx;
			bounds.Width += (double)_xxxx__xxxx___x_x_xxx__;
			if (_arrowPosition == _xx_xxx__x___x_x_____x._xx___x_x_xxxxx__x_xxxxx.___xx_xxx___x___x_x_x_x)
			{
				bounds.Y += 12.0;
			}
			// The height always loses 12, and only the below-anchor placement also moves the top
			// down by 12.
			bounds.Height -= 12.0;
			// Passes 5 on macOS and 0 elsewhere, along with the arrow position chosen in
			// BuildLayout.
			_x__xxx_xxx_x_x_x__x._xx__x_xxxxx__xxx___x(context, bounds, WelreLio.Common.ClientInfo.IsMacOS ? 5f : 0f, __x_____x_x_xxx__x_x_x_.____xx_x____x___x_xxxx__, _arrowPosition);
		}

		private static string Decode(string encoded, string key)
		{
			// The seed is the sum of the first four key characters, so the key needs at least
			// four. The sum wraps as a 16-bit char.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Character i is XORed with (seed + 7·i) mod 255, so with seed 100 the mask at i =
				// 2 is 114. Because XOR undoes itself, the same call also encodes. An empty input
				// returns an empty string.
				chars[i] = (char)(chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
