/*
 * Shows a movable dialog where the user types a query, picks a sort mode and a link-children
 * filter, and browses paged results in a resource list. Clicking a result closes the dialog and
 * reports its URI. Keystrokes are debounced by 500 ms; mode and filter changes reset the offset to
 * 0; the previous/next buttons move it by 25. Each of these calls
 * Search_BruteForceApologisingForUI, which stores LastSearchResult, and the click and selection
 * handlers map hit-tested indexes through it. InitialiseComponent decides the placement, and the
 * drawing override shifts the background to match that choice.
 */
using Ixlerio;
using Ixlerio.Api;
using Ixlerio.Api.EventArguments;
using Ixlerio.Gui.Primitives;
using Ixlerio.Support;
using Ixlerio.TemplateCaching;
using Ixlerio.Utils;
using SkiaSharp;
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Core.Extensions;
using WelreLio.Native;
using WelreLio.Preferences;
using WelreLio.Systems.GUI;
using WelreLio.Systems.GUI.Ixlerio.MouseControl;
using WelreLio.Systems.GUI.Ixlerio.Rendering;
using Xwt;

namespace WelreLio.MouseControl.Inside
{
    /// <summary>
    /// Event payload for Closed; it carries the URI of the resource that was clicked.
    /// </summary>
    public class SmartSearchDialogClosedArgs : EventArgs
    {
        public readonly string SelectedUri;
        public SmartSearchDialogClosedArgs(string selectedUri)
        {
            SelectedUri = selectedUri;
        }
    }

    /// <summary> 
    /// Dialog to search and pick a resource to jump to.
    /// </summary> 
    public class SmartSearchDialog : KNativeMoveableDialog
    {
        /// <summary>
        /// Serves as the base anchor, supplies the screen used for placement, and its height is
        /// used when flipping the dialog above.
        /// </summary>
        private Widget WidgetToHookCloseKey;
        /// <summary>
        /// Set once in InitialiseComponent. It picks the 17 px margin side and the 12 px background
        /// offset in KCGraphicsControlDrawsSelfTheWay.
        /// </summary>
        private EFloatSmartSearchDialogAt absoluteLocation;

        /// <summary>
        /// A public delegate field, not an event. OnClickedResource invokes it right after Close().
        /// </summary>
        public EventHandler<SmartSearchDialogClosedArgs> Closed;
        private string InitialSearchQuery;
        private ManagedTextBox _relevanceHeader;
        private ManagedTextBox _searchFieldWithGhosting;
        private Xwt.ComboBox _searchModeComboBox;
        private CButMedium _showOnlyLinkChildren;
        private IIxlerioWrapperView IxlerioWrapperView;
        private Xwt.Label SearchResultsBarLabel;
        private Xwt.Button _clickedPrevious;
        private Xwt.Button _clickedNext;
        /// <summary>
        /// Offset of the first result shown, passed to the search. The label displays it plus 1,
        /// and every change of query, mode or filter resets it to 0.
        /// </summary>
        private int FocusOnPageNo;
        /// <summary>
        /// Dialog height in pixels. The placement check compares against it to decide whether to
        /// flip above the anchor.
        /// </summary>
        private const int TET = 585;
        /// <summary>
        /// Stays null until the first search completes, and both resource handlers ignore events
        /// until then.
        /// </summary>
        private SmartFacadeToSearching.SearchResult LastSearchResult;
        /// <summary>
        /// Starts as initialUri and follows the selection or click in the list.
        /// </summary>
        public string SelectedUri { get; private set; }
        /// <summary>
        /// Chosen by build type. It is sent with every search and embedded in the header text.
        /// </summary>
        private string Mode = IxlerioViewFactory.IsDebugBuild
            ? DecodeString("Debug", "")
            : DecodeString("Release", "\u0005?ìàO\".\u0018¶");
        /// <summary>
        /// Time of the latest keystroke, which OntextChanged uses to drop stale delayed searches.
        /// </summary>
        private DateTime LastToggle = DateTime.UtcNow;
        public SmartSearchDialog(
            Widget hookCloseKey, 
            string initialUri, 
            string searchQuery,
            Point location) : base(hookCloseKey)
        {
            WidgetToHookCloseKey = hookCloseKey;
            SelectedUri = initialUri;
            // A null query is kept as is, and longer queries are cut to their first 500 characters
            // before being stored and sent with every search.
            if (searchQuery != null && searchQuery.Length > 500)
                searchQuery = searchQuery.Substring(0, 500);
            InitialSearchQuery = searchQuery;

            // Must run after the fields above are set, because it ends by starting the first
            // search with them.
            InitialiseComponent(location);
        }

