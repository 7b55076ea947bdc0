/*
 * Starts the macOS app and hosts Xwt as a guest inside the existing Cocoa application.
 * DidFinishLaunching hooks app events (open files, terminate, reopen, workspace activation,
 * keyboard input source changes) and installs local mouse and key monitors. It then builds the
 * start options and dependency container and starts the core. Files and URLs that arrive before
 * startup finishes are parked in static fields, and the startup callback replays them and sets
 * isStarted so later file requests open directly. WillFinishLaunching registers the Apple Event
 * URL handler before launch completes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using AppKit;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using TinyIoC;
using WelreLio._xxxxx_xx____x___x_____;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio.___xxxx____x___x___xx_x_;
using Xwt;
using Xwt.Mac;
using ____xx_xxxxx__x__xx_ = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using __x_xxxx___xxx__xx_xx__x = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using __xx___xxxx__xx___xxx_x = WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x;
using _x_xx_x_x__xx_xxx_xx__ = WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__;
using _xxx_x____xxxxxx_x_x_x_x = WelreLio._xxxxx_xx____x___x_____._xxx_x____xxxxxx_x_x_x_x;

namespace LorroTo
{
    [Register ("AppDelegate")]
    public class AppDelegate : NSApplicationDelegate
    {
        /// <summary>
        /// Files requested before the core has started. A later early request replaces an earlier
        /// one, and the startup callback clears this after replaying it.
        /// </summary>
        private static string[] pendingFiles;
        /// <summary>
        /// Shared by both keyboard-source handlers below to read the selected input source.
        /// </summary>
        private NSTextInputContext textInputContext = new NSTextInputContext();
        private static readonly __x_xxxx___xxx__xx_xx__x.ILogger Log = __x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(Decode("z]Y\u00018011+\u000C\u0017UÃùàÓûÉÉÔÛµ\u00AD", "ãÏ¤Õh\u0008"));

        public override void DidFinishLaunching (NSNotification notification)
        {
            // Registered first so the URL protocol class is in place before any later launch step
            // loads URLs.
            NSUrlProtocol.RegisterClass(new Class(typeof(AppCacheUrlProtocol)));
            // These backend flags are set before InitializeAsGuest so that Xwt starts with them
            // already applied.
            WindowBackend.SetReleasedWhenClosed = false;
            ViewBackend.UseLayers = false;
            Application.InitializeAsGuest(ToolkitType.XamMac);

            MacEngine.App.OpenFilesRequest += (sender, e) =>
            {
                // An empty file list is ignored. Before startup the list is parked instead of
                // opened, because the core cannot handle it yet.
                if (e.Filenames.Length != 0)
                {
                    if (isStarted)
                    {
                        _xx_x___xxx__x_x_x_xx_x_.OpenFiles(e.Filenames);
                        return;
                    }
                    pendingFiles = e.Filenames;
                }
            };

            MacEngine.App.Terminating += (sender, e) =>
            {
                _x_xxx____x___x__x_____x._xxxx____xxx___xxxx_x_xx(true, true, true, true, false);
                // Replying Now lets the app quit as soon as the shutdown call above returns.
                e.Reply = NSApplicationTerminateReply.Now;
            };

            MacEngine.App.HandleReopen += (sender, e) =>
            {
                if (_xx_x___xxx__x_x_x_xx_x_.Current == null)
                {
                    // If creating the window throws KeyNotFoundException, the exception is
                    // swallowed and Current stays null, so the focus block below is skipped.
                    try
                    {
                        AppController.__xx_x__xx__xxxx_xx_xxx_<_x_xx_x_x__xx_xxx_xx__.NewMainWindowCommand>().__xx___x__x_x____x_xx_x_(new _xx_xx___x_xxxxx_xx__x__(__x_x__x_xxxxx__x__xx_.Windows));
                    }
                    catch (System.Collections.Generic.KeyNotFoundException)
                    {
                    }
                }
                else if (_xx_x___xxx__x_x_x_xx_x_.Current.IsHidden)
                {
                    _xx_x___xxx__x_x_x_xx_x_.Current.Show();
                }

                if (_xx_x___xxx__x_x_x_xx_x_.Current != null)
                {
                    if (_xx_x___xxx__x_x_x_xx_x_.Current.ActivePanel != null)
                    {
                        // Focus moves only when the active panel lacks it. The return then skips
                        // the brain-view branch.
                        if (!_xx_x___xxx__x_x_x_xx_x_.Current.ActivePanel.HasFocus)
                        {
                            _xx_x___xxx__x_x_x_xx_x_.Current.ActivePanel.FocusTarget.SetFocus();
                            return;
                        }
                    }
                    else if (_xx_x___xxx__x_x_x_xx_x_.Current.BrainView != null)
                    {
                        _xx_x___xxx__x_x_x_xx_x_.Current.BrainView.Canvas.SetFocus();
                    }
                }
            };

            NSMenu nsMenu = new NSMenu();
            NSApplication.SharedApplication.HelpMenu = nsMenu;

            // Each monitor returns the event to let AppKit keep dispatching it, or null to swallow
            // it.
            NSEvent.AddLocalMonitorForEventsMatchingMask(NSEventMask.LeftMouseDown, OnLeftMouseDown);
            NSEvent.AddLocalMonitorForEventsMatchingMask(NSEventMask.KeyDown, OnKeyDown);
            NSEvent.AddLocalMonitorForEventsMatchingMask(NSEventMask.LeftMouseUp, OnLeftMouseUp);

            CoreStartOptions settings = new CoreStartOptions();
            settings.DataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Decode(string.Empty, "Ó\u00AD\u00832\u0006_ç"), Decode("K}", "\u008Cí\u009C&ü"));
            settings._xxx__x_x______x_xx___xx = Path.Combine(settings.DataDirectory, Decode("ð®£«\u00AD", string.Empty));
            settings.ShortRootFolder = Path.Combine(settings.DataDirectory, Decode(string.Empty, "*&Â¸âäWá\u0010é@®"));
            // 0x4C4B40 is 5,000,000 and 0xF4240 is 1,000,000.
            settings.___xxx_x___xxx__xxxx = 0x4C4B40L;
            settings.___xxxx_____x____x_xx__x = 0xF4240L;
            settings._x_x__xx_____x_xxxx_ = ____xx_xxxxx__x__xx_._x__x_xx_xxxxxxxxx__x_x._x_xxx_____x_xx_x__x_;
            settings.____x__x___x_xx_x_xx_ = true;
            settings._xxx_x_x_xxx_____xx_x_x = true;
            settings._xxxxxxx__x_xx_x___x_xx = false;
            settings.__x_x__x____x__xxx_xxx_ = false;
            settings._xxxx___x_x_x__x____xx = true;
            string primaryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Decode(string.Empty, "ÒÈÔÆ\u0001"), Decode("ÁøðññÕ", "2z ¶\u0011"));
            string fallbackPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Decode("ÏæúËÇÃ", "òÜÇõ¦ß\u0006Z"));
            // The first path is used only when it already holds data folders. Otherwise the second
            // path is used.
            bool primaryExists = WelreLio.Client.ClientLogic.ContainsDataFolders(primaryPath);
            settings.BrainsDirectory = primaryExists ? primaryPath : fallbackPath;
            Log._x__xxx___xx_xxx_x__xx_x(__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decode(string.Empty, string.Empty) + settings.BrainsDirectory), 104);
            __x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.SetLogFile(Path.Combine(settings.DataDirectory, __xx___xxxx__xx___xxx_x._xxxxx_x__xx___xxxx_.LogFileName));
            
            string ownBundleId = NSRunningApplication.CurrentApplication.BundleIdentifier;
            NSWorkspace.SharedWorkspace.NotificationCenter.AddObserver(NSWorkspace.DidActivateApplicationNotification, delegate (NSNotification activation)
            {
                // Another app owning the menu bar counts as deactivation, and the same app owning
                // it counts as reactivation. The two branches call opposite ThreadExtensions and
                // ApplicationLifeSpan members.
                if (NSWorkspace.SharedWorkspace.MenuBarOwningApplication.BundleIdentifier != ownBundleId)
                {
                    _xx_x___xxx__x_x_x_xx_x_.OnApplicationDeactivated();
                    ThreadExtensions._xx_xx_x___x_xx___xxxxxx();
                    Ixlerio._x_x___xxxxx__xxx_xxx__.ApplicationLifeSpan._x_xxx_xx____xxxxx__xxxx();
                }
                else
                {
                    ThreadExtensions._____xx_xxx__xx__xxxx_xx();
                    Ixlerio._x_x___xxxxx__xxx_xxx__.ApplicationLifeSpan.___x_____x___x_xxxx____x();
                }
            }, null);

            TinyIoCContainer container = new TinyIoCContainer();
            WelreLio.Core.IDependencyResolver resolver = new WelreLio.Core.TinyIoCDependencyResolver(container);
            DependencyContainer services = new DependencyContainer(resolver);
            MacMain.RegisterServices(container, services, settings);
            ((IClientDependencies)services)._x____x_xx_xxx__x_xxxx(RunOnApplicationThread);

            NSNotificationCenter.DefaultCenter.AddObserver(NSTextInputContext.KeyboardSelectionDidChangeNotification, delegate (NSNotification selectionChange)
            {
                // Recomputes the static flag from the name of the selected keyboard input source
                // each time the selection changes.
                _x_xxx____x___x__x_____x._x___xxx_xxx__x_xx_x____ = textInputContext.SelectedKeyboardInputSource.Contains(Decode(string.Empty, string.Empty));
            });

            _x_xxx____x___x__x_____x._xxx__xxxxxx__xxxx_xxxx_(services, resolver, delegate
            {
                // The URL is copied and the property is nulled before opening, so this callback
                // opens it only once.
                if (PendingUrl != null)
                {
                    string url = PendingUrl;
                    PendingUrl = null;
                    _xx_x___xxx__x_x_x_xx_x_.OpenUrl(url);
                }
                // isStarted is set before draining pendingFiles, so new OpenFilesRequest events go
                // straight to OpenFiles from here on.
                isStarted = true;
                if (pendingFiles != null)
                {
                    string[] files = pendingFiles;
                    pendingFiles = null;
                    _xx_x___xxx__x_x_x_xx_x_.OpenFiles(files);
                }
                ThreadExtensions._x_________x_xx__x_x_x = _x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x_x____xxx__xxx_x_x_x__;
            }).ContinueWith(delegate (Task startup)
            {
                // ContinueWith runs whether startup succeeded or faulted. InvokeOnMainThread keeps
                // the AppKit text-input read on the main thread, whatever thread runs the
                // continuation.
                this.InvokeOnMainThread(delegate
                {
                    _x_xxx____x___x__x_____x._x___xxx_xxx__x_xx_x____ = textInputContext.SelectedKeyboardInputSource.Contains(Decode("æøíÑßßÜ´¯¡±", string.Empty));
                });
            });
        }
        private void RunOnApplicationThread(Action action)
        {
            Xwt.Application.ExecuteOnApplicationThread(delegate
            {
                action();
            }, false);
        }

        /// <summary>
        /// Returns data unchanged when key is shorter than four chars. Otherwise the seed is the
        /// sum of the first four key chars, truncated to 16 bits. Each char at index i is XORed
        /// with (seed + 7i) % 255, since % binds tighter than ^. For example, key chars summing to
        /// 400 give masks 145, 152, 159 for indices 0, 1, 2. The output always has the same length
        /// as data.
        /// </summary>
        private static string Decode(string data, string key)
        {
            if (key.Length < 4) return data;
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)((int)chars[i] ^ (int)((int)seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private static NSEvent OnLeftMouseDown(NSEvent mouseEvent)
        {
            // Events with no window have no frame to convert from, so they are passed through
            // without notifying listeners.
            if (mouseEvent.Window != null)
            {
                ApplicationMouseEvents.__x_xx___x__x_____x_xx__(GetScreenLocation(mouseEvent), true);
            }
            return mouseEvent;
        }

        private static NSEvent OnLeftMouseUp(NSEvent mouseEvent)
        {
            if (mouseEvent.Window != null)
            {
                ApplicationMouseEvents.__xx_xxx__x_xxx_xxx___xx(GetScreenLocation(mouseEvent), true);
            }
            return mouseEvent;
        }

        /// <summary>
        /// Flips Cocoa's bottom-up y into a top-down y on the primary screen. The steps reduce to
        /// primaryHeight - (frameY + locY) + primaryTop. For example, with a primary height of 900,
        /// top 0, frame y 100 and local y 50, the result is 900 - 150 = 750. x is simply the frame
        /// x plus the local x.
        /// </summary>
        private static Point GetScreenLocation(NSEvent mouseEvent)
        {
            nfloat x = mouseEvent.Window.Frame.X + mouseEvent.LocationInWindow.X;
            nfloat y = mouseEvent.Window.Frame.Y + mouseEvent.LocationInWindow.Y;
            y -= (nfloat)Desktop.PrimaryScreen.Bounds.Height - mouseEvent.Window.Screen.Frame.Height;
            y = mouseEvent.Window.Screen.Frame.Height - y;
            y += (nfloat)Desktop.PrimaryScreen.Bounds.Top;
            return new Point(x, y);
        }

        private static NSEvent OnKeyDown(NSEvent keyEvent)
        {
            // Lookup order is hardware key code first, then the first uppercased char ignoring
            // modifiers, then the first uppercased typed char. SingleOrDefault throws if more than
            // one key matches.
            KeyboardKey keyboardKey = KeyboardKey.AllKeys.SingleOrDefault((KeyboardKey key) => key.MacInputKeyCode == keyEvent.KeyCode);
            if (keyboardKey == null && keyEvent.CharactersIgnoringModifiers.Length > 0)
            {
                keyboardKey = KeyboardKey.AllKeys.SingleOrDefault((KeyboardKey key) => key.MacInputCharacter == keyEvent.CharactersIgnoringModifiers.ToUpper().FirstOrDefault());
                if (keyboardKey == null && keyEvent.Characters.Length > 0)
                {
                    keyboardKey = KeyboardKey.AllKeys.SingleOrDefault((KeyboardKey key) => key.MacInputCharacter == keyEvent.Characters.ToUpper().FirstOrDefault());
                }
            }
            if (keyboardKey != null)
            {
                // Returning null swallows the key. Blocked shortcuts are checked before
                // AppController sees the key.
                if (ShortcutBlocker.HandleKey(keyboardKey))
                {
                    return null;
                }
                KeyboardKeyModifiers modifiers = ToKeyboardKeyModifiers(keyEvent.ModifierFlags);
                if (AppController._xx__x__x__x__xx_xxxxx__(keyboardKey, modifiers, keyEvent.IsARepeat))
                {
                    return null;
                }
            }
            return keyEvent;
        }

        private static KeyboardKeyModifiers ToKeyboardKeyModifiers(NSEventModifierMask modifierFlags)
        {
            // Keeps only the device-independent modifier bits and drops the numpad and function
            // flags. Only Command, Alt, Shift and Control are then mapped. For example, Cmd+Shift
            // gives Command|Shift.
            NSEventModifierMask nsEventModifierMask = modifierFlags & NSEventModifierMask.DeviceIndependentModifierFlagsMask & ~NSEventModifierMask.NumericPadKeyMask & ~NSEventModifierMask.FunctionKeyMask;
            KeyboardKeyModifiers keyboardKeyModifiers = default(KeyboardKeyModifiers);
            if (nsEventModifierMask.HasFlag(NSEventModifierMask.CommandKeyMask))
            {
                keyboardKeyModifiers |= KeyboardKeyModifiers.Command;
            }
            if (nsEventModifierMask.HasFlag(NSEventModifierMask.AlternateKeyMask))
            {
                keyboardKeyModifiers |= KeyboardKeyModifiers.Alt;
            }
            if (nsEventModifierMask.HasFlag(NSEventModifierMask.ShiftKeyMask))
            {
                keyboardKeyModifiers |= KeyboardKeyModifiers.Shift;
            }
            if (nsEventModifierMask.HasFlag(NSEventModifierMask.ControlKeyMask))
            {
                keyboardKeyModifiers |= KeyboardKeyModifiers.Control;
            }
            return keyboardKeyModifiers;
        }

        public override void WillFinishLaunching (NSNotification notification)
        {
            // Registered in WillFinishLaunching so a URL event that launches the app is delivered
            // to this handler.
            NSAppleEventManager.SharedAppleEventManager.SetEventHandler(this, new Selector(Decode("\u001B\u001BïìãóÚÁßçë\u008C\u0082¸°²\u0097Ð\u0086\u0091to\\plOStNZ(9n", "ó\u0018>)²")), AEEventClass.Internet, AEEventID.GetUrl);
            NSUserDefaults.StandardUserDefaults.SetBool(false, Decode("¢\u00A0¼we|D}WIVT\u000C-!#\u0014\u0010\u000E\u001F<öâüìëËÏÃÝ", "P"));
        }

        public override void ScreenParametersChanged (NSNotification notification)
        {
            // The backend may not exist yet, for example before Xwt is initialised, so the
            // notification is dropped in that case.
            if (MacDesktopBackend.Instance != null)
            {
                MacDesktopBackend.Instance.NotifyScreensChanged();
            }
        }
        /// <summary>
        /// Last URL received. The startup callback opens it again and clears it.
        /// </summary>
        private static string PendingUrl { get; set; } 

        [Export ("handleGetURLEvent:withReplyEvent:")]
        public void HandleGetURLEvent(NSAppleEventDescriptor urlEvent, NSAppleEventDescriptor replyEvent)
        {
            // Apple Event descriptor items are 1-based, so the loop runs from 1 to NumberOfItems
            // inclusive. Items without a string value are skipped.
            for (int i = 1; i <= urlEvent.NumberOfItems; i++)
            {
                NSAppleEventDescriptor descriptor = urlEvent.DescriptorAtIndex(i);
                if (descriptor.StringValue != null)
                {
                    NSUrl url = new NSUrl(descriptor.StringValue);
                    // Each URL is normalised through NSUrl, stored and opened immediately. With
                    // several items, only the last one stays stored.
                    PendingUrl = url.AbsoluteString;
                    _xx_x___xxx__x_x_x_xx_x_.OpenUrl(url.AbsoluteString);
                }
            }
        }
        /// <summary>
        /// Becomes true only inside the startup callback and is read by the OpenFilesRequest
        /// handler.
        /// </summary>
        private static bool isStarted = false;
    }
}
