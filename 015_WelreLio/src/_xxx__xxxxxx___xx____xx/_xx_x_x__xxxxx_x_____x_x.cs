/*
 * Shows a borderless, non-resizable splash window sized to a background image, with text labels
 * laid over it on a canvas that paints that image. The constructor stores the texts and calls
 * Initialize, which picks a scale, sizes the window, builds the canvases and calls BuildInfo to
 * lay out the version, build, main, days, sub and note labels and possibly a button. When UI
 * testing is enabled, a timer checks a tiny test widget and then removes it. A background task may
 * replace mainText and subText and rerun BuildInfo on the UI thread.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WelreLio._x__xx__x___xx_xx__._____xx_xx__x_x_x__x_xxx_x_x;
using WelreLio._x__xx_________xxx___x_;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
	public class _xx_x_x__xxxxx_x_____x_x : _x___xx__x___xx_xx__
	{
		Image                   splashImage;
		Canvas                  rootCanvas;
		/// <summary>
		/// Child of rootCanvas that covers the whole window, paints the background through
		/// DrawBackground and holds every label that BuildInfo adds.
		/// </summary>
		_xxxxxxx____x_x_____x_x_	  drawingCanvas;
		string                  mainText;
		string                  subText;
		string                  noteText;
		/// <summary>
		/// Read-only because it is fixed at construction; when true, BuildInfo returns right after
		/// the note and never reaches the purchase button.
		/// </summary>
		readonly bool           showNote;
		readonly bool           closeOnClick;

		const int TestWidgetSize = 4;

		/// <summary>
		/// Scaled pixel values are truncated by the int cast, so at scale 0.8 LineHeight is
		/// (int)14.4 = 14.
		/// </summary>
		int LeftMargin { get { return (int)(_xx___x____________xxxxx.__xx___xxx_________x___*scale); } }
		int LineHeight { get { return (int)(18      *scale); } }
		/// <summary>
		/// Either 1 or 0.8, chosen once in Initialize before the window size is set; every position
		/// and font size in BuildInfo is multiplied by it.
		/// </summary>
		double scale;
		/// <summary>
		/// The image is always drawn at half of scale, so 0.5 normally and 0.4 when the window is
		/// shrunk.
		/// </summary>
		double ImageScale { get {return scale*0.5;  } }

		Widget testWidget;
		WelreLio._x__xx_________xxx___x_.ISkiaTestView skiaTestView;

		static readonly WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger logger = 
			WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(
				Unscramble("¾\u0099\u009DBuo|r\rnTKT2\"$u#\u000B\u001F\u0002\nÁåòöÎÏ", ""));

		/// <summary>
		/// Only stores the values and calls Initialize, so all of them must be set before
		/// Initialize runs: BuildInfo reads mainText, subText, showNote and noteText.
		/// </summary>
		public _xx_x_x__xxxxx_x_____x_x(
			string mainTextValue, 
			string subTextValue,
			bool   showNoteValue,
			string noteTextValue, 
			bool   closeOnClickValue
		) : base(
			______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_?.
			Content
		)
		{
			mainText = mainTextValue       ;
			subText = subTextValue;
			showNote = showNoteValue; 
			noteText = noteTextValue; 
			closeOnClick = closeOnClickValue;

			Initialize();
		}

		/// <summary>
		/// Closing is done by disposing the window; the click handler on the drawing canvas calls
		/// this.
		/// </summary>
		public void __x_x__x__x_x____x__x__x()
		{
			Dispose();
		}
		public override bool _xx_____x__x__xx___x_xxx
		{
			get {
				return true;
			}
		}
		/// <summary>
		/// Ignores the dirty and bounds rectangles and always draws the whole image from the origin
		/// at ImageScale, which matches the window size set in Initialize.
		/// </summary>
		void DrawBackground(Context context, Rectangle dirtyRect, Rectangle bounds)
		{
			context.DrawImage(
				splashImage, 0, 0, 
				splashImage.Width   *ImageScale,
				splashImage.Height  *ImageScale );
		}

		/// <summary>
		/// Builds the seed from the first four key characters, so the key must be at least four
		/// characters long and any characters after those have no effect.
		/// </summary>
		static string  Unscramble(string text, string key)
		{
			// The char cast wraps the sum to 16 bits. If the four characters add up to 300,
			// position 0 is XORed with 300 % 255 = 45 and position 1 with 307 % 255 = 52.
			var          seed =   (char)(key[0] + key[1] + key[2] + key[3]);   
			var          chars = (text).ToCharArray();
			for (int i = 0;  i < chars.Length;  i++)
				chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
			return new string(chars);
		}

		void Initialize()
		{
			__x__x_xx__x_x_xx___x_x.Platform._xx_xx__x_x_x__x_x__x__x(this);
			__x__x_xx__x_x_xx___x_x.Platform._x_x__x___x_x_x___x__x(this);
			this.ShowInTaskbar = false; 
			this.Decorated = false;
			this.Resizable = false;

			splashImage = __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xx__valleren___x(
				_xx___x____________xxxxx.__x__x__xx_x___x___xx_(
				Unscramble("ì×£\u008F¦º\u008B\u0087Þ³\u009Buf`tR\u0007yZ_\") t \n\0\u0003\tªûüþ", "äë|kë\u0019÷")));

			// Tests the image at the default scale first: a 1600-pixel-tall image gives 800, and
			// on a 768-pixel screen that is more than 708, so scale drops to 0.8 and the window
			// becomes 640 tall.
			scale = 1;

			if (splashImage.Height*ImageScale  > Desktop.PrimaryScreen.Bounds.Height - 60) {
				scale=0.8;
			}

			// Must come after scale is chosen, because the canvas rectangle and the test-widget
			// position below read Width and Height.
			Width = splashImage.Width*ImageScale;
			Height = splashImage.Height*ImageScale;
			Padding = 0;

			rootCanvas = new Canvas();
			Content = rootCanvas;
			drawingCanvas = new _xxxxxxx____x_x_____x_x_(DrawBackground); 

			rootCanvas.AddChild(drawingCanvas, new Rectangle(0, 0, Width, Height));

			// Reacts to button release on the drawing canvas only; unless closeOnClick is set,
			// clicks are ignored.
			drawingCanvas.ButtonReleased += 
				delegate(object sender, ButtonEventArgs e) {
					if (closeOnClick) {
						__x_x__x__x_x____x__x__x();
					}
			};


			BuildInfo();

			if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled) {
				{
					testWidget =        
						__x__x_xx__x_x_xx___x_x.Platform.__xx____xxx__x_xx___xxx(
							this, out skiaTestView);

					// Places the 4-by-4 widget one pixel in from the bottom-right corner of the
					// window.
					rootCanvas.AddChild(
						testWidget, 
						new Rectangle(
							Width  - TestWidgetSize - 1,
							Height - TestWidgetSize - 1,
							TestWidgetSize, TestWidgetSize));

					skiaTestView.__x_xxx___xxx___xx____x(
						new SkiaSharp.SKColor(0, 0, 0));

					// The timeout fires every 100 ms. On ticks 0 and 1 it sets the test view to
					// red and returns true to keep running. On the third call it checks the widget
					// and returns false to stop.
					int ticks = 0;
					Application.TimeoutInvoke(
						100, 
						delegate {
							if (ticks==2) {
								// If this check fails, it logs and stops the timer without reading
								// the result, so the widget stays on the canvas.
								if(!__x__x___x_xx_x__xxx__x_._x__xx_xx_xx_xx_xxx__x__(testWidget))
								{
									logger.__xxx__xxxxxxx_x___x____(
										WelreLio. _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.
										__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
											Unscramble("\u001D\u0003\0\u001C\u0012\u001A¥øüºÂÇÂÆÑ¡¿·ù\u0093\u008C\u0087\u0094Üee{tASGZRc>4++H", "\u0005ZM®é\u0084/íM_a")
										),
										112);
									return false;
								}

								// The result is read before the widget is removed and disposed. It
								// selects the log call and is passed to FeatureToggleDialog unless
								// the flag below is set.
								var  success = skiaTestView._xx_xx__xx__xx_____();
								rootCanvas.RemoveChild(testWidget);
								testWidget.Dispose();

								if (success)
								{
									logger.__xx_x_x_x_xx_xx____x__(
										WelreLio. _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.
										__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
											Unscramble("ôÅÜÝã«¿±²\u0087\u0099\u009D\u0094m*bm|EHGH$<<y", "*,}Ó\u008F\u009Fu")
										),
										121);
								}
								else
								{
									logger._x____xxx__xx_xxxx_x(
										WelreLio. _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.
										__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
											Unscramble("Qbyv>DBZW <&93D\r\u0013\u0010ìâê»¼äØÐÈ×¯®§û\u0086\u009B\u0099\u0081\u009Bt-}h\u0002G_C\u001E2#!1\u0008\u0006\u0008V\u001Cêï²ñÁÕÊÂÝ±¯ñªº\u0088\u0089\u0091\u0089jdv8lNBAW&i22~\u0001\u0005\0\u001Bãäêò³", "ei\u0006-j\u0019")
										),
										123);
								}

								if (!__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.___x__xx_xx_xx_x_x_xxxx_) {
									FeatureToggleDialog._x____x_x_xx_xxx___xx__x(success);
								}

								return false;
							}

							skiaTestView.__x_xxx___xxx___xx____x(
								new SkiaSharp.SKColor(255, 0, 0));

							ticks += 1;
							return true;
						});
				}
			}

			// Runs off the UI thread. SingleOrDefault throws if more than one entry matches, and
			// that exception, like any other here, is only logged. If the collection is null,
			// current stays null and nothing changes.
			System.Threading.Tasks.Task.Run(
				() =>
			{
				try
				{
					__xx_xxxxx_x______x__ current =
					__x__x_xx__x_x_xx___x_x.
						______xx_x_xx__x_x___._x___x_x_x__x_x__x__x_x?.
						SingleOrDefault(
							entry => 
								entry.__x__x___x_x_x__x_xxx_x_ == 
									__x__x_xx__x_x_xx___x_x._xxxxxx_x_xxxx____xx_xx_ &&
								entry._xxx___x_xxx_x_xx_x_
						)
					;
					if (current != null)
					{
						__x__x_xx__x_x_xx___x_x.__x__x_x___x_x__x___x(
							current, false, true);

						// The label texts are changed and BuildInfo is rerun on the application
						// thread, because the canvas children can only be changed there.
						Application.ExecuteOnApplicationThread(() =>
						{
							mainText = __x__x_xx__x_x_xx___x_x.__xxxxxxx__xx_x__xx____x;
							subText = __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x_xxx_x__xxx_x___x__;
							BuildInfo();
						}, true);
					}
				}
				catch (Exception ex) 
				{
					logger._x____xxx__xx_xxxx_x(
						WelreLio. _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.
						__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
							Unscramble("", "\r¯Û3ÉÔÙ\u0011§Ù@F\u000F") + ex), 
						151);
				}
			});

		}

		/// <summary>
		/// Called from Initialize and again after the background refresh, so it must be able to run
		/// more than once on the same drawingCanvas; the helper call on drawingCanvas comes first
		/// for that reason.
		/// </summary>
		void BuildInfo()
		{
			__x__x___x_xx_x__xxx__x_.
				__xxx_x_x_xxxx_x_x__(drawingCanvas);

			var titleText = 
				WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("", "~\u0083å\u001Az"), 0, false);

			int top = (int)(_xx___x____________xxxxx.__xx_x_xx______x___x_x__	 *scale);
			int left = (int)(_xx___x____________xxxxx.____x___x______xxx___x_	 *scale);
			{
				Label versionLabel = new __xxx__x______x_x__x(
					_xx___x____________xxxxx._xx_xxx______x_xxxx____ +
									      Assembly.GetEntryAssembly().GetName().Version?.ToString())
				{
					TextColor = _xx___x____________xxxxx.____x_______xxx_x_____x_,
				};
				versionLabel.Font = versionLabel.Font.WithSize(
					_xx___x____________xxxxx._xxxx_x_x_xxxx__xx_____x * scale);
				drawingCanvas.AddChild(versionLabel, left, top);
				// Moves down by the version font size plus 4, both scaled: a font size of 10 at
				// scale 1 moves top 14 pixels.
				top +=
					(int)(
						_xx___x____________xxxxx._xxxx_x_x_xxxx__xx_____x * scale +
						4 * scale);
			}
			double fontSize = _xx___x____________xxxxx.__xx__xxx_xxx___x__xx___ * scale;
			// The build label is shown only when this value is not -1, which the days block below
			// also treats as absent.
			if (__x__x_xx__x_x_xx___x_x.__x_x_x___x__x__xxxx___x != -1)
			{
				Label buildLabel = new __xxx__x______x_x__x(titleText +
															Unscramble("'0", "{±Ú\u0001") +
															string.Format(
																WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("\u000C&71\u000B\u000C\\8âèûá²æÒÁÑÍ£¾\u0090º\u0096\u008C", "á?\u0088\u009EºQ"), 0, false),
																WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.__x__xxxxx_xxxxxxxxx____(
																__x__x_xx__x_x_xx___x_x._x____xx_x_xxx_x______x, true, true, false, false))
				){
					TextColor = _xx___x____________xxxxx._x_x_x___x_xx_x_x______
				};
				buildLabel.Font = buildLabel.Font.WithSize(fontSize);
				buildLabel.WidthRequest = buildLabel.MinWidth = 250;
				drawingCanvas.AddChild(buildLabel, left, top);
				top += LineHeight;

			}

			// The main block starts at a fixed scaled position, whatever the version and build
			// labels took. It moves up one line when there is sub text and the flag is set.
			top = (int)(_xx___x____________xxxxx.___x_xx_x_x____xx_xx__x	 *scale);
			var hasSubText = !string.IsNullOrEmpty(subText);
			if (hasSubText && _xx___x____________xxxxx._xxx_x_x_______xx____x_x)top -= LineHeight;
			{
				Label mainLabel = new __xxx__x______x_x__x(mainText)
				{
					TextColor = _xx___x____________xxxxx._x_x_x___x_xx_x_x______
				};
				mainLabel.Font = mainLabel.Font.WithSize(fontSize);
				drawingCanvas.AddChild(mainLabel, LeftMargin, top);
				top += LineHeight;
			}

			{
				// Takes the smaller of the two values, where -1 means absent: 12 and 5 give 5, -1
				// and 20 give 20, and -1 and -1 give -1, so no label.
				var daysLeft = -1;

				if (__x__x_xx__x_x_xx___x_x.__x_x_x___x__x__xxxx___x!=-1)
					daysLeft = __x__x_xx__x_x_xx___x_x.__x_x_x___x__x__xxxx___x;

				if (__x__x_xx__x_x_xx___x_x._x_x_x_x_x_x_xx______x_ != -1) {
					if (__x__x_xx__x_x_xx___x_x._x_x_x_x_x_x_xx______x_ < daysLeft ||
					    daysLeft == -1)
					{
						daysLeft = __x__x_xx__x_x_xx___x_x._x_x_x_x_x_x_xx______x_;
					}
				}

				if (daysLeft != -1 && daysLeft<30)
				{
					// When the chosen value came from the second source, the enum comparison picks
					// one of two texts. Otherwise titleText is the prefix.
					string prefix = 
						                 daysLeft ==
						                                         __x__x_xx__x_x_xx___x_x._x_x_x_x_x_x_xx______x_ ? 
							                 (   
									               __x__x_xx__x_x_xx___x_x.__x_x___xxxxx_x_xxxx_x == 
									               WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x_xx____xx____x__x_xx.___x_xx_x__xx_x_x_x_
							               )  ?
										   WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_
											                                                  .GetText(
											                                                                           Unscramble("mYVR*+}\u001B\u0003\u0007\u001A\u0002SÔùýÍÒÎÏÙ", "ÆÎe.\u001B\u008D¿"), 0, false)
							               : WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_
									               .GetText(
													Unscramble("f@Q[Q\"b\u00128\u000E\u001D\u001BX1íè÷÷ÓÂ", ""), 0, false) :
							titleText 
						                                         ;

					// Uses the fixed singular text for exactly 1 and the format text with the
					// number for any other value.
					string daysText =  daysLeft
						 == 1 ? WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_
									                                           .GetText(
									                                                                        Unscramble("ÏûøÌÈÉ\u009Bý¡¥¤¬ñ£\u0095\u0084\u0092qobQqiCQ\u007F#0", "S17ÏfR"), 0, false):
								 string.Format(
											   WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("", "ÌÅ\u00AD§ì\u0008¼"), 0, false),
											   daysLeft);

					daysText = prefix + Unscramble("í", "Z\u0001¼µ¾V\u000B¶¯b") + 
						daysText;

					// When this flag is set, the prefix and count built above are replaced
					// entirely.
					if (__x__x_xx__x_x_xx___x_x.___xx__x_xx___x__x_)
						daysText = titleText + Unscramble("Ì", "[46'Ñ©»") +
							WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("NxysIJ\u001Az &%#p \u0014\u0003\u0013óíë", ""), 0, false) 
							;

					Label daysLabel = new __xxx__x______x_x__x(daysText)
					{
						TextColor = _x_xxx_x_xxx_xx_xx__x_x_.____x_x_____xxxx_xx_xx_
					};

					daysLabel.Font = daysLabel.Font.WithWeight(FontWeight.Bold).WithSize(fontSize);

					// Compares the first source value, not daysLeft, so a value of -1 there also
					// gives the 15-point size.
					if (__x__x_xx__x_x_xx___x_x.__x_x_x___x__x__xxxx___x < 8) 
					{
						daysLabel.Font = daysLabel.Font.WithSize(15*scale);
					}

					daysLabel.WidthRequest = daysLabel.MinWidth = 250 * scale;
					drawingCanvas.AddChild(daysLabel, LeftMargin, top);
					top += LineHeight;
				}
			}

			if (hasSubText)
			{
				Label subLabel = new __xxx__x______x_x__x(subText)
				{
					TextColor = _xx___x____________xxxxx._x_x_x___x_xx_x_x______
				};
				subLabel.Font = subLabel.Font.WithSize(fontSize);
				drawingCanvas.AddChild(subLabel, LeftMargin, top);
				top += LineHeight;
			}
			// The note goes either at fixed scaled coordinates with the label 25 scaled pixels
			// below the icon, or inline after the icon with a 5-pixel gap and a 2-pixel drop.
			if(showNote){
				top += (int)(15 * scale);
				var noteIcon = new  ___x__x____x_xx_x___x_{
					_xx__x__x_xxx_x__x__xxxx = _xx___x____________xxxxx._xxx_x_x_____xx___xxxx__
				};
				Label noteLabel = new __xxx__x______x_x__x(noteText){

					TextColor = _xx___x____________xxxxx._x_x_x___x_xx_x_x______
				
				};
				noteLabel.Font = noteLabel.Font.WithSize(fontSize);

				if(_xx___x____________xxxxx._x_x___xxxx_x_____x__x_){

					drawingCanvas.AddChild(noteIcon,
					(int)(_xx___x____________xxxxx.__xxxx__x_xx___xxx___*scale),
					(int)(_xx___x____________xxxxx.___xx_x_xxx_x_xx___x____*scale));
				drawingCanvas.AddChild(noteLabel,
				(int)(_xx___x____________xxxxx.__xxxx__x_xx___xxx___*scale),
				(int)(      _xx___x____________xxxxx.___xx_x_xxx_x_xx___x____*scale)+
				(int)(25*scale)
			);
				}
				else {
					drawingCanvas.AddChild(noteIcon,
					LeftMargin,
					top);
					drawingCanvas.AddChild(noteLabel,
				LeftMargin + noteIcon.Bounds.Width+5,
				top+2);
				}
			// Returning here means the purchase button is never added while the note is shown.
			return;
			}
			// && binds tighter than ||, so this reads as (equal and not first flag) or not second
			// flag; the second flag alone is enough to show the button.
			if (__x__x_xx__x_x_xx___x_x.__x_x___xxxxx_x_xxxx_x == WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___x_xx____xx____x__x_xx.___x_xx_x__xx_x_x_x_ &&
				!__x__x_xx__x_x_xx___x_x._x_xxxxxx__xxx__xxx__x || 
			    !__x__x_xx__x_x_xx___x_x._xxxx_x__xxxx___x_x_x_xx)
			{

				Button purchaseButton = new ___x____xx___x____x_xxx_(WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(Unscramble("±\u008CchQ\u007FK]YXPk\u0019#=\u0013\t\u000B\u00133ëü", "\u008AcÉ@P*ÐH"), 0, false),
					__xxx__xxxxxx_xxx___xxxx._x_____x_xx____x____x___,
					__xxx__xxxxxx_xxx___xxxx.__xx_x___xx_xx__x_____x);

				double buttonWidth = 140 * scale;
				double buttonHeight  = 24 * scale;

				// The button is 140 by 24 scaled pixels, placed 5 scaled pixels below the last
				// label line.
				drawingCanvas.AddChild(purchaseButton, new Rectangle(LeftMargin, top + (int)(5 * scale), buttonWidth, buttonHeight));

				purchaseButton.Clicked += 
					(sender, e) => {
						__xxx__xxxxxx_xxx___xxxx._x____x_x___x_xxxxxx__();
					};
			}
		}
	}
}
