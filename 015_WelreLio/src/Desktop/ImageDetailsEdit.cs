/*
 * A pop-up dialog lets the user pick a picture item. Search text, an export-mode combo and a
 * checkbox feed `CurrentCachedPicturesTable.GetPicturePageAsync`, and the returned HTML page is
 * shown in an embedded web view. Hovering over an item hit-tests the renderer, stores that item's
 * text in `ApplicationMainPath` and rebuilds the editor text. A click does the same, then closes
 * the dialog and raises `SaveResultEvent`. All displayed strings come from `GetString`, which XORs
 * each character with a value derived from a key.
 */
using System;
using SkiaSharp;
using Ixlerio;
using System.Threading.Tasks;
using CalsaVia.Drawing;
using WelreLio.Common;
using WelreLio.Desktop.Controls;

namespace WelreLio.Desktop
{
    /// <summary>
    /// Carries the chosen item's text to `SaveResultEvent` subscribers.
    /// </summary>
    public class SaveResultEventArgs : EventArgs
    {
        public readonly string Text;

        public SaveResultEventArgs(string text)
        {
            Text = text;
        }
    }

    public class ImageDetailsEdit : ApplicationStyledDialog
    {
        Xwt.Widget _ParentWidget;
        /// <summary>
        /// Set once while positioning; it decides which side gets the 17-pixel margin and how
        /// `RenderBackground` offsets the shape.
        /// </summary>
        ShapeRectangle.HorizontalPointer HorizontalPointerPosition;
        /// <summary>
        /// Raised only from `CanvasClick_MouseClicked`, after `Close`, with the clicked item's
        /// text.
        /// </summary>
        public EventHandler<SaveResultEventArgs> SaveResultEvent;
        WelreLioTextView _Editor;
        ImageCheckBox _ExportPictureMark;
        WelreLioTextView _ThumbComboBox;
        PictureSharedComboBox _PictureSharedCombo;
        IIxlerioWrapperView _HtmlView;
        Xwt.Label _LabelPortionText;
        Xwt.Button _ButtonBigger;
        Xwt.Button _ButtonSmaller;

        /// <summary>
        /// Extra size steps added to the page's base size. The buttons move it by 25, and any
        /// change of mode, checkbox or search text resets it to 0.
        /// </summary>
        int _MaxRelationshipPortion = 0;

        const int _DialogHeight = 585;
        /// <summary>
        /// Null until the first `LoadRelationship` finishes, so both mouse handlers return early
        /// until then.
        /// </summary>
        private CurrentCachedPicturesTable.PicturePage CurrentWrapper;

        /// <summary>
        /// Chosen once per dialog from `Changer.IsArmEnabled`, then sent with every page request
        /// and embedded in the editor text.
        /// </summary>
        string _TemplateCode = Changer.IsArmEnabled ? GetString("ÇÎÉÐÛ¢", "") : GetString("DK²¹\u00A0§", "Øµ\u008DX\u0003ÉNQüzßÙ");
        DateTime _TimeOfLastCommand = DateTime.UtcNow;
        string _MarkerOnPicture;
        /// <summary>
        /// Starts as the constructor argument and is overwritten by the text of each hovered or
        /// clicked item.
        /// </summary>
        public string ApplicationMainPath { get; private set; }


        public ImageDetailsEdit(Xwt.Widget parentWidget, string applicationMainPath, string pictureText, Xwt.Point dialogLocation)
            : base(parentWidget)
        {
            _ParentWidget = parentWidget;
            ApplicationMainPath = applicationMainPath;

            // Null passes through unchanged; a 620-character text is cut to its first 500.
            if (pictureText != null && pictureText.Length > 500)
            {
                pictureText = pictureText.Substring(0, 500);
            }

            _MarkerOnPicture = pictureText;

            // Must follow the `_MarkerOnPicture` assignment, because initialization builds the
            // editor text and starts the first load.
            InitializeComponent(dialogLocation);
        }


