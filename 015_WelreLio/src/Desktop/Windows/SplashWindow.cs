/*
 * Shows an undecorated, fixed-size splash popup whose background image sets the window size and
 * whose labels (version, licensee, expiry or trial warning, detail, and a progress spinner or buy
 * button) are laid out on a drawing canvas. Initialize sizes the window, optionally starts a
 * one-shot Skia rendering self-test on a timer, and starts a background task that looks up an
 * active license. If it finds one, it updates the licensee and detail text and calls BuildContent
 * again on the application thread. BuildContent clears and re-adds every label, so it can run more
 * than once. All positions and font sizes scale by _scale.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Threading.Tasks;

using Xwt;
using Xwt.Drawing;
using WelreLio.Sys;
using WelreLio.Search;

using SkiaSharp;

using WelreLio.Rendering;
using WelreLio.Diagnostics.Logging;

using WelreLio.Client.Messaging;
using System.Reflection;
using WelreLio.Common;
using WelreLio.Licensing;
using WelreLio.Licensing.Accounts;
using WelreLio.Diagnostics;

namespace WelreLio.Desktop.Windows
{
	public class SplashWindow : PopupWindow
	{
		private static readonly ILogger Log = LogManager.GetLogger(Decrypt("ðÃ×û²¦§»ò§\u008F\u0082\u0093th~;]AEDL{/,84\u0005", "G]z\u0085ú¬Ê\u001D¯"));

		Image _backgroundImage;

		private Canvas _rootCanvas;

		private DrawingCanvas _contentCanvas;
		private const int SkiaTestSize = 4;

		private string _licenseeText;
		private string _detailText;

		private string _progressMessage;
		private readonly bool _showProgress;
		private readonly bool _closeOnClick;

		/// <summary>
		/// Theme coordinates are multiplied by _scale and truncated to whole pixels, so at a scale
		/// of 0.8 a line height of 18 becomes 14.
		/// </summary>
		private int LeftMargin { get { return (int)(SplashTheme.TextLeft * _scale); } }
		private int LineHeight { get { return (int)(18 * _scale); } }
		/// <summary>
		/// Starts at 1 and drops to 0.8 only when the half-size background would not fit the screen
		/// height.
		/// </summary>
		private double _scale;
		/// <summary>
		/// The background is always drawn at half of _scale, so at scale 1 an image 1600 pixels
		/// wide gives an 800-pixel window.
		/// </summary>
		private double ImageScale { get { return _scale * 0.5d; } }

		Widget _skiaTestWidget;
		ISkiaTestView _skiaTestView;

		/// <summary>
		/// Each character is XORed with (seed + 7 * index) % 255, where seed is the sum of the
		/// first four key characters; applying the same key twice restores the input.
		/// </summary>
		static string Decrypt(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]); var chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255)); return new string(chars);
		}

		public override bool IsInformational { get { return true; } }

		/// <summary>
		/// Fields must be set before Initialize, because Initialize calls BuildContent, which reads
		/// them.
		/// </summary>
		public SplashWindow(string licenseeText, string detailText, bool showProgress, string progressMessage, bool closeOnClick) : base(MainWindow.Instance?.Content)
		{
			_licenseeText = licenseeText;
			_detailText = detailText;
			_showProgress = showProgress;
			_progressMessage = progressMessage;
			_closeOnClick = closeOnClick;
			Initialize();
		}

		public void CloseWindow()
		{
			Dispose();
		}

		/// <summary>
		/// Draws only the background image at ImageScale, matching the window size set in
		/// Initialize; labels are child widgets drawn on top of it.
		/// </summary>
		void DrawBackground(Context context, Rectangle dirtyRect, Rectangle bounds)
		{
			context.DrawImage(_backgroundImage, 0, 0, _backgroundImage.Width * ImageScale, _backgroundImage.Height * ImageScale);
		}

		private void Initialize()
		{
			App.Platform.ConfigureWindow(this);

			App.Platform.ApplyWindowTheme(this);

			ShowInTaskbar = false;
			Decorated = false;

			Resizable = false;

			_backgroundImage = App.Images.LoadImage(SplashTheme.GetImagePath(Decrypt("\u008E\u0089\u008D\u00AD\u0084\u009Clb=^D[DBR4e\u001B4\u0001\0\u000B\u0006RÂèþíë\u0088ÝÚÜ", "á\u0089|òAk\u0098")));
			_scale = 1d;

			// Example: an image 1600 pixels tall gives 800 at scale 1, and on an 800-pixel screen
			// 800 > 740, so the scale becomes 0.8 and the window is 640 pixels tall.
			if (_backgroundImage.Size.Height * ImageScale > Xwt.Desktop.PrimaryScreen.Bounds.Height - 60) { _scale = 0.8; }
			Width = _backgroundImage.Size.Width * ImageScale;
			Height = _backgroundImage.Size.Height * ImageScale;
			Padding = 0;
			_rootCanvas = new Canvas();
			Content = _rootCanvas;
			_contentCanvas = new DrawingCanvas(DrawBackground);
			// The content canvas covers the whole window, so button releases anywhere reach the
			// click handler below.
			_rootCanvas.AddChild(_contentCanvas, new Rectangle(0, 0, Width, Height));
			_contentCanvas.ButtonReleased += (sender, e) =>
			{
				if (_closeOnClick)
				{
					CloseWindow();
				}
			};
			BuildContent();
			if (StartupOptions.TestSkiaRendering)
			{
				_skiaTestWidget = App.Platform.CreateSkiaTestWidget(this, out _skiaTestView);
				// Places the test widget in the bottom-right corner, inset by one pixel, with a
				// size of 4 by 4.
				_rootCanvas.AddChild(_skiaTestWidget, new Rectangle(Width - 4 - 1, Height - 4 - 1, 4, 4));
				_skiaTestView.SetFillColor(new SKColor(0, 0, 0));

				// The callback runs every 100 ms while it returns true. Ticks 0 and 1 paint the
				// widget red and count up, and tick 2 performs the check once and then stops the
				// timer by returning false.
				int tickCount = 0; Application.TimeoutInvoke(100, () => {
					if (tickCount == 2)
					{
						// If the widget was never rendered, the test only logs a warning and ends,
						// leaving the widget in place and storing no result.
						if (!WidgetHelper.IsRendered(_skiaTestWidget)) {
							Log.Warning(LogText.Format(Decrypt("\u008C°±³\u0083\u0089Ô\u008Fl*rwrVAQO'i#<7\u0004L\u0012\u0014èåîâôËÅ\u0092Í¥´ºû", "÷ëssè"), Array.Empty<object>()), 112); return false;
						}

						// The rendered color is read before the widget is removed and disposed,
						// because the check needs the live view.
						var skiaWorks = _skiaTestView.VerifyRenderedColor(); _rootCanvas.RemoveChild(_skiaTestWidget);
						_skiaTestWidget.Dispose();
						if (skiaWorks) { Log.Info(LogText.Format(Decrypt("m.%2z\0\u0006\u0006\u001B\u001Cðâý÷\u0080ÔÛÖß¦¹¢¾ª\u008AÃ", ""), Array.Empty<object>()), 121); }
						else { Log.Error(LogText.Format(Decrypt("bSV'm55\u000B\u0004\u0011\u0003\u0017êâ³üÀÁÃÓÙêë\u0095«\u0081\u0097\u0086\u009C\u009Fw+vkIQKG\u001C*9q60\u0012M\u0003\u0014ðâùùù\u0085ÍÝÞá\u00A0®¤¹\u0093\u008A\u0080\u009C!zjxyAY[W'g==3\u0016\u0006\u0015X\u001Dã\u00ADðòÑÈÒÛÛ¡â", "\r7Ï\u001D\rð"), Array.Empty<object>()), 123); }; if (!App.Account.IsReadOnly) {
							GraphicsSettings.StoreSkiaTestResult(skiaWorks);
						}
						return false;
					}
					_skiaTestView.SetFillColor(new SKColor(255, 0, 0)); int current = tickCount; tickCount = current + 1; return true;

				});
			}
			// License lookup runs off the UI thread. Any exception, including one from
			// SingleOrDefault when more than one active license matches the product, is caught and
			// logged.
			Task.Run(() =>
			{
				try
				{
					var license = App.LicenseService.AvailableLicenses?.SingleOrDefault(candidate => candidate.ProductId == App.ProductId && (candidate.IsActive));
					if (license != null)
					{
						App.ApplyLicense(license, false, true);
						// Text fields and widgets are only changed on the application thread, so
						// the rebuild is marshalled back there.
						Application.ExecuteOnApplicationThread(() =>
						{
							_licenseeText = App.LicenseeName;
							_detailText = App.Account.Description;
							BuildContent();
						}, true);
					}
				}
				catch (Exception ex) { Log.Error(LogText.Format(Decrypt("@tp\u007FQ\\FYSd(:<\u0003\u000C\u0007\u001B\u001B£ìþê¿ÓÝÓÉ£\u00ADµíþ", "ýWíÁ¼4ÄÇs\"§ñÐh") + ex, Array.Empty<object>()), 151); }
			});
		}

		void BuildContent()
		{
			// Removes the labels from any earlier build so that a second call does not stack
			// duplicates.
			WidgetHelper.ClearChildren((Canvas)_contentCanvas);
			string expiresText = Localizer.GetText(Decrypt("", ""), 0, false);
			int top = (int)(SplashTheme.VersionTop * _scale);
			int versionLeft = (int)(SplashTheme.VersionLeft * _scale);
			var versionLabel = new SplashLabel(SplashTheme.VersionPrefix + Assembly.GetEntryAssembly().GetName().Version?.ToString()) { TextColor = SplashTheme.VersionColor };
			versionLabel.Font = versionLabel.Font.WithSize(SplashTheme.VersionFontSize * _scale);
			_contentCanvas.AddChild(versionLabel, versionLeft, top);
			top += (int)(SplashTheme.VersionFontSize * _scale + 4d * _scale);
			double fontSize = SplashTheme.TextFontSize * _scale;
			if (App.LicenseDaysRemaining != -1)
			{
				var expirationLabel = new SplashLabel(expiresText + Decrypt(">7", "") + string.Format(Localizer.GetText(Decrypt("äÎÏÙÓ¤ä\u0090º°\u0093\u0099Ú¾{zxjzUiUO'", "Ø\u0080Â\u0084Æ"), 0, false), Localizer.FormatDate(App.ExpirationDate, true, true, false, false))) { TextColor = SplashTheme.TextColor };
				expirationLabel.Font = expirationLabel.Font.WithSize(fontSize);
				expirationLabel.WidthRequest = expirationLabel.MinWidth = 250;
				_contentCanvas.AddChild(expirationLabel, versionLeft, top);
				top += LineHeight;
			}
			// The licensee block starts from its own theme position, independent of where the
			// version and expiry lines ended.
			top = (int)(SplashTheme.TextTop * _scale);
			bool hasDetail = !string.IsNullOrEmpty(_detailText);
			if (hasDetail && SplashTheme.ShiftTextUpForDetail) { top -= LineHeight; }
			var licenseeLabel = new SplashLabel(_licenseeText) { TextColor = SplashTheme.TextColor };
			licenseeLabel.Font = licenseeLabel.Font.WithSize(fontSize);
			_contentCanvas.AddChild(licenseeLabel, LeftMargin, top);
			top += LineHeight;
			// Takes the smaller of the license and trial day counts, treating -1 as absent. For
			// example, license 20 and trial 5 give 5, while license -1 and trial 12 give 12.
			int daysRemaining = -1;
			if (App.LicenseDaysRemaining != -1) { daysRemaining = App.LicenseDaysRemaining; }
			if (App.TrialDaysRemaining != -1)
			{
				if (App.TrialDaysRemaining < daysRemaining || daysRemaining == -1)
				{
					daysRemaining = App.TrialDaysRemaining;
				}
			}
			if (daysRemaining != -1 && daysRemaining < 30)
			{
				string prefix;
				// A tie or a trial minimum uses a trial prefix chosen by LicenseKind; otherwise
				// the expiry text is used.
				if (daysRemaining == App.TrialDaysRemaining)
				{
					if (App.LicenseKind == LicenseDetails.LicenseKind.Trial) {
						prefix = Localizer.GetText(Decrypt("YIEB", "åñ\u00ADßr'õ`"), 0, false);
					}
					else { prefix = Localizer.GetText(Decrypt("qc×}wV¢«Ç}l`y", "Ó1\u00A0ÈGå\\¤µ\u00A0\\2Y"), 0, false); }
				}
				else { prefix = expiresText; }
				var warningText = daysRemaining == 1 ? Localizer.GetText(Decrypt("*", "¹,G«òsV}"), 0, false) : string.Format(Localizer.GetText(Decrypt("]IFBZ[m\u000B37*\u0012C1\u0003òàâòíìÂ÷Û¸»", "/\u000CÍ\u0010Pãþ"), 0, false), daysRemaining);
				warningText = prefix + Decrypt("\u0092", "³{-Ve\u0080¥µÜºÝ\u0011") + warningText;
				// For an expired app, the whole day-count message is replaced by the expiry text
				// plus a fixed localized message.
				if (App.IsExpired)
				{
					warningText = expiresText + Decrypt("Ö", "") + Localizer.GetText(Decrypt("/÷Â³°LLJì£tjTèõÂíß<OIQ@=<BoLIVjbSjWiHèø©\u0081°´¼fLnrG:ú×Ó¼ÊÚT(RKKHSMU'±ððÐ.", ";êæì\u0016U±\u008C*o,d"), 0, false);
				}
				var warningLabel = new SplashLabel(warningText) { TextColor = Palette.WarningColor };
				warningLabel.Font = warningLabel.Font.WithWeight(FontWeight.Bold).WithSize(fontSize);
				// Below 8 license days, the warning font grows to 15 scaled points and replaces
				// the normal size while keeping bold.
				if (App.LicenseDaysRemaining < 8) { warningLabel.Font = warningLabel.Font.WithSize(15d * _scale); }
				warningLabel.WidthRequest = warningLabel.MinWidth = 250 * _scale;
				_contentCanvas.AddChild(warningLabel, LeftMargin, top);
				top += LineHeight;
			}
			if (hasDetail)
			{
				Label detailLabel = new SplashLabel(_detailText) { TextColor = SplashTheme.TextColor };
				detailLabel.Font = detailLabel.Font.WithSize(fontSize);
				_contentCanvas.AddChild(detailLabel, LeftMargin, top);
				top += LineHeight;
			}
			if (_showProgress)
			{
				top += (int)(15d * _scale);
				ProgressSpinner spinner = new ProgressSpinner()
				{ Color = SplashTheme.SpinnerColor };
				Label progressLabel = new SplashLabel(_progressMessage) { TextColor = SplashTheme.TextColor };
				progressLabel.Font = progressLabel.Font.WithSize(fontSize);

				// With a fixed position, the spinner and its label come from theme coordinates and
				// the running top value is ignored. Otherwise they follow the text flow, with the
				// label placed to the right of the spinner's current width.
				if (SplashTheme.FixedProgressPosition)
				{
					_contentCanvas.AddChild(spinner,
					(int)(SplashTheme.ProgressLeft * _scale),
					(int)(SplashTheme.ProgressTop * _scale));

					_contentCanvas.AddChild(progressLabel,
					(int)(SplashTheme.ProgressLeft * _scale),
					(int)(SplashTheme.ProgressTop * _scale) + (int)(25 * _scale));
				}
				else
				{

					_contentCanvas.AddChild(spinner,
									LeftMargin,
									top);

					_contentCanvas.AddChild(progressLabel,
						LeftMargin + spinner.Bounds.Width + 5,
						top + 2);
				}

				top += LineHeight;
			}
			else
			{
				// && binds tighter than ||, so the button appears for an unpurchased trial or for
				// any unregistered install, and never in progress mode.
				if (App.LicenseKind == LicenseDetails.LicenseKind.Trial && !App.IsPurchased || !App.IsRegistered)
				{
					var buyButton = new ImageButton(Localizer.GetText(Decrypt(">¹AÍ\u0092y`", "2ÜK\u00974\u000C\u00A0\u0090"), 0, false), StoreHelper.ButtonImage, StoreHelper.ButtonHoverImage);
					double buttonWidth = 140 * _scale, buttonHeight = 24 * _scale;
					_contentCanvas.AddChild(buyButton, new Rectangle(LeftMargin, top + (int)(5 * _scale), buttonWidth, buttonHeight));
					buyButton.Clicked += (sender, e) =>
					{
						StoreHelper.OpenStore();
					};
				}
			}
		}
	}
}
