/*
 * Shows a popover where the user picks a graph node, stores its URI in SelectedUri and can hand it
 * back through an event. The constructor places the window and builds its widgets. RefreshGraph
 * then asks GraphBuilder for one page of nodes, using the combo's kind, the search text, the
 * physics checkbox, the wanted title, placeText and the shared offset field, and draws the result.
 * Search edits (after a pause), kind changes and checkbox changes reset offset to 0, while the
 * paging buttons move it by 25. A single click previews a node's URI in the address entry; a
 * double click closes the popover and then raises UriChosen.
 */
using System;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using SkiaSharp;
using Ixlerio;
using Ixlerio.Views;
using Ixlerio.Controls;
using Ixlerio.Graphs;
using WelreLio.Common;
using Popovers;
using WelreLio.Desktop.Controls;

namespace WelreLio.Desktop
{
	/// <summary>
	/// Carries the ID string of the node chosen by double click.
	/// </summary>
	public class UriChosenEventArgs : EventArgs
	{
		public readonly string ID;
		public UriChosenEventArgs (string id)
		{
			ID = id;
		}
	}
	public class GraphPickerPopover : PopoverWindow
	{
		Widget anchorWidget;
		ArrowPosition arrowPosition;
		/// <summary>
		/// Raised only from OnGraphDoubleClicked, after the popover has closed, with the URI that
		/// was just hit.
		/// </summary>
		public EventHandler<UriChosenEventArgs> UriChosen;
		string wantedTitle;
		TextEntryView uriEntry;
		TextEntryView searchEntry;
		ComboBox graphKindCombo;
		StyledCheckBox physicsCheckBox;
		IIxlerioWrapperView graphView;
		Label rangeLabel;
		Button previousButton;
		Button nextButton;
		/// <summary>
		/// Index of the first node shown on the current page. It moves in steps of 25 through the
		/// paging buttons and is reset to 0 whenever the query changes.
		/// </summary>
		int offset;
		const int PopoverHeight = 585;
		GraphBuilder.GraphResult graph;

		public string SelectedUri { get; private set; }

		/// <summary>
		/// Chosen once per instance from the layout mode. It feeds both the GraphBuilder query and
		/// the text built by EntryText.
		/// </summary>
		string placeText = DesktopApp.IsCompactLayout ? Unscramble ("LW^Y +", "Ø¿d-\u001BXÍí\u0080\u0089") : Unscramble ("ûâéÐ×Þ", "1\u000Cî\u009FS;LB-");
		/// <summary>
		/// Time stamp of the latest search edit; the debounce timer compares against it.
		/// </summary>
		DateTime lastTextChange = DateTime.UtcNow;

		public GraphPickerPopover (Xwt.Widget brainStuffCollectionView, string URI, string wantedtitle, Point point) : base(brainStuffCollectionView)
		{
			this.anchorWidget = brainStuffCollectionView;
			SelectedUri = URI;
			// Caps the title at 500 characters before it is used in queries and in the entry text.
			if (wantedtitle != null && wantedtitle.Length > 500)
				wantedtitle = wantedtitle.Substring (0, 500);
			wantedTitle = wantedtitle;
			BuildLayout (point);
		}

		string GetGraphKindName (GraphKind kind)
		{
			switch (kind) {
			case GraphKind.Controller:
				return Localizer.GetText (Unscramble ("", "\u0084¹q¥$û"), 0, false);
			case GraphKind.LiveMap:
				return Localizer.GetText (Unscramble ("QuBF^_\u0011\0\":/1\u000C\u001C\u0012\u001Dñãá´ïÍØÓÎ°\u008D»«\u0093\u0093", "A\t¸\u00125À\u009D"), 0, false);
			case GraphKind.ThisMap:
				return Localizer.GetText (Unscramble ("", "0^×mp\u009Cµ£º0`d"), 0, false);
			case GraphKind.TwinThread:
				return Localizer.GetText (Unscramble ("¬\u0086\u0097\u0091jk=\\NF[eX(.1-\u000F\u0015@;\tîèôêÐÀþÀÂ®¬£", "\u0019Ãd§÷:"), 0, false);
			case GraphKind.GlobalThread:
				return Localizer.GetText (Unscramble (".\u0018\u0019\u0013éêºÝÍÇÄäÛ©©°®\u008E\u009AÁ¢\u008F`bwsOO", "¸a+%\u0084"), 0, false);
			}
			return null;
		}

