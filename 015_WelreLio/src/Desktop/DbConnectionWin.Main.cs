/*
 * Hosts a connection dialog that stacks a logo, an error row, a resend link, a page area and a
 * server caption, and switches among registered pages by sliding them sideways. The constructor
 * builds a server connector from the settings and registers each page with its preferred size.
 * OnShown then centers the first registered page in the canvas. ShowPage starts a tweened slide,
 * or queues the request while a slide is running. OnTransitionStep moves both pages and their
 * fading overlays on each step until OnTransitionFinished swaps them and takes the next queued
 * request; isClosing stops new slides once a close is accepted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.Results;
using WelreLio.Core;
using WelreLio.Core.Connections;
using WelreLio.Core.ServerLogic;
using WelreLio.Threading;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop
{
	public class DbConnectionWin : BaseWindow
	{
		private readonly object syncRoot = new object();
		/// <summary>
		/// Requests made during a running slide wait here in arrival order; ProcessNextTransition
		/// takes one each time a slide ends.
		/// </summary>
		private Queue<Tuple<Type, SlideDirection>> pendingTransitions = new Queue<Tuple<Type, SlideDirection>>();
		public const int ControlHeight = 28;
		private Dictionary<Type, Widget> pages = new Dictionary<Type, Widget>();
		/// <summary>
		/// Sizes are cached once at registration and reused for every bounds and height
		/// calculation, so a page that later grows keeps its registered size here.
		/// </summary>
		private Dictionary<Type, Size> pageSizes = new Dictionary<Type, Size>();
		/// <summary>
		/// Overlays laid over the outgoing and incoming pages; their opacity is animated so the
		/// pages fade during a slide.
		/// </summary>
		private Canvas currentPageOverlay = new Canvas
		{
			BackgroundColor = AppColors.DialogBackground
		};
		private Canvas nextPageOverlay = new Canvas
		{
			BackgroundColor = AppColors.DialogBackground
		};
		private bool isClosing;
		private bool isTransitioning;
		private Canvas pageCanvas;
		private Label errorLabel;
		private Button errorActionButton;
		private string errorActionUrl;
		private LinkLabel resendLink;
		private Label serverLabel;
		private Widget currentPage;
		private Widget nextPage;
		/// <summary>
		/// Start and end X positions and canvas heights for the running slide, filled by
		/// StartTransition and read by OnTransitionStep.
		/// </summary>
		private double currentStartX;
		private double currentEndX;
		private double nextStartX;
		private double nextEndX;
		private double startHeight;
		private double endHeight;
		/// <summary>
		/// Account whose confirmation the resend link requests; set by ShowResendLink.
		/// </summary>
		private Guid pendingAccountId;

		public IServerLogicConnector ServerConnector { get; private set; }

		public ServerSettings Settings { get; private set; }

		public Guid TargetBrainId { get; set; }

		public bool ConfirmOnClose { get; set; }

		public string ErrorMessage
		{
			get
			{
				return errorLabel.Text;
			}
			// Clearing the message also hides the action button and the resend link; a non-empty
			// message leaves their visibility as it was.
			set
			{
				errorLabel.Text = value;
				if (string.IsNullOrEmpty(value))
				{
					errorActionButton.Visible = false;
					resendLink.Visible = false;
				}
			}
		}

		public DbConnectionWin(ServerSettings settings)
			: this(settings, "")
		{
		}

		public void SetErrorAction(string label, string url)
		{
			// An empty label hides the button but keeps the previous errorActionUrl.
			if (string.IsNullOrEmpty(label))
			{
				errorActionButton.Visible = false;
			}
			else
			{
				errorActionButton.Visible = true;
				errorActionButton.Label = label;
				errorActionUrl = url;
			}
		}

		public void ShowResendLink(Guid accountId)
		{
			pendingAccountId = accountId;
			resendLink.Visible = true;
		}

		public DbConnectionWin(ServerSettings settings, string userName)
		{
			Settings = settings;
			ServerEndpoint endpoint = DesktopApp.Endpoints.Create(settings, null);
			IServerLogicConnectorFactory factory = DesktopApp.Services.Resolve<IServerLogicConnectorFactory>();
			ServerConnector = factory.CreateConnector(endpoint, Guid.Empty);
			VBox layout = new VBox();
			layout.BackgroundColor = AppColors.DialogBackground;
			string logoResource = DesktopApp.IsDarkTheme
				? DecodeString("", "âËC¨e\u0002U]h\u00070î")
				: DecodeString("§\u0092gKbvwK\u0002w_2#;9-J\"\u001F\u0018çâý»ËÆÆÒ×Ò£ã¤µ\u0085", "");
			ImageView logoView = new ImageView(DesktopApp.Images.FromStream(EmbeddedResources.GetStream(logoResource)))
			{
				HeightRequest = 100.0,
				MarginTop = 20.0,
				HorizontalPlacement = WidgetPlacement.Center
			};
			pageCanvas = new Canvas
			{
				HorizontalPlacement = WidgetPlacement.Fill,
				VerticalPlacement = WidgetPlacement.Fill,
				MarginBottom = 10.0
			};
			errorLabel = new TextLabel();
			errorLabel.TextColor = Color.FromBytes(255, 50, 50);
			errorLabel.Font = errorLabel.Font.WithWeight(FontWeight.Bold);
			errorActionButton = new FlatButton(DecodeString("", "äÀä±"))
			{
				Visible = false
			};
			errorActionButton.Clicked += delegate
			{
				BrowserLauncher.Open(errorActionUrl, true);
			};
			resendLink = new LinkLabel(Localizer.GetText(DecodeString("", "njrËmàe"), 0, false));
			resendLink.Visible = false;
			resendLink.HorizontalPlacement = WidgetPlacement.Center;
			resendLink.NavigateToUrl += delegate
			{
				ResendConfirmationAsync();
			};
			HBox errorRow = new HBox();
			errorRow.HeightRequest = 40.0;
			errorRow.PackStart(errorLabel);
			errorRow.PackStart(errorActionButton);
			errorRow.HorizontalPlacement = WidgetPlacement.Center;
			serverLabel = new TextLabel();
			serverLabel.HorizontalPlacement = WidgetPlacement.Center;
			serverLabel.MarginBottom = 10.0;
			serverLabel.TextColor = Colors.Gray;
			// The caption is formatted with the settings' name first, then the address.
			serverLabel.Text = string.Format(DecodeString("\0²ô°¿å\u0094Ñ\u009A", "x\u00A0\u0093ÎÃ\u0006"), Settings.Name, Settings.Address);
			layout.PackStart(logoView);
			layout.PackStart(errorRow);
			layout.PackStart(resendLink);
			layout.PackStart(pageCanvas, expand: true);
			layout.PackStart(serverLabel);
			// Registration order matters: OnShown uses the first entry of pages as the initial
			// page.
			RegisterPage<SignInPage>(new SignInPage(this, userName));
			RegisterPage<CreateAccountPage>(new CreateAccountPage(this));
			RegisterPage<ForgotPasswordPage>(new ForgotPasswordPage(this));
			RegisterPage<ServerSettingsPage>(new ServerSettingsPage(this));
			RegisterPage<ProgressPage>(new ProgressPage(this));
			Height = 380.0;
			Width = 460.0;
			Content = layout;
			Padding = 0.0;
		}

		private async Task ResendConfirmationAsync()
		{
			ResendResult result = await ServerConnector.ResendConfirmationAsync(pendingAccountId);
			// On failure the error text becomes the first reported error, or an empty string when
			// there is none; on success it becomes a localized message.
			ErrorMessage = ((!result.IsSuccess()) ? (Enumerable.FirstOrDefault(result.Errors) ?? "") : Localizer.GetText(DecodeString("2\u0014åçýþ\u008EæÛÁÔ¦¤¥±¼\u0087\u0099\u009D\u0094m$P{kO[UO+&>\u00123\u0004\u0005\u001F)äæû", ""), 0, false));
		}

		protected override void Dispose(bool disposing)
		{
			// Every registered page and both overlays are disposed, including any that are not
			// currently in the canvas.
			foreach (Widget page in pages.Values)
			{
				page.Dispose();
			}
			currentPageOverlay.Dispose();
			nextPageOverlay.Dispose();
			base.Dispose(disposing);
		}

		private void RegisterPage<T>(T page) where T : Widget
		{
			// Dictionary.Add throws if the same page type is registered twice.
			pages.Add(typeof(T), page);
			pageSizes.Add(typeof(T), page.Surface.GetPreferredSize(false));
		}

		protected override void OnShown()
		{
			base.OnShown();
			// Task.Run followed by Application.Invoke puts the setup back on the UI thread after
			// OnShown returns. The IsEmpty check means a page is placed only while the canvas has
			// no children.
			TaskLogging.EnableExceptionLogging(System.Threading.Tasks.Task.Run(delegate
			{
				Xwt.Application.Invoke(delegate
				{
					if (CanvasExtensions.IsEmpty(pageCanvas))
					{
						currentPage = pages.First().Value;
						Size pageSize = pageSizes[currentPage.GetType()];
						pageCanvas.WidthRequest = Width;
						pageCanvas.HeightRequest = pageSize.Height;
						Size size = pageCanvas.ScreenBounds.Size;
						// Centers the page horizontally: for a canvas 460 wide and a page 300
						// wide, x = (460 - 300) / 2 = 80.
						double num = (size.Width - pageSize.Width) / 2.0;
						CanvasExtensions.AddFirstChild(pageCanvas, currentPage);
						pageCanvas.SetChildBounds(currentPage, GetPageBounds(currentPage, num));
						Size preferredSize = Content.Surface.GetPreferredSize(false);
						// Resizes the window to the layout's preferred height now that the canvas
						// height matches the page.
						Height = preferredSize.Height;
					}
				}, true);
			}));
		}

		private Rectangle GetPageBounds(Widget page, double x)
		{
			Size pageSize = pageSizes[page.GetType()];
			return new Rectangle(x, 0.0, pageSize.Width, pageSize.Height);
		}

		private double Interpolate(double from, double to, double percent)
		{
			// percent runs from 0 to 100; from 80 to -300 at 25 gives 80 + (-380 * 0.25) = -15.
			double num = (to - from) * (percent / 100.0);
			return from + num;
		}

		public void ShowPage<T>(SlideDirection direction)
		{
			lock (syncRoot)
			{
				// A request made during a running slide is queued rather than dropped, and
				// isTransitioning stays true until the queue is empty.
				if (isTransitioning)
				{
					pendingTransitions.Enqueue(new Tuple<Type, SlideDirection>(typeof(T), direction));
					return;
				}
				isTransitioning = true;
				StartTransition(typeof(T), direction);
			}
		}

		private void StartTransition(Type pageType, SlideDirection direction)
		{
			lock (syncRoot)
			{
				if (isClosing)
				{
					return;
				}
			}
			nextPage = pages[pageType];
			// Asking for the page already on screen skips the animation but still calls
			// ProcessNextTransition, so queued requests run and isTransitioning is reset.
			if (nextPage == currentPage)
			{
				nextPage = null;
				ProcessNextTransition();
				return;
			}
			Rectangle childBounds = pageCanvas.GetChildBounds(currentPage);
			Size pageSize = pageSizes[nextPage.GetType()];
			currentStartX = childBounds.X;
			switch (direction)
			{
			// With a canvas 460 wide, both pages 300 wide and the current page at 80, the current
			// page moves from 80 to -300 and the next page moves from 460 to 80.
			case SlideDirection.Forward:
				currentEndX = childBounds.Width * -1.0;
				nextStartX = pageCanvas.ScreenBounds.Width;
				nextEndX = (pageCanvas.ScreenBounds.Width - pageSize.Width) / 2.0;
				break;
			// Back mirrors Forward: the current page leaves toward the right edge and the next
			// page enters from minus its own width.
			case SlideDirection.Back:
				currentEndX = pageCanvas.ScreenBounds.Width;
				nextStartX = pageSize.Width * -1.0;
				nextEndX = (pageCanvas.ScreenBounds.Width - pageSize.Width) / 2.0;
				break;
			}
			startHeight = pageCanvas.ScreenBounds.Height;
			endHeight = pageSize.Height;
			// The next page and its overlay start parked at the canvas's right edge; the first
			// step moves them to nextStartX.
			pageCanvas.AddChild(nextPage);
			pageCanvas.SetChildBounds(nextPage, GetPageBounds(nextPage, pageCanvas.ScreenBounds.Width));
			currentPageOverlay.Opacity = 0.0;
			pageCanvas.AddChild(currentPageOverlay);
			pageCanvas.SetChildBounds(currentPageOverlay, pageCanvas.GetChildBounds(currentPage));
			nextPageOverlay.Opacity = 100.0;
			pageCanvas.AddChild(nextPageOverlay);
			pageCanvas.SetChildBounds(nextPageOverlay, GetPageBounds(nextPage, pageCanvas.ScreenBounds.Width));
			// The tween drives a value from 0 to 100 with ease-in-out over a duration of 400. It
			// calls OnTransitionStep for each value and OnTransitionFinished at the end.
			DesktopApp.Animations.Start(pageCanvas, new Tween(Tween.EasingType.EaseInOut, 400, 0.0, 100.0, OnTransitionFinished, OnTransitionStep));
		}

		private void OnTransitionStep(object value)
		{
			double num = (double)value;
			double x = Interpolate(currentStartX, currentEndX, num);
			pageCanvas.SetChildBounds(currentPage, GetPageBounds(currentPage, x));
			pageCanvas.SetChildBounds(currentPageOverlay, GetPageBounds(currentPage, x));
			// The outgoing overlay goes from transparent to opaque while the incoming overlay goes
			// from opaque to transparent, so one page fades out as the other fades in.
			currentPageOverlay.Opacity = num / 100.0;
			double x2 = Interpolate(nextStartX, nextEndX, num);
			pageCanvas.SetChildBounds(nextPage, GetPageBounds(nextPage, x2));
			pageCanvas.SetChildBounds(nextPageOverlay, GetPageBounds(nextPage, x2));
			nextPageOverlay.Opacity = (100.0 - num) / 100.0;
			// The canvas height moves from its old height to the next page's registered height,
			// and the window follows the layout's preferred height on every step.
			double height = Interpolate(startHeight, endHeight, num);
			pageCanvas.HeightRequest = height;
			Size preferredSize = Content.Surface.GetPreferredSize(false);
			Height = preferredSize.Height;
		}

		private void OnTransitionFinished()
		{
			// Only the outgoing page and both overlays leave the canvas; the overlay objects are
			// kept for reuse by later slides.
			pageCanvas.RemoveChild(currentPage);
			pageCanvas.RemoveChild(currentPageOverlay);
			pageCanvas.RemoveChild(nextPageOverlay);
			currentPage = nextPage;
			nextPage = null;
			ProcessNextTransition();
		}

		private void ProcessNextTransition()
		{
			lock (syncRoot)
			{
				// StartTransition is called while syncRoot is held; Monitor locks are reentrant,
				// so its own lock on syncRoot does not block.
				if (pendingTransitions.Count > 0)
				{
					Tuple<Type, SlideDirection> transition = pendingTransitions.Dequeue();
					StartTransition(transition.Item1, transition.Item2);
				}
				else
				{
					isTransitioning = false;
				}
			}
		}

		private static string DecodeString(string text, string key)
		{
			// The first four key characters are summed into a seed. Each text character is XORed
			// with (seed + 7 * index) mod 255, so applying the same key twice restores the input.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}

		protected override bool OnCloseRequested()
		{
			// When ConfirmOnClose is set and the chosen answer does not match the expected
			// localized option, returning false cancels the close.
			if (ConfirmOnClose && DesktopApp.MessageBoxes.Ask(Localizer.GetText(DecodeString("ôË¥¢\u008B±µ\u0097\u0083\u009E\u0096.A|pywXXYS\u0014(%.\u000B\u001B\u0015\u00042êëúô", "¤\u00081Ô·\"·\u008F÷1;\u001A¢É"), 0, false), Localizer.GetText(DecodeString("vE[ \t73\u0015\u0001\0\u0018SÂù÷üôÕÇÔÐ\u0091¯\u00A0\u00AD¶\u0094\u0088\u0087·lmxv", "\u0006Åå~^"), 1, false), new string[2]
			{
				Localizer.GetText(DecodeString("ÑìÀÉöÞ¨¼¦¹³Ê§\u009D\u009Ehf", "Ø>\u00ADÒ¬\u0097\u000B"), 0, false),
				Localizer.GetText(DecodeString("Byw|eCGAU,$\u007F\u000B4\u000F\u001D \tëèü", "ßÁ±°`\u0006ÎÌ"), 0, false)
			}) == Localizer.GetText(DecodeString("", ""), 0, false))
			{
				return false;
			}
			// isClosing is set under syncRoot, so any transition that starts afterwards returns
			// without animating.
			lock (syncRoot)
			{
				isClosing = true;
			}
			DesktopApp.Startup.ConnectionDialogClosed = true;
			// Opens the main window when none exists, so closing the dialog still leaves a window
			// on screen.
			if (MainWindow.Current == null)
			{
				MainWindow.Open(null).Show();
			}
			return base.OnCloseRequested();
		}
	}
}