        /// <summary>
        /// Unknown modes return null; `SharedWith` has a label but is not added to the combo below.
        /// </summary>
        static string GetModeText(PictureExportMode code)
        {

            switch (code)
            {
                case PictureExportMode.PictureExportModeShareBestSize:
                    return LocalizationManager.Format(GetString("êÜÝ¯¥¶ö\u0099\u0089\u0083\u0080¨fft{kI_\u001Az.986<\0\u0018\u001A\u0019àäãï", "¦¶\u008EÂô~"), 0, false);
                case PictureExportMode.PictureExportModeShareSvg:
                    return LocalizationManager.Format(GetString("", ""), 0, false);
                case PictureExportMode.PictureExportModeShareDxf:
                    return LocalizationManager.Format(GetString("", "¤v'a\u0001¤ó\u009E"), 0, false);
                case PictureExportMode.PictureExportModeAsciiDxf:
                    return LocalizationManager.Format(GetString("ÇãðôðÁ\u0083òÔ¬½\u0083²²\u0080\u008F\u0087\u0095p'^bsGIAu'\u001B;/1\u0001\u0018", "\u001A\u008Bxe³\"éxÎáÁLer\u0011\u008DÙ¨\\"), 0, false);
                case PictureExportMode.PictureExportModeSharedWith:
                    return LocalizationManager.Format(GetString("", "¥:¢\\"), 0, false);
                default:
                    return null;
            }
        }