		void BuildLayout (Point location)
		{
			Width = 500;
			Height = PopoverHeight;
			Padding = 0;

			// With no explicit point, the popover is centred under the anchor and flipped above it
			// if it would run past the screen bottom.
			if (location == Point.Zero) {
				var r = WidgetExtensions.GetScreenBounds (anchorWidget);
				var p = r.Center;
				p.X += -(Width / 2); // center horizontally
				p.Y += r.Height / 2 + ArrowGap;
				var screen = anchorWidget.ParentWindow.Screen.VisibleBounds;
				// Example: anchor centre Y 700, height 40, gap 10 gives p.Y 730. Since 730 + 585
				// exceeds a bottom of 1080, p.Y becomes 730 - (585 + 40 + 20) = 85. The popover
				// then ends at 670, one gap above the anchor's top at 680.
				if (p.Y + Height > screen.Bottom) {
					p.Y = p.Y - (Height + anchorWidget.ScreenBounds.Height + ArrowGap*2);
					arrowPosition = ArrowPosition.Bottom;
				} else
					arrowPosition = ArrowPosition.Top;
				Location = p;
			} else {
				PlaceAt (location.X, location.Y, anchorWidget);
				// An explicit point gets no arrow, so DrawBackground draws a plain bubble.
				arrowPosition = ArrowPosition.None;
			}
			var v = new VBox ();
			var vbox = new VBox () { Spacing = 0, Margin = 5 };
			// The extra 17-pixel margin keeps content out of the band where the arrow is drawn.
			if (arrowPosition == ArrowPosition.Bottom)
				vbox.MarginBottom = 17;
			else if (arrowPosition == ArrowPosition.Top)
				vbox.MarginTop = 17;
			vbox.Spacing = 0;
			v.PackStart (vbox);
			Content = v;

			var textBoxVBox = new VBox () { HeightRequest = 100 };
			vbox.PackStart (textBoxVBox);


			uriEntry = new TextEntryView (EntryKind.Address, false, true, false);
			uriEntry.Text = EntryText;
			uriEntry.Wrapper.IxlerioView.SetPadding (0, 0, 0, 10);
			textBoxVBox.PackStart (uriEntry);

			var chooseHbox = new HBox () { MarginTop = 5, MarginBottom = 10 };
			vbox.PackStart (chooseHbox);

			searchEntry = new TextEntryView (EntryKind.Search, true, false, true) { WidthRequest = 150 };
			searchEntry.Placeholder = Localizer.GetText (Unscramble ("", ""), 0, false);
			searchEntry.TextChanged += OnSearchTextChanged;
			searchEntry.ShowClearButton = true;
			chooseHbox.PackStart (searchEntry);
			chooseHbox.PackStart (new Label (Localizer.GetText (Unscramble ("", ""), 0, false) + Unscramble ("\u0016\u0013", "¥Ã´\u000E]¨\u0094¨/")));
			graphKindCombo = new StyledComboBox ();
			graphKindCombo.Items.Add (GraphKind.Controller, GetGraphKindName (GraphKind.Controller));
			graphKindCombo.Items.Add (GraphKind.ThisMap, GetGraphKindName (GraphKind.ThisMap));
			graphKindCombo.Items.Add (GraphKind.LiveMap, GetGraphKindName (GraphKind.LiveMap));
			graphKindCombo.Items.Add (GraphKind.TwinThread, GetGraphKindName (GraphKind.TwinThread));
			// The default is set before SelectionChanged is attached, so it does not trigger
			// OnGraphKindChanged. The first refresh happens explicitly at the end of the layout.
			graphKindCombo.SelectedItem = GraphKind.ThisMap;
			graphKindCombo.SelectionChanged += OnGraphKindChanged;
			chooseHbox.PackStart (graphKindCombo);
	
			physicsCheckBox = new StyledCheckBox (Localizer.GetText (Unscramble ("_KH\\XYk\n<4\u0015;\n\u001A\u0018çÿýë\u008EèÀÙÅ\u0091¯²½±\u0092«\u009B\u0095wy", "´Àù«\u0014´.ªã"), 0, false)) {
				MarginTop = 4,
				MarginBottom = 4
			};
			physicsCheckBox.TooltipText = Localizer.GetText (Unscramble (",\u0006\u0017\u0011ëì¼ßÏÉÚæÙ¯¯²¬°\u0094Ã»\u0095osC}|CC@}-'$$", ""), 1, false);
			physicsCheckBox.Toggled += OnPhysicsToggled;
			chooseHbox.PackStart (physicsCheckBox);

			// The factory returns the widget to pack and, through the out parameter, the wrapper
			// whose IxlerioView and click events are used below.
			Widget graphWidget = DesktopApp.ViewFactory.CreateIxlerioView (IxlerioViewKind.Graph, true, out graphView);
			GraphViewStyles.Apply (graphView.IxlerioView);
			graphView.IxlerioView.SetPadding (5, 5, 5, 5);
			graphView.IxlerioView.ResetView ();
			graphView.IxlerioView.CenterOnLoad = true;
			graphView.IxlerioView.FitToView = true;
			graphView.IxlerioView.IsInteractive = true;
			graphView.DoubleClicked += OnGraphDoubleClicked;
			graphView.Clicked += OnGraphClicked;
			graphWidget.HeightRequest = 400;
			graphWidget.Margin = 1;
			var vboxMainContent = new HBox () { BackgroundColor = AppColors.GraphBackground };
			vboxMainContent.PackStart (graphWidget, true);
			vbox.PackStart (vboxMainContent, true, true);

			var hboxAdjustments = new HBox () { MarginTop = 3 };
			vbox.PackEnd (hboxAdjustments);

			this.rangeLabel = new StyledLabel ();
			hboxAdjustments.PackStart (rangeLabel);
			previousButton = new StyledButton (Localizer.GetText (Unscramble ("\u0007#040\u0001C2\u0014ìýÃòòÀÏÇÕ³æ\u009F¤¸\u0092", ""), 0, false));
			nextButton = new StyledButton (Localizer.GetText (Unscramble ("«\u009F\u009Cict4gGABn!'7:\u0014\u0008\u001C[2æòå", ""), 0, false));
			// Paging only moves offset and reloads. RefreshGraph then enables or disables these
			// buttons from the new counts.
			nextButton.Clicked += delegate {
				offset += 25;
				RefreshGraph ();
				return;
			};
			previousButton.Clicked += delegate {
				offset -= 25;
				RefreshGraph ();
				return;
			};
			hboxAdjustments.PackStart (previousButton);
			hboxAdjustments.PackStart (nextButton);
			// Loads the first page before focus moves to the search box.
			RefreshGraph ();

			searchEntry.SetFocus ();
		}

