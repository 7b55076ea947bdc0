/*
 * Shows a balloon popup for picking a thought from a graph, with a query preview, a search box, a
 * layout choice, an option toggle, a graph view and paging controls. The constructor places the
 * popup and builds the widgets, then starts the first query. Search edits are debounced and, like
 * layout and option changes, reset paging to the first page before re-querying. Each query goes
 * through RefreshResultsAsync, which replaces the graph document, the status text and the paging
 * buttons from a GraphQueryBuilder.QueryResult. A single click on a node changes the selection,
 * and a double click also closes the popup and raises ThoughtPicked.
 */
using System;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Controls;
using Ixlerio.Query;
using Ixlerio.Views;
using SkiaSharp;
using WelreLio.Desktop.Controls;
using WelreLio.Localizations;
using WelreLio.UI;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop;

/// <summary>
/// Carries the id that was selected when the popup raised ThoughtPicked after a double click.
/// </summary>
public class ThoughtPickedEventArgs : EventArgs
{
	public readonly string ThoughtId;

	public ThoughtPickedEventArgs(string thoughtId)
	{
		ThoughtId = thoughtId;
	}
}
/// <summary>
/// SelectedThoughtId starts as the id passed to the constructor and is overwritten by node clicks.
/// The two click handlers do nothing until currentResult exists, which happens only after the first
/// query completes.
/// </summary>
public class ThoughtFinderPopup : BalloonPopup
{
	private Widget anchorWidget;

	private BalloonGeometry.ArrowSide arrowSide;

	public EventHandler<ThoughtPickedEventArgs> ThoughtPicked;

	private string contextQuery;

	private IxlerioTextBox queryView;

	private IxlerioTextBox searchBox;

	private ComboBox layoutComboBox;

	private StyledCheckBox optionCheckBox;

	private IIxlerioWrapperView graphView;

	private Label statusLabel;

	private Button previousButton;

	private Button nextButton;

	/// <summary>
	/// Index of the first shown result; the paging buttons change it in steps of 25, and every
	/// other trigger that re-queries resets it to 0.
	/// </summary>
	private int pageOffset;

	private const int PopupHeight = 585;

	private GraphQueryBuilder.QueryResult currentResult;

	public string SelectedThoughtId { get; private set; }

	/// <summary>
	/// The style name depends on IxlerioHost.UseDarkStyle; it is passed to each query and also
	/// embedded in QueryText.
	/// </summary>
	private string styleName = IxlerioHost.UseDarkStyle ? Unscramble("ôÿÆÁÈÓ", "") : Unscramble("\u000Cszaho", "\u0006Ãó~Ï\u00057î÷");

	/// <summary>
	/// Timestamp of the latest search edit, compared by the debounce callback to tell whether a
	/// newer edit has arrived since it was scheduled.
	/// </summary>
	private DateTime lastTextChange = DateTime.UtcNow;

	public ThoughtFinderPopup(Widget anchor, string thoughtId, string contextText, Point location)
		: base(anchor)
	{
		anchorWidget = anchor;
		SelectedThoughtId = thoughtId;
		// Context text longer than 500 characters is cut to its first 500 before it is stored and
		// used in queries and QueryText.
		if (contextText != null && contextText.Length > 500)
		{
			contextText = contextText.Substring(0, 500);
		}
		contextQuery = contextText;
		BuildLayout(location);
	}