        /// <summary>
        /// Maps a mode to its display caption, and modes not listed return null. PlainSearch has a
        /// caption here but is never added to the combo box.
        /// </summary>
        private string TryGetModeFriendlyName(IxlerioFacadeSearch.ESearchMode mode)
        {
            switch(mode)
            {
                case IxlerioFacadeSearch.ESearchMode.BestResultsFirst:
                    return StringCaching.Get(DecodeString("NxysIJ\u001A}-'$\u0004;\t\t\u0010\u000Eîú¡×ñÔÃÓÛ¥³§¶½\u008F\u0086\u0088", "tÐxL¢*\u0092T³"), 0, false);
                case IxlerioFacadeSearch.ESearchMode.ClosestToView:
                    return StringCaching.Get(DecodeString("%íû=0\"?\t\u0012ª_V#k", "*\u001ByJEùHi\u0013ó!ºXK"), 0, false);
                case IxlerioFacadeSearch.ESearchMode.PlainSearch:
                    return StringCaching.Get(DecodeString("ZLM_U&f\t93\u00108\u0017\u0015åäúúî\u008DþÃÝÑ¢¤º¼", "BQ¡è8«\\LN<6^\u0004Ö\u00A0"), 0, false);
                case IxlerioFacadeSearch.ESearchMode.SortByTitle:
                    return StringCaching.Get(DecodeString("²Î×ÅÍ¼áß·\u008EºB(jaüqíÒMÑ", "ÂÔcÞñÊ-"), 0, false);
                case IxlerioFacadeSearch.ESearchMode.SortChronological:
                    return StringCaching.Get(DecodeString("\u009B\u008F\u008C\u0098\u0094d$WwqR~QW'*$8,K<\u001C\nôäîäôÐÒ", ""), 0, false);
                default:
                    return null;
            }
        }