		void OnGraphClicked (object sender, IxlerioPointerEventArgs e)
		{
			if (graph == null)
				return;
			// Maps the pointer position to a node; the graph result turns that node into a URI.
			var hit = graphView.IxlerioView.HitTest (new SKPoint (e.X, e.Y), true);
			SelectedUri = graph.GetUri (hit.Node);
			uriEntry.Text = EntryText;
		}

		void OnGraphDoubleClicked (object sender, IxlerioPointerEventArgs e)
		{
			if (graph == null)
				return;
			// The event is marked handled and the popover is closed before UriChosen fires, so
			// subscribers run after the window is gone.
			e.Handled = true;
			var hit = graphView.IxlerioView.HitTest (new SKPoint (e.X, e.Y), true);
			SelectedUri = graph.GetUri (hit.Node);
			base.Close ();
			UriChosen?.Invoke (this, new UriChosenEventArgs (SelectedUri));
		}

		protected override void OnClosed ()
		{
			base.OnClosed ();
		}

		void OnPhysicsToggled (object sender, EventArgs e)
		{
			offset = 0;
			RefreshGraph ();
		}

		void OnGraphKindChanged (object sender, EventArgs e)
		{
			offset = 0;
			RefreshGraph ();
		}

		/// <summary>
		/// Reversible XOR transform. The seed is the sum of the first four key characters,
		/// truncated to a char. Each character is XORed with (seed + 7 * index) mod 255, so running
		/// it again with the same key restores the input.
		/// </summary>
		static string Unscramble (string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray ();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string (chars);
		}

		void OnSearchTextChanged (object sender, EntryTextChangedEventArgs e)
		{
			lastTextChange = DateTime.UtcNow;
			var changeTime = lastTextChange;
			// Debounce: each edit stamps a new time and captures it. After 500 ms the graph
			// reloads only if no later edit replaced the stamp, so typing quickly triggers one
			// refresh.
			TimerHelper.AddTimeout (500, () => {
				if (lastTextChange == changeTime) {
					offset = 0;
					RefreshGraph ();
				}
				return false;
			});
		}

		async Task RefreshGraph ()
		{
			// The graph is rebuilt from the current state of every control, so each trigger only
			// needs to set offset first.
			graph = await GraphBuilder.BuildAsync ((GraphKind)graphKindCombo.SelectedItem, searchEntry.Text, physicsCheckBox.State == CheckBoxState.On, wantedTitle, placeText, offset);
			graphView.IxlerioView.Canvas.ReplaceContent (graphView.IxlerioView.Canvas.RootElement, graph.Element);
			// The label shows a 1-based range. With offset 25, 25 nodes shown and 60 in total, the
			// values are 26, 50 and 60.
			rangeLabel.Text = Localizer.GetText (Unscramble ("\u001A\u000C\r\u001F\u0015æ¦ÉùóÐø×Õ¥¤ºº®Í§\u0090\u008CcokfOKEFV", ""), new string[] { $"{1 + offset}", $"{graph.ShownCount + offset}", $"{graph.TotalCount}" });
			previousButton.Sensitive = offset > 0;
			// In that example 60 > 50, so Next stays enabled. Previous is disabled only on the
			// first page.
			nextButton.Sensitive = graph.TotalCount > offset + graph.ShownCount;
		}

