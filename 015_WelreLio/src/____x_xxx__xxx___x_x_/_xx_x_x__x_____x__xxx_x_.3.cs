/*
 * Builds and drives a list of thought rows inside a VBox. One method rebuilds the rows from a list
 * of thoughts and attaches a click handler that selects, opens or activates a thought; failures
 * are reported as warning notifications. Other methods first fetch the rest of the paged thought
 * list and then act on every thought in it: selection, a confirmed bulk action on forgotten
 * thoughts, and another bulk call. A method sets a date range ending at the next midnight. A
 * nested borderless window sizes itself to its content and places itself near an anchor. The row
 * dictionary keyed by index, the current-row field and the loaded thought list are state shared
 * across these methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio;
using WelreLio.SkiaCommon;
using WelreLio.Core.DataExchange.Converters;
using CalsaVia;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;

namespace WelreLio.____x_xxx__xxx___x_x_
{
	public partial class _xx_x_x__x_____x__xxx_x_ : VBox
	{
		/// <summary>
		/// The old rows are cleared first. Each old row's image is disposed before the dictionary
		/// is emptied, because clearing drops the last references held here. The current-row field
		/// is reset, since that row belonged to the discarded set. Then one row is built per
		/// thought, in list order, with a running index that is both the row's property and its
		/// dictionary key.
		/// </summary>
		public void _x__xx_x_x__x_x___x____(List<_xxxx_____xx____xxx> thoughts)
		{
			foreach (var existingRow in _x_xxxxxxx_x______xx_x_.Values)
			{
				if (existingRow.__x____xx__x__xxxxx_xxx_ != null)
				{
					existingRow.__x____xx__x__xxxxx_xxx_.Dispose();
					// Nulling the image right after disposal keeps later null checks from touching
					// a disposed object.
					existingRow.__x____xx__x__xxxxx_xxx_ = null;
				}
			}


			_x_xxxxxxx_x______xx_x_.Clear();

			_xx__xxx____xxx_xxxxxx__ = null;

			int index = 0;

			foreach (_xxxx_____xx____xxx thought in thoughts)
			{
				var row = new _x____xxx_____xxx_xxxx(____x_xxxxx______x___xx._x_xxx_x__x__x__x___x_xx, true, ___xxx_x_x___x_x_____.__xxxx_x_x_xx_xx_x_xx_x,
					thought, false, 0)
				{
					_x_xx_x___x_xxx__x_xx_x = ____x_xx_xxxxxxxxxx___x_,
					BackgroundColor = __xxxxx_xx__x_x_x___xx,
					__xx_x_xx__x_x_x___x___x = _xx__x_xxxx__x_______,
					__x_xxx_x___xx_x_xx__x_ = thought.___x__xx____xxxxx_xxxx,
					HeightRequest = 20,
					_x___xx_x_xx_xx____xxxxx = index,
					____x____xx_xxx_x_xx___ = _xxxx_xxx___x_xxxxxx__xx,
					_xxx_x_____x_x_x__xx__x = _________xxxx_x__xxxx___
				};

				// A forgotten thought's accent color is read into a local, its alpha is set to
				// 0.5, and the color is assigned back to the row.
				if (thought.ForgottenDateTime.HasValue)
				{
					var accentColor = row._x_xx_x___x_xxx__x_xx_x;
					accentColor.Alpha = 0.5;
					row._x_xx_x___x_xxx__x_xx_x = accentColor;
				}

				// Only thoughts with a non-empty icon string get an image. The iconic kind loads
				// by key. Other strings go through the size-limited loader when the predicate
				// accepts them, and otherwise through the direct call with size 12. Failures in
				// the first two paths are logged, and the row is added without an image.
				if (!string.IsNullOrEmpty(thought._x__xxx_xxx_x_xxxx___x_._x__xxxxx___xx_x_xx_xxx_))
				{
					if (thought._x__xxx_xxx_x_xxxx___x_.___x______xx__x_x___xx_x == _x_xx_x_xxxxx__xx_x_x_x.Iconic)
					{
						try
						{
							// The prefix check decides whether the key is resolved against the
							// assembly that defines the thought type.
							if (thought._x__xxx_xxx_x_xxxx___x_._x__xxxxx___xx_x_xx_xxx_.StartsWith(WelreLio.IxlerioApp.___x____x(WelreLio.IxlerioApp.Lib.Symbols.DaliCamera)))
							{
								row.__x____xx__x__xxxxx_xxx_ = ___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_._x____x_x__xxx_x_xx__x_x(typeof(_xxxx_____xx____xxx).Assembly,
									thought._x__xxx_xxx_x_xxxx___x_._x__xxxxx___xx_x_xx_xxx_).WithBoxSize(12);
							}
							else
							{
								row.__x____xx__x__xxxxx_xxx_ = ___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_._x____x_x__xxx_x_xx__x_x(thought._x__xxx_xxx_x_xxxx___x_._x__xxxxx___xx_x_xx_xxx_).WithBoxSize(12);
							}

						}
						catch (Exception ex)
						{
							Logger.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(WelreLio.IxlerioApp.___x____x("4aZ`XCDOS YC=-'7\n:*4<("), ((_xx___x_xxx_______x_x__)thought).Id, thought.Name, thought._x__xxx_xxx_x_xxxx___x_._x__xxxxx___xx_x_xx_xxx_, ex));
						}
					}
					else
					{
						if (_xx__x_x__xx_x_____x_x_.__xx__xxxxx__xx__xxxx__(thought._x__xxx_xxx_x_xxxx___x_._x__xxxxx___xx_x_xx_xxx_))
						{
							try
							{
								row.__x____xx__x__xxxxx_xxx_ =
									___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_.______xx_x_xxx__x_x__xx(
										thought._x__xxx_xxx_x_xxxx___x_._x__xxxxx___xx_x_xx_xxx_, 200000).WithBoxSize(12);
							}
							catch (Exception ex)
							{
								Logger.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(WelreLio.IxlerioApp.___x____x("VaKY3XYgBBc;9,:)d0oC9F.&p$"), ((_xx___x_xxx_______x_x__)thought).Id, thought.Name, thought._x__xxx_xxx_x_xxxx___x_._x__xxxxx___xx_x_xx_xxx_, ex));
							}
						}
						else
							row.__x____xx__x__xxxxx_xxx_ = ___xx__x_x__x_______x._x_x__x_xx_____xxxxxx_.__x___xxx__xx__x_x__xxx(thought._x__xxx_xxx_x_xxxx___x_._x__xxxxx___xx_x_xx_xxx_, 12);
					}
				}

				// These explicit colors are applied after the forgotten-thought alpha step. A set
				// value therefore replaces the half-transparent accent entirely.
				if (thought._xx_x__x_____x__x_ != null)
                {
					row._x_xx_x___x_xxx__x_xx_x = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x(thought._xx_x__x_____x__x_.Value);
				}


				if (thought.__xx_x____x__x_x____xxxx != null)
				{
					row.__xx_x_xx__x_x_x___x___x = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x(thought.__xx_x____x__x_x____xxxx.Value);
				}


				// Alternate clicks pass only the thought id. Command or Control clicks pass the
				// thought object to a different call. A plain click goes on to select and activate
				// the row.
				row._________x______xxx = (clickedRow, position, alternate) =>
				{
					if (alternate)
						___x_x__x_x_xxxx___x_xx_.__x__xx_x__x______x_xx(clickedRow.___x_xxx_x_x_x__x_x__x_x.Id);
					else if (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
					{
						__xx__xxx______x___x_x__._xx_xxxxx___xxx_xxxx__(clickedRow.___x_xxx_x_x_x__x_x__x_x);
					}
					else
					{
						// The clicked row is flagged first and the previously stored row is
						// unflagged. Through this path at most one row keeps the flag.
						clickedRow._x_xx___xxx_xxxxx_x_x_x = true;

						if (_xx__xxx____xxx_xxxxxx__ != null)
						{
							_xx__xxx____xxx_xxxxxx__._x_xx___xxx_xxxxx_x_x_x = false;
						}
						_xx__xxx____xxx_xxxxxx__ = (_x____xxx_____xxx_xxxx)clickedRow;

						// For a forgotten thought, the call with true runs first. The follow-up on
						// the optional member runs only when that member is present.
						if (((_xxxx_____xx____xxx)clickedRow.___x_xxx_x_x_x__x_x__x_x).ForgottenDateTime != null)
						{
							__xx__xxx______x___x_x__.____x_xxxx_xx_x__x_xxx_(true);
							if (__xx__xxx______x___x_x__._x___x_xx_x_xxxxxx____ != null)
							{
								__xx__xxx______x___x_x__._x___x_xx_x_xxxxxx____.__xxx__xx_xxxx______xxx();
							}
						}

						// The response is cast and checked before activation. A successful check
						// activates by id. If activation throws the caught exception type, one
						// warning is shown. A failed check shows a different warning.
						if (!((WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.ResponseBase<
								WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._x_x____x__xxxxx_xx___x_>)__xx__xxx______x___x_x__._xx_xxxx_xx__x__x_xx_xx_(clickedRow.___x_xxx_x_x_x__x_x__x_x.Id)).Failed())
						{
							try
							{
								__xx__xxx______x___x_x__.__xxx_x__x___x__xxx_xx__(clickedRow.___x_xxx_x_x_x__x_x__x_x.Id, true, null);
							}
							catch (_xxx_xx___x_xxxx__xx_x__)
							{
								______x______xx_x_____xx modification = ______x______xx_x_____xx.__x_x__x______x_x_xxxxxx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(WelreLio.IxlerioApp.___x____x(WelreLio.IxlerioApp.Lib.Symbols.IceScreen), 0, false),
									__xx__xxx______x___x_x__.____x_xx___xx_xxx_xxxx_, ______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.Warning, ___xxxx_xxx__x_xxx_x_xx.None);
								___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__x__xx___xx______xx_x(modification);
							}
						}
						else
						{
							______x______xx_x_____xx modification = ______x______xx_x_____xx.__x_x__x______x_x_xxxxxx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(WelreLio.IxlerioApp.___x____x(WelreLio.IxlerioApp.Lib.Symbols.MoonBeden), 0, false),
								__xx__xxx______x___x_x__.____x_xx___xx_xxx_xxxx_, ______x______xx_x_____xx._x_x_xx_xx___x_x_x___xxx.Warning, ___xxxx_xxx__x_xxx_x_xx.None);
							___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__x__xx___xx______xx_x(modification);
						}
					}

				};

				_x_xxxxxxx_x______xx_x_.Add(index, row);

				_xx__xx__xxxxx_xx_xx_x.PackStart(row);

				index++;
			}
		}

		/// <summary>
		/// Only the missing tail is fetched, starting at the loaded count. For example, 40 loaded
		/// out of 100 requests offset 40 and count 60, and the returned page is appended. When the
		/// count already reaches the total, nothing is fetched.
		/// </summary>
		private void LoadRemainingThoughts()
		{
			if (_x_x_x_x_xx_____xxxxx_x.Count < _xxx_xxx_____xxx__x__x_)
			{
				var page = __xx__xxx______x___x_x__.__xxx__x___xxxx__x(___xx_x__x___xx__x__x_xx, _x_x_x_x_xx_____xxxxx_x.Count,
					_xxx_xxx_____xxx__x__x_ - _x_x_x_x_xx_____xxxxx_x.Count);

				_x_x_x_x_xx_____xxxxx_x.AddRange(page.Thoughts);
			}
		}

		/// <summary>
		/// An empty or missing list returns before any fetch. Otherwise every id, including freshly
		/// fetched ones, is passed along with the inverted flag.
		/// </summary>
		public void _x__x_xx_x_xx___xx__x_x(bool select)
		{
			if (_x_x_x_x_xx_____xxxxx_x == null || _x_x_x_x_xx_____xxxxx_x.Count == 0)
				return;


			LoadRemainingThoughts();

			var thoughtIds = _x_x_x_x_xx_____xxxxx_x.Select(thought => ((_xx___x_xxx_______x_x__)thought).Id).ToList();

			__xx__xxx______x___x_x__.___x__x_x__x_x_x_x__x_._x___x__xxxxxx______xx(thoughtIds, !select, false);
		}

		public void _xx__x___x_xxx_x__x_____()
		{
			if (_x_x_x_x_xx_____xxxxx_x != null && _x_x_x_x_xx_____xxxxx_x.Count > 0)
			{
				LoadRemainingThoughts();

				// Ids are taken from thoughts marked forgotten in the local list. They are then
				// checked against a fresh query, and any id no longer forgotten is removed, so the
				// count shown in the prompt reflects the current state.
				var thoughtIds = _x_x_x_x_xx_____xxxxx_x.Where(thought => thought.ForgottenDateTime != null).Select(thought => ((_xx___x_xxx_______x_x__)thought).Id).ToList();

				foreach (var currentThought in __xx__xxx______x___x_x__.__x____x__x___x___xx___(thoughtIds, true).Thoughts)
				{
					if (currentThought.ForgottenDateTime == null)
						thoughtIds.Remove(((_xx___x_xxx_______x_x__)currentThought).Id);
				}


				// The bulk call and the refresh run only when the returned button text equals the
				// matching option text. Any other choice leaves everything unchanged.
				if (___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_______xx_x_x___x_(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(WelreLio.IxlerioApp.___x____x(WelreLio.IxlerioApp.Lib.Symbols.DaliFire), 0, false),
					WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(WelreLio.IxlerioApp.___x____x("\u0018\u001C#sqwkxw9,<!#\u0017\u0019\u00065}?|.s+I"),
						thoughtIds.Count.ToString(_xxx____x_____x_x____x("o\u0018", ""))),
					new string[]
					{
						WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xxx____x_____x_x____x("ÊúâéËÅ\u009Cö\u008B", "\u00A0\u0090Ú|¥4@§"), 0, false),
						WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xxx____x_____x_x____x("°\u008Cu|`x3gJ\\Z%+", "oÒ7y>\u0004uóe@"), 0, false)
					})
					== WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(_xxx____x_____x_x____x("¨\u0084\u008Cth`;Sh", "ÛC:\u0091"), 0, false))
				{
					__xx__xxx______x___x_x__._x_x_xxxxx_xxx____x_xx__(thoughtIds);
					__x__x___x____x____x__x(null, null);
				}



			}
		}

		public void _xxxx_xx_____x_xx_()
		{
			if (_x_x_x_x_xx_____xxxxx_x != null && _x_x_x_x_xx_____xxxxx_x.Count > 0)
			{
				// The remaining thoughts are loaded first so the call receives every id, not just
				// the first page.
				LoadRemainingThoughts();
            
				var thoughtIds = _x_x_x_x_xx_____xxxxx_x.Select(thought => ((_xx___x_xxx_______x_x__)thought).Id).ToList();

				__xx__xxx______x___x_x__.____x_xx_x_____xxx__x_xx(thoughtIds);
			}
		}

		#region Private Members

		private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Logger =
			WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(WelreLio.IxlerioApp.___x____x(WelreLio.IxlerioApp.Lib.Symbols.BugZap));


		private static readonly int DefaultListWidth = 252;

		#endregion

		/// <summary>
		/// Does nothing without a target. The start is now minus the given days. The end is now if
		/// the time is exactly midnight, and otherwise the next midnight. For example, days 7 at
		/// 14:30 gives a start seven days earlier at 14:30 and an end at 00:00 tomorrow.
		/// </summary>
		public void _xx_xx____xxxx__x_x__x_x(int days)
		{
			if (______x_x_xx__xx_xx_xx_x == null)
				return;

			___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__._x__xx___x_xxx_x_x__();

			var startDate = DateTime.Now.AddDays(days * -1);

			var now = DateTime.Now;

			______x_x_xx__xx_xx_xx_x._xxxx__x____xx___xxx_xx.___x_xx__x__x__x_x_x____ = startDate;

			______x_x_xx__xx_xx_xx_x._x____x_x_xx______xxx___.___x_xx__x__x__x_x_x____ = now.Date == now
				? now
				: (now + TimeSpan.FromDays(1)).Date;
		}

		#region Nested type: ___x_xx___x______xxxx_x_

		/// <summary>
		/// A borderless, fixed-size window with no taskbar entry. Its content VBox sits inside a
		/// scroll view that scrolls vertically only when enabled.
		/// </summary>
		private class ___x_xx___x______xxxx_x_ : __xx__x___xxxx__xxx_x_xx
		{
			public VBox _xx____x_x__xx_xxxxx_xx;

			const int FrameMargin = 1;

			public ___x_xx___x______xxxx_x_(Widget parent, bool scrollable)
 : base(parent)
			{
				// Bounds start empty. Real placement happens only when the window is shown near an
				// anchor.
				ScreenBounds = new Rectangle(0, 0, 0, 0);

				_xx____x_x__xx_xxxxx_xx = new VBox();

				var scrolView = new __x_x_xxxxx_xx_xxxx();
				scrolView.VerticalScrollPolicy = scrollable ? ScrollPolicy.Automatic : ScrollPolicy.Never;
				scrolView.HorizontalScrollPolicy = ScrollPolicy.Never;
				scrolView.Content = _xx____x_x__xx_xxxxx_xx;
				scrolView.Margin = 1;
				scrolView.BackgroundColor = ___xx_xx_____x_x__x_x.________xx_xxxxxxx_x_xx;

				ShowInTaskbar = false;
				Decorated = false;
				Resizable = false;
				Padding = 0;

				var mainLayout = new VBox();

				mainLayout.BackgroundColor = ___xx_xx_____x_x__x_x.___xxxx_x__x_____x_xx_;

				mainLayout.PackStart(scrolView, true);

				Content = mainLayout;
			}

			/// <summary>
			/// The height request is reset to -1 so the preferred size is measured from the current
			/// content. The added 2 covers the scroll view's margin of 1 at the top and bottom.
			/// </summary>
			public void __xx__xxx__xx__xxxx___xx(Rectangle anchorBounds, Screen screen)
			{
				_xx____x_x__xx_xxxxx_xx.HeightRequest = -1;

				var contentHeight = _xx____x_x__xx_xxxxx_xx.Surface.GetPreferredSize(false).Height + 2;


				// The width comes from the outer class's static field. The computed bounds are
				// applied before Show.
				var bounds = __xx__x___xxxx__xxx_x_xx.___x_x_x__x_xx_xxxx_x_(anchorBounds, contentHeight,
					_xx_x_x__x_____x__xxx_x_._____x__xx_xxxx_______x_, screen, false);

				ScreenBounds = bounds;
				
				Show();


				// dang under cocoa gtk# buggy setting it... bugfix
				if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x)
					ScreenBounds = bounds;
			}
		}

		#endregion

		#region Nested type: _xx_xx_x_xxxxx__x_x_

		private partial class _xx_xx_x_xxxxx__x_x_ : _xx_x_x__x_____x__xxx_x_.___x_xx___x______xxxx_x_
		{
			public SelectThoughtType __xxxxxx____xx__xxx_x_x_;

			public SelectLinkType __xxx___xxx__xx____x_xxx;

			private List<Guid> _x____x__x_xxxx__xxx_xx_;
		}

		#endregion
	}
}