        private void InitialiseComponent(Point initialiseLocation)
        {
            Width = 500;
            Height = TET;
            Padding = 0;

            // Point.Zero means no position was given, so the dialog is centred horizontally on the
            // screen rectangle of interest and placed Tungsten pixels below its bottom. Example:
            // rect Y=100, Height=40, Tungsten=5 gives Y = 120 + 20 + 5 = 145, and X = centre −
            // 250.
            if (initialiseLocation == Point.Zero)
            {
                Rectangle screenOfInterest = KNativeApp.GetScreenRectOfInterest(WidgetToHookCloseKey);
                Point mouse = screenOfInterest.Center;
               
                mouse.X += -(Width / 2f);
                mouse.Y += (screenOfInterest.Height / 2f) + Tungsten;

                Rectangle parentScreen = WidgetToHookCloseKey.ParentWindow.Screen.VisibleBounds;
                // If the 585 px dialog would pass the visible bottom of the parent screen, it
                // moves up by its height plus the anchor widget's height plus two gaps, placing it
                // above the anchor.
                if(mouse.Y + Height > parentScreen.Bottom)
                {
                    mouse.Y -= (Height + WidgetToHookCloseKey.ScreenBounds.Height + Tungsten * 2);
                    absoluteLocation = EFloatSmartSearchDialogAt.BottomLeftOfMouse;
                }
                else
                {
                    absoluteLocation = EFloatSmartSearchDialogAt.TopLeftOfMouse;
                }

                Location = mouse;
              
            }
            else
            {
                // An explicit location is moved there and fitted onto the screen.
                this.IXLERIO_MoveToAndFitIntoScreen(initialiseLocation.X, initialiseLocation.Y, WidgetToHookCloseKey);
                absoluteLocation = EFloatSmartSearchDialogAt.TopLeftOfTextCursor;
            }
            

            VBox dialog = new VBox();

            VBox dialogEmbla = new VBox()
            {
                Spacing = 0,
                Margin = 5,
            };

            
            // A 17 px margin on the side facing the anchor leaves room for the 12 px background
            // shift. TopLeftOfTextCursor gets no extra margin.
            switch (absoluteLocation)
            {
                case EFloatSmartSearchDialogAt.BottomLeftOfMouse:
                    dialogEmbla.MarginBottom = 17;
                    break;
                case EFloatSmartSearchDialogAt.TopLeftOfMouse:
                    dialogEmbla.MarginTop = 17;
                    break;
            }

            dialogEmbla.Spacing = 0;

            dialog.PackStart(dialogEmbla);

            Content = dialog;

            VBox dialogContent = new VBox()
            { HeightRequest = 100 };

            dialogEmbla.PackStart(dialogContent);

            // Read-only header showing RelevanceModeFriendlyName. OnSelectedResourceChanged
            // refreshes it.
            _relevanceHeader = new ManagedTextBox(EManagedTextBoxKind.ReadOnlyLine, false, true, false);

            _relevanceHeader.FakeControlsRealText = RelevanceModeFriendlyName;
            _relevanceHeader.WrappedView.KazaViewSource.SetPadding(0, 0, 0, 10);
            
            dialogContent.PackStart(_relevanceHeader);


            //modes
            HBox modesBar = new HBox
            {
                MarginTop= 5,
                MarginBottom = 10
            };
            dialogEmbla.PackStart(modesBar);

            _searchFieldWithGhosting = new ManagedTextBox(EManagedTextBoxKind.SearchField, true, false, true)
            {
                WidthRequest = 150,
            };
            _searchFieldWithGhosting.SeaGhost = StringCaching.Get(DecodeString(" aÅåQ¤U", "\u0011\"Ãd\u0080þ"), 0, false);
            // Typing does not search directly; OntextChanged delays and deduplicates it.
            _searchFieldWithGhosting.TextChanged += OntextChanged;
            _searchFieldWithGhosting.CanAcceptEnter = true;
            modesBar.PackStart(_searchFieldWithGhosting);

            modesBar.PackStart(new CLabelParagraph(StringCaching.Get(DecodeString("!\u0005\u0012\u0016îï¡ÐòÊßáÜ¬¢\u00AD¡³\u0091Ä¢\u0097rs", "Á\u007F*ùç¸%\u0090`¥¹ØÞ\u0088"), 0, false) + DecodeString("\u009D\u008E", "J§tAÊA¹2±")));

            // Items are keyed by ESearchMode values, because the search casts SelectedItem
            // straight back to that enum.
            _searchModeComboBox = new StBS_DControlCallBacksVS100Combo();
            _searchModeComboBox.Items.Add(IxlerioFacadeSearch.ESearchMode.BestResultsFirst, TryGetModeFriendlyName(IxlerioFacadeSearch.ESearchMode.BestResultsFirst));
            _searchModeComboBox.Items.Add(IxlerioFacadeSearch.ESearchMode.SortChronological, TryGetModeFriendlyName(IxlerioFacadeSearch.ESearchMode.SortChronological));
            _searchModeComboBox.Items.Add(IxlerioFacadeSearch.ESearchMode.SortByTitle, TryGetModeFriendlyName(IxlerioFacadeSearch.ESearchMode.SortByTitle));
            _searchModeComboBox.Items.Add(IxlerioFacadeSearch.ESearchMode.ClosestToView, TryGetModeFriendlyName(IxlerioFacadeSearch.ESearchMode.ClosestToView));

            // The default is set before SelectionChanged is hooked, so it does not trigger an
            // extra search.
            _searchModeComboBox.SelectedItem = IxlerioFacadeSearch.ESearchMode.SortChronological;
            _searchModeComboBox.SelectionChanged += OnPageServingChanged;
            modesBar.PackStart(_searchModeComboBox);

            _showOnlyLinkChildren = new CButMedium(StringCaching.Get(DecodeString("¯\u009B\u0098mgh8[KEFj%++6(\u000C\u0018_7\u0011êôÆþÁÌÞÃøª¢§©", "Fw\u009D\u008B\u00ADÞX2"), 0, false))
            {
                MarginTop= 4,
                MarginBottom= 4,
            };
            _showOnlyLinkChildren.TooltipText = StringCaching.Get(DecodeString("\u00173\0\u0004\0\u0011SÂäüíóÂÂÐß·¥£ö\u0090\u0088\u0081\u008D©fitvk`BZO1", "/ÐÏ\u0083ÀW\u0081ìsÄêô"), 1, false);
            _showOnlyLinkChildren.Toggled += OnLinkChildrenModeChange;
            modesBar.PackStart(_showOnlyLinkChildren);

            // The out parameter fills IxlerioWrapperView, which the handlers and the search use
            // from here on.
            Widget ixlerioViewWidget = IxlerioViewFactory.Default.CreateIxlerioViewByWatching(EIxlerioViewKind.ResourceList, true, out IxlerioWrapperView);
            IxlerioTemplateCacheFragments.DontUseThisExceptForTesting(IxlerioWrapperView.KazaViewSource);
            IxlerioWrapperView.KazaViewSource.SetPadding(5, 5, 5, 5);
            IxlerioWrapperView.KazaViewSource.RefreshLayout();
            IxlerioWrapperView.KazaViewSource.CanAcceptKeyFocus = true;
            IxlerioWrapperView.KazaViewSource.CanConsumeMouseHover = true;
            IxlerioWrapperView.KazaViewSource.CanConsumeMouseWheel = true;
            // A resource becoming ready to render under the mouse is treated as a click that picks
            // that resource and closes.
            IxlerioWrapperView.ResourceGuiIsReadyToRender += OnClickedResource;
            IxlerioWrapperView.SelectedResourceChanged += OnSelectedResourceChanged;

            ixlerioViewWidget.HeightRequest = 400;
            
            ixlerioViewWidget.Margin = 1;

            HBox listBox = new HBox()
            {
                BackgroundColor = KSCommonColors.ListBackground
            };
            listBox.PackStart(ixlerioViewWidget, true);

            dialogEmbla.PackStart(listBox, true, true);

            HBox statsBar = new HBox();
            statsBar.MarginTop = 3;
            dialogEmbla.PackEnd(statsBar);

            SearchResultsBarLabel = new CLabelParagraph();
            statsBar.PackStart(SearchResultsBarLabel);

            _clickedPrevious = new CButSmall(StringCaching.Get(DecodeString("ÛÏÌØÔ¥ç\u0096¸°\u0091¿\u0096\u0096gjdxl\u000B|A_7", "Î\u0091Ã{Ø{7_"), 0, false));
            _clickedNext = new CButSmall(StringCaching.Get(DecodeString("\u008AnaxdzSd8oEÁ²¨^Þ8|Ð±©¡³À", "\u009C`\u000C\u009Aq:\""), 0, false));
          // Moves the offset by one page of 25. Sensitive is recomputed after each search, so the
          // buttons keep the offset within the results.
          _clickedNext.Clicked += delegate 
                {
                    FocusOnPageNo += 25;
                    Search_BruteForceApologisingForUI();
                };
            _clickedPrevious.Clicked += delegate
            {
                FocusOnPageNo -= 25;
                Search_BruteForceApologisingForUI();
            };
            statsBar.PackStart(_clickedPrevious);
            statsBar.PackStart(_clickedNext);
            

            // Starts the first search without awaiting it. Focus goes to the search field right
            // away, while LastSearchResult may still be null.
            Search_BruteForceApologisingForUI();
            _searchFieldWithGhosting.SetFocus();
        }

