/*
 * Two search popups are defined here. SearchPopup is an undecorated window that shows a list of
 * search results, lets the arrow, space and enter keys move through and pick them, and rebuilds or
 * closes itself when a remote navigation event matches its origin thought. SearchWindow is a
 * display widget that lists category thoughts one page at a time, keyed by Iteration. Its
 * selection handler tells entries apart by comparing their text with localized strings that
 * RepopulateSectionResults builds or stores. Both classes get their results from the brain and
 * report choices back through callbacks or brain calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Search;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.SearchPopups
{
    public class SearchPopup : BasePopup
    {
        /// <summary>
        /// Picks the popup width in UpdateSize: WideWidth when true, NarrowWidth otherwise.
        /// </summary>
        private bool lite;
        private const int WideWidth = 500;
        private const int NarrowWidth = 300;
        private MainBackgroundWidget mainFrame;
        private IBrain brain;
        private SearchResultsWidget ContentWidget;
        private ThoughtNavigation.Origin navigationOrigin;
        private Action<SearchResult> _onCompleted;
        private bool _surpressModal;
        private int FirstAmount;
        private BrainWindow parentWindow;
        /// <summary>
        /// Maximum number of rows shown before the list is put in a scroll view; the constructor
        /// triples it to 21 when modal is suppressed.
        /// </summary>
        private int expandCount = 7;

        /// <summary>
        /// The order of the steps matters. The content widget must exist, and lite and expandCount
        /// must be set, before Setup runs, because Setup calls UpdateSize, which reads all three.
        /// Each subscription to a static event has a matching unsubscription, so the popup does not
        /// stay reachable from those events after it goes away.
        /// </summary>
        public SearchPopup(IBrain brain, BrainWindow parentWindow, ThoughtNavigation.Origin navigationOrigin, Action<SearchResult> onCompleted, List<SearchResult> result, bool isLite, bool surpressModal, int firstAmount)
            : base(parentWindow)
        {
            this.brain = brain;
            this.parentWindow = parentWindow;
            this.navigationOrigin = navigationOrigin;
            _surpressModal = surpressModal;
            FirstAmount = firstAmount;
            _onCompleted = onCompleted;
            SetupContentWidget(result);

            RemoteNavigator.OnRemoteNavigation += RemoteNavigator_OnRemoteNavigation;

            Disposed += delegate {
                RemoteNavigator.OnRemoteNavigation -= RemoteNavigator_OnRemoteNavigation;
            };
            this.lite = isLite;
            if (surpressModal)
                 expandCount *= 3;

            Setup();

            BrainSearchBox.BrainSearchTextListiner += MainWindow_BrainSearchTextListiner;
            Hidden += delegate
            {
                BrainSearchBox.BrainSearchTextListiner -= MainWindow_BrainSearchTextListiner;
            };
            Closed += delegate
            {
                BrainSearchBox.BrainSearchTextListiner -= MainWindow_BrainSearchTextListiner;
            };
        }

        /// <summary>
        /// Only acts while this popup has focus. In that case it marks every key event as handled,
        /// including keys that trigger no action, so the search box does not process them as well.
        /// </summary>
        protected void MainWindow_BrainSearchTextListiner(object sender, KeyboardEvent args)
        {
            if (!HasFocus)
                return;

            if (args.ConsoleKeyInfo.ConsoleKey == ConsoleKey.DownArrow || args.ConsoleKeyInfo.ConsoleKey == ConsoleKey.RightArrow)
            {
                ContentWidget.FocusNextLink();
            }
            else if (args.ConsoleKeyInfo.ConsoleKey == ConsoleKey.UpArrow || args.ConsoleKeyInfo.ConsoleKey == ConsoleKey.LeftArrow)
            {
                ContentWidget.FocusLastLink();
            }
            else if (args.ConsoleKeyInfo.ConsoleKey == ConsoleKey.Spacebar || args.ConsoleKeyInfo.ConsoleKey == ConsoleKey.Enter)
            {
                ContentWidget.ClickFocusedLink();
            }

            args.Handled = true;
        }

        protected override float BackgroundWidgetCornerRadius { get { return 0; } }

        private void CompleteFeature()
        {
            this.Dispose();
        }

        private void DrawBackgroundWidget(Context ctx, Rectangle dirtyBounds, Rectangle bounds)
        {
            // Insets the rectangle by half a pixel on every side before filling the rounded shape
            // with radius 5.
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1;
            bounds.Height -= 1;
            ctx.RoundRectangle(bounds, 5);
            ctx.SetColor(BrainColors.PopupBackground);
            ctx.Fill();
        }

        /// <summary>
        /// Reacts only to navigations that come from this popup's origin thought in the same brain.
        /// It then reloads the parent link items and drops the first FirstAmount of them. If
        /// nothing is left, the popup closes; otherwise the content is rebuilt and resized. The UI
        /// work is queued through Application.Invoke.
        /// </summary>
        private void RemoteNavigator_OnRemoteNavigation(object sender, RemoteNavigationEventArgs e)
        {
            RemoteNavigationItem result = e.NavigationItem;
            if (!result.IsFromThought(navigationOrigin.ThoughtId) ||
                result.BrainId != ((Brain)brain).Id)
                return;

            List<SearchProcessor.LinkItem> linkItems = ((Brain)brain).GetParentLinkItems(navigationOrigin.ThoughtId, navigationOrigin.LinkId);
            List<SearchResult> navigationItems = brain.GetNavigationItems(linkItems);
            // FirstAmount must not exceed the number of items, since List.RemoveRange throws
            // otherwise.
            navigationItems.RemoveRange(0, FirstAmount);

            if (!navigationItems.Any())
            {
                Xwt.Application.Invoke(() => { Close(); this.Dispose(); }, true);
            }
            else
            {
                Xwt.Application.Invoke(() =>
                {
                    SetupContentWidget(navigationItems);
                    UpdateSize();
                }, true);
            }
        }

        /// <summary>
        /// Replaces ContentWidget with a new instance each time it is called. Choosing a result
        /// passes it to the completion callback and disposes the popup. Highlighting a result
        /// stores it in the parent window's search state and clears the search text. Unless
        /// KeepPopupOpen is set, it also schedules a delayed dispose whose callback returns false.
        /// </summary>
        private void SetupContentWidget(List<SearchResult> results)
        {
            ContentWidget = new SearchResultsWidget(brain, true, navigationOrigin, results, lite, true, false, null);
            ContentWidget.OnResultChosen += delegate (object sender, SearchResult chosen)
            {
                _onCompleted(chosen);
                this.Dispose();
            };
            ContentWidget.OnResultHighlighted += delegate (object sender, SearchResult highlighted)
            {
                parentWindow.SearchState.HighlightedResult = highlighted;
                BrainSearchBox.SetSearchText(null, false);
                if (!SearchOptions.KeepPopupOpen)
                {
                    DelayedAction.Start(WideWidth, () =>
                    {
                        this.Dispose();
                        return false;
                    });
                }
            };
        }

        public List<SearchResultRow> DisplayedResults { get { return ContentWidget.CurrentResults; } }

        /// <summary>
        /// Height is the row height times the number of visible rows. For example, with 10 results
        /// and an expandCount of 7, the height is seven rows, and because 10 &gt; 7 the widget is
        /// wrapped in a vertical-only scroll view; with 5 results, it is five rows and no scroll
        /// view.
        /// </summary>
        private void UpdateSize()
        {
            this.Width = lite ? WideWidth : NarrowWidth;
            this.Height = ContentWidget.MinSourceHeight * Math.Min(ContentWidget.SearchItemsCount, expandCount);
            this.Padding = new WidgetSpacing(0);
            if (ContentWidget.SearchItemsCount > expandCount)
            {
                ScrollView scroll = new BrainScrollView()
                {
                    HorizontalScrollPolicy = ScrollPolicy.Never,
                    VerticalScrollPolicy = ScrollPolicy.Automatic,
                    Content = ContentWidget,
                    BorderVisible = false,
                };
                mainFrame.Content = scroll;
            }
            else
            {
                mainFrame.Content = ContentWidget;
            }
        }

        /// <summary>
        /// Removes the popup from the window monitoring and tracking lists, hides it from the
        /// taskbar and frame, then installs the background frame that UpdateSize fills.
        /// </summary>
        private void Setup()
        {
            WelreLioAPP.Windows.StopMonitoring(this);
            WelreLioAPP.Windows.StopTracking(this);

            base.ShowInTaskbar = false;

            base.Decorated = false;
            base.Resizable = false;

            this.mainFrame = new MainBackgroundWidget(DrawBackgroundWidget);
            Content = mainFrame; 

            UpdateSize();
        }

        /// <summary>
        /// Centres the popup on the link item's result rectangle, offset by the cached location of
        /// the window's brain. For example, a location X of 100, a rectangle X of 50 and a Width of
        /// 300 give 100 + 50 - 150 = 0. It only sets Location; it does not show the window or
        /// animate it.
        /// </summary>
        public void ShowWithAnimationAtModalLocation(BrainWindow window, ThoughtNavigation.ModalLinkItem linkItem)
        {
            Point p = WelreLioAPP.Windows.GetCachedLocation(window.Brain);
            double positionX = p.X + linkItem.SearchResultRect.X - Width / 2;
            double positionY = p.Y + linkItem.SearchResultRect.Y - Height / 2;
            Location = new Point(positionX, positionY);
        }

        public void ShowWithAnimationAtLocation(BrainWindow window, ThoughtNavigation.LinkItemToTheRight linkItem)
        {
            Point p = WelreLioAPP.Windows.GetCachedLocation(window.Brain);
            double positionX = p.X + linkItem.SearchResultRectToTheRight.X - Width / 2;
            double positionY = p.Y + linkItem.SearchResultRectToTheRight.Y - Height / 2;
            Location = new Point(positionX, positionY);
        }

        /// <summary>
        /// Centres the popup on the given point, then adjusts its placement for the main window's
        /// screen.
        /// </summary>
        public void UpdateLocation(Point p)
        {
            double positionX = p.X - Width / 2;
            double positionY = p.Y - Height / 2;
            Location = new Point(positionX, positionY);
            UpdateLocationOnScreen(DesktopApp.MainWindow.Screen);
        }
    }
    public class SearchWindow : DisplayWidget
    {
        private Brain brain;
        /// <summary>
        /// One-based page number passed to GetCategoryThoughtIds; a "more" selection increments it.
        /// </summary>
        private int Iteration;
        /// <summary>
        /// Text of the last "more" entry, kept so the selection handler can recognise that entry by
        /// equal text.
        /// </summary>
        private string moreCategoriesText;
        /// <summary>
        /// Ids loaded by the most recent repopulation only; each new page replaces it.
        /// </summary>
        private HashSet<Guid> ResultsShown;
        public SearchWindow(Widget ParentWidget, Rectangle Anchor, WindowFrame ParentWindow
            , Brain brain)
            : base(ParentWidget, Anchor, ParentWindow, brain, null, true)
        {
            this.brain = brain;
            Iteration = 1;
            RepopulateSectionResults();

            // Link-post-link entries are told apart only by their text. One localized text expands
            // the shown ids, collapses every other category id, and disposes the window. The
            // stored "more" text moves to the next page. Any other result selects its thought in
            // the brain.
            OnResultSelected += delegate (object o, SearchResultEventArgs e)
            {
               if (e.SingleSelected is SearchResultLinkPostLink)
                {
                    if (e.SingleSelected.Text == Localizer.GetText(Unscramble("@e|upHn\\R.-\"20K>\u0016\níéìóÎÁÇ×Ú´®¡»", "\u00A0\u0082Ý\u0002O="), 0, false))
                    {
                        HashSet<Guid> moreSearchResults = new HashSet<Guid>();
                        moreSearchResults.UnionWith(brain.SearchCategories.ThoughtIds);
                        moreSearchResults.ExceptWith(ResultsShown);
                        brain.SearchCategories.SetExpanded(ResultsShown, true);
                        brain.SearchCategories.SetExpanded(moreSearchResults, false);
                        Dispose();
                    }
                    else if (e.SingleSelected.Text == moreCategoriesText)
                    {
                        Iteration++;
                        RepopulateSectionResults();
                    }
                }
                else
                {
                    brain.SearchAndSelectThought(e.SingleSelected.Thought.Id, true, null);
                }
            };
        }

        /// <summary>
        /// XORs each character with a mask derived from the key. The first four key characters are
        /// summed into a char, and character i is XORed with (sum + 7i) % 255, because % binds
        /// tighter than ^. For example, a sum of 300 gives masks of 45 at i = 0 and 52 at i = 1.
        /// Running it again with the same key restores the input. A key shorter than four
        /// characters throws IndexOutOfRangeException.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char theValue = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (theValue + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Builds the list in this order: a header formatted with the pruned thought count; then,
        /// only if any thoughts survive pruning, their results followed by a second header; and
        /// finally the "more" entry. Its text is formatted from Iteration and Iteration + 1 and
        /// stored for the selection handler.
        /// </summary>
        private void RepopulateSectionResults()
        {
            ResultsShown = brain.GetCategoryThoughtIds(Iteration);

            // Loads the page's thoughts through the brain's thought cache, then prunes them with
            // no parent before they are converted to results.
            ThoughtQuery.Result loaded = brain.LoadThoughts(ResultsShown, brain.ThoughtCache);
            List<PrunedThought> prunedThoughts = brain.PruneThoughts(null, loaded.Thoughts);

            List<AnySearchResult> sectionSearchResults = new List<AnySearchResult>();
            AnySearchResult displayMe = new AnySearchResult(SectionColors.Background, SectionFonts.Header, SectionMargins.Default, SearchProcessor.ParentPolarity.None);
            displayMe.Header = Localizer.GetText(Unscramble("", "tÏ\u0085\u0014\u008FîmÒ0ÃW~ò\\"), new string[] { prunedThoughts.Count.ToString(Unscramble("\u0093Ô", "àf»ÚAÇÄKÑ\u0086")) });
            sectionSearchResults.Add(displayMe);

            if (prunedThoughts.Count > 0)
            {
                sectionSearchResults.AddRange(ThoughtsToSearchResultsHelper(prunedThoughts, brain));
                displayMe = new AnySearchResult(SectionColors.Background, SectionFonts.Header, SectionMargins.Default, SearchProcessor.ParentPolarity.None);
                displayMe.Header = Localizer.GetText("", 0, false);
                sectionSearchResults.Add(displayMe);
            }
            displayMe = new AnySearchResult(SectionColors.Background, SectionFonts.Header, SectionMargins.Default, SearchProcessor.ParentPolarity.None);

            moreCategoriesText = Localizer.GetText(Unscramble("ChcxsMiYQS\"?15L,\u0008\u0007\u001Fëè×óÒÜÎØÞ¡", "è³fü\u0018KJ\u0085Ó@¹Ò\u0081"), new string[] { Iteration.ToString(Unscramble("ðõ", "æ¼%õó.\u0086q$Ïµ")), (Iteration + 1).ToString(Unscramble("óô", "rê\u00A0¿)\nX`¢u}")) });
            displayMe.Header = moreCategoriesText;
            sectionSearchResults.Add(displayMe);

            SetSearchResults(sectionSearchResults);
        }

        /// <summary>
        /// Adds nothing to the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected static readonly WelreLio.Sys.Logging.ILogger logger = WelreLio.Sys.Logging.LogManager.GetLogger(Unscramble("", "4\u0094}älÐIyS£Ý"));
    }
}