        /// <summary>
        /// With `Point.Zero`, the dialog sits 250 pixels left of the parent's center and
        /// `_OffsetBelowSourceWindow` below its bottom. If that would pass the screen's visible
        /// bottom, it flips above the parent and the pointer is centered. An explicit location goes
        /// through `Init` with a left pointer. Widgets are built before `LoadRelationship` runs,
        /// since it reads all of them.
        /// </summary>
        void InitializeComponent(Xwt.Point dialogLocation)
        {
            Width = 500;
            Height = _DialogHeight;

            Padding = 0;

            if (dialogLocation == Xwt.Point.Zero)
            {
                Xwt.Rectangle parentWindowBounds = WidgetHelper.GetScreenBounds(_ParentWidget);

                Xwt.Point pt = parentWindowBounds.Center;

                pt.X += -(Width / 2);
                pt.Y += parentWindowBounds.Height / 2 + _OffsetBelowSourceWindow;

                Xwt.Rectangle screen = _ParentWidget.ParentWindow.Screen.VisibleBounds;

                if (pt.Y + Height > screen.Bottom)
                {
                    pt.Y = pt.Y - (Height + _ParentWidget.ScreenBounds.Height + (_OffsetBelowSourceWindow * 2));
                    HorizontalPointerPosition = ShapeRectangle.HorizontalPointer.Center;
                }
                else
                {
                    HorizontalPointerPosition = ShapeRectangle.HorizontalPointer.None;
                }

                Location = pt;
            }
            else
            {
                Init(dialogLocation.X, dialogLocation.Y, _ParentWidget);
                HorizontalPointerPosition = ShapeRectangle.HorizontalPointer.Left;
            }


            

            var vbox = new Xwt.VBox();



            var vertical = new Xwt.VBox() { Spacing = 0, Margin = 5 };

            if (HorizontalPointerPosition == ShapeRectangle.HorizontalPointer.Center)
            {
                vertical.MarginBottom = 17;
            }
            else if (HorizontalPointerPosition == ShapeRectangle.HorizontalPointer.None)
            {
                vertical.MarginTop = 17;
            }

            vertical.Spacing = 0;
            vbox.PackStart(vertical);

            Content = vbox;


            var vboxForWebView = new Xwt.VBox();
            vboxForWebView.HeightRequest = 100;
            vertical.PackStart(vboxForWebView);

            _Editor = new WelreLioTextView(TextViewMode.TextViewModePostItPictureMark, false, true, false);
            _Editor.Text = ThumbComboBox_Code;
            _Editor.Background.Renderer.SetPadding(0, 0, 0, 10);

            vboxForWebView.PackStart(_Editor);

            var buttonBar = new Xwt.HBox() { MarginTop = 5, MarginBottom = 10 };
            vertical.PackStart(buttonBar);

            _ThumbComboBox = new WelreLioTextView(TextViewMode.TextViewModeSearch, true, false, true) { WidthRequest = 150 };
            _ThumbComboBox.PlaceholderText = LocalizationManager.Format(GetString("9íêþöÇ\u0089èÚÒ·\u0099´´º\u0085\u0099\u009B\u0089-YtymEErT,=#", "Ö¢Ã@\u0008"), 0, false);
            _ThumbComboBox.TextChanged += _ThumbComboBox_TextChanged;
            _ThumbComboBox.PersistSelectionChanges = true;
            buttonBar.PackStart(_ThumbComboBox);

            buttonBar.PackStart(new Xwt.Label(LocalizationManager.Format(GetString("¼ifbz{\rl^VK\u0015(8>\u0001\u001D\u001F\u0005PÖãáî", ""), 0, false) + GetString("´µ", "")));

            _PictureSharedCombo = new PictureSharedComboBox();

            _PictureSharedCombo.Items.Add(PictureExportMode.PictureExportModeShareBestSize, GetModeText(PictureExportMode.PictureExportModeShareBestSize));
            _PictureSharedCombo.Items.Add(PictureExportMode.PictureExportModeShareDxf, GetModeText(PictureExportMode.PictureExportModeShareDxf));
            _PictureSharedCombo.Items.Add(PictureExportMode.PictureExportModeShareSvg, GetModeText(PictureExportMode.PictureExportModeShareSvg));
            _PictureSharedCombo.Items.Add(PictureExportMode.PictureExportModeAsciiDxf, GetModeText(PictureExportMode.PictureExportModeAsciiDxf));

            _PictureSharedCombo.SelectedItem = PictureExportMode.PictureExportModeShareDxf;
            _PictureSharedCombo.SelectionChanged += _BestSize_SelectionChanged;

            buttonBar.PackStart(_PictureSharedCombo);

            _ExportPictureMark = new ImageCheckBox(LocalizationManager.Format(GetString("Uq~JBS\u0015\u0004&>#\r\0\0\u0016\u0019õçý¸ÒÊÇËë¥¤«»¨¥\u0085\u009F\u008Cs", "\u00825éore"), 0, false)) { MarginTop = 4, MarginBottom = 4 };
            _ExportPictureMark.TooltipText = LocalizationManager.Format(GetString("", ""), 1, false);
            _ExportPictureMark.Toggled += _ExportPictureMark_Toggled;
            buttonBar.PackStart(_ExportPictureMark);

            Xwt.Widget webView = Changer.Environment.CreateWebView(WebViewType.Embedded, true, out _HtmlView);
            DialogStyles.Apply(_HtmlView.Renderer);
            _HtmlView.Renderer.SetPadding(5, 5, 5, 5);
            _HtmlView.Renderer.Reset();
            _HtmlView.Renderer.RemoveContextMenu = true;
            _HtmlView.Renderer.HideScrollBars = true;
            _HtmlView.Renderer.TransparentBackground = true;
            _HtmlView.MouseClicked += CanvasClick_MouseClicked;
            _HtmlView.MouseMoved += CanvasClick_MouseMoved;

            webView.HeightRequest = 400;
            webView.Margin = 1;

            var pictureBackground = new Xwt.HBox() { BackgroundColor = Theme.NormalPostIt };
            pictureBackground.PackStart(webView, true);

            vertical.PackStart(pictureBackground, true, true);


            var addFontSizeBar = new Xwt.HBox();
            addFontSizeBar.MarginTop = 3;
            vertical.PackEnd(addFontSizeBar);
            _LabelPortionText = new StyledLabel();
            addFontSizeBar.PackStart(_LabelPortionText);
            _ButtonSmaller = new ImageButton(LocalizationManager.Format(GetString("", "®#ÞÐÐG\u009F\t\u0092Å\u0017M,"), 0, false));
            _ButtonBigger = new ImageButton(LocalizationManager.Format(GetString("", "ü\u0082ßø"), 0, false));
            _ButtonBigger.Clicked += delegate
            {
                _MaxRelationshipPortion = _MaxRelationshipPortion + 25;
                LoadRelationship();
            };
            _ButtonSmaller.Clicked += delegate
            {
                _MaxRelationshipPortion = _MaxRelationshipPortion - 25;
                LoadRelationship();
            };
            addFontSizeBar.PackStart(_ButtonSmaller);
            addFontSizeBar.PackStart(_ButtonBigger);

            LoadRelationship();


            _ThumbComboBox.SetFocus();
        }