        /// <summary>
        /// Hit-tests the mouse point in whole-view coordinates to find the resource index, then
        /// maps it through the current result to a URI. The dialog closes before Closed is raised,
        /// so listeners see it already closed.
        /// </summary>
        private void OnClickedResource(object sender, ResourceGuiIsReadyToRenderArgs e)
        {
            if(LastSearchResult == null)
            {
                return;
            }
            e.Handled = true;
            IxlerioFacadeResourceView.HitTestingResult chosenSubView = IxlerioWrapperView.KazaViewSource.SwitchboardByLiveHitTesting(new SKPoint(e.MouseInWholeViewX, e.MouseInWholeViewY), true);
            
            SelectedUri = LastSearchResult.GetResourceUri(chosenSubView.ResourceIndex);
            Close();
            Closed?.Invoke(this, new SmartSearchDialogClosedArgs(SelectedUri));
        }

        /// <summary>
        /// Uses the same hit test as a click but only updates SelectedUri and the header, leaving
        /// the dialog open.
        /// </summary>
        private void OnSelectedResourceChanged(object sender, ResourceGuiIsReadyToRenderArgs e)
        {
            if(LastSearchResult == null)
            {
                return;
            }
          
            IxlerioFacadeResourceView.HitTestingResult chosenSubView = IxlerioWrapperView.KazaViewSource.SwitchboardByLiveHitTesting(new SKPoint(e.MouseInWholeViewX, e.MouseInWholeViewY), true);
            SelectedUri = LastSearchResult.GetResourceUri(chosenSubView.ResourceIndex);
            _relevanceHeader.FakeControlsRealText = RelevanceModeFriendlyName;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
        }

