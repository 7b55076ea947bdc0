/*
 * Shows a popover anchored to a widget, holding a small preview browser, a row of controls and a
 * large web view that displays a generated HTML document. UpdateBrowser builds that document from
 * the page picker, the ok button's profile, the toggle state, the supplied file name, the theme
 * and a page offset. It then refreshes the page label and the two paging buttons. Moving the mouse
 * over the web view stores the id of the node under the cursor in SkipVersion and restyles the
 * preview; clicking does the same, then closes the popover and raises Closed with that id.
 * Constant strings are produced at run time by LocoTransform.
 */
using System;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Html;
using Ixlerio.Widgets;
using Ixlerio.Wrappers;
using SkiaSharp;
using WelreLio.Desktop.Controls;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Event data for Closed, carrying the node id that was current when the popover was dismissed
    /// by a click.
    /// </summary>
    public class WhatsNewArgs : EventArgs
    {
        public readonly string skipVersion;
        public WhatsNewArgs(string skipVersion)
        {
            this.skipVersion = skipVersion;
        }
    }

    public class WhatsNewPopup : CPopover
    {
        /// <summary>
        /// Gap in pixels between the parent widget and the popover when it is positioned
        /// automatically: 5 under WPF, 10 elsewhere.
        /// </summary>
        private static readonly int PAD = WelreLio.Core.Platform.IsWPF ? 5 : 10;
        /// <summary>
        /// Built once, when the type is initialised, by joining two transformed constants;
        /// GetControlStyle prefixes file names with it.
        /// </summary>
        private static readonly string LocoPath = string.Concat(
            LocoTransform("\u0006>*:\u000BM\u001D\u000Bñüý·úÊÀÜÈá»¦¢ý\u0085\u0086\u0097\u008D-(lysWNQM%3;'|\u0002\u000E\u0018\u0008\u0016õîýõÅ\u0089ÕÛ×±àó©\u0084\u008CÏ\u0092\u0092%izoRE@R\u001D0.?)\u000F\u0015N\u001C\u0012àãõñûÓÃÀ\u009B·½ð»¿\u0087\u0083\u0081\u009F\"ld7zJ@\\H$h\"7:\n\nR\u0018ìîÿàý\u008D\u008A",
                "\u001C\u008DßÀÓ§zç"),
            LocoTransform("°\u0094oec8lCI\u0014M+?5%,\u0004L\u001A\nòýâ¶óÑÅÑ\u0099¡«§¤©\u0086\u009EÑ\u009Aiek{xVG\u0011]Q/ z{+\u0007P\u001A\u001FöÿòºÕÍÂÆÒ¶ë¼¼\u0083Ç\u0088\u0090\u0089cbsm\u000E\u0007`@R j046\u0017\u0018\u0011\u000F¢ëùõûËÈÆ×á\u00AD¡¿°Ä\u008D\u0093\u009AhdfetW\u000BUK!1'1=MJ?\u0011\u000Cê\u00ADúîÌÊ\u0090Ú×å¥£©\u0094\u0085Ï\u0090\u009CpozxT[\u000F@T0*7y\u0001\u000B\u0007\u0004\tæþ±öúÅ\u008DÁ×®¨½´±\u0097\u009C\u0096\u0088,",
                "ÏÙ>\rEeúaà¥"));

        private Widget parentWidget;
        private WVC previewBrowser;
        private WVC okButton;
        private ComboBox typePicker;
        private StValue theaterMode;
        private IIxlerioWrapperView webViewer;
        private Label pageLabel;
        private Button previousButton;
        private Button nextButton;
        /// <summary>
        /// Page offset added to the generated document's first page, changed in steps of 25 by the
        /// paging buttons and reset to 0 by the picker, the toggle and the delayed ok handler.
        /// </summary>
        private int zoomAdjustment;
        private const int WIDTH = 585;
        /// <summary>
        /// Records which side of the parent the popover opened on; ConstructPopover uses it for
        /// margins and DrawBackground for the reserved strip.
        /// </summary>
        private PopoverLayout.LoadView loadView;
        /// <summary>
        /// Most recent generated document, null until the first UpdateBrowser completes; the mouse
        /// handlers do nothing while it is null.
        /// </summary>
        private HtmlGenerator.HtmlResult htmlUnder;

        /// <summary>
        /// Raised when a node in the page is clicked.  Needs to be handled by the caller to do something useful
        /// </summary>
        public EventHandler<WhatsNewArgs> Closed;

        public string SkipVersion { get; private set; }
        /// <summary>
        /// Picked once per instance from App.IsDark, so a later theme switch does not reach an open
        /// popover.
        /// </summary>
        private string theme = App.IsDark ? LocoTransform("ovqxCJ", "D\u009ERÓòpøÞ\u0012ßn") : LocoTransform("DK²¹\u00A0§", "\u0014t&Å\u0090ËN,\t");
        /// <summary>
        /// Timestamp of the latest ok click; OkButtonClicked compares against it so that only the
        /// last of several quick clicks triggers a refresh.
        /// </summary>
        private DateTime nodeActiveUtcTime = DateTime.UtcNow;
        private readonly string suppliedFilename;

        public WhatsNewPopup(Widget reference, string id, string suppliedFilename, Point pointingAt) : base(reference)
        {
            this.parentWidget = reference;
            SkipVersion = id;
            // Longer names are cut to their first 500 characters; a null name is stored as null
            // and makes GetControlStyle use LocoPath alone.
            if (suppliedFilename != null && suppliedFilename.Length > 500)
            {
                suppliedFilename = suppliedFilename.Substring(0, 500);
            }
            this.suppliedFilename = suppliedFilename;
            ConstructPopover(pointingAt);
        }

        /// <summary>
        /// Returns the localised title for each StartingPage value it knows, and null for any other
        /// value.
        /// </summary>
        private string GetPageTitle(StartingPage startingPage)
        {
            switch (startingPage)
            {
                case StartingPage.StartPage:
                    return WelreLio.Core.Languages.Transform(LocoTransform("\u0018\n\u000B\u001D\u0017\u0018¨ËûõÖúÕÛÛ¦¸¼¨Ï©\u0083\u0086\u0095dnvnHKNZQ=", "d³\u00122\u0008"), 0, false);
                case StartingPage.BrainHighLevelOverview:
                    return WelreLio.Core.Languages.Transform(LocoTransform("\u0091µ\u0082\u0086\u009E\u009F.Aa{hpO]]\\2\"&u,\u000C\u0007\u0012\rñÊúèÒÜ", "\0\u00ADÉóôÙ-,"), 0, false);
                case StartingPage.BrainLowLevelOverview:
                    return WelreLio.Core.Languages.Transform(LocoTransform("¢\u0084\u0095\u0097lm?^pHYg^.,3#1\u0017B#\u0015ñýã÷ïÍßË", "R\u0087ÉÆ·§\u008E."), 0, false);
                case StartingPage.UserGuide:
                    return WelreLio.Core.Languages.Transform(LocoTransform("÷öûêôÈóø{>FOA_dX%!.,CRO2", "\u0018vÙäí\u0099WEcÈùo"), 0, false);
                case StartingPage.WhatNextPage:
                    return WelreLio.Core.Languages.Transform(LocoTransform("®\u0098\u0099lhi;ZLDEkZ*(7/\r\u001B^#\u000Càâ÷óÏÏ", "\u000EÍé%\u001A]Ð"), 0, false);
                default:
                    return null;
            }
        }

        private void ConstructPopover(Point pointingAt)
        {
            Width = 500;
            // The height is set from the WIDTH constant, 585, while the width is fixed at 500.
            Height = WIDTH;
            Padding = 0;
            VBox content, display;

            // A zero point means no anchor was given, so the popover is centred horizontally under
            // the parent, or placed above it when the screen has no room below.
            if (pointingAt == Point.Zero)
            {
                var ownerRectangle = WidgetUtils.GetScreenBounds(parentWidget);
                var loc = ownerRectangle.Center;
                // Example: a parent centred at x = 400 gives X = 400 - 250 = 150.
                loc.X += -(Width / 2);
                // The centre plus half the parent's height is the parent's bottom edge, so the
                // popover starts PAD pixels below it.
                loc.Y += ownerRectangle.Height / 2 + PAD;
                var availableScreenSpace = parentWidget.ParentWindow.Screen.VisibleBounds;
                if (loc.Y + Height > availableScreenSpace.Bottom)
                {
                    // Subtracting Height, the parent's height and 2 * PAD from bottom + PAD puts
                    // the popover's top at parent top - PAD - Height, so it ends PAD pixels above
                    // the parent.
                    loc.Y = loc.Y - (Height + parentWidget.ScreenBounds.Height + PAD * 2);
                    loadView = PopoverLayout.LoadView.Above;
                }
                else
                {
                    loadView = PopoverLayout.LoadView.Below;
                }
                Location = loc;
            }
            else
            {
                CalculatePosition(pointingAt.X, pointingAt.Y, parentWidget);
                loadView = PopoverLayout.LoadView.Manual;
            }

            content = new VBox();
            display = new VBox
            {
                Spacing = 0,
                Margin = 5
            };

            // The 17-pixel margin sits on the side that faces the parent; with a manual position
            // neither margin is added.
            if (loadView == PopoverLayout.LoadView.Above)
            {
                display.MarginBottom = 17;
            }
            else if (loadView == PopoverLayout.LoadView.Below)
            {
                display.MarginTop = 17;
            }

            display.Spacing = 0;
            content.PackStart(display);
            Content = content;
            var browserHolder = new VBox
            {
                HeightRequest = 100
            };
            display.PackStart(browserHolder);

            // The preview's profile is read from GetControlStyle here and read again on every
            // mouse move over the web view.
            previewBrowser = new WVC(ViewPort.Minimalist, false, true, false)
            {
                Profile = GetControlStyle
            };
            previewBrowser.Wrapper.WebView.SetPadding(0, 0, 0, 10);
            browserHolder.PackStart(previewBrowser);
            var switchHolder = new HBox()
            {
                MarginTop = 5,
                MarginBottom = 10
            };
            display.PackStart(switchHolder);

            okButton = new WVC(ViewPort.Standard, true, false, true)
            {
                WidthRequest = 150,
                Label = WelreLio.Core.Languages.Transform(LocoTransform("¦\u0080\u0091\u009B\u0091a#RtL]cRR /'5\u0013F<\u0013\u001CöèúßÏÉÚÆ",
                    "29³ÃùºäâÇåO\u0015"), 0, false)
            };
            // OkButtonClicked schedules a delayed refresh instead of refreshing straight away.
            okButton.Clicked += OkButtonClicked;
            okButton.IsDefault = true;
            switchHolder.PackStart(okButton);
            switchHolder.PackStart(new Label(WelreLio.Core.Languages.Transform(LocoTransform("",
                                                                   "$©ËÏ£/\r¨\u0004ª"),
                               0, false) + LocoTransform("¨¹",
                               "ýP\u001D'\u001B-Ò^ïI6\tzª")));
            typePicker = new PopUpButton();
            typePicker.Items.Add(StartingPage.StartPage, GetPageTitle(StartingPage.StartPage));
            typePicker.Items.Add(StartingPage.BrainLowLevelOverview, GetPageTitle(StartingPage.BrainLowLevelOverview));
            typePicker.Items.Add(StartingPage.BrainHighLevelOverview, GetPageTitle(StartingPage.BrainHighLevelOverview));
            typePicker.Items.Add(StartingPage.UserGuide, GetPageTitle(StartingPage.UserGuide));
            // The initial selection is set before SelectionChanged is subscribed, so it does not
            // trigger a refresh; the explicit UpdateBrowser call below renders the first page.
            typePicker.SelectedItem = StartingPage.BrainLowLevelOverview;
            typePicker.SelectionChanged += JumpTypeSelectionChanged;
            switchHolder.PackStart(typePicker);
            theaterMode = new StValue(WelreLio.Core.Languages.Transform(LocoTransform("ôÞß©£´ô§\u0087\u0081\u0082®``vyUG]\u0018r*'+\u000B\u0005\u0004\u000B\u001B\u0008Ååÿìì",
                                                                "½\u009F\u0007L´Ð"),
                               0, false))
            {
                MarginTop = 4,
                MarginBottom = 4
            };
            theaterMode.TooltipText = WelreLio.Core.Languages.Transform(LocoTransform("¬\u0086\u0097\u0091jk=\\NF[eX(.1-\u000F\u0015@:\u0012ïóÃýüÃÃÀý\u00AD§¤¤",
                                                                 "óÈ¬\u007Fr*\u0001;NÌ"), 1, false);
            theaterMode.Toggled += TheaterModeToggled;
            switchHolder.PackStart(theaterMode);
            // The factory returns the widget to pack and hands back, through webViewer, the
            // wrapper whose WebView and mouse events are set up below.
            var webViewReturn = App.WebViewFactory.CreateWebView(WebViewKind.Popover, true, out webViewer);
            WebViewStyles.ApplyDefaultStyle(webViewer.WebView);
            webViewer.WebView.SetPadding(5, 5, 5, 5);
            webViewer.WebView.WithFontSpecifed();
            webViewer.WebView.AllowBorderRounding = true;
            webViewer.WebView.UseBorder = true;
            webViewer.WebView.ForeGroundStyleSensitive = true;
            webViewer.ButtonPressed += WebViewButtonPressed;
            webViewer.MouseMoved += WebViewMouseMoved;
            webViewReturn.HeightRequest = 400;
            webViewReturn.Margin = 1;

            var webViewHolder = new HBox()
            {
                BackgroundColor = WColors.TransparentBlack
            };
            webViewHolder.PackStart(webViewReturn, true);

            display.PackStart(webViewHolder, true, true);

            var middleSection = new HBox();
            middleSection.MarginTop = 3;
            display.PackEnd(middleSection);
            pageLabel = new CLabel();
            middleSection.PackStart(pageLabel);

            nextButton = new CButton(WelreLio.Core.Languages.Transform(LocoTransform("\0\"35\u000F\0@3\u0013íþÂýóÃÎÀÔ°ç\u0080¥»\u0093",
                                                           "ýÇä\u0099ÝÏ|u"), 0, false));

            previousButton = new CButton(WelreLio.Core.Languages.Transform(LocoTransform("O{xLHI\u001Bz,$%\u000B:\n\u0008\u0017\u000Fíû¾ÙûÝØ",
                                                               ""), 0, false));
            // This button raises the page offset by 25, and UpdateBrowser enables it only while
            // pages remain beyond the offset.
            previousButton.Clicked += (sender, args) =>
            {
                zoomAdjustment += 25;
                UpdateBrowser();
            };
            // This button lowers the page offset by 25, and UpdateBrowser enables it only while
            // the offset is above 0.
            nextButton.Clicked += (sender, args) =>
            {
                zoomAdjustment -= 25;
                UpdateBrowser();
            };
            middleSection.PackStart(nextButton);
            middleSection.PackStart(previousButton);

            UpdateBrowser();

            okButton.SetFocus();
        }

        private void WebViewMouseMoved(object sender, WrapperMouseEventArgs e)
        {
            if (htmlUnder == null)
            {
                return;
            }
            // Hit-tests the element under the cursor and makes its node id current, so the preview
            // is restyled to follow the pointer; a null id makes GetControlStyle return null.
            var hit = webViewer.WebView.HitTest(new SKPoint(e.X, e.Y), true);
            SkipVersion = htmlUnder.GetNodeId(hit.Element);
            previewBrowser.Profile = GetControlStyle;
        }

        private void WebViewButtonPressed(object sender, WrapperMouseEventArgs e)
        {
            if (htmlUnder == null)
            {
                return;
            }
            // Marking the event handled keeps the click from being processed further by the web
            // view.
            e.Handled = true;
            var hit = webViewer.WebView.HitTest(new SKPoint(e.X, e.Y), true);
            SkipVersion = htmlUnder.GetNodeId(hit.Element);
            // The popover closes before Closed is raised, and subscribers receive the clicked node
            // id in the event args.
            Close();
            Closed?.Invoke(this, new WhatsNewArgs(SkipVersion));
        }

        protected override void OnClosed()
        {
            base.OnClosed();
        }

        private void TheaterModeToggled(object sender, EventArgs e)
        {
            zoomAdjustment = 0;
            UpdateBrowser();
        }

        private void JumpTypeSelectionChanged(object sender, EventArgs e)
        {
            zoomAdjustment = 0;
            UpdateBrowser();
        }

        private void OkButtonClicked(object sender, ButtonEventArgs e)
        {
            nodeActiveUtcTime = DateTime.UtcNow;
            var activeTime = nodeActiveUtcTime;
            // The callback only refreshes if no later click has replaced nodeActiveUtcTime, so a
            // burst of clicks produces one refresh after the last of them.
            FrameScheduler.DoNextFrame(500, () =>
            {
                if (nodeActiveUtcTime == activeTime)
                {
                    zoomAdjustment = 0;
                    UpdateBrowser();
                }

                return false;
            });
        }

        private async Task UpdateBrowser()
        {
            // UpdateBrowser always regenerates the whole document from the current control values
            // and then loads the HTML into the web view at the router's base URL.
            htmlUnder = await HtmlGenerator.GetHtmlDocumentAsync((StartingPage)typePicker.SelectedItem, okButton.Profile, theaterMode.State == CheckBoxState.On, suppliedFilename, theme, zoomAdjustment);
            webViewer.WebView.Router.NavigateToString(webViewer.WebView.Router.BaseUrl, htmlUnder.htmlBody);
            // The three label arguments are 1 + offset, first page + offset and last page; for
            // example, offset 25 with first page 1 gives 26, 26 and the last page.
            pageLabel.Text = WelreLio.Core.Languages.Transform(LocoTransform("³¦¤¼Ö¸²¢¨¯¡¤Å¢¤¬¥³Õá¿ÚÙ¦¹©",
                                "¡äÞÚ\u000C£iGFæ"), new string[] { (1 + zoomAdjustment).ToString() ?? "", (htmlUnder.pageFirst + zoomAdjustment).ToString() ?? "", htmlUnder.pageLast.ToString() ?? "" });
            nextButton.Sensitive = zoomAdjustment > 0;
            // Example: with first page 1, last page 60 and offset 50, 60 > 51 keeps this button
            // enabled; at offset 75 it is disabled.
            previousButton.Sensitive = htmlUnder.pageLast > zoomAdjustment + htmlUnder.pageFirst;
        }

        /// <summary>
        /// Recomputed on every read: it returns null when no node id is current, otherwise a string
        /// that contains the id twice, the theme and a file path.
        /// </summary>
        private string GetControlStyle
        {
            get
            {
                if (SkipVersion == null)
                {
                    return null;
                }
                string fileName = LocoTransform("sx$*\u001C\0\u0016G£îàøé\u0089ÍÓÔ©«·ïò", "X^OCÞ³B\rv¨`") + SkipVersion + LocoTransform("gei", "ÛÖÚÒË");
                // Without a supplied name the path is LocoPath plus the file name; with one, it is
                // the supplied name plus the file name, a separator, then LocoPath plus the file
                // name.
                string filePath = string.IsNullOrEmpty(suppliedFilename) ? LocoPath + fileName : suppliedFilename + fileName + LocoTransform("YP", "¿Ç¶·") + LocoPath + fileName;
                return SkipVersion + LocoTransform("38dj\\@V\u0007c. 8)I\r\u0013\u0014éë÷¯²", "ýp0j$îx") + SkipVersion + LocoTransform("¢¶ù¤", "ççpûVÌ\r\u0097") + theme + LocoTransform("òþäï", "»Ä")
                       + filePath;
            }
        }

        protected override void DrawBackground(Xwt.Drawing.Context cr, Rectangle dirtyBounds, Rectangle bounds)
        {
            // Shifting by half a pixel and shrinking by one pixel puts one-pixel strokes on pixel
            // centres so the outline draws sharply.
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1;
            bounds.Height -= 1;
            bounds.Height += HeightAdjustment;
            bounds.Width += WidthAdjustment;
            // The 12-pixel strip is taken from the top when the popover opens below its parent,
            // and from the bottom in every other case.
            if (loadView == PopoverLayout.LoadView.Below)
            {
                bounds.Y += 12;
            }
            bounds.Height -= 12;
            // Draw the rounded corners
            DrawBackgroundRoundedCorners(cr, bounds, WelreLio.Core.Platform.IsWPF ? 5f : 0f, WColors.ScreenColor, loadView);
        }

        /// <summary>
        /// Each character is XORed with (seed + 7 * index) % 255, so applying the transform twice
        /// with the same key returns the input.
        /// </summary>
        private static string LocoTransform(string source, string key)
        {
            // The seed is the sum of the key's first four characters, wrapped to 16 bits by the
            // char cast; a key shorter than four characters throws IndexOutOfRangeException.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] charArray = source.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                // Example: key character codes 1, 2, 3 and 4 give seed 10, so positions 0, 1 and 2
                // are XORed with 10, 17 and 24; the mask is below 255, so only the low byte of
                // each character changes.
                charArray[i] = (char)(charArray[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(charArray);
        }
    }
}
