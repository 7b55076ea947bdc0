/*
 * Runs the Cocoa application delegate that starts the app: it sets up Xwt as a guest toolkit,
 * hooks app lifecycle events, installs local mouse and key monitors, builds the folder paths and
 * the dependency container, and then starts the app host asynchronously. File-open requests and
 * URL events can arrive before startup ends, so they are held in static fields (pendingFiles,
 * PendingUrl) and replayed in the startup callback. The isStarted flag decides whether an open
 * request is forwarded at once or stored. Pointer positions are converted from Cocoa's bottom-left
 * screen coordinates to Xwt's top-left ones before they are passed on.
 */
using AppKit;
using Foundation;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using WelreLio._x_x__xxx_x____xxx_x_xx;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
using WelreLio.___xx_xxx_________xx_x__;

using Xwt;
using Xwt.Mac;

namespace LorroTo
{
	[Register("AppDelegate")]
	public class AppDelegate : NSApplicationDelegate
	{
		private static readonly ILogger logger = _x____xxxx_xxxx__x___.GetLogger(Decode("Z}yaXPQQ\u000B,7u#\u0019\03\u001BééôûÕÍ", "ÎÝI\u0018"));

		/// <summary>
		/// Read from when the keyboard selection changes and once the startup task ends, to refresh
		/// a flag from the name of the selected input source.
		/// </summary>
		private NSTextInputContext textInputContext = new NSTextInputContext();
		
		/// <summary>
		/// Set only inside the startup callback; until then, open-file requests are held in
		/// pendingFiles instead of being forwarded.
		/// </summary>
		private static bool isStarted = false;
		
		/// <summary>
		/// Holds just the latest batch: a second request before startup replaces the first one.
		/// </summary>
		private static string[] pendingFiles;
		
		public override void DidFinishLaunching(NSNotification notification)
		{
			NSUrlProtocol.RegisterClass(new ObjCRuntime.Class(typeof(_xxx_xxxxx__x__x_xx_x_x_)));
			// These backend options are set before InitializeAsGuest, so they are in place before
			// Xwt starts creating windows or views.
			Xwt.Mac.WindowBackend.SetReleasedWhenClosed = false;
			Xwt.Mac.ViewBackend.UseLayers = false;
			Xwt.Application.InitializeAsGuest(ToolkitType.XamMac);
			(MacEngine.App).OpenFilesRequest += new EventHandler<OpenFilesEventArgs>(delegate(object sender, OpenFilesEventArgs e)
				{
					// An empty file list is ignored entirely and does not overwrite files already
					// pending.
					if (e.Filenames.Length != 0)
					{
						if (isStarted)
						{
							__x___x_x__xxxx_xx_x___x.___xxxxxxx__xxxxx_____x(e.Filenames);
						}
						else
						{
							pendingFiles = e.Filenames;
						}
					}
				});
			(MacEngine.App).Terminating += new EventHandler<TerminationEventArgs>(delegate(object sender, TerminationEventArgs e)
				{
					// Runs the shutdown call first and then replies Now, so termination is never
					// postponed or cancelled here.
					_xxx_x__x__x__xxxx__xx__.__xx_x__x__x___x__x__x__(true, true, true, true, false);
					e.Reply = NSApplicationTerminateReply.Now;
				});
			(MacEngine.App).HandleReopen += new EventHandler<HandleReopenEventArgs>(delegate(object sender, HandleReopenEventArgs e)
				{
					// With no current window, it tries to resolve a service and call it with
					// Reopen; a KeyNotFoundException from resolving it is swallowed, so a missing
					// registration makes reopen do nothing.
					if (__x___x_x__xxxx_xx_x___x.Current == null)
					{
						try
						{
							((WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx.__x___xxx_xx____x_xxx__x)_xx__xx_x__x___xx__xxx._xxx__xx__xx__x_xxxxx__x<WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx._x__xxxxxx_xx__xx_x__x>())._____xx_____x_____x_x__x(new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.Reopen));
						}
						catch (KeyNotFoundException)
						{
						}
					}
					else if (__x___x_x__xxxx_xx_x___x.Current._x_____x__x_x___xx___x_)
					{
						((Xwt.WindowFrame)__x___x_x__xxxx_xx_x___x.Current).Show();
					}
					// Checked again because the branch above may have changed Current; focus goes
					// to the Brain's target when there is one, otherwise to the other member's
					// control.
					if (__x___x_x__xxxx_xx_x___x.Current != null)
					{
						if (__x___x_x__xxxx_xx_x___x.Current.Brain != null)
						{
							if (!__x___x_x__xxxx_xx_x___x.Current.Brain.___x__xxx__x__x_xxx__)
							{
								((WelreLio._x_x__xxx_x____xxx_x_xx._xx_xxx__x_x_x_x_x_x__x_._xxxxxx__xx_xx_xx___x_xx)__x___x_x__xxxx_xx_x___x.Current.Brain.__x___x_x_x__xxxxx__xx_).SetFocus();
							}
						}
						else if (__x___x_x__xxxx_xx_x___x.Current.__x__xx___xxx_xx__x != null)
						{
							__x___x_x__xxxx_xx_x___x.Current.__x__xx___xxx_xx__x.__xxx_x___x_x__xx___x_xx.SetFocus();
						}
					}
				});
			// Sets an empty NSMenu as the help menu.
			NSMenu helpMenu = new NSMenu();
			NSApplication.SharedApplication.HelpMenu = helpMenu;
			// Local monitors see this app's events before they are dispatched; a handler that
			// returns null swallows the event.
			NSEvent.AddLocalMonitorForEventsMatchingMask(NSEventMask.LeftMouseDown, new LocalEventHandler(OnLeftMouseDown));
			NSEvent.AddLocalMonitorForEventsMatchingMask(NSEventMask.KeyDown, new LocalEventHandler(OnKeyDown));
			NSEvent.AddLocalMonitorForEventsMatchingMask(NSEventMask.LeftMouseUp, new LocalEventHandler(OnLeftMouseUp));
			_xx___xxx_xxxxx____xxxx_ paths = new _xx___xxx_xxxxx____xxxx_();
			paths._xxx_x___xxxxx__xx_x____ = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Decode("", ""), Decode("j\u001A", "çKqwPõ|\u000Eþ÷"));
			paths._xxx_x__x____xxx___xxx__ = Path.Combine(paths._xxx_x___xxxxx__xx_x____, Decode("×èüþõÍÍ", ""));

