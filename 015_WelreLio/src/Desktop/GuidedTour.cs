/*
 * Groups several desktop helpers: pointer event argument types, a static tracker that closes
 * popups a left press lands outside of before publishing the press, a registry of string hashes
 * keyed by generated GUIDs that can be joined into a query string, and a per-profile layout table.
 * PointerTracker keeps the press position in static fields, so the following release can report
 * where the drag began, and then resets them. DeviceProfile answers each size, color and flag from
 * the profile id held in settings, choosing between a compact set of values and a default set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;


namespace WelreLio.Desktop
{
    /// <summary>
    /// Pointer position and button handed to PointerTracker subscribers. Handled starts out false.
    /// </summary>
    public class CanvasPointerEventArgs : EventArgs
    {
        public double X;
        public double Y;
        public int ButtonCode;
        public bool Handled;

        public CanvasPointerEventArgs(double x, double y, int buttonCode)
        {
            X = x;
            Y = y;
            ButtonCode = buttonCode;
            Handled = false;
        }
    }

    /// <summary>
    /// Adds the position of the preceding press, so a release handler can measure the drag from
    /// (StartX, StartY) to (X, Y).
    /// </summary>
    public class CanvasDragEventArgs : CanvasPointerEventArgs
    {
        public double StartX;
        public double StartY;

        public CanvasDragEventArgs(double x, double y, double startX, double startY, int buttonCode)
            : base(x, y, buttonCode)
        {
            X = x;
            Y = y;
            StartX = startX;
            StartY = startY;
        }
    }

    public static class PointerTracker
    {
        public static event EventHandler<CanvasPointerEventArgs> PointerPressed;
        public static event EventHandler<CanvasDragEventArgs> PointerReleased;

        /// <summary>
        /// Only a left press while popups are open can close popups. Every path ends by raising
        /// PointerPressed exactly once, whatever the popup handling did.
        /// </summary>
        public static void OnButtonPressed(Point position, bool isLeftButton)
        {
            if (isLeftButton)
            {
                if (Popups.IsAnyOpen)
                {
                    List<Popup> openPopups =
                        Popups.GetOpen();
                    // A menu at index 0 with a submenu or tooltip at index 1 is treated as one
                    // unit. A click outside both bounds hides both, while a click inside either
                    // falls through to the single-popup check below.
                    if (openPopups.Count >= 2)
                    {
                        Popup firstPopup = openPopups[0], 
							secondPopup = openPopups[1];
                        if (secondPopup is SubmenuPopup || secondPopup is TooltipPopup)
                            if (firstPopup is MenuPopup)
                            {
                                Rectangle bounds = firstPopup.
                                    Bounds;
                                if (!bounds.Contains(position))
                                {
                                    bounds = secondPopup.Bounds;
                                    if (!bounds.Contains(position))
                                    {
                                        firstPopup.SetVisible(false);
                                        secondPopup.SetVisible(false);
                                        RaisePressed(position);
                                        return;
                                    }
                                }
                            }
                    }

                    if (openPopups.Count > 0)
                    {
                        Popup topPopup = openPopups[0];
                        Rectangle bounds = topPopup.
							Bounds;
                        if (!bounds.Contains(position) &&
                            topPopup.ClosesOnOutsideClick)
                        {
                            // A click inside one of the popup's extra regions counts as inside:
                            // the press is raised and the popup stays open.
                            foreach (Rectangle region in topPopup.ExtraRegions)
                                if (region.Contains(position))
                                {
                                    RaisePressed(position);
                                    return;
                                }

                            // Only the top popup is hidden, and then the active view, if there is
                            // one, is refreshed.
                            topPopup.SetVisible(false);
                            if (Workspace.ActiveView != null)
                                Workspace.ActiveView.Refresh();
                        }
                    }
                }
            }

            RaisePressed(position);
        }

        public static void OnButtonReleased(Point position, bool isLeftButton)
        {
            RaiseReleased(position);
        }

        /// <summary>
        /// Stores the press position for the matching release before notifying. The sender is null
        /// and ButtonCode is 0.
        /// </summary>
        static void RaisePressed(Point position)
        {
            _pressX = position.X;
            _pressY = position.Y;
            if (PointerPressed != null)
            {
                CanvasPointerEventArgs args = new CanvasPointerEventArgs(position.X,
                    position.Y, 0);
                PointerPressed(null, args);
            }
        }

        /// <summary>
        /// Reports the stored press as the drag start, then resets it to -1. A release with no
        /// recorded press therefore reports a start of (-1, -1).
        /// </summary>
        static void RaiseReleased(Point position)
        {
            if (PointerReleased != null)
            {
                CanvasDragEventArgs args = new CanvasDragEventArgs(position.X,
                    position.Y, _pressX, _pressY, 0);
                PointerReleased(null, args);
            }

            _pressX = -1;
            _pressY = -1;
        }

        /// <summary>
        /// The right button always counts. On macOS, a left click with Control held counts as well.
        /// </summary>
        public static bool IsContextClick(ButtonEventArgs args)
        {
            if (args.Button == PointerButton.Right)
            {
                return true;
            }

            if (WelreLio.Platform.SystemInfo.IsMacOS && 
                args.Button == PointerButton.Left &&
                Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control)
                )
                return true;

            return false;
        }

        static double _pressX = -1;
        static double _pressY = -1;
    }


    /// <summary>
    /// Each Add returns a fresh GUID, even for a hash already stored. The same hash can therefore
    /// be held several times, and each copy is removed by its own id.
    /// </summary>
    public class HashRegistry
    {
        Dictionary<Guid, string> _hashes = new Dictionary<Guid, string>();

        public bool HasAny()
        {
            return _hashes.Count > 0;
        }

        /// <summary>
        /// Puts a fixed separator before every hash, in the dictionary's enumeration order. For
        /// hashes h1 and h2 the result is separator + h1 + separator + h2, and an empty registry
        /// yields an empty string.
        /// </summary>
        public string ToQueryString()
        {
            string query = "";
            foreach (string hash in _hashes.Values)
            {
                query = query + Unscramble("/\u0001\u0013", "¨2\u009D¬") + hash;
            }

            return query;
        }

        public Guid Add(string hash)
        {
            Guid id = Guid.NewGuid();
            _hashes[id] = hash;
            return id;
        }

        /// <summary>
        /// Ids that are not present are ignored.
        /// </summary>
        public void Remove(Guid id)
        {
            if (_hashes.ContainsKey(id))
            {
                _hashes.Remove(id);
            }
        }

        /// <summary>
        /// Uses the same XOR transform as EditionHelpPanel.Unscramble: the seed comes from the
        /// first four key characters, and character i is XORed with (seed + 7·i) % 255.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Scans the stored hashes linearly and matches by value, not by id.
        /// </summary>
        public bool Contains(string hash)
        {
            return _hashes.ContainsValue(hash);
        }
    }

    /// <summary>
    /// Each profile-dependent getter compares CurrentProfile with CompactProfileId and returns one
    /// of two fixed values. Any other profile id, including null, gets the default value.
    /// </summary>
    public class DeviceProfile
    {
        public const string CompactProfileId = "ACR-2020-1";
        const string ModelGA401IVC = "GA401IVC";
        const string ModelGZ301VVC = "GZ301VVC";
        const string ModelGZ301VUC = "GZ301VUC";
        const string ModelGZ301VFC = "GZ301VFC";
        const string ModelGZ301VJC = "GZ301VJC";
        const string ModelGZ301VIC = "GZ301VIC";

        static readonly string[] SupportedModels =
        {
            ModelGA401IVC, ModelGZ301VVC, ModelGZ301VUC, ModelGZ301VFC, ModelGZ301VJC, ModelGZ301VIC
        };

        /// <summary>
        /// Written by ApplyForModel. The getters below read CurrentProfile from settings, not this
        /// property.
        /// </summary>
        public static string AssignedProfile { get; set; }

        public static string CurrentProfile => AppState.Settings
            .ProfileId;

        /// <summary>
        /// Inserts a separator and the current profile id before the last extension. With profile
        /// P, "a.b.txt" becomes "a.b" + separator + P + ".txt", and a name with no dot gets a
        /// separator and P appended. With no profile set, the name comes back unchanged.
        /// </summary>
        public static string AddProfileSuffix(string fileName)
        {
            if (string.IsNullOrEmpty(CurrentProfile))
                return fileName;
            int dotIndex = fileName.LastIndexOf('.');
            if (dotIndex == -1)
                return fileName + Unscramble("ç", "ä6\u008D!^@U") + CurrentProfile;
            string baseName = fileName.Substring(0, dotIndex);
            string extension = fileName.Substring(dotIndex);
            return baseName + Unscramble("\u0081", "îÝòï\u0012\u0099/>") + CurrentProfile + extension;
        }


        public static int HeaderHeight
        {
            get
            {
                if (CurrentProfile == CompactProfileId)
                    return 23;
                return 132;
            }
        }

        /// <summary>
        /// The compact profile gets 30; every other profile reuses HeaderHeight, which is 132 for
        /// them.
        /// </summary>
        public static int ToolbarHeight
        {
            get
            {
                if (CurrentProfile == CompactProfileId)
                    return 30;
                return HeaderHeight;
            }
        }

        public static int SidebarWidth
        {
            get {
                if (CurrentProfile == CompactProfileId)
                    return 220;
                return 125;
            }
        }

        public static int ContentHeight
        {
            get {
                if (CurrentProfile == CompactProfileId)
                    return 670;
                return 165;
            }
        }

        /// <summary>
        /// Xwt color components are fractions of 1, so the default accent divides 8-bit channel
        /// values by 255. The compact profile uses white at 0.7 alpha.
        /// </summary>
        public static Color AccentColor
        {
            get
            {
                if (CurrentProfile == CompactProfileId)
                    return new Color(1, 1, 1, 0.7);
                return new Color(33 / 255d, 150 / 255d, 243 / 255d, 255 / 255d);
            }
        }

        public static Color SecondaryTextColor
        {
            get => CurrentProfile == CompactProfileId ? new Color(1, 1, 1, 0.7) : new Color(1, 1, 1, 0.7);
        }

        public static Color PrimaryTextColor
        {
            get => Colors.White;
        }

        public static string LogoImageName
        {
            get {
                if (CurrentProfile == CompactProfileId)
                    return Unscramble("Â\u0095", "");
                return Unscramble("\u0002U", "ÔüÕÌ\u0087Ö±êù]");
            }
        }

        public static int TitleFontSize
        {
            get {
                if (CurrentProfile == CompactProfileId)
                    return 24;
                return 20;
            }
        }

        public static int BodyFontSize => CurrentProfile == CompactProfileId ? 12 : 12;

        public static bool HidesMenuBar
        {
            get => CurrentProfile == CompactProfileId ? true : false;
        }

        public static bool UsesCompactLayout
        {
            get =>
                CurrentProfile == CompactProfileId ? true : false;
        }

        /// <summary>
        /// Returns -1 for every profile except the compact one, as FixedWindowHeight does.
        /// </summary>
        public static int FixedWindowWidth
        {
            get {
                if (CurrentProfile == CompactProfileId)
                    return 368;
                return -1;
            }
        }

        public static int FixedWindowHeight
        {
            get {
                if (CurrentProfile == CompactProfileId)
                    return 698;
                return -1;
            }
        }

        /// <summary>
        /// Matches the model against SupportedModels using exact, case-sensitive string equality,
        /// so a null model matches nothing. On a match it assigns the compact profile and sets
        /// FeatureFlags.ProfileLocked. Otherwise it changes nothing, and it never clears either
        /// value.
        /// </summary>
        public static void ApplyForModel(string model)
        {
            if (SupportedModels.Contains(model))
            {
                AssignedProfile = CompactProfileId;
                WelreLio.Configuration.FeatureFlags.ProfileLocked = true;
            }
        }

        static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