		/// <summary>
		/// The gap between anchor and popover, used on both sides when placing it.
		/// </summary>
		static readonly int ArrowGap = WelreLio.Common.PlatformInfo.IsMac ? 5 : 10;
		/// <summary>
		/// Built once from two decoded pieces and placed before the wrapped URI in EntryText's
		/// body.
		/// </summary>
		static readonly string LinkSuffix = Unscramble ("º\u0092wi~:HX\\CPd/=5\u000F\u0015N\u0006\u0015÷ªðõúÒ\u0081\u0094Ø\u00AD§£²½\u0091\u0089\u0087\u008Fp)qswUE@Y(&(v8\u0008\u0002\u0006U\u00A0ôëñ¼ÇÅ\u0091ÝÖ³¾¹´\u0086É\u0084\u0092\u0093vbf;KGS^Z,(&4\u0015H\u001A\u0002]èêðöÒÂ\u008EÐÈã®¾´°\u0094\u0088Ô\u0096bm\u007Fy?GA]J7(~w", "A¥ÆI¿Ìï°¨7") +
			Unscramble ("I{wM[\u0010D[!l%3\u0017\r\u001D\u0004\u001C¤ââêÕÊ\u008EÛÉ\u00AD©ñ¹³\u008F\u009C\u0081\u009Ew*sq}CCPN/i597\u0008BS3ï¨â÷î×Ê\u0092Í¥ª¾º®Ã\u0084\u0094\u009B ak`{JKE\u0016\u001F\u00088:8B\u0008\u001C\u001E\u000FðéçºÃÁÍÓÓ\u00A0¾¿ù\u0085\u0089\u0087\u0098ÜbjqpLN]\\Oc-#9)\u000F\t\u0015U¢Çùäò\u0085ÂÆÔ¢è¢¿ý\u008D\u009B\u0081\u008Cl(iwhGBPL3g8<(\u0002\u000FQ\u0019\u0013ïüáþÖ\u0089ÞÒÝå¹¿¶\u0080\u0085\u008C\u0099\u008Fuia4", "");

		string EntryText {
			get {
				// Without a selection the entry gets null rather than a partial template.
				if (SelectedUri == null)
					return null;
				string wrappedUri = Unscramble ("cH\u0014\u001A\u000C\u0010æ·³þðÈÙ\u0099Ý£¤¹»§ßÂ", "") + SelectedUri + Unscramble ("Ø+3", "\u0014Ï\n\rö\u0089");
				// Without a title the body is just the suffix and the wrapped URI. With a title,
				// the title and its own wrapped URI come first.
				string body = string.IsNullOrEmpty (wantedTitle) ? LinkSuffix + wrappedUri : wantedTitle + wrappedUri + Unscramble ("ÿö", "¦ÖyþdóÌì\u0007£Ñ¾êÑv\u007F«\u0095") + LinkSuffix + wrappedUri;
				return SelectedUri + Unscramble ("", "") + SelectedUri + Unscramble ("\u009BÁÁÛÈî¹¸¢ºÜßÚÎfg*{pJBF\u0001a", "") + placeText + Unscramble ("cau\\", "\u0081\u000B\u00813Ïz\u001BÑÛã") + body;
			}
		}

		protected override void DrawBackground (Context ctx, Rectangle dirtyRect, Rectangle bounds)
		{

			// The half-pixel shift and one-pixel shrink align a one-pixel outline to device
			// pixels.
			bounds.X += 0.5;
			bounds.Y += 0.5;
			bounds.Width -= 1;
			bounds.Height -= 1;

			bounds.Height += HeightAdjustment;
			bounds.Width += WidthAdjustment;

			// Twelve pixels are taken from the height to leave room for the arrow, and the bubble
			// moves down when the arrow points up.
			if (arrowPosition == ArrowPosition.Top)
				bounds.Y += 12;
			bounds.Height -= 12;

			PopoverWindow.DrawBubble (ctx, bounds, WelreLio.Common.PlatformInfo.IsMac ? 5 : 0, AppColors.PopoverBackground, arrowPosition);

		}
	}
}