			string preferredDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Decode("", "%ð\u0001>£IâBþùÅÙ"), Decode("ù°¨¹¹\u00AD", ""));
			string fallbackDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Decode("", ""));
			// The preferred data folder is used only when the check on it passes; otherwise the
			// fallback under the Personal folder is used.
			paths.__x_____x_xx_x_x_x_xx__x = WelreLio._xxxxx_____xx_xx__x_xxxx._x_xxx_x__x_____xx__xxx._xxx_x____x_xx_x_xxx_x_x(preferredDataFolder) ? preferredDataFolder : fallbackDataFolder;
			logger._x_x__xxx_xx_xx_xx__x_x(_xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Decode("qX[W'g*0:\u0002\u001F\u001D\u000C_äÿõòÌÚ\u0090ÛÑ¦\u00AD§³\u008E\u0086ÕÖ", "i.KAß\u000E\u008A") + paths.__x_____x_xx_x_x_x_xx__x, new object[]
				{
				}), 92);
			_x____xxxx_xxxx__x___._x_xx__xxx_x__x___x__x_x(Path.Combine(paths._xxx_x___xxxxx__xx_x____, __xx__xxx_xx_x_xxxxx___x.IFilePathResolver._x____xx_xxxx___x_xxxx_));
			string bundleIdentifier = NSRunningApplication.CurrentApplication.BundleIdentifier;
			// Compares the bundle identifier of the app that owns the menu bar with this app's
			// own, so each activation runs either the "another app is active" calls or the "this
			// app is active" calls.
			NSWorkspace.SharedWorkspace.NotificationCenter.AddObserver(NSWorkspace.DidActivateApplicationNotification, delegate(NSNotification activation)
				{
					if (NSWorkspace.SharedWorkspace.MenuBarOwningApplication.BundleIdentifier != bundleIdentifier)
					{
						__x___x_x__xxxx_xx_x___x.____x_xxxx_x_xx_x_x__x__();
						_xxx_xx_xxx_____xx_xx_xx.__xxxx__x___x_x_x_xxx__();
						Ixlerio.__xx_x_xxxx___xxxxx___xx._xxx_x_x__xx_____xxx_xxx.____xx__x__x__xxxxxx__();
					}
					else
					{
						_xxx_xx_xxx_____xx_xx_xx._x__xxx__xxxxxx______xx();
						Ixlerio.__xx_x_xxxx___xxxxx___xx._xxx_x_x__xx_____xxx_xxx._x_xxx_xx_xxx_xx______();
					}
				}, null);
			// The container, resolver and app host must exist before the static setup call that
			// receives the paths, and before the host is given the thread dispatcher.
			TinyIoC.TinyIoCContainer container = new TinyIoC.TinyIoCContainer();
			IDependencyResolver resolver = new _________x__x_x_x_(container);
			_xx_xxx_xx_xx__xx_x__x_x appHost = new _xx_xxx_xx_xx__xx_x__x_x(resolver);
			__xxx_x_x____xx_x_x._x_xxxxxx_x___x_xx_x(container, appHost, paths);
			((WelreLio._xxxxx_____xx_xx__x_xxxx.___xx_xx__xxxxxxxxxxx_x_)appHost)._xxx__xx_xxxxx__x___x__(new Action<Action>(RunOnApplicationThread));
			NSNotificationCenter.DefaultCenter.AddObserver(NSTextInputContext.KeyboardSelectionDidChangeNotification, delegate(NSNotification selectionChange)
				{
					_xxx_x__x__x__xxxx__xx__._x_x_xxxxx__x___x_x_x_x = textInputContext.SelectedKeyboardInputSource.Contains(Decode("ëçàâêÈÉÇÒ®¬", "~ø\u0012ø"));
				});
			_xxx_x__x__x__xxxx__xx__.__xx___xxxx_x____xxxx___(appHost, resolver, delegate
				{
					// PendingUrl is cleared before it is forwarded, so a URL is replayed at most
					// once by this callback.
					if (PendingUrl != null)
					{
						string url = PendingUrl;
						PendingUrl = null;
						__x___x_x__xxxx_xx_x___x._xx__xx_xxxxx___x_xx_xx_(url);
					}
					// The flag is set before the stored files are flushed, so any later open
					// request goes straight through instead of being stored.
					isStarted = true;
					if (pendingFiles != null)
					{
						string[] files = pendingFiles;
						pendingFiles = null;
						__x___x_x__xxxx_xx_x___x.___xxxxxxx__xxxxx_____x(files);
					}
					_xxx_xx_xxx_____xx_xx_xx.___xx___xx_xxxx_x_xxxx_ = _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x_xxx____x______xx___;
				}).ContinueWith(delegate(Task startup)
				{
					_xxx_x__x__x__xxxx__xx__._x_x_xxxxx__x___x_x_x_x = textInputContext.SelectedKeyboardInputSource.Contains(Decode("", "óË\u0007ûï"));
				});
		}
		
		/// <summary>
		/// Given to the app host as its dispatcher; each action is queued to run on the Xwt
		/// application thread.
		/// </summary>
		private void RunOnApplicationThread(Action action)
		{
			Xwt.Application.ExecuteOnApplicationThread(() =>
			               {
				action();
			}, false);
		}
		
		public override void WillFinishLaunching(NSNotification notification)
		{
			// Registered in WillFinishLaunching so that Internet GetUrl Apple events sent at
			// launch already reach a handler.
			NSAppleEventManager.SharedAppleEventManager.SetEventHandler(this, new ObjCRuntime.Selector(Decode("\u0007\u0017\u0013àç÷ÞÅÓûçð\u0086¼´¶«Ü\u009A\u009D\u008FkXths_hB^,=j", "\u00A0·ÉMßïúÊ\u0090øHöíJ\u000C8")), AEEventClass.Internet, AEEventID.GetUrl);
			NSUserDefaults.StandardUserDefaults.SetBool(false, Decode("·RNzzqwH@\\%)\u000302\u0016#\u0005\u001D\u0012ÃûñéÛÞØÒÌ\u00A0", "\u0013fÕª¥"));
		}
		
		private static NSEvent OnLeftMouseDown(NSEvent theEvent)
		{
			// Events with no window are passed on without reporting a position, because
			// GetScreenLocation reads the window's frame.
			if (theEvent.Window != null)
			{
				___x___xxx__x__xx_xxx_xx._x_xx___x_xx_x_x_x_xxx_x(GetScreenLocation(theEvent), true);
			}
			return theEvent;
		}
		
		/// <summary>
		/// The Cocoa point is flipped to top-down Xwt coordinates. Example: a primary screen 900
		/// high, a window on that screen at Y 100 and a click at window Y 50 give y = 150, minus
		/// (900 - 900) = 150, then 900 - 150 = 750, plus Top 0 = 750.
		/// </summary>
		private static Xwt.Point GetScreenLocation(NSEvent theEvent)
		{
			nfloat x = theEvent.Window.Frame.X + theEvent.LocationInWindow.X;
			nfloat y = theEvent.Window.Frame.Y + theEvent.LocationInWindow.Y;
			y -= (float) Xwt.Desktop.PrimaryScreen.Bounds.Height - theEvent.Window.Screen.Frame.Height;
			y = theEvent.Window.Screen.Frame.Height - y;
			y += (float) Xwt.Desktop.PrimaryScreen.Bounds.Top;
			return new Xwt.Point(x, y);
		}
		
		private static NSEvent OnLeftMouseUp(NSEvent theEvent)
		{
			if (theEvent.Window != null)
			{
				___x___xxx__x__xx_xxx_xx._xx_xx___xxx_x_x_____x_(GetScreenLocation(theEvent), true);
			}
			return theEvent;
		}
		
		private static NSEvent OnKeyDown(NSEvent theEvent)
		{
			// The key is looked up by hardware key code, then by the first character of
			// CharactersIgnoringModifiers, then by the first character of Characters, both
			// upper-cased; SingleOrDefault throws if more than one key matches.
			Xwt.KeyboardKey key = Xwt.KeyboardKey.AllKeys.SingleOrDefault(k => k.MacInputKeyCode == theEvent.KeyCode);
			if ((key == null) && (theEvent.CharactersIgnoringModifiers.Length > 0))
			{
				key = Xwt.KeyboardKey.AllKeys.SingleOrDefault(k => k.MacInputCharacter == theEvent.CharactersIgnoringModifiers.ToUpper().FirstOrDefault());
				if ((key == null) && (theEvent.Characters.Length > 0))
				{
					key = Xwt.KeyboardKey.AllKeys.SingleOrDefault(k => k.MacInputCharacter == theEvent.Characters.ToUpper().FirstOrDefault());
				}
			}
			if (key != null)
			{
				// Either handler returning true swallows the event by returning null; an unmatched
				// or unhandled key passes through unchanged.
				if (___x__xxx_x_______x____x.___xx_xxxx____xx__xxx_x(key))
				{
					return null;
				}
				Xwt.KeyboardKeyModifiers modifiers = ToKeyboardModifiers(theEvent.ModifierFlags);
				if (_xx__xx_x__x___xx__xxx.__x_xx___x__xxx_x______x(key, modifiers, theEvent.IsARepeat))
				{
					return null;
				}
			}
			return theEvent;
		}
		
		private static Xwt.KeyboardKeyModifiers ToKeyboardModifiers(NSEventModifierMask modifierFlags)
		{
			// Device-dependent bits, Caps Lock and the numeric-pad flag are masked off, so only
			// Command, Alt, Shift and Control are mapped; for example, Shift with Caps Lock on
			// gives Shift alone.
			NSEventModifierMask flags = modifierFlags & NSEventModifierMask.DeviceIndependentModifierFlagsMask & ~NSEventModifierMask.CapsLockMask & ~NSEventModifierMask.NumericPadKeyMask;
			Xwt.KeyboardKeyModifiers modifiers = 0;
			if (flags.HasFlag(NSEventModifierMask.CommandKeyMask))
			{
				modifiers |= Xwt.KeyboardKeyModifiers.Command;
			}
			if (flags.HasFlag(NSEventModifierMask.AlternateKeyMask))
			{
				modifiers |= Xwt.KeyboardKeyModifiers.Alt;
			}
			if (flags.HasFlag(NSEventModifierMask.ShiftKeyMask))
			{
				modifiers |= Xwt.KeyboardKeyModifiers.Shift;
			}
			if (flags.HasFlag(NSEventModifierMask.ControlKeyMask))
			{
				modifiers |= Xwt.KeyboardKeyModifiers.Control;
			}
			return modifiers;
		}

		private static string PendingUrl
		{
			get;
			set;
		}
		
		/// <summary>
		/// Apple event descriptor items are indexed from 1. Each string item is both forwarded at
		/// once and stored in PendingUrl, and each new item overwrites the last, so the startup
		/// callback replays only the final URL.
		/// </summary>
		[Export("handleGetURLEvent:withReplyEvent:")]
		public void HandleGetURLEvent(NSAppleEventDescriptor urlEvent, NSAppleEventDescriptor replyEvent)
		{
			for (int index = 1; index <= urlEvent.NumberOfItems; index++)
			{
				NSAppleEventDescriptor item = urlEvent.DescriptorAtIndex(index);
				if (item.StringValue != null)
				{
					NSUrl url = new NSUrl(item.StringValue);
					PendingUrl = url.AbsoluteString;
					__x___x_x__xxxx_xx_x___x._xx__xx_xxxxx___x_xx_xx_(url.AbsoluteString);
				}
			}
		}

		/// <summary>
		/// Each character is XORed with (seed + 7 * index) % 255, since % binds tighter than ^. The
		/// seed is the sum of the first four key characters, so only that sum matters. Example: a
		/// sum of 300 XORs character 2 with 314 % 255 = 59. Running the method again with the same
		/// key restores the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