        /// <summary>
        /// Resets to the first result so the new filter is not shown from a stale offset.
        /// </summary>
        private void OnLinkChildrenModeChange(object sender, EventArgs e)
        {
            FocusOnPageNo = 0;
            Search_BruteForceApologisingForUI();
        }

        /// <summary>
        /// Changing the sort mode restarts the listing at offset 0.
        /// </summary>
        private void OnPageServingChanged(object sender, EventArgs e)
        {
            FocusOnPageNo = 0;
            Search_BruteForceApologisingForUI();
        }



        /// <summary>
        /// Each keystroke stamps LastToggle and captures that stamp. After 500 ms the callback
        /// searches only if no newer keystroke replaced it. Example: keys at 0 ms and 300 ms; the
        /// 500 ms callback sees a changed stamp and skips, and the 800 ms one searches.
        /// </summary>
        private void OntextChanged(object sender, KFieldWithGhostingTextChangedEventArgs e)
        {
            LastToggle = DateTime.UtcNow;
            DateTime valueOfLastToggle = LastToggle;

            KWindowsMode.KNativeMethodSafe_ExecuteDelayedFunctionWithMessageLoop(500, () =>
            {
                if(LastToggle == valueOfLastToggle)
                {
                    FocusOnPageNo = 0;
                    Search_BruteForceApologisingForUI();
                }   
                return false;
            });
        }

        /// <summary>
        /// Reads the current mode, field text, filter toggle, initial query, Mode and offset. It
        /// awaits the search, pushes the captions into the list view, and updates the label and
        /// paging buttons. Each completed search replaces LastSearchResult.
        /// </summary>
        private async Task Search_BruteForceApologisingForUI()
        {
            LastSearchResult =  await Ixlerio.Support.SmartFacadeToSearching.Search((IxlerioFacadeSearch.ESearchMode)_searchModeComboBox.SelectedItem,
                _searchFieldWithGhosting.FakeControlsRealText,
                    _showOnlyLinkChildren.State == CheckBoxState.On,
                    InitialSearchQuery, Mode, FocusOnPageNo);

            // Hands the view its own AllResources back together with the captions chosen by this
            // result.
            IxlerioWrapperView.KazaViewSource.BondedWithKZJsonAlmostLiveData.SetResourcesDoesntClone(IxlerioWrapperView.KazaViewSource.BondedWithKZJsonAlmostLiveData.AllResources, LastSearchResult.ChosenCaptionsTextCommaSeperated);

            // The three arguments are the first shown number, the last shown number, and
            // PagesAvailable. Example: offset 25 with MaximuxOfSearchResultVersusPaginatedPage 25
            // and PagesAvailable 60 gives 26, 50 and 60.
            SearchResultsBarLabel.Text = StringCaching.Get(DecodeString("4\u001E\u001Féãô´çÇÁÂî¡§·º\u0094\u0088\u009CÛ±e\u007FqqET}]S4$", "£a\u0003=O¾öÎÎ'Óº«£Õ±× ù¨Ø¥ÃãÎøÅ²ºô$!"), new string[]
            {
                (1 + FocusOnPageNo).ToString(),
                (LastSearchResult.MaximuxOfSearchResultVersusPaginatedPage + FocusOnPageNo).ToString(),
                LastSearchResult.PagesAvailable.ToString()
            });

            // Previous is enabled only past offset 0. Next is enabled while PagesAvailable exceeds
            // offset plus the page count: 60 > 25+25 enables it, and 60 > 50+10 does not.
            _clickedPrevious.Sensitive = FocusOnPageNo > 0;
            _clickedNext.Sensitive = LastSearchResult.PagesAvailable > FocusOnPageNo + LastSearchResult.MaximuxOfSearchResultVersusPaginatedPage;

        }

