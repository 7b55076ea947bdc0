/*
 * Shows a borderless, fixed-size splash window, hidden from the taskbar, whose size follows a
 * background image drawn at half scale, or smaller when the image would not fit the primary
 * screen. Initialize sets up the window, a root canvas and a full-size drawing canvas, then calls
 * BuildContent, which stacks labels and an optional checkbox or button using a running vertical
 * offset. On Windows a tiny test view is polled by a 100 ms timer and then removed. A background
 * task may replace the header and subtext and rebuild the layout on the application thread.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using Logging = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    /// <summary>
    /// Every position, font size and line height in the layout is multiplied by _scale, so the
    /// whole content shrinks with the window.
    /// </summary>
    public class SplashWindow : __xx_x___xxxxxxxx_x_x_x
    {
        private Image _backgroundImage;
        private Canvas _rootCanvas;
        private DrawCallbackCanvas _contentCanvas;
        private string _headerText;
        private string _subText;
        private string _optionText;
        private readonly bool _showOption;
        private readonly bool _closeOnClick;
        
        /// <summary>
        /// Side length in pixels of the square test widget placed in the bottom-right corner; it is
        /// not multiplied by _scale.
        /// </summary>
        private const int TestViewSize = 4;
        /// <summary>
        /// Either 1 or 0.8, fixed in Initialize before any size is taken from ImageScale.
        /// </summary>
        private double _scale;
        
        /// <summary>
        /// Truncated to int after scaling, so labels placed at this margin land on whole-pixel
        /// columns.
        /// </summary>
        private int LeftMargin
        {
            get
            {
                return (int)(_____x_x__x_xx_x_xxx___.____xxx__xx__x____x_xx__ * _scale);
            }
        }
        
        /// <summary>
        /// At scale 1 this is 18; at scale 0.8 it is (int)14.4 = 14.
        /// </summary>
        private int LineHeight
        {
            get
            {
                return (int)(18 * _scale);
            }
        }

        private Widget _testWidget;
        private WelreLio.__xxxx_xxx_x_x_x___x_x.ISkiaTestView _testView;

        /// <summary>
        /// Window size and drawn image size both use this factor: 0.5 at scale 1 and 0.4 at scale
        /// 0.8, so an 800x600 image gives a 400x300 window at scale 1.
        /// </summary>
        private double ImageScale
        {
            get
            {
                return _scale * 0.5d;
            }
        }
        
        /// <summary>
        /// The logger category name is produced by DecodeString.
        /// </summary>
        static readonly Logging.ILogger Log = Logging._xx_x_x__xxx____x_x__.GetLogger(DecodeString("", "êEñFñ9"));

        /// <summary>
        /// The base call uses ?. on a static member, so the base constructor receives null when
        /// that member is null; Initialize runs only after all text and flags are stored, because
        /// BuildContent reads them.
        /// </summary>
        public SplashWindow(string headerText, string subText, bool showOption, string optionText, bool closeOnClick)
            : base(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx?.Content)
        {
            _headerText = headerText;
            _subText = subText;
            _showOption = showOption;
            _optionText = optionText;
            _closeOnClick = closeOnClick;
            Initialize();
        }

        /// <summary>
        /// Closing is done by disposing the window; the click handler and external callers both go
        /// through here.
        /// </summary>
        public void CloseWindow()
        {
            Dispose();
        }

        /// <summary>
        /// Always true for this window, whatever its state.
        /// </summary>
        public override bool ShouldPreventActionItemCommands
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Draws the whole image at the origin at ImageScale and full opacity on every redraw; the
        /// dirty and bounds rectangles are not used.
        /// </summary>
        private void OnDraw(Context context, Rectangle dirtyRect, Rectangle bounds)
        {
            context.DrawImage(_backgroundImage, 0, 0, _backgroundImage.Width * ImageScale, _backgroundImage.Height * ImageScale, 1);
        }
        
        private void Initialize()
        {
            // The platform transparency and window calls run before the decoration and size
            // properties are set.
            _xxxxx_____x_xxxx___x.Platform.MakeWindowTransparent(this);
            _xxxxx_____x_xxxx___x.Platform.__xxx_x__x__x_x___xxx(this);
            
            base.ShowInTaskbar = false;
            base.Decorated = false;
            base.Resizable = false;
            
            _backgroundImage = _xxxxx_____x_xxxx___x.Images._xxx_xxx_xx_x_x_xxxx_xx(_____x_x__x_xx_x_xxx___._x_xx_xxxx_x___xxxxxx_x(DecodeString("\u000E.?1\u0001\u000FR\rï§íúñÓÆÔÌÚæ¾¿²\u0083É\u0091\u0099\u0097kl`rMG\u0010C[68}", "")));
            // Must be reset to 1 here because ImageScale reads _scale in the fit test below.
            _scale = 1;
            
            // Example: an image 1600 high is 800 at scale 1; on a 768-pixel screen 800 > 708, so
            // _scale becomes 0.8 and the window is 1600 * 0.4 = 640 high. Only this one step is
            // tried; the result is not checked again.
            if (_backgroundImage.Height * ImageScale > Xwt.Desktop.PrimaryScreen.Bounds.Height - 60)
                _scale = 0.8;
            
            // The window size is set only after _scale is final, so it matches what OnDraw paints.
            base.Width = _backgroundImage.Width * ImageScale;
            base.Height = _backgroundImage.Height * ImageScale;
            
            base.Padding = 0;
            
            _rootCanvas = new Canvas();
            base.Content = _rootCanvas;
            
            // The drawing canvas covers the whole window and holds every label added by
            // BuildContent.
            _contentCanvas = new DrawCallbackCanvas(OnDraw);
            _rootCanvas.AddChild(_contentCanvas, new Rectangle(0, 0, base.Width, base.Height));
            
            // Fires on button release anywhere over the drawing canvas, but closes the window only
            // when the constructor asked for close-on-click.
            _contentCanvas.ButtonReleased += delegate
            {
                if (_closeOnClick)
                    CloseWindow();
            };
            
            // Runs once here and again if the background task below finds an item.
            BuildContent();
            
            if (WelreLio.Common.ClientInfo.IsWindows)
            {
                // The test widget goes on the root canvas, not the drawing canvas, so BuildContent
                // never touches it.
                _testWidget = _xxxxx_____x_xxxx___x.Platform._x__xxx___x_xxx_xx____x(this, out _testView);
                
                // Placed one pixel in from the bottom-right corner; for a 400x300 window the
                // rectangle is (395, 295, 4, 4).
                _rootCanvas.AddChild(_testWidget, new Rectangle(base.Width - TestViewSize - 1, base.Height - TestViewSize - 1, TestViewSize, TestViewSize));
                
                // Starts black; the timer below switches it to red before the check.
                _testView.__x_____xxx_xx_____xxx(new SkiaSharp.SKColor(0, 0, 0));
                
                // Captured by the timer closure; the check runs on the third tick, after two ticks
                // have set the colour.
                var tickCount = 0;
                
                // A true return keeps the timer firing every 100 ms and false stops it, so the
                // callback runs on ticks 0, 1 and 2 and then ends.
                Application.TimeoutInvoke(100,
                                          delegate
                                          {
                                              if (tickCount == 2)
                                              {
                                                  // When the widget is not visible the timer stops
                                                  // after logging, with the widget left in place and
                                                  // the test view never queried.
                                                  if (!_x_x_x_x_x_xxx_xx_____x.IsVisibleOnScreen(_testWidget))
                                                  {
                                                      Log.__x_xx____xx__xx____x_xx(Logging.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("\u000E.?1\u0001\u000FR\rï§íúñÓÆÔÌÚæ¾¿²\u0083É\u0091\u0099\u0097kl`rMG\u0010C[68}", "")));
                                                      return false;
                                                  }
                                                  
                                                  // The result is read before the widget is removed
                                                  // and disposed.
                                                  var succeeded = _testView.___xxxxxxxx_xxxxxxx__x_x();
                                                  _rootCanvas.RemoveChild(_testWidget);
                                                  _testWidget.Dispose();
                                                  
                                                  // Success and failure are logged through different
                                                  // logger methods.
                                                  if (succeeded)
                                                      Log._xxxxxxx__xxxxxxx____xx(Logging.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("NOBS\u0019!)'8=\u0017\u0003\u001E\u0016_õø÷øÇÚÃÑË©â", "y\u009Fù\nþH")));
                                                  else
                                                      Log._____xx___xx_x_x_xx_x_x_(Logging.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("ØùðÁ\u0087ÏÛÕ®«¥±°\u0088Í\u0092\u009Ajft|1\u0006jFZ2!94-E\u0008\u0001\u0013÷íý¶ô×\u008BÜÖ´ç¹º®\u0088\u0083\u009F\u009F f`q<KKC\\H'?1{\u0010\u000C\u001E\u0013\u001B÷åýý\u0081ÛÇÙÈ¨¯ò»\u0085Ç\u008A\u009C\u008Fei~|D\t", "¨\u001DÁ\u0004LÒëM")));
                                                  
                                                  // The dialog is shown only when this flag is false
                                                  // and is given the test result.
                                                  if (!_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x__x_x__xxx__x___xxxxx)
                                                      FeatureToggleDialog._xx_x__xx_xx_xx__x_xx_x(succeeded);
                                                      
                                                  return false;
                                              }
                                              
                                              // Set to red on each of the first two ticks.
                                              _testView.__x_____xxx_xx_____xxx(new SkiaSharp.SKColor(255, 0, 0));
                                              var previous = tickCount;
                                              tickCount = previous + 1;
                                              
                                              return true;
                                          });
            }
            
            // The lookup runs off the UI thread; any exception, including SingleOrDefault finding
            // more than one match, is caught and logged instead of reaching the window.
            System.Threading.Tasks.Task.Run(delegate
            {
                try
                {
                    var items = _xxxxx_____x_xxxx___x._xx_xx___xx__xxx__xxx_x._xx_x_x_x___xx___xx_xx__;
                    
                    // A null list yields null through ?.; exactly one element meeting both
                    // conditions is needed for a non-null item.
                    var item = items?.SingleOrDefault(x => x._x_x_____xx______x_____ == _xxxxx_____x_xxxx___x._x____xx___x______x_____ && x._x___x_x__xxx___x_xxx_x_);
                    
                    if (item != null)
                    {
                        // Called with the found item while still on the background thread, before
                        // the UI update is queued.
                        _xxxxx_____x_xxxx___x.___xxx_xxxx___xxxx_xxx__(item, false);
                        
                        // Field updates and BuildContent run on the application thread because
                        // they create and place widgets.
                        Application.ExecuteOnApplicationThread(delegate
                        {
                            _headerText = _xxxxx_____x_xxxx___x._xx_x__x_xx_x_x_xx_x_xx_;
                            _subText = _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.______xx_x_xxx_xx_xx__;

                            BuildContent();
                        }, true);
                    }
                }
                catch (Exception ex)
                {
                    // The exception's ToString output is appended to the decoded message.
                    Log._____xx___xx_x_x_xx_x_x_(Logging.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("ÚÞÎÑË¶\u00A0¿¹þ\u0086\u0084\u0096\u0099i`~p>CCA\u001A48($<\0\u000EHY", "k×Ø\u0083©\u009A>") + ex));
                }
            });
        }

        /// <summary>
        /// Order of placement: version label at its own origin, optional expiry label, then from a
        /// reset top the header, optional warning, optional subtext, and either the option controls
        /// or a button.
        /// </summary>
        private void BuildContent()
        {
            _x_x_x_x_x_xxx_xx_____x._____x___x_xx_x__x_x__x_(_contentCanvas);
            
            // White at 70% opacity, shared by every plain label.
            var textColor = new Color(1, 1, 1, 0.7);
            var prefixText = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", ""));
            var top = (int)(_____x_x__x_xx_x_xxx___._x____x_xx___x__x_x___x_ * _scale);
            var left = (int)(_____x_x__x_xx_x_xxx___.__xxxxxx_xx_x__xx______x * _scale);
            
            // A null Version makes ?. yield null, which the concatenation turns into an empty
            // string, so only the prefix constant shows.
            var versionLabel = new _x_x__xxxx_x_xx_xx_x____(_____x_x__x_xx_x_xxx___._xxx__x__x_xxxx_x__x_x_x + Assembly.GetEntryAssembly().GetName().Version?.ToString()) { TextColor = textColor };
            versionLabel.Font = versionLabel.Font.WithSize(_____x_x__x_xx_x_xxx___.____x___xxxxx____xx * _scale);
            _contentCanvas.AddChild(versionLabel, left, top);
            // Moves down by the version font size plus 4 pixels, both scaled.
            top += (int)(_____x_x__x_xx_x_xxx___.____x___xxxxx____xx * _scale + 4 * _scale);
            
            var fontSize = _____x_x__x_xx_x_xxx___.____x_xxxxxxx_x_xxx___x * _scale;

            // -1 means no value here, so the expiry label is skipped; its width is 250 whatever
            // _scale is.
            if (_xxxxx_____x_xxxx___x._xxx_xx__x__xxxxx_xxx_xx != -1)
            {
                var expiryLabel = new _x_x__xxxx_x_xx_xx_x____(prefixText + DecodeString("GP", ">`¶\u0014") + string.Format(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("gCPTP!c\u00159\r\u001C\u0004Y;ýüúèÄÛë×É¡", "oÌK\u009B~Ra")), _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx._x_xx__xxxx___xx_x_xxxx_(_xxxxx_____x_xxxx___x._xxx_x_x_xx___xx_x__xx_, true, true, false, false))) { TextColor = textColor };
                expiryLabel.Font = expiryLabel.Font.WithSize(fontSize);
                expiryLabel.WidthRequest = expiryLabel.MinWidth = 250;
                _contentCanvas.AddChild(expiryLabel, left, top);
                top += LineHeight;
            }

            // The top offset is reset to an absolute scaled position, so nothing placed above it
            // affects where the header starts.
            top = (int)(_____x_x__x_xx_x_xxx___._xxxxx_x_x_x____x_xxx_x * _scale);
            var hasSubText = !string.IsNullOrEmpty(_subText);
            
            // With subtext present and this flag set, the header moves up one line to make room
            // for the extra label.
            if (hasSubText)
            {
                if (_____x_x__x_xx_x_xxx___.__x_xxx___xxxx_xx_x_xxxx)
                    top -= LineHeight;
            }

            {
                var headerLabel = new _x_x__xxxx_x_xx_xx_x____(_headerText) { TextColor = textColor };
                headerLabel.Font = headerLabel.Font.WithSize(fontSize);
                _contentCanvas.AddChild(headerLabel, LeftMargin, top);
                top += LineHeight;
            }
            
            // Takes the smaller of the two counters and ignores -1. Example: 20 and 12 give 12; -1
            // and 12 give 12; both -1 give -1 and no warning.
            var daysLeft = -1;
            
            if (_xxxxx_____x_xxxx___x._xxx_xx__x__xxxxx_xxx_xx != -1)
                daysLeft = _xxxxx_____x_xxxx___x._xxx_xx__x__xxxxx_xxx_xx;

            if (_xxxxx_____x_xxxx___x._xx___xx__x_x_xxxxx_x__x != -1 && (_xxxxx_____x_xxxx___x._xx___xx__x_x_xxxxx_x__x < daysLeft || daysLeft == -1))
                daysLeft = _xxxxx_____x_xxxx___x._xx___xx__x_x_xxxxx_x__x;
            
            // A warning is shown only when some count is known and below 30.
            if (daysLeft != -1 && daysLeft < 30)
            {
                string warningPrefix = null;

                // The prefix depends on which counter supplied daysLeft; when both are equal this
                // branch is taken.
                if (daysLeft == _xxxxx_____x_xxxx___x._xx___xx__x_x_xxxxx_x__x)
                {
                    if (_xxxxx_____x_xxxx___x._x_xxx_x__xx_xxxxxxxxx_x == _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx__xx_x__xx______x_.TopMost)
                        warningPrefix = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", ""));
                    else
                        warningPrefix = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", ""));
                }
                else
                    warningPrefix = prefixText;

                string warningText = null;
                
                // Exactly 1 uses a separate text; every other value, including 0, goes through the
                // formatted text with the number.
                if (daysLeft == 1)
                    warningText = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "\u0093ÅÙ\u000C(]7"));
                else
                    warningText = string.Format(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("öÐ¡«¡²ò¢\u0088\u009E\u008Dt)KmlJXTKv(\t5\"\u0011", "F£'¡À\u00AD\n\u0090\u0017ìÌ")), daysLeft);

                // Prefix and message are joined with a decoded separator.
                warningText = warningPrefix + DecodeString("\u0011", "K/èÍ#\u0013È\u0013") + warningText;

                // When this flag is set, the whole warning text is replaced with a fixed text
                // after the common prefix.
                if (_xxxxx_____x_xxxx___x.__xxx__xx____xx__x____x)
                    warningText = prefixText + DecodeString("µ", "") + _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("", "³¬nüå\u001FU=ø"));
                
                // Bold and in its own colour, unlike the other labels.
                var warningLabel = new _x_x__xxxx_x_xx_xx_x____(warningText) { TextColor = _x__xx__xx__xxxx_xx__x_.__x_xxx_x_xxx___x___xx__ };
                warningLabel.Font = warningLabel.Font.WithWeight(FontWeight.Bold).WithSize(fontSize);

                // The bold font is reduced to 15 scaled pixels whenever the first counter is below
                // 8.
                if (_xxxxx_____x_xxxx___x._xxx_xx__x__xxxxx_xxx_xx < 8)
                    warningLabel.Font = warningLabel.Font.WithSize(15 * _scale);
                    
                // Unlike the expiry label, this width is scaled.
                warningLabel.WidthRequest = warningLabel.MinWidth = 250 * _scale;
                _contentCanvas.AddChild(warningLabel, LeftMargin, top);
                top += LineHeight;
            }

            if (hasSubText)
            {
                var subLabel = new _x_x__xxxx_x_xx_xx_x____(_subText) { TextColor = textColor };
                subLabel.Font = subLabel.Font.WithSize(fontSize);
                _contentCanvas.AddChild(subLabel, LeftMargin, top);
                top += LineHeight;
            }

            // Adds 15 scaled pixels of extra space above the option row.
            if (_showOption)
            {
                top += (int)(15 * _scale);
                var optionCheckBox = new _x__xxx__x_x__x__xx__xx() { _x_x_xx_xx_xx___xxxxxx_ = _____x_x__x_xx_x_xxx___._xxx___xx_xx___x_x_xxx_x };
                var optionLabel = new _x_x__xxxx_x_xx_xx_x____(_optionText) { TextColor = textColor };
                optionLabel.Font = optionLabel.Font.WithSize(fontSize);

                // The flag chooses fixed scaled coordinates with the label 25 scaled pixels below
                // the checkbox; otherwise the label sits 5 pixels right of the checkbox and 2
                // pixels lower.
                if (_____x_x__x_xx_x_xxx___._x__xx___x__xxxxx__x____)
                {
                    _contentCanvas.AddChild(optionCheckBox, ( int ) (_____x_x__x_xx_x_xxx___._xx___xxxxxxx_xxxxx____ * _scale), ( int ) (_____x_x__x_xx_x_xxx___.___x_____x_______x__xx__ * _scale));
                    _contentCanvas.AddChild(optionLabel, ( int ) (_____x_x__x_xx_x_xxx___._xx___xxxxxxx_xxxxx____ * _scale), ( int ) (_____x_x__x_xx_x_xxx___.___x_____x_______x__xx__ * _scale) + ( int ) (25 * _scale));
                }
                else
                {
                    _contentCanvas.AddChild(optionCheckBox, LeftMargin, top);
                    _contentCanvas.AddChild(optionLabel, LeftMargin + optionCheckBox.Bounds.Width + 5, top + 2);
                }
                
                // Only this branch advances top; the button branch places its control without
                // changing it.
                top += LineHeight;
            }
            else if (_xxxxx_____x_xxxx___x._x_xxx_x__xx_xxxxxxxxx_x == _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx__xx_x__xx______x_.TopMost && !_xxxxx_____x_xxxx___x._x______x_x__xxxx_xxx_x_ || !_xxxxx_____x_xxxx___x._x_x____xx_x_xx_xxxxx_x_)
            {
                // Because && binds tighter than ||, the button appears when the mode is TopMost
                // and the first flag is false, or whenever the second flag is false.
                var buyButton = new _x_x_x_____x_x_____x_x_(_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("UhDMjRT0\"=7N2\u001E\u0012\u000EâîôÖðÑ", "[Á=¸hï\u001AKA\u0004'")), ___xxx__x_x_xxxx_x____x_.__xxx__xx___x___xx__x_xx, ___xxx__x_x_xxxx_x____x_.__xx___x____xxxxx____);
                // 140x24 at scale 1 and 112x19.2 at 0.8; these sizes are not truncated to int.
                var buttonWidth = 140 * _scale;
                var buttonHeight = 24 * _scale;
                // Placed 5 scaled pixels below the current line at the left margin.
                _contentCanvas.AddChild(buyButton, new Rectangle(LeftMargin, top + (int)(5 * _scale), buttonWidth, buttonHeight));
                
                buyButton.Clicked += delegate
                {
                    ___xxx__x_x_xxxx_x____x_._xx_____x______x_x__xxx_();
                };
            }
        }

        /// <summary>
        /// Reads key[0] to key[3], so key must have at least four characters; later characters are
        /// unused. The sum, cut to 16 bits by the char cast, is the seed, and character i is XORed
        /// with (seed + 7i) mod 255, so each mask lies in 0..254. Example: seed 300 gives masks 45
        /// for i = 0 and 52 for i = 1. Applying it twice with the same key returns the input, and
        /// the length never changes.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

            return new string(chars);
        }
    }
}