	/// <summary>
	/// Returns null for layouts without a case; Radial has a case but is not one of the four items
	/// the combo box offers.
	/// </summary>
	private string GetLayoutDisplayName(GraphLayout layout)
	{
		switch (layout)
		{
		case GraphLayout.Local:
			return Strings.Translate(Unscramble("@bsuO@\0sS->\u0002=3\u0003\u000E\0\u0014ð§ÑûîÍÍÑßµ¡¬·±\u0088\u0092", ""), 0, false);
		case GraphLayout.NeighborPaths:
			return Strings.Translate(Unscramble("", ""), 0, false);
		case GraphLayout.DirectionLeftRight:
			return Strings.Translate(Unscramble("\0\"35\u000F\0@3\u0013íþÂýóÃÎÀÔ°ç\u0080¸®\u0090\u0080\u0092\u0088k}i", ""), 0, false);
		case GraphLayout.Brain2Siblings:
			return Strings.Translate(Unscramble("\u00AD\u0099\u0096\u0092ij:]MGDd[))0.\u000E\u001AA8\u0008éé÷ëïÁýÁÅ¯¯¢", ""), 0, false);
		case GraphLayout.Radial:
			return Strings.Translate(Unscramble("1\u0015âæþÿ±àÂÚÏ\u0091¬¼²½\u0091\u0083\u0081ÔV{uyzLBT", "P5©F"), 0, false);
		default:
			return null;
		}
	}

