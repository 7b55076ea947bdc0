/*
 * Cocoa application delegate that boots the Xwt toolkit as a guest of the running NSApplication,
 * chooses data and storage folders, builds the TinyIoC container and starts asynchronous
 * initialization. Files and URLs that arrive before that initialization finishes are parked in
 * pendingFiles and PendingUrl, and its completion callback replays them. Local event monitors send
 * mouse clicks to MouseTracker and key presses to Commands, and app-activation notifications
 * switch redraw and background activity between their active and inactive states.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppKit;
using Foundation;
using Ixlerio;
using IxlerioMac;
using ObjCRuntime;
using WelreLio;
using WelreLio.Hosting;
using WelreLio.Core;
using StageContracts;
using StageTelemetry.Logging;
using TinyIoC;
using Xwt;
using Xwt.Mac;

namespace LorroTo
{
	[Register ("AppDelegate")]
	public class MacAppDelegate : NSApplicationDelegate
	{
		static readonly ILogger log = LogManager.GetLogger (DecodeString ("\u0037\u00C6\u00F8\u0096\u001A\u00B0\u0097\u0027\u00B8\u005C\u0072\u0040\u00EB\u00C2\u0096\u0027", "û^;Ò\u0094"));

		/// <summary>
		/// Holds only the latest early open request, so a second request before initialization
		/// replaces the first.
		/// </summary>
		static string[] pendingFiles;
		/// <summary>
		/// Becomes true only inside the InitializeAsync completion callback, after which open
		/// requests go straight to AppController.
		/// </summary>
		static bool initialized = false;

		/// <summary>
		/// Used only to read the current keyboard input source.
		/// </summary>
		NSTextInputContext textInputContext = new NSTextInputContext ();

		public override void DidFinishLaunching (NSNotification notification)
		{
			NSUrlProtocol.RegisterClass (new Class (typeof (StreamUrlProtocol)));

			WindowBackend.SetReleasedWhenClosed = false;
			ViewBackend.UseLayers = false;

			// Guest mode, because AppEntry has already started NSApplication and Xwt attaches to
			// that loop.
			Application.InitializeAsGuest (ToolkitType.XamMac);

			MacEngine.App.OpenFilesRequest += (object sender, OpenFilesEventArgs eventArgs) => {
				if (eventArgs.Filenames.Length > 0) {
					if (initialized) {
						AppController.OpenFiles (eventArgs.Filenames);
					} else {
						pendingFiles = eventArgs.Filenames;
					}
				}
			};

			// Saves with every wait flag set, then replies Now so quitting goes ahead as soon as
			// the save call returns.
			MacEngine.App.Terminating += (object sender, TerminationEventArgs eventArgs) => {
				PasteboardTypes.SaveAll (saveBindings: true, waitForConnectionSaveToComplete: true, waitForFolderSaveToComplete: true, syncWait: true, saveFolders: false);
				eventArgs.Reply = NSApplicationTerminateReply.Now;
			};

			MacEngine.App.HandleReopen += (object sender, HandleReopenEventArgs eventArgs) => {
				if (AppController.MainWindow == null) {
					// If resolving or opening throws KeyNotFoundException, it is ignored and the
					// reopen only does the focus step below.
					try {
						((StageContracts.Brains.BrainManager) Commands.Resolve<StageContracts.Brains.IBrainManager> ()).OpenNew2ndBrain (new OpenNew2ndBrainArgs (NewBrainType.Expand100Files));
					} catch (KeyNotFoundException) {
					}
				} else {
					if (AppController.MainWindow.IsHidden) {
						AppController.MainWindow.Show ();
					}
				}
				// Focus goes to the active panel if there is one, otherwise to the brain view's
				// canvas.
				if (AppController.MainWindow != null) {
					if (AppController.MainWindow.ActivePanel != null) {
						if (!AppController.MainWindow.ActivePanel.HasFocus) {
							AppController.MainWindow.ActivePanel.FocusTarget.SetFocus ();
						}
					} else {
						if (AppController.MainWindow.BrainView != null) {
							AppController.MainWindow.BrainView.Canvas.SetFocus ();
						}
					}
				}
			};

			var helpMenu = new NSMenu ();
			NSApplication.SharedApplication.HelpMenu = helpMenu;

			// In these monitors, returning the event lets Cocoa deliver it and returning null
			// drops it.
			NSEvent.AddLocalMonitorForEventsMatchingMask (NSEventMask.LeftMouseDown, OnMouseDown);
			NSEvent.AddLocalMonitorForEventsMatchingMask (NSEventMask.KeyDown, OnKeyDown);
			NSEvent.AddLocalMonitorForEventsMatchingMask (NSEventMask.LeftMouseUp, OnMouseUp);

			var settings = new StartupSettings ();

			settings.DataDirectory = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), DecodeString ("¸ÉÌÎðË¡®\u00A0", "Iºù\u00986°"), DecodeString ("q7", "\u006E\u0058"));

			settings.SupportDirectory = Path.Combine (settings.DataDirectory, DecodeString ("òÃÁÑ¨¦¨", "\u00FD\u00BF"));
			var primaryFolder = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), DecodeString ("©\u009B\u0098vgtvkU", "x}øþ9Z.)_#\""), DecodeString ("ëÂÖ×«¿", "T¸³è_#"));
			var fallbackFolder = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.Personal), DecodeString ("÷Î¢£¿«", "ÔÁ\u00A0~þ\u009Dò("));

			// Only the primary folder is checked; the fallback is used as is, whether or not it
			// exists.
			bool primaryExists = PathHelper.DirectoryExists (primaryFolder);

			settings.StorageDirectory = primaryExists ? primaryFolder : fallbackFolder;

			log.Info (MessageFormatter.Format (DecodeString (".ñàþð¾ÁÉÕÛ´¤»ö¿\u0096\u008A\u009B\u0097r(cy~E_[V.}n", "\u008A\u0011òìCìð½y") + settings.StorageDirectory, Array.Empty<object> ()), 92);
			LogManager.SetLogFile (Path.Combine (settings.DataDirectory, AppConstants.Files.LogFileName));
			// Read once so each activation can compare the menu-bar owner against this
			// application.
			var bundleIdentifier = NSRunningApplication.CurrentApplication.BundleIdentifier;

			NSWorkspace.SharedWorkspace.NotificationCenter.AddObserver (NSWorkspace.DidActivateApplicationNotification, (NSNotification activationNotification) => {
				// A different bundle identifier takes the deactivated branch, and a match takes
				// the activated one.
				if (NSWorkspace.SharedWorkspace.MenuBarOwningApplication.BundleIdentifier != bundleIdentifier) {
					StageContracts.AppController.OnApplicationDeactivated ();
					RedrawScheduler.ResumeAfterDelay ();
					Ixlerio.Activity.BackgroundActivity.OnAppDeactivated ();
				} else {
					RedrawScheduler.Suspend ();
					Ixlerio.Activity.BackgroundActivity.OnAppActivated ();
				}
			}, null);

			var container = new TinyIoCContainer ();

			var resolver = new TinyIoCResolver (container);
			var dependencies = new StageContracts.DependencyContainer (resolver);

			// Services are registered before InitializeAsync receives the same dependencies and
			// resolver.
			CompositionRoot.RegisterServices (container, dependencies, settings);

			((IDependencies) dependencies).SetUiThreadInvoker (RunOnUiThread);

			NSNotificationCenter.DefaultCenter.AddObserver (NSTextInputContext.KeyboardSelectionDidChangeNotification, (NSNotification selectionNotification) => {
				PasteboardTypes.IsSpecialInputSource = this.textInputContext.SelectedKeyboardInputSource.Contains (DecodeString ("YYN08>?\u0015\0\0\u0012", "\u0048\u00D6\u0088\u00B6"));
			});

			// The pending URL is opened before initialized is set; the flag is set before
			// pendingFiles is taken, so later file requests bypass the queue.
			PasteboardTypes.InitializeAsync (dependencies, resolver, () => {
				if (PendingUrl != null) {
					string url = PendingUrl;
					PendingUrl = null;
					AppController.OpenUrl (url);
				}

				initialized = true;

				if (pendingFiles != null) {
					string[] files = pendingFiles;
					pendingFiles = null;
					AppController.OpenFiles (files);
				}
				RedrawScheduler.ThrottleEnabled = PasteboardTypes.Settings.ThrottleRedraw;
			}).ContinueWith ((Task task) => {
				PasteboardTypes.IsSpecialInputSource = this.textInputContext.SelectedKeyboardInputSource.Contains (DecodeString ("\u0026\u002B\u00B6\u00FE\u0003\u0002\u0086\u00BD\u00C5\u0093", "\u0045\u00DF\u00D1\u0093\u00A0\u00A1\u00E6"));
			});
		}

		void RunOnUiThread (Action action)
		{
			// Passes asyncOnly: false to Xwt for every action it schedules.
			Xwt.Application.ExecuteOnApplicationThread (delegate {
				action ();
			}, asyncOnly: false);
		}

		/// <summary>
		/// Events with no window are skipped because ToScreenPoint reads the window's frame and
		/// screen.
		/// </summary>
		static NSEvent OnMouseDown (NSEvent theEvent)
		{
			if (theEvent.Window != null) {
				MouseTracker.OnMouseDown (ToScreenPoint (theEvent), true);
			}
			return theEvent;
		}

		static string DecodeString (string value, string key)
		{
			var seed = (char)(key [0] + key [1] + key [2] + key [3]);
			var chars = value.ToCharArray ();

			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}

			return new string (chars);
		}

		static NSEvent OnMouseUp (NSEvent theEvent)
		{
			if (theEvent.Window != null) {
				MouseTracker.OnMouseUp (ToScreenPoint (theEvent), true);
			}
			return theEvent;
		}

		/// <summary>
		/// Converts Cocoa's bottom-up window coordinates to top-down screen coordinates. For
		/// example, a window at Y 100 with a click at Y 50 gives 150; with a primary screen height
		/// of 900 and a window screen height of 900 nothing is subtracted, flipping gives 900 - 150
		/// = 750, and a primary Top of 0 leaves 750.
		/// </summary>
		static Point ToScreenPoint (NSEvent theEvent)
		{
			nfloat x = theEvent.Window.Frame.X + theEvent.LocationInWindow.X;
			nfloat y = theEvent.Window.Frame.Y + theEvent.LocationInWindow.Y;
			y -= (nfloat) Desktop.PrimaryScreen.Bounds.Height - theEvent.Window.Screen.Frame.Height;
			y = theEvent.Window.Screen.Frame.Height - y;
			y += (nfloat) Desktop.PrimaryScreen.Bounds.Top;
			return new Point ((double)x, (double)y);
		}

		static NSEvent OnKeyDown (NSEvent theEvent)
		{
			// Matches the hardware key code first, then the upper-cased first character without
			// modifiers, then the typed character; SingleOrDefault throws if more than one key
			// matches.
			KeyboardKey key = System.Linq.Enumerable.SingleOrDefault <KeyboardKey> (KeyboardKey.AllKeys, k => k.MacInputKeyCode == theEvent.KeyCode);

			if (key == null && theEvent.CharactersIgnoringModifiers.Length > 0) {
				key = System.Linq.Enumerable.SingleOrDefault <KeyboardKey> (KeyboardKey.AllKeys, k => k.MacInputCharacter == theEvent.CharactersIgnoringModifiers.ToUpper ().FirstOrDefault ());
				if (key == null && theEvent.Characters.Length > 0) {
					key = System.Linq.Enumerable.SingleOrDefault <KeyboardKey> (KeyboardKey.AllKeys, k => k.MacInputCharacter == theEvent.Characters.ToUpper ().FirstOrDefault ());
				}
			}

			if (key != null) {
				// Blocked keys are swallowed before Commands can see them.
				if (ShortcutBlocker.IsBlocked (key)) {
					return null;
				}

				KeyboardKeyModifiers modifiers = ToModifiers (theEvent.ModifierFlags);

				// A handled shortcut returns null so Cocoa does not also act on the keystroke.
				if (Commands.HandleKey (key, modifiers, theEvent.IsARepeat)) {
					return null;
				}
			}

			return theEvent;
		}

		static KeyboardKeyModifiers ToModifiers (NSEventModifierMask modifierFlags)
		{
			// Keeps only device-independent flags and removes the numeric-pad and function-key
			// bits, so only Command, Shift, Alt and Control can be set; Cmd+Shift gives Command |
			// Shift.
			var flags = modifierFlags & NSEventModifierMask.DeviceIndependentModifierFlagsMask & ~NSEventModifierMask.NumericPadKeyMask & ~NSEventModifierMask.FunctionKeyMask;

			KeyboardKeyModifiers modifiers = 0;

			if (flags.HasFlag (NSEventModifierMask.CommandKeyMask)) {
				modifiers |= KeyboardKeyModifiers.Command;
			}
			if (flags.HasFlag (NSEventModifierMask.ShiftKeyMask)) {
				modifiers |= KeyboardKeyModifiers.Shift;
			}
			if (flags.HasFlag (NSEventModifierMask.AlternateKeyMask)) {
				modifiers |= KeyboardKeyModifiers.Alt;
			}
			if (flags.HasFlag (NSEventModifierMask.ControlKeyMask)) {
				modifiers |= KeyboardKeyModifiers.Control;
			}

			return modifiers;
		}

		public override void WillFinishLaunching (NSNotification notification)
		{
			// Registered in WillFinishLaunching so internet GetUrl Apple Events sent at launch
			// reach this delegate; the selector name comes from DecodeString.
			NSAppleEventManager.SharedAppleEventManager.SetEventHandler (this, new Selector (DecodeString ("\u000E\u000C\u001A\u001Fîì×òêðþÿÿ·\u00AD¡¢ç\u0093\u0082\u0086\u0091Sm\u007Fzda]WW4}", "ú\u009B¨'\u001E")), AEEventClass.Internet, AEEventID.GetUrl);

			NSUserDefaults.StandardUserDefaults.SetBool (false, DecodeString ("", ""));
		}

		/// <summary>
		/// Keeps the last URL received; the initialization callback opens it and then clears it if
		/// it is still set.
		/// </summary>
		static string PendingUrl {
			get;
			set;
		}

		[Export ("handleGetURLEvent:withReplyEvent:")]
		public void HandleGetURLEvent (NSAppleEventDescriptor eventDescriptor, NSAppleEventDescriptor replyEvent)
		{
			// Apple Event descriptor items are numbered from 1, so the loop runs from 1 through
			// NumberOfItems.
			for (nint i = 1; i <= eventDescriptor.NumberOfItems; i++) {
				NSAppleEventDescriptor item = eventDescriptor.DescriptorAtIndex (i);
				if (item.StringValue != null) {
					// Each item with a string value is normalized through NSUrl, stored in
					// PendingUrl and also opened at once.
					var url = new NSUrl (item.StringValue);
					PendingUrl = url.AbsoluteString;

					AppController.OpenUrl (url.AbsoluteString);
				}
			}
		}
	}
}