        /// <summary>
        /// Resets the step before reloading, so a step count from the old mode is not carried over.
        /// </summary>
        private void _BestSize_SelectionChanged(object sender, EventArgs e)
        {
            _MaxRelationshipPortion = 0;
            LoadRelationship();
        }

        private void _ExportPictureMark_Toggled(object sender, EventArgs e)
        {
            _MaxRelationshipPortion = 0;
            LoadRelationship();
        }

        /// <summary>
        /// Hover preview: it leaves `e.Handled` unset and does not close the dialog.
        /// </summary>
        private void CanvasClick_MouseMoved(object sender, WebViewResult e)
        {
            if (CurrentWrapper == null)
            {
                return;
            }

            HitTestResult hit = _HtmlView.Renderer.HitTest(new SKPoint(e.X, e.Y), true);
            ApplicationMainPath = CurrentWrapper.GetItemText(hit.Id);
            _Editor.Text = ThumbComboBox_Code;
        }

        /// <summary>
        /// The label shows `1 + step`, `TimesBigger + step` and `MaxBigger`. With `TimesBigger` 50,
        /// `MaxBigger` 100 and step 25, it shows 26, 75 and 100, and Bigger stays enabled because
        /// 100 &gt; 75. At step 50, 100 &gt; 100 is false and Bigger is disabled. Smaller is
        /// enabled only while the step is above 0.
        /// </summary>
        private async Task LoadRelationship()
        {
            CurrentWrapper = await CurrentCachedPicturesTable.GetPicturePageAsync((PictureExportMode)_PictureSharedCombo.SelectedItem, _ThumbComboBox.Text, _ExportPictureMark.State == Xwt.CheckBoxState.On, _MarkerOnPicture, _TemplateCode, _MaxRelationshipPortion);

            _HtmlView.Renderer.Document.LoadHtml(_HtmlView.Renderer.Document.BaseUrl, CurrentWrapper.Html);
            _LabelPortionText.Text = LocalizationManager.Format(GetString(">èéãùú\u008AíÝ×´\u0094«¹¹\u0080\u009E\u009E\u008A.Joa\u007FKOBkW)::", "Ðc×nÜ\u008F»MYîkÄ"), new string[] { $"{1 + _MaxRelationshipPortion}", $"{CurrentWrapper.TimesBigger + _MaxRelationshipPortion}", $"{CurrentWrapper.MaxBigger}" });
            _ButtonSmaller.Sensitive = _MaxRelationshipPortion > 0;
            _ButtonBigger.Sensitive = CurrentWrapper.MaxBigger > _MaxRelationshipPortion + CurrentWrapper.TimesBigger;
        }

        /// <summary>
        /// Debounce: each keystroke stamps the time and captures a copy. The timer callback 500 ms
        /// later reloads only if no newer keystroke replaced the stamp. Keys at 0 and 300 ms give
        /// one reload, at 800 ms.
        /// </summary>
        void _ThumbComboBox_TextChanged(object sender, TextViewEventArgs e)
        {
            _TimeOfLastCommand = DateTime.UtcNow;
            DateTime lastCommand = _TimeOfLastCommand;

            UiTimer.Start(500, delegate
            {
                if (_TimeOfLastCommand == lastCommand)
                {
                    _MaxRelationshipPortion = 0;
                    LoadRelationship();
                }

                return false;
            });
        }

        void CanvasClick_MouseClicked(object sender, WebViewResult e)
        {
            if (CurrentWrapper == null)
            {
                return;
            }

            // Marked handled before closing so the web view does not act on the click itself.
            e.Handled = true;
            HitTestResult hit = _HtmlView.Renderer.HitTest(new SKPoint(e.X, e.Y), true);
            ApplicationMainPath = CurrentWrapper.GetItemText(hit.Id);
            Close();
            SaveResultEvent?.Invoke(this, new SaveResultEventArgs(ApplicationMainPath));
        }

