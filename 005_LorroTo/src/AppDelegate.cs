/*
 * Sets up the macOS application at launch. It registers a URL protocol, starts Xwt as a guest
 * toolkit, and hooks the file-open, quit and reopen events. It installs local event monitors for
 * clicks and keys, builds AppSettings, wires the TinyIoC container and runs Startup. Files and
 * URLs that arrive before Startup's ready callback are parked in static fields and replayed once
 * it runs, with AppIsReady marking the switch. Key events are mapped to a KeyboardKey plus
 * modifiers and swallowed when the app handles them, and click positions are converted to
 * top-left-based screen coordinates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppKit;
using Foundation;
using Ixlerio.Services;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Desktop;
using WelreLio.Sys;
using TinyIoC;
using Xwt;
using Xwt.Mac;

namespace LorroTo
{
	[Register("AppDelegate")]
	public class AppDelegate : NSApplicationDelegate
	{
		private static readonly ILogger Logger = LogManager.GetLogger(Decrypt("ÀóÇëÂÖ×«\u0081²¹Ï©\u009F\u0086¹``v}@\\J", ""));
		private NSTextInputContext _SelectedKeyboardInputSource = new NSTextInputContext ();

		/// <summary>
		/// Becomes true only inside the Startup.Run ready callback; until then file-open requests
		/// are stored instead of opened.
		/// </summary>
		private static bool AppIsReady = false;
		/// <summary>
		/// Keeps only the latest early request, so a second request before readiness replaces the
		/// first.
		/// </summary>
		private static string[] OpenFilesBeforeAppReady = null;

		public override void DidFinishLaunching(Foundation.NSNotification notification)
		{
			NSUrlProtocol.RegisterClass(new ObjCRuntime.Class(typeof(CustomNSURLProtocol)));

			WindowBackend.SetReleasedWhenClosed = false;
			ViewBackend.UseLayers = false;

			Xwt.Application.InitializeAsGuest(ToolkitType.XamMac);

			// Open files when app not ready
			MacEngine.App.OpenFilesRequest += (s, e) => {
				if (e.Filenames.Length >= 1)
				{
					// Before readiness the names are held here and opened by the ready callback
					// further down.
					if (AppIsReady)
					{
						// Open file
						AppModel.OpenFiles (e.Filenames);
					}
					else
						OpenFilesBeforeAppReady = e.Filenames;
				}
			};

			// Handle termination when Cmd+Q is pressed
			MacEngine.App.Terminating += (s, e) =>
			{
				// Quit runs synchronously and AppKit is then told to terminate at once, so all
				// shutdown work must finish inside Quit.
				Startup.Quit(true, true, true, true, false);
				e.Reply = NSApplicationTerminateReply.Now;
			};

			MacEngine.App.HandleReopen += (sender, e) =>
			{
				// Application icon clicked
				if (AppModel.Current == null)
				{
					// With no model yet, the splash controller is shown with automatic login; if
					// it is not registered, the KeyNotFoundException is swallowed and the click
					// does nothing.
					try
					{
						var vm = (SplashController.SplashWindowController)AppController.Resolve<SplashController.ISplashWindowController>();
						vm.Initialize(new OpenLoginControllerArgs(AutoLoginMode.Auto));
					}
					catch (System.Collections.Generic.KeyNotFoundException)
					{
					}
				}
				else if (AppModel.Current.LoggedIn)
				{
					((WindowFrame)AppModel.Current).Show();
				}

				// After any window is shown, keyboard focus goes to the focused root's view unless
				// it is a search root, otherwise to the active canvas.
				if (AppModel.Current != null)
				{
					if (AppModel.Current.FocusedRoot != null)
					{
						if (!AppModel.Current.FocusedRoot.IsSearchingRoot)
						{
							// Focus on current root
							((Views.IThoughtsBrainView)AppModel.Current.FocusedRoot.BrainView).SetFocus();
						}
					}
					else if (AppModel.Current.ActiveCanvas != null)
					{
						// Focus on active root
						AppModel.Current.ActiveCanvas.Canvas.SetFocus();
					}
				}
			};

			var menu = new NSMenu();
			NSApplication.SharedApplication.HelpMenu = menu;

			// Local monitors see only this app's events; returning the event passes it on,
			// returning null drops it.
			NSEvent.AddLocalMonitorForEventsMatchingMask(NSEventMask.LeftMouseDown, ClickHandler);

			NSEvent.AddLocalMonitorForEventsMatchingMask(NSEventMask.KeyDown, KeyDownHandler);

			NSEvent.AddLocalMonitorForEventsMatchingMask(NSEventMask.LeftMouseUp, OtherHandler);

			var settings = new AppSettings();
			// Data and cache folders are placed under this base path.
			settings.BaseDbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Decrypt("", "À\u008B°²Þïi¼ÝÅi"), Decrypt("\u0004@", "ºáÈ\r\u000Câ¦ü×r\u000Bø"));
			settings.DataPath = Path.Combine(settings.BaseDbPath, Decrypt("\u001F3\0\u000E\n", ""));
			settings.CachePath = Path.Combine(settings.BaseDbPath, Decrypt("£\u0094qaxvx", "ó¾gÚ¼"));
			// The maximum file size is five times the chunk size.
			settings.MaxFileSize = 5000000L;
			settings.ChunkSize = 1000000L;
			settings.Platform = PlatformInfo.PlatformOs.MacOs;
			settings.MigrationEnabled = true;
			settings.UpdateManagerEnabled = true;
			settings.AnalyticsEnabled = false;
			settings.CefEnabled = false;
			settings.NotificationsEnabled = true;

			var assets = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Decrypt("", ""), Decrypt("sJ^/#'", "F\u001A\u001E²"));
			var assets2 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Decrypt("_VJ[W3", "âeJ\u008Aý\"?¾!ç"));
			// The first asset folder is used when it holds files, otherwise the second.
			var hasAsset = FileSystemHelper.DirectoryHasFiles(assets);
			settings.CacheExtra = hasAsset ? assets : assets2;

			Logger.Write(LogFormatter.Format(Decrypt("", "Ç|(½6v9\u0015ò") + settings.CacheExtra, Array.Empty<object>()), 104);

			LogManager.SetLogFile(Path.Combine(settings.BaseDbPath, AppConstants.FileNames.LogFile));

			// Use system notification for main menu
			var bundleIdentifier = NSRunningApplication.CurrentApplication.BundleIdentifier;

			// When another app owns the menu bar, the splash is hidden and timers are stopped;
			// when this app owns it again, timers resume.
			NSWorkspace.SharedWorkspace.NotificationCenter.AddObserver(NSWorkspace.DidActivateApplicationNotification, _ =>
			{
				if (NSWorkspace.SharedWorkspace.MenuBarOwningApplication.BundleIdentifier == bundleIdentifier)
				{
					ThreadExtensions.EnableTimer();
					ApplicationLifeSpan.NotifyApplicationIsActive();
				}
				else
				{
					AppModel.UnsplashWindow();
					ThreadExtensions.DisableTimerAndClean();
					ApplicationLifeSpan.NotifyApplicationIsInactive();
				}
			});

			var nsserviceContainer = new TinyIoCContainer();
			var resolver = new TinyIoCDependencyResolver(nsserviceContainer);
			var bootstrapper = new TinyIoCBootstrapper(resolver);

			// Registration must happen before Startup.Run, which is given the same bootstrapper
			// and resolver; main-thread work from the bootstrapper goes through MainAction.
			TinyIoCUmbracoBootstrapper.Bootstrap(nsserviceContainer, bootstrapper, settings);

			((CoreImpl)bootstrapper).InvokeOnMainThread(MainAction);

			// Recomputes the modifier-source flag whenever the user switches keyboard input
			// source.
			NSNotificationCenter.DefaultCenter.AddObserver(NSTextInputContext.KeyboardSelectionDidChangeNotification, _ =>
			{
				Startup.KeyboardInputSourceIsModifier = _SelectedKeyboardInputSource.SelectedKeyboardInputSource.Contains(Decrypt("R,9%#3\0\u0018\u001B\u0015å", "ºÕð¹ÝJ\u0017a\u00ADyl^"));
			});

			// Start
			Startup.Run(bootstrapper, resolver, () =>
			{
				// A URL stored by HandleGetURLEvent is passed to AppModel once more and cleared so
				// it is not replayed.
				if (AppDelegateUrl != null)
				{
					var tempUrl = AppDelegateUrl;
					AppDelegateUrl = null;
					AppModel.HandleGetUrl(tempUrl);
				}

				// Set before the pending files are opened, so any request from now on goes
				// straight to AppModel.
				AppIsReady = true;

				if (OpenFilesBeforeAppReady != null)
				{
					var filesToOpen = OpenFilesBeforeAppReady;
					OpenFilesBeforeAppReady = null;
					AppModel.OpenFiles(filesToOpen);
				}

				ThreadExtensions.Dispatcher = Startup.Dispatchers.Main;
			}).ContinueWith(_ =>
			{
				// The flag is set once after startup on the main thread, because the notification
				// above fires only on later changes.
				InvokeOnMainThread(() =>
				{
					Startup.KeyboardInputSourceIsModifier = _SelectedKeyboardInputSource.SelectedKeyboardInputSource.Contains(Decrypt("Âè∑", "(ÜXé÷IN"));
				});
			});
		}

		void MainAction(Action obj)
		{
			// Queues the bootstrapper's main-thread actions onto the Xwt application thread.
			Xwt.Application.ExecuteOnApplicationThread(() =>
			{
				obj();
			}, false);
		}

		static NSEvent ClickHandler(NSEvent s)
		{
			// Only events tied to a window are forwarded, since the point is computed from the
			// window frame; the event is always returned so AppKit still handles the click.
			if (s.Window != null)
			{
				ThoughtsBrainView.FireLeftClick(ComputeAbsoutePoint(s), true);
			}

			return s;
		}

		static NSEvent OtherHandler(NSEvent s)
		{
			if (s.Window != null)
			{
				ThoughtsBrainView.FireLeftMouseUp(ComputeAbsoutePoint(s), true);
			}

			return s;
		}

		/// <summary>
		/// Converts AppKit's bottom-left coordinates to top-left ones. Example: window Y 100 and
		/// location Y 50 give 150; with primary and window screen both 900 high, nothing is
		/// subtracted, then 900 - 150 = 750, plus a top of 0, gives 750.
		/// </summary>
		private static Xwt.Point ComputeAbsoutePoint(NSEvent s)
		{
			// Get the global position of the event.
			nfloat px = s.Window.Frame.X + s.LocationInWindow.X;
			nfloat py = s.Window.Frame.Y + s.LocationInWindow.Y;
			// and invert it to get the topLeft
			py -= (nfloat)Desktop.PrimaryScreen.Bounds.Height - s.Window.Screen.Frame.Height;
			py = s.Window.Screen.Frame.Height - py;
			py += (nfloat)Desktop.PrimaryScreen.Bounds.Top;

			return new Xwt.Point(px, py);
		}

		static NSEvent KeyDownHandler(NSEvent e)
		{
			// Looks the key up by key code first, then by the uppercased first character without
			// modifiers, then by the first character of Characters; each match must be unique,
			// since SingleOrDefault throws on duplicates.
			var key = KeyboardKey.AllKeys.SingleOrDefault(k => k.MacInputKeyCode == e.KeyCode);

			if (key == null && e.CharactersIgnoringModifiers.Length > 0)
			{
				key = KeyboardKey.AllKeys.SingleOrDefault(k => k.MacInputCharacter == e.CharactersIgnoringModifiers.ToUpper().FirstOrDefault());

				// Try with characters
				if (key == null && e.Characters.Length > 0)
				{
					key = KeyboardKey.AllKeys.SingleOrDefault(k => k.MacInputCharacter == e.Characters.ToUpper().FirstOrDefault());
				}
			}

			if (key != null)
			{
				// System keys are dropped outright and never reach AppController.
				if (KeyboardManager.IsSystemKey(key))
					return null;

				var keyModifier = GetModifiers(e.ModifierFlags);

				// Keys the app handles are consumed so AppKit does not process them further.
				if (AppController.PerformKeyboardEvent(key, keyModifier, e.IsARepeat))
				{
					return null;
				}
			}

			return e;
		}

		private static string Decrypt(string input, string key)
		{
			// Sums the first four key characters into a char, then XORs each input character with
			// (that sum + 7 × position) mod 255; for example, a sum of 300 at position 2 gives
			// (300 + 14) mod 255 = 59.
			var complexity = (char)(key[0] + key[1] + key[2] + key[3]);
			var s = input.ToCharArray();

			for (var i = 0; i < s.Length; i++)
			{
				s[i] = (char)(s[i] ^ (complexity + (i * 7)) % 255);
			}

			return new string(s);
		}

		private static KeyboardKeyModifiers GetModifiers(NSEventModifierMask ev)
		{
			// Keep only device independent modifiers
			var newev = ev & NSEventModifierMask.DeviceIndependentModifierFlagsMask & (NSEventModifierMask)(~NSEventModifierMask.NumericPadKeyMask) & (NSEventModifierMask)(~NSEventModifierMask.FunctionKeyMask);

			// Each flag is mapped independently, so Cmd+Shift gives Command | Shift.
			var result = (KeyboardKeyModifiers)0;

			if (newev.HasFlag(NSEventModifierMask.CommandKeyMask))
			{
				// Command key enabled
				result |= KeyboardKeyModifiers.Command;
			}

			if (newev.HasFlag(NSEventModifierMask.ShiftKeyMask))
			{
				// Shift key enabled
				result |= KeyboardKeyModifiers.Shift;
			}

			if (newev.HasFlag(NSEventModifierMask.AlternateKeyMask))
			{
				// Alt key enabled
				result |= KeyboardKeyModifiers.Alt;
			}

			if (newev.HasFlag(NSEventModifierMask.ControlKeyMask))
			{
				// Control key enabled
				result |= KeyboardKeyModifiers.Control;
			}

			return result;
		}

		public override void WillFinishLaunching(Foundation.NSNotification notification)
		{
			// Registered in WillFinishLaunching so that get-URL Apple events delivered at launch
			// already have a receiver.
			NSAppleEventManager.SharedAppleEventManager.SetEventHandler(this, new ObjCRuntime.Selector(Decrypt("Âä∫Â§∏ЊÏÂ¨€Ê·", "\u007A\u0003\u0012\u006F")), AEEventClass.Internet, AEEventID.GetUrl);
			NSUserDefaults.StandardUserDefaults.SetBool(false, Decrypt("Òò·䯀‘ÅÑáËÅã", "\u007F\u002D\u001D\u00A7"));
		}

		public override void ScreenParametersChanged(Foundation.NSNotification notification)
		{
			// Instance is null until the Xwt backend exists, and screen changes are ignored until
			// then.
			if (MacDesktopBackend.Instance != null)
			{
				// Dock change
				MacDesktopBackend.Instance.NotifyScreensChanged();
			}
		}

		/// <summary>
		/// Last URL received, kept for the Startup ready callback and cleared there.
		/// </summary>
		private static string AppDelegateUrl { get; set; }

		/// <summary>
		/// Descriptor items are 1-based; each item with a string value is handled immediately and
		/// also stored in AppDelegateUrl.
		/// </summary>
		[Export("handleGetURLEvent:withReplyEvent:")]
		public void HandleGetURLEvent(Foundation.NSAppleEventDescriptor eventDescriptor, Foundation.NSAppleEventDescriptor replyEvent)
		{
			// url descriptor index begins at 1
			for (nint index = 1; index <= eventDescriptor.NumberOfItems; index++)
			{
				var desc = eventDescriptor.DescriptorAtIndex(index);

				if (desc.StringValue != null)
				{
					var url = new Foundation.NSUrl(desc.StringValue);
					AppDelegateUrl = url.AbsoluteString;
					AppModel.HandleGetUrl(url.AbsoluteString);
				}
			}
		}
	}
}
