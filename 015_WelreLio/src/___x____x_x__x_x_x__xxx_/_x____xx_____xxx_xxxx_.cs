/*
 * Serves as the abstract base for the application's dialogs and keeps one static list of open
 * dialogs, ordered by registration, with the last entry treated as the top one. Subclasses must
 * call the register and unregister methods themselves, because the constructor does not add the
 * dialog. Static properties query that list by the virtual blocking flags, by subclass type or by
 * what sits on top, while the dismissal helpers run the protected action or close popups from the
 * top down. Each instance records which of two focus targets had focus when it was built and
 * restores that focus after disposal.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.__xxx_xx______xx_x_x;
using WelreLio.TBlib;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;

namespace WelreLio.___x____x_x__x_x_x__xxx_ {
	public abstract class _x____xx_____xxx_xxxx_ : Dialog
	{
		/// <summary>
		/// Invoked directly by the static dismissal helpers with no null check, so subclasses that
		/// can reach those paths must set it.
		/// </summary>
		protected Action __xx_x_____x_x__x__xx_x;

		private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(DecodeString(
            "\u008C·\u0083¯\u0086\u009Ajd?\\zUF@T2g\u000281\u0011.\u0001\u001BèæËÿüÈÄÕ", ""));
		/// <summary>
		/// Shared by every instance; Add does not reject duplicates, so a dialog registered twice
		/// appears twice.
		/// </summary>
		private static readonly List<_x____xx_____xxx_xxxx_> openDialogs = new List<_x____xx_____xxx_xxxx_>();
		private bool primaryHadFocus;
        private bool secondaryHadFocus;

		private static string DecodeString(string encoded, string key)
		{
            char num = (char)((int)key[0] + (int)key[1] +
                (int)key[2] + (int)key[3]);
            char[] charArray = encoded.ToCharArray();
            for (int i = 0; i < (int)charArray.Length; i++)
                charArray[i] = (char)((int)charArray[i] ^ ((int)num + i * 7) % 255);
            return new string(charArray);
        }

		public virtual bool ShouldBlockUI => false;

		public virtual bool ShouldPreventActionItemCommands => true;

		public virtual bool ShouldBlockStageInteraction => true;

		/// <summary>
		/// False when no dialog is open; otherwise true if at least one open dialog overrides
		/// ShouldBlockUI to return true.
		/// </summary>
		public static bool ____xxxxx__x__xx_x_x__xx
        {
			get {
				if (System.Linq.Enumerable.Any(openDialogs, (_x____xx_____xxx_xxxx_ dialog) => {
					return dialog.ShouldBlockUI;
				})) {
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// If the top dialog is of the special type, only its action runs, and the method returns
		/// true. Otherwise it walks down from the top, and each closable popup is cancelled if it
		/// is cancellable, closed, and followed by a notification. Non-popup entries are skipped,
		/// and the walk stops after the first popup that is not of the continuing type. For
		/// example, with top popup P that cannot close and is not of that type, the result is
		/// false. The result is true if any popup was closed.
		/// </summary>
		internal static bool ____x_xxx_xx___xxx_x_x_() {
			if (openDialogs.Count == 0) {
                return false;
            }
			_x____xx_____xxx_xxxx_ topDialog = openDialogs[openDialogs.Count - 1];
			if (topDialog is __xxxxxx__xxxxx___x_x_xx) {
				topDialog.__xx_x_____x_x__x__xx_x();
				return true;
			}
			bool flag = false;
			for (int i = openDialogs.Count - 1; i > -1; i--) {
                if (openDialogs[i] is __xx_x___xxxxxxxx_x_x_x)
                {
                    __xx_x___xxxxxxxx_x_x_x popup = (__xx_x___xxxxxxxx_x_x_x)openDialogs[i];
                    if (popup.CanClose)
                    {
                        if (popup is CancellableDialog)
                        {
                            ((CancellableDialog)popup).Cancel();
                        }
                        popup.ClosePopup(true);
                        if (__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__ != null)
                        {
                            __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__._x_x__x___xx_xx_x__x__();
                        }
                        flag = true;
                    }
                    if (!(popup is _xx_xx_xx_x_xxx__x___x__))
                    {
                        break;
                    }
                }
            }
			return flag;
		}

		public static bool ___x__x_x_xx_x_x_x____x_ {
            get {
				if (System.Linq.Enumerable.Any(openDialogs, (_x____xx_____xxx_xxxx_ dialog) => {
					return dialog.ShouldPreventActionItemCommands;
				})) {
					return true;
				}
				return false;
			}
		}

		public static bool ___x_xxx__x_x__x__x____x => openDialogs.Count > 0;

		public static bool ____xx_xx_x___xx_x_x_x__
        {
			get {
				// True if any open dialog is not of the excluded type; false when the list is
				// empty.
				return System.Linq.Enumerable.Any(openDialogs, (_x____xx_____xxx_xxxx_ dialog) => !(dialog is _xx_xxx___xxxxx__xx____x));
			}
		}

		public static bool __xx__xx__xx_x_xx__x___ {
			get {
				return System.Linq.Enumerable.Any(openDialogs, (_x____xx_____xxx_xxxx_ dialog) => {
					return dialog.ShouldBlockStageInteraction;
				});
			}
		}

		public static bool __xxx_xxxxxxx_xxxxxxx_ {
			get {
				return System.Linq.Enumerable.Count(openDialogs, (_x____xx_____xxx_xxxx_ dialog) => dialog is _x_x_x_xx_____x_x_x_x__x) > 0;
			}
		}

		public static _x_x_xxxx_x__x___xxx_x_x ___xx_xxx_xxxxxx_x____ {
			get {
				// SingleOrDefault returns null when no dialog of this type is open and throws
				// InvalidOperationException if two are registered; the next two lookups share this
				// rule.
				return (_x_x_xxxx_x__x___xxx_x_x)System.Linq.Enumerable.SingleOrDefault(openDialogs, (_x____xx_____xxx_xxxx_ dialog) => dialog is _x_x_xxxx_x__x___xxx_x_x);
			}
		}

		public static ____x___x_x________xxx_ ____x_____x_x__x__x__x
        {
			get {
                return (____x___x_x________xxx_)System.Linq.Enumerable.SingleOrDefault(openDialogs, (_x____xx_____xxx_xxxx_ dialog) => dialog is ____x___x_x________xxx_);
			}
		}

		/// <summary>
		/// Returns a copy, so callers can enumerate it while dialogs register or unregister.
		/// </summary>
		public static List<_x____xx_____xxx_xxxx_> _x_xxx____x__xx_______xx() {
			return new List<_x____xx_____xxx_xxxx_>(openDialogs);
		}

		public static _x_xxxx__x_xx_xx______x_ ___xxxx_xx____xxx__xxx_ {
			get {
				return (_x_xxxx__x_xx_xx______x_)System.Linq.Enumerable.SingleOrDefault(openDialogs, (_x____xx_____xxx_xxxx_ dialog) => dialog is _x_xxxx__x_xx_xx______x_);
			}
		}

		public static void _xxx_xx__x____xxxx____() {
			// ToList takes a snapshot first, so an action that unregisters its dialog does not
			// invalidate the enumeration.
			foreach (_x____xx_____xxx_xxxx_ popup in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(openDialogs, (_x____xx_____xxx_xxxx_ dialog) => {
				return dialog is __xx_x___xxxxxxxx_x_x_x;
			}))) {
				((__xx_x___xxxxxxxx_x_x_x)popup).__xx_x_____x_x__x__xx_x();
			}
		}

		public static void _x___x___x____xxx_xxxx_() {
			if (___x_xxx__x_x__x__x____x) {
				System.Linq.Enumerable.ElementAt(openDialogs, openDialogs.Count - 1).__xx_x_____x_x__x__xx_x();
			}
		}

		public static bool __x______x___xxxx____x
        {
			get {
				if (!___x_xxx__x_x__x__x____x) {
					return false;
				}
				_x____xx_____xxx_xxxx_ topDialog = System.Linq.Enumerable.ElementAt(openDialogs, openDialogs.Count - 1);
				return topDialog is __xx_x___xxxxxxxx_x_x_x;
			}
		}

		public static bool _xxxx__xxxx_x_xxx_____ => __xx__xxx__x__xxxx______() != null;

        public static ITabbedWindow __xx__xxx__x__xxxx______()
        {
			if (!___x_xxx__x_x__x__x____x) {
				return null;
			}
			_x____xx_____xxx_xxxx_ topDialog = System.Linq.Enumerable.ElementAt<_x____xx_____xxx_xxxx_>(openDialogs, openDialogs.Count - 1);
			return topDialog as ITabbedWindow;
		}

		/// <summary>
		/// Collects the unbroken run of popups from the top down, top first, and stops at the first
		/// non-popup. For example, [D, P1, P2] yields [P2, P1], while [P1, D] yields an empty list.
		/// </summary>
		public static List<__xx_x___xxxxxxxx_x_x_x> _xx_x____xxxxx________xx() {
			List<__xx_x___xxxxxxxx_x_x_x> list = new List<__xx_x___xxxxxxxx_x_x_x>();
			for (int i = openDialogs.Count - 1; i > -1; i--) {
                if (!(openDialogs[i] is __xx_x___xxxxxxxx_x_x_x))
                {
                    break;
                }
                list.Add((__xx_x___xxxxxxxx_x_x_x)openDialogs[i]);
			}
			return list;
		}

		/// <summary>
		/// Captures focus state before any subclass code runs; does not add the dialog to the open
		/// list.
		/// </summary>
		protected _x____xx_____xxx_xxxx_() {
            BackgroundColor = _x__xx__xx__xxxx_xx__x_.PanelBackground;
            __xxxx_x______x_x_xxx();
		}

		/// <summary>
		/// Returns null when multiple windows are allowed. Otherwise it finds an open dialog of
		/// exactly this runtime type (a subclass does not match), presents it, and returns it, or
		/// returns null if none exists. Two open dialogs of the same type make SingleOrDefault
		/// throw.
		/// </summary>
		protected _x____xx_____xxx_xxxx_ _xxxxxx__x_xxx__xxx_xxx() {
            if (AllowMultipleWindows) {
				return null;
			}
			_x____xx_____xxx_xxxx_ existingDialog = System.Linq.Enumerable.SingleOrDefault(_x_xxx____x__xx_______xx(), (_x____xx_____xxx_xxxx_ dialog) => {
				return dialog.GetType() == base.GetType();
			});
			_x____xx_____xxx_xxxx_ dialogToPresent = existingDialog;
			if (dialogToPresent == (_x____xx_____xxx_xxxx_)null) {
				return existingDialog;
			}
			dialogToPresent.Present();
			return existingDialog;
		}

		protected virtual bool AllowMultipleWindows => false;

		protected void _x_xxxxx____xxxx_xx_xxxx() {
			openDialogs.Add(this);
		}

		/// <summary>
		/// Remove deletes only the first occurrence of a duplicated registration.
		/// </summary>
		protected void _____xx__x_x__x___x__x_() {
			if (openDialogs.Contains(this)) {
				openDialogs.Remove(this);
			}
		}

		/// <summary>
		/// Clamps the location into the screen's visible bounds. The right edge is tested first, so
		/// a dialog wider than the screen is right-aligned and can still start left of Left; the
		/// same applies vertically with Bottom. For example, with Right 1920, Width 400 and X 1700,
		/// the sum 2100 exceeds 1920, so x becomes 1520. On Windows the top limit is raised by 30.
		/// </summary>
		public void _____xx_x_x___xxxx___xxx(Screen screen) {
            double x = Location.X;
			double y = Location.Y;
			if (Location.X + Width > screen.VisibleBounds.Right) {
                x = screen.VisibleBounds.Right - Width;
			} else if (Location.X < screen.VisibleBounds.Left) {
                x = screen.VisibleBounds.Left;
            }
			double num = screen.VisibleBounds.Top;
			if (WelreLio.Common.ClientInfo.IsWindows) {
				num += 30d;
			}
			if (Location.Y + Height > screen.VisibleBounds.Bottom) {
                y = screen.VisibleBounds.Bottom - Height;
			} else if (Location.Y < num) {
                y = num;
			}
			Location = new Point(x, y);
		}

		protected void __xxxx_x______x_x_xxx() {
            // Both flags are false when the shared instance is null at construction.
            primaryHadFocus = __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__ != null && __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__.__x_xx___xx____xx_x_xx_x;
            secondaryHadFocus = __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__ != null && __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__.____x__x_xx_xx_xxx_x_x_x;
        }

		/// <summary>
		/// Exceptions from base disposal are logged, not rethrown, so focus restoration runs on
		/// both disposing paths.
		/// </summary>
		protected override void Dispose(bool disposing) {
			try {
                base.Dispose(disposing);
			} catch (Exception ex) {
				logger.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("", "\u009EU4#-kä\u0005@") + ex.Message, Array.Empty<object>()));
			}
			_xxx_x__xxxxx_xx_xx_xxxx();
		}

		/// <summary>
		/// Primary focus takes precedence over secondary, and nothing happens when neither flag is
		/// set or the shared instance is null when this is called.
		/// </summary>
		protected void _xxx_x__xxxxx_xx_xx_xxxx() {
			if (__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__ != null) {
				Application.ExecuteOnApplicationThread(delegate {
					if (primaryHadFocus) {
						__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__._xx_x____x_x_x_____xx.SetFocus();
					} else if (secondaryHadFocus) {
						__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__._xxx_xxxxx___xx_____x_x_.SetFocus();
                    }
				}, true);
			}
		}
	}
}