	/// <summary>
	/// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the first four
	/// key characters, so the mask steps by 7 per position and wraps below 255; applying the same
	/// key twice restores the input.
	/// </summary>
	private static string Unscramble(string text, string key)
	{
		char a = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((a + i * 7) % 255));
		}
		return new string(array);
	}

	private void BuildLayout(Point location)
	{
		base.Width = 500.0;
		base.Height = 585.0;
		base.Padding = 0.0;
		// A zero location means "anchor to the widget": the popup is centred horizontally under
		// the anchor, with an arrow. Any other location is used as given, with no arrow.
		if (location == Point.Zero)
		{
			Rectangle rectangle = WidgetExtensions.GetScreenRectangle(anchorWidget);
			Point center = rectangle.Center;
			center.X += 0.0 - base.Width / 2.0;
			// Example on a non-Mac platform (gap 10): an anchor 30 high whose centre is at Y 900
			// gives Y = 900 + 15 + 10 = 925.
			center.Y += rectangle.Height / 2.0 + (double)AnchorGap;
			Rectangle visibleBounds = anchorWidget.ParentWindow.Screen.VisibleBounds;
			if (center.Y + base.Height > visibleBounds.Bottom)
			{
				// Continuing the example, if the visible bottom is 1080, 925 + 585 overflows, so Y
				// becomes 925 − (585 + 30 + 20) = 290. The popup then spans 290–875, ending 10
				// above the anchor's top at 885, with the arrow on its bottom edge.
				center.Y -= base.Height + anchorWidget.ScreenBounds.Height + (double)(AnchorGap * 2);
				arrowSide = BalloonGeometry.ArrowSide.Bottom;
			}
			else
			{
				arrowSide = BalloonGeometry.ArrowSide.Top;
			}
			base.Location = center;
		}
		else
		{
			PlaceAt(location.X, location.Y, anchorWidget);
			arrowSide = BalloonGeometry.ArrowSide.None;
		}
		VBox vBox = new VBox();
		VBox vBox2 = new VBox
		{
			Spacing = 0.0,
			Margin = 5.0
		};
		// The 17-unit margin on the arrow side keeps content clear of the 12 units DrawBackground
		// reserves for the arrow.
		if (arrowSide == BalloonGeometry.ArrowSide.Bottom)
		{
			vBox2.MarginBottom = 17.0;
		}
		else if (arrowSide == BalloonGeometry.ArrowSide.Top)
		{
			vBox2.MarginTop = 17.0;
		}
		vBox2.Spacing = 0.0;
		vBox.PackStart(vBox2);
		base.Content = vBox;
		VBox vBox3 = new VBox
		{
			HeightRequest = 100.0
		};
		vBox2.PackStart(vBox3);
		queryView = new IxlerioTextBox(EditorStyle.Code, false, true, false);
		queryView.Text = QueryText;
		queryView.WrapperView.Control.SetPadding(0, 0, 0, 10);
		vBox3.PackStart(queryView);
		HBox hBox = new HBox
		{
			MarginTop = 5.0,
			MarginBottom = 10.0
		};
		vBox2.PackStart(hBox);
		searchBox = new IxlerioTextBox(EditorStyle.Search, true, false, true)
		{
			WidthRequest = 150.0
		};
		searchBox.PlaceholderText = Strings.Translate(Unscramble("µ\u0091akar2eE_Ll#!18\u0016\u0006\u0002Y-àíáùÉîÀØÉ·", "\u0083lÕ,/_|\u009C¤ê\u0006®x"), 0, false);
		searchBox.TextChanged += OnSearchTextChanged;
		searchBox.SingleLine = true;
		hBox.PackStart(searchBox);
		hBox.PackStart((Widget)new StyledLabel(Strings.Translate(Unscramble("0\u0012ãåÿð°ãÃÝÎ\u0092\u00AD£³¾\u0090\u0084\u0080×Rg}b", ""), 0, false) + Unscramble("o|", "ÝC\u0006.\u0090Â")));
		layoutComboBox = new StyledComboBox();
		layoutComboBox.Items.Add(GraphLayout.Local, GetLayoutDisplayName(GraphLayout.Local));
		layoutComboBox.Items.Add(GraphLayout.DirectionLeftRight, GetLayoutDisplayName(GraphLayout.DirectionLeftRight));
		layoutComboBox.Items.Add(GraphLayout.NeighborPaths, GetLayoutDisplayName(GraphLayout.NeighborPaths));
		layoutComboBox.Items.Add(GraphLayout.Brain2Siblings, GetLayoutDisplayName(GraphLayout.Brain2Siblings));
		layoutComboBox.SelectedItem = GraphLayout.DirectionLeftRight;
		layoutComboBox.SelectionChanged += OnLayoutChanged;
		hBox.PackStart(layoutComboBox);
		optionCheckBox = new StyledCheckBox(Strings.Translate(Unscramble("ª\u009C\u009Dhdu7fH@Ao&&4;+\t\u001FZ4ìåéÅûÆÉÝÎ\u0087§¡¢®", "»ö?üQ\u00A0¸õYë£È\u00901\u0080"), 0, false))
		{
			MarginTop = 4.0,
			MarginBottom = 4.0
		};
		optionCheckBox.TooltipText = Strings.Translate(Unscramble("O{xLHI\u001Bz,$%\u000B:\n\u0008\u0017\u000Fíû¾ØðÉÕáß¢\u00AD¡¢\u009B\u008B\u0085\u0086\u008A", "O¬²\\q"), 1, false);
		optionCheckBox.Toggled += OnOptionToggled;
		hBox.PackStart(optionCheckBox);
		// The graph view is created read-only, with panning and zooming allowed and fit-to-view
		// on. Its node click events drive selection.
		Widget widget = IxlerioHost.ViewFactory.CreateWrapperView(ContainerType.Select, readOnly: true, out graphView);
		IxlerioTheme.Apply(graphView.Control);
		graphView.Control.SetPadding(5, 5, 5, 5);
		graphView.Control.ResetZoom();
		graphView.Control.AllowPan = true;
		graphView.Control.AllowZoom = true;
		graphView.Control.FitToView = true;
		graphView.NodeDoubleClicked += OnGraphNodeDoubleClicked;
		graphView.NodeClicked += OnGraphNodeClicked;
		widget.HeightRequest = 400.0;
		widget.Margin = 1.0;
		HBox hBox2 = new HBox
		{
			BackgroundColor = ThemeColors.PopupBackground
		};
		hBox2.PackStart(widget, expand: true);
		vBox2.PackStart(hBox2, expand: true, fill: true);
		HBox hBox3 = new HBox();
		hBox3.MarginTop = 3.0;
		vBox2.PackEnd(hBox3);
		statusLabel = new StyledLabel();
		hBox3.PackStart(statusLabel);
		previousButton = new StyledButton(Strings.Translate(Unscramble("^HICYZj\r=7\u00144\u000B\u0019\u0019àþþê±ößÑÍ", ""), 0, false));
		nextButton = new StyledButton(Strings.Translate(Unscramble("", "û3°©fD1\u0003\u001Cã\u0004+\u000C½"), 0, false));
		// The paging handlers move the offset by 25 and re-query; RefreshResultsAsync disables
		// Previous at offset 0, so the offset is not driven below zero through the buttons.
		nextButton.Clicked += delegate
		{
			pageOffset += 25;
			RefreshResultsAsync();
		};
		previousButton.Clicked += delegate
		{
			pageOffset -= 25;
			RefreshResultsAsync();
		};
		hBox3.PackStart(previousButton);
		hBox3.PackStart(nextButton);
		// The first query starts while the popup is still being built, so currentResult stays null
		// until it completes.
		RefreshResultsAsync();
		searchBox.SetFocus();
	}

	private void OnGraphNodeClicked(object sender, PointerEventArgs e)
	{
		if (currentResult == null)
		{
			return;
		}
		// The click position is hit-tested against the graph, and the node id is mapped back to a
		// thought id through the current result.
		HitResult hit = graphView.Control.HitTest(new SKPoint(e.X, e.Y), true);
		SelectedThoughtId = currentResult.GetThoughtId(hit.NodeId);
		queryView.Text = QueryText;
	}

	private void OnGraphNodeDoubleClicked(object sender, PointerEventArgs e)
	{
		if (currentResult == null)
		{
			return;
		}
		// The event is marked handled before the popup closes; ThoughtPicked fires only after
		// Close() returns.
		e.Handled = true;
		HitResult hit = graphView.Control.HitTest(new SKPoint(e.X, e.Y), true);
		SelectedThoughtId = currentResult.GetThoughtId(hit.NodeId);
		Close();
		ThoughtPicked?.Invoke(this, new ThoughtPickedEventArgs(SelectedThoughtId));
	}

	protected override void OnClosed()
	{
		base.OnClosed();
	}

	private void OnOptionToggled(object sender, EventArgs e)
	{
		pageOffset = 0;
		RefreshResultsAsync();
	}

	private void OnLayoutChanged(object sender, EventArgs e)
	{
		pageOffset = 0;
		RefreshResultsAsync();
	}

	private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
	{
		lastTextChange = DateTime.UtcNow;
		DateTime changeTime = lastTextChange;
		// Every edit schedules a 500 ms callback, but only the callback whose captured time still
		// equals lastTextChange re-queries. Typing three characters 100 ms apart yields one query,
		// 500 ms after the last one.
		UiTimer.Schedule(500, delegate
		{
			if (lastTextChange == changeTime)
			{
				pageOffset = 0;
				RefreshResultsAsync();
			}
			return false;
		});
	}

	private async Task RefreshResultsAsync()
	{
		// The query uses the current combo selection, search text, checkbox state, context text,
		// style and offset, and its result becomes the state the click handlers read.
		currentResult = await GraphQueryBuilder.RunAsync((GraphLayout)layoutComboBox.SelectedItem, searchBox.Text, optionCheckBox.State == CheckBoxState.On, contextQuery, styleName, pageOffset);
		graphView.Control.Document.Replace(graphView.Control.Document.Root, currentResult.Graph);
		// Example: offset 25, 25 shown of 60 total gives the arguments "26", "50" and "60".
		statusLabel.Text = Strings.Translate(Unscramble("\u00AD\u0099\u0096\u0092ij:]MGDd[))0.\u000E\u001AA;\u001CðèúüÓôÆÚË\u00AD", "ãnHOñdP&"), new string[]
		{
			(1 + pageOffset).ToString(),
			(currentResult.ShownCount + pageOffset).ToString(),
			currentResult.TotalCount.ToString()
		});
		previousButton.Sensitive = pageOffset > 0;
		// Next stays enabled while results remain past the current page; in the example, 60 > 25 +
		// 25.
		nextButton.Sensitive = currentResult.TotalCount > pageOffset + currentResult.ShownCount;
	}

	private string QueryText
	{
		get
		{
			// Returns null when nothing is selected, leaving the query view empty.
			if (SelectedThoughtId == null)
			{
				return null;
			}
			string text = Unscramble("PY\u000B\u000Bÿáñ¦\u0080ÏßÙÊèª²·\u0088\u0084\u0096ÌÓ", "") + SelectedThoughtId + Unscramble("\u001Ejp", "#\r|\u008Fë6");
			// Without context text, the query is the default prefix plus the selection clause.
			// With context text, the context and the clause come first, followed by a separator,
			// the prefix and the clause again.
			string text2 = (string.IsNullOrEmpty(contextQuery) ? (DefaultQueryPrefix + text) : (contextQuery + text + Unscramble("³Ê", "\u001B\rÖº\u0087}N\u0086") + DefaultQueryPrefix + text));
			return SelectedThoughtId + Unscramble("ËÐsswyy\u001E\u0008WWQ2`2:\u000F\0\u001C\u000ED«", "¿/&Ü\u0086_'") + SelectedThoughtId + Unscramble("Ï\u009Dlde5lOWQ\u0001pge23^\u000F\u001C\u0016îúµµ", "\u0016IÀÔ\u0019") + styleName + Unscramble("\u0007\u0005\t0", "gÉ\u0007ì%1\u00A0") + text2;
		}
	}

	protected override void DrawBackground(Context ctx, Rectangle dirtyRect, Rectangle bounds)
	{
		// Shifting by half a unit and shrinking by one aligns a one-unit border stroke with pixel
		// edges.
		bounds.X += 0.5;
		bounds.Y += 0.5;
		bounds.Width -= 1.0;
		bounds.Height -= 1.0;
		bounds.Height += ExtraHeight;
		bounds.Width += ExtraWidth;
		if (arrowSide == BalloonGeometry.ArrowSide.Top)
		{
			bounds.Y += 12.0;
		}
		// Twelve units of height are always taken off for the arrow, and the box is moved down
		// only when the arrow is on top.
		bounds.Height -= 12.0;
		BalloonPopup.DrawBalloon(ctx, bounds, Platform.IsMac ? 5f : 0f, ThemeColors.PopupBorder, arrowSide);
	}

	/// <summary>
	/// The gap between the anchor and the popup is 5 on Mac and 10 elsewhere; it is used once below
	/// the anchor and twice when flipping above it.
	/// </summary>
	private static readonly int AnchorGap = ((!Platform.IsMac) ? 10 : 5);

	/// <summary>
	/// Built once from two scrambled parts and shared by every QueryText value that needs the
	/// default prefix.
	/// </summary>
	private static readonly string DefaultQueryPrefix = string.Concat(Unscramble("ÊâæþÏ\u0089ÙÇÍ°¡ó¾\u008E\u0084\u0080\u0084Ýveg:@EJB\u0011d(=7\u0013\u0002\r\u0001\u0019÷ÿã¸þÂÄÄÒ±ª¹¹¹Å\u0089\u009F\u0093v%0d{A\u000CWUa-&#.\t\u0004\u0016YôâãåóÑ\u008AØÖÜ¯©½¿\u0097\u0087\u0084×\u008Br-xz@FBR\u001E 8s>\u000E\u0004\0\u0004\u0018¤æóþÎÆ\u008EÔÐª»¤¹ñÆ", ""), Unscramble("§\u0085\u009D\u0097r'}px\u0003\\XNZ4?5{\u000B\u0019\u0003\u0002\u0013¥âæôÂ\u0088ÎÚÔµ¾·\u00ADÀ\u0085\u0087\u0097\u0099jogt\0B@\\Qmj\u00186\u007F\u000B\u000C\u0007\u0008ã©äòóÕÃÁ\u009A¯\u00AD¬ö»\u0081\u009E\u0095\u0090`|!6SQEQ\u0019!+'$)\u0006\u001EQ\u001A\u0016äèúÿ×Ä\u0090ÒÐ¬¡ó¼\u0080\u008B\u0086\u009A\u0094ve`:FZN@T *|y.\u000E\u001D\u0019\\íÿÿû¿ËÄ\u0094Ò²º¥ºþ\u0083\u008D\u0086\u0099kked>SEG[$h.:4\u0015\u001E\u0017\r\u00A0éëö¼ÖÆÝÙÒ¥¢¦«\u0087\u009BÞ", "5! m"));
}