        /// <summary>
        /// Returns null while no path is set. With an empty marker, the tail is header plus
        /// `fileName`; otherwise it is marker, `fileName`, a separator, header and `fileName`.
        /// </summary>
        string ThumbComboBox_Code
        {
            get
            {
                if (ApplicationMainPath == null)
                {
                    return null;
                }

                string fileName = GetString("py++\u001F\u0001\u0011F\u00A0ïÿùê\u0088ÊÒ×¨¤¶ìó", "\u0002Û®½E") + ApplicationMainPath + GetString("R^D", "2@B»^Õºv\u000E¢\u001CêMÏ");
                string fileExtension = String.IsNullOrEmpty(_MarkerOnPicture) ? _HeaderCode + fileName : _MarkerOnPicture + fileName + GetString("ö\u000E", "") + _HeaderCode + fileName;
                return ApplicationMainPath + GetString("°±¹´¶³§¸¯~·³¾³´", "") + ApplicationMainPath + GetString("s)93\u0010F\u0001\u0010úâ´§²\u0096ÏÜ\u0083Ü©¡»©ØÊ", "") + _TemplateCode + GetString("\u009CìöÙ", "") + fileExtension;
            }
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, truncated to a `char`. Since `%`
        /// binds tighter than `^`, character i is XORed with `(seed + 7i) % 255`. For example, seed
        /// 100 and i = 2 give 114.
        /// </summary>
        static string GetString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        protected override void OnClosed()
        {
            base.OnClosed();
        }

        protected override void RenderBackground(Xwt.Drawing.Context gr, Xwt.Rectangle dirtyRect, Xwt.Rectangle shapeBounds)
        {
            // A half-pixel inset keeps a one-pixel outline on pixel centers.
            shapeBounds.X += .5f;
            shapeBounds.Y += .5f;
            shapeBounds.Width -= 1;
            shapeBounds.Height -= 1;

            shapeBounds.Height += ShapeHeightOffset;
            shapeBounds.Width += ShapeWidthOffset;

            if (HorizontalPointerPosition == ShapeRectangle.HorizontalPointer.None)
            {
                // Leaves 12 pixels at the top, matching the top margin chosen during layout when
                // the pointer is `None`.
                shapeBounds.Y += 12;
            }

            shapeBounds.Height -= 12;


            RenderBackgroundTc(gr, shapeBounds, BrainHelper.IsApple ? 5 : 0, Theme.ControlBackground, HorizontalPointerPosition);
        }

        /// <summary>
        /// 5 pixels on Apple systems, otherwise 10.
        /// </summary>
        static readonly int _OffsetBelowSourceWindow = BrainHelper.IsApple ? 5 : 10;
        /// <summary>
        /// Built once from two decoded parts when the type initializes, and reused by every
        /// `ThumbComboBox_Code` call.
        /// </summary>
        static readonly string _HeaderCode = string.Concat(
                    GetString("\u0007=+\u0005\nN\u001C\u000Cðÿü¸ûÉÁÛÉâº¹£þ\u0084\u0081\u0096\u008E.)sxpVIPN$<:$}\u0005\u000F\u001B\téôíüòÄ\u008AÔÔÖ²áô¨\u0087\u008DÐ\u0093\u0091&h}nQD_S\u001E1)>*\u000E\u001AO\u001F\u0013çâöðÄÒÀÁ\u009C¶¾ñ´¾\u0084\u0082\u0086\u009E#oe8{IA[I'i=69\u000B\rS\u001Bíáþãü\u008A\u008B", "pÎ\u000B\u0001ûñ²/\u009B_¦"),
                    GetString("=ïëáç¼ÐÏÕ\u0098É¯»±©\u0090\u0088Ð\u009E\u008Euxy;L\\^T\u001E$ :+\u0014\r\u001BV\u001Fíé÷÷ÄÒÃ\u0095Ù\u00AD£¼öÿ¯\u0083Ô\u0096byby?RHYK-;p9;\u0006L\u0015\u001Fôïæ÷é\u008A\u008BüÌ®¤î´°\u008A\u009B\u0084\u009Dt'l|~FDUMRf(:2\u000FI\u0016\u0016\u001DìàúéÈÛ\u008FÑÏ¥½»½\u0081ÉÎ»\u0095wg2wUIM\u0015Q*j8(,\u0013\0T\u001DãüóþüÐß\u0093Ì¨¼®³ý\u0085\u0087\u009B\u0088tm{6sAH\u0012L,+/8?\u000C\u0018\u0001\u001D\r¨", "5²4]±"));
    }
}