        /// <summary>
        /// Returns null when nothing is selected. Otherwise it joins the URI twice, Mode, and a
        /// tail that wraps the URI with AppInformationDelegate, preceded by InitialSearchQuery when
        /// that is non-empty.
        /// </summary>
        private string RelevanceModeFriendlyName
        {
            get
            {
                if(SelectedUri == null)
                {
                    return null;
                }
                var hdmi = DecodeString("\u0007l8& \u000C\u0002SW\u001AìäåµùÇÀÝ×»óþ", "\tÌ\u001DJ5ýæ") + SelectedUri + DecodeString("\u0097\u0095ù", "Ñ<\"\u0085\u001E,¶");
                var hidpi = string.IsNullOrEmpty(InitialSearchQuery) ? AppInformationDelegate +
                    hdmi : InitialSearchQuery + hdmi + DecodeString("Pk", "\u0014ÉU'÷f*W\u0005") + AppInformationDelegate + hdmi;
                return SelectedUri + DecodeString("\u001B\0\\BD(.o{\u0006\u0008\0\u0001Qåëüñóß\u0097\u009A", "Â¶ÛË\\%") + SelectedUri
                    + DecodeString("", "Ø}&m\u008Dä\\»\u0018") + Mode
                    + DecodeString("\u0099ëóÚ", "°OtGë\u000CL®½«l") + hidpi;
            }
        }

        /// <summary>
        /// Shifting by half a pixel and shrinking by 1 puts 1 px strokes on pixel centres, then the
        /// shadow extents are added. Example: 0,0,500,585 becomes 0.5,0.5,499,584 before the
        /// shadow. The 12 px trim matches the margin side chosen at placement, and the corner
        /// radius is 5 with rounded decorations, else 0.
        /// </summary>
        protected override void KCGraphicsControlDrawsSelfTheWay(Xwt.Drawing.Context gfx, Rectangle dirtyLines, Rectangle r)
        {
            r.X += 0.5f;
            r.Y += 0.5f;
            r.Width -= 1;
            r.Height -= 1;

            r.Height += ShadowExtraHeight;
            r.Width += ShadowExtraWidth;

            if (absoluteLocation == EFloatSmartSearchDialogAt.TopLeftOfMouse)
            {
                r.Y += 12;
            }
            r.Height -= 12;
            KNativeMoveableDialog.DrawRoundedRectangleWithBasicShadow(gfx, r, KNativeMetrics.UsesRoundedDecorations ? 5f : 0f, 
                KSCommonColors.KNexusColor        , absoluteLocation);

        }

        /// <summary>
        /// Sums the first four characters of keyString into a 16-bit key. Each character is XORed
        /// with (key + 7·index) % 255, since % binds tighter than ^, so running the routine twice
        /// with the same key restores the input.
        /// </summary>
        static private string DecodeString(string encodedText, string keyString)
        {
            char key = (char)(keyString[0] + keyString[1] + keyString[2] + keyString[3]);
            char[] chars = encodedText.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (key + (i * 7)) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Gap in pixels between the anchor and the dialog: 5 with rounded decorations, 10
        /// otherwise.
        /// </summary>
        private static readonly int Tungsten = KNativeMetrics.UsesRoundedDecorations ? 5 : 10;

        /// <summary>
        /// Built once when the type is loaded and placed into the header by
        /// RelevanceModeFriendlyName.
        /// </summary>
        private static readonly string AppInformationDelegate = string.Concat(
            DecodeString("", "ê\u001FcEâ\rM\u000B"),
            DecodeString("gE]WMf>1?B\u001F\u0019\u0001\u001B÷þòºÈØÜÃÐä¥§·\u0083Ç\u008F\u0099\u0095u~wm\0EGWY-.$5\u007F\u0003\u0003\u001D\u0016¬©Ùù¾ÈÍÀÉ\u00A0è»³°\u0094\u0084\u0080Ùoml6{A^UP!3`u\u0012\u0016\u0004\u0012X\u001EêäåîÇÝ\u0090Õ×§©½¾\u0094\u0085Ï\u0093\u0093la3|@KFZT7\"!y\u0007\u0015\u000F\u0003\u0015çë¿¸ÑÏÞØ\u009B¬¼¾´þ\u0088\u0085Ó\u0093rzez>CMFY(*:%}\u0012\u0002\u0006\u0018å§ïùõÒßÔÌ\u009F¨¨·û\u0097\u0085\u009C\u0096\u0093ebfkG[\u001E", "p3û\u0083µô¨CÙ\u0005\u00189ã°"));
    }
}
