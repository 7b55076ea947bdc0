/*
 * Shows one of three views as this widget's Content, each tied to the Guid in
 * _xx__xxx__x_x__x__xxx_: a ___xx__xx__x__x_xx__xx chat view, a ___xx___xx_________xxxx view built
 * from a brain object, or a __x__xx__x_xxx__x_x_x_ view built from a brain id. The switching
 * methods set isChatView and store the id, and they set _x____xx__x___xx___x__ once a view is in
 * place. The parent is cast to _x___x__x_xx__xxx_xxx to reach its tab, and the tab's tooltip,
 * title and brain status are written through Application.Invoke. RequestIndexing either passes
 * null callbacks for a brain or posts status items and registers progress callbacks for it.
 */
using System;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
	public class _xxx_xx_x_x__xxxx__x____ : Widget
	{
		private static readonly WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger Logger = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(DecodeString(">\u0019\u001D=ôìýõ\u008CíÕÄÕ±££ô£\u009A\u008E\u009F\u0093QmqYNF[SS0", "£¿Ø.æk~M°m"));

		/// <summary>
		/// Set by __x_xx__xxx___x__xx_x__x and cleared by ___xxx_xxx_xx__x_xxx____. While it is
		/// non-null, _xx_x_xx_x__xx__xx_xxxxx returns at once and __xxx__x_x_xxxxx_x___x_x targets
		/// this view instead of the chat view.
		/// </summary>
		public global::WelreLio._xxxxxxxxxx____xx_xxxxxx.___xx___xx_________xxxx ____xx_x__xx____xxxx__
		{
			get;
			private set;
		}

		/// <summary>
		/// Created on the first chat switch and reused by later ones. __x_xxxx_x___xx_xx__xx_ sets
		/// it to null, so the next chat switch builds a fresh instance and handler.
		/// </summary>
		public global::WelreLio._xxxxxxxxxx____xx_xxxxxx.___xx__xx__x__x_xx__xx __xxx__x_xx__xx__xx_xx_
		{
			get;
			private set;
		}

		/// <summary>
		/// Replaced with a new instance on each _xx_x_x__x__xxxx__x____ call and released by
		/// ___xxx_xxx_xx__x_xxx____.
		/// </summary>
		public global::WelreLio._xxxxxxxxxx____xx_xxxxxx.__x__xx__x_xxx__x_x_x_ __xx_xxxxxx__x______x
		{
			get;
			private set;
		}

		/// <summary>
		/// Becomes true whenever one of the three view switches assigns Content. No method here
		/// sets it back to false.
		/// </summary>
		public bool _x____xx__x___xx___x__
		{
			get;
			private set;
		}

		/// <summary>
		/// Adds the first four key characters into one char, so the key needs at least four
		/// characters. Each text character is XORed with that sum plus seven times its index, taken
		/// modulo 255. Because % binds tighter than ^, a sum of 300 gives a mask of 45 at index 0
		/// and 52 at index 1. XOR with the same mask undoes itself, so one call maps in either
		/// direction.
		/// </summary>
		static string DecodeString(string text, string key)
		{
			// Create a simple key based on the key string
			char keyChar = (char)(key[0] + key[1] + key[2] + key[3]);

			// XOR each character in the text with the simple key character
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (keyChar + (i * 7)) % 255);
			}

			return new string(chars);
		}

		/// <summary>
		/// Holds the id currently shown; the constructor and every view switch overwrite it.
		/// </summary>
		public System.Guid _xx__xxx__x_x__x__xxx_
		{
			get;
			private set;
		}

		/// <summary>
		/// Starts true. The chat switch sets it to true, the two other switches set it to false,
		/// and ____x_xxxx__x___x_xxxxx reports its negation.
		/// </summary>
		bool isChatView = true;

		public _xxx_xx_x_x__xxxx__x____(System.Guid brainId, bool showChat, bool activate = false)
		{
			_xx__xxx__x_x__x__xxx_ = brainId;

			BackgroundColor = _xx_xxxx__x_____xx_x__x._x_xxx_x_xxxx__x_x_x___x;

			// With showChat false, Content stays empty until one of the switching methods is
			// called.
			if (showChat)
			{
				_x__x_x_xx___x_xxx_____(brainId, activate);
			}
		}

		/// <summary>
		/// Content is detached before it is disposed, so the widget never holds a disposed child.
		/// The cast throws InvalidCastException if the content does not derive from
		/// System.ComponentModel.Component.
		/// </summary>
		void DisposeContent()
		{
			if (Content != null)
			{
				Widget oldContent = Content;
				Content = null;
				((System.ComponentModel.Component)oldContent).Dispose();
			}
		}

		/// <summary>
		/// Drops the chat view reference before switching, so a later chat switch rebuilds it. It
		/// then refreshes the tab tooltip and brain status from the new view.
		/// </summary>
		public void __x_xxxx_x___xx_xx__xx_(_x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x brain, bool activate)
		{
			DisposeContent();
			__xxx__x_xx__xx__xx_xx_ = null;
			__x_xx__xxx___x__xx_x__x(brain, null, activate);
			_x_x__x__xx____xxxxxx___();
			UpdateTabBrainStatus(brain);
			// The as cast passes null when the parent window is of another type.
			_x_xxx_xx_xx_x_x___x__x_._x__xx_xx___x_x_xx_____x(ParentWindow as __x_xx____xxx_x__xx___x);
		}

		/// <summary>
		/// Returns at once while a ___xx___xx_________xxxx view exists. Otherwise it records the
		/// id, passes it on, and calls the chat view's ___x_x__xxx___x__xxxx___ with true.
		/// </summary>
		public void _xx_x_xx_x__xx__xx_xxxxx(System.Guid brainId)
		{
			if (____xx_x__xx____xxxx__ != null) { return; }
			_xx__xxx__x_x__x__xxx_ = brainId;
			__x_xx____xxx_x__xx___x._xx________x__x_____xx_x(_xx__xxx__x_x__x__xxx_);
			__xxx__x_xx__xx__xx_xx_.___x_x__xxx___x__xxxx___(true);
		}

		/// <summary>
		/// The chat view and its handler are built only once. The handler therefore uses the brain
		/// it receives, not the brainId of this call.
		/// </summary>
		public void _x__x_x_xx___x_xxx_____(System.Guid brainId, bool activate = false)
		{
			isChatView = true;
			_xx__xxx__x_x__x__xxx_ = brainId;

			__x_xx____xxx_x__xx___x._xx________x__x_____xx_x(_xx__xxx__x_x__x__xxx_);

			DisposeContent();
			if (__xxx__x_xx__xx__xx_xx_ == null)
			{
				__xxx__x_xx__xx__xx_xx_ = new ___xx__xx__x__x_xx__xx(this);

				__xxx__x_xx__xx__xx_xx_.__xx_xxxxx__x_xx___xx_x = new Action<WelreLio._x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x>((brain) =>
				{
					// A Closed brain that the check on the next line accepts only gets a status
					// message posted; the command below is skipped for it.
					if (brain.__x___x____x__x___xxx__x == _x_x___x_xx_xx_xx______x._xx_____xx__x_____x_x_.Closed)
					{
						if (__x_x_xx____x____xx_x_x._x___x_x__xxx_x_x_x_._x___x____xx___xxxx__(brain))
						{
							__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("³c~gzEL\u001EuL$%=\u0013\u0012*\n\u001F\u0013ãÙ÷íÒÎËÃÙ§",
								"îªB#\u001D3úÔ"), 0, false),
											____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("^,", "\u000BßW\u009Blð"), 1, false));

							return;
						}
					}


					// The brain sits in this static slot only while the command is dispatched and
					// is cleared right after. The modifier tested is Command when
					// UseSolidControlBackgrounds is set and Control otherwise, and that test picks
					// which command type is sent.
					___xx_____x_x_xx__xx____.__x__xx____xx_x_xx_x____ = brain;
					if (Keyboard.CurrentModifiers.HasFlag(global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? ModifierKeys.Command : ModifierKeys.Control))
					{
						_x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<____x_x__x______________._xxx_x_x_xx__xxx_______>()._x____xx_xx__x__xxxxx(new ___xx__x__xxx_xx_xx___xx(_xxx_xx__xx_x__x_xx__x.___x___x_xxxx__x____xx));
					}
					else
					{
						_x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<____x_x__x______________._xx_xx_x___x_xx__x____x>()._x____xx_xx__x__xxxxx(new ___xx__x__xxx_xx_xx___xx(_xxx_xx__xx_x__x_xx__x.___x___x_xxxx__x____xx));

					}
					___xx_____x_x_xx__xx____.__x__xx____xx_x_xx_x____ = null;
				});
			}

			__xxx__x_xx__xx__xx_xx_.___x_x__xxx___x__xxxx___(activate);
			Content = __xxx__x_xx__xx__xx_xx_;

			_x____xx__x___xx___x__ = true;

			// Releases any other view left from an earlier switch, after DisposeContent has
			// already taken it off the widget.
			___xxx_xxx_xx__x_xxx____();

			// The tab title is set on the UI thread; the cast needs Parent to be a
			// _x___x__x_xx__xxx_xxx.
			Application.Invoke(() =>
				{
					((_x___x__x_xx__xxx_xxx)Parent)._x__xx_xx_x____x_x_x_x__._x__xxx_xx__xx_x_xxx_xx = ____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("\u0005<45\r&\u0018\u000B\u000B¨ÏæúËÇÃ", "o\u000CA\u008A«Ì\u0089ÆÁØG*l"), 0, false);
				}, true);

			// Passing null clears the tab's brain status while chat is shown.
			UpdateTabBrainStatus(null);
		}

		/// <summary>
		/// Prefers the ___xx___xx_________xxxx view and falls back to the chat view. With neither
		/// view present it does nothing.
		/// </summary>
		public void __xxx__x_x_xxxxx_x___x_x()
		{
			if (____xx_x__xx____xxxx__ != null)
			{
				____xx_x__xx____xxxx__._x__x____xxxx_x__x__x_x_.___x__xxx_x_x_x__xxxx();
			}
			else if (__xxx__x_xx__xx__xx_xx_ != null)
			{
				__xxx__x_xx__xx__xx_xx_._xx_xxx____x_xxx_xx__xxx.___x__xxx_x_x_x__xxxx();
			}
		}

		public void _xx_x_x__x__xxxx__x____(System.Guid brainId)
		{
			isChatView = false;
			_xx__xxx__x_x__x__xxx_ = brainId;
			// A new view is built on each call, and RequestIndexing with false passes null
			// callbacks for its brain.
			__xx_xxxxxx__x______x = new __x__xx__x_xxx__x_x_x_(brainId);
			Content = __xx_xxxxxx__x______x;

			_x____xx__x___xx___x__ = true;

			RequestIndexing(__xx_xxxxxx__x______x._x_xxxxx__xxxx_xx_x_x._x__x__xx__x___x____x_xx.____x_x____x____x____x_x, false);
		}

		public void __x_xx__xxx___x__xx_x__x(_x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x brain,
			_x_x___x_xx_xx_xx______x.__xx__x___xxxx__xx__x_._xx_x___x___xx_x_xxx_xxx options = null, bool activate = false)
		{
			isChatView = false;
			// A zero width or height gives the first layout. Otherwise 1000x700 gives
			// _x_______xx_xx_x_xxx, because 800 > 700, and 1000x900 gives _x_________xx_x_xx.
			_xxxx____x_____xx___xx_.__x__x_xxxx_x_xxxxxxxxx layout = Size.Width == 0 || Size.Height == 0
				? _xxxx____x_____xx___xx_.__x__x_xxxx_x_xxxxxxxxx._x_xx_xxxx__xx_x_xxx_x
				: (Size.Width * 0.8 > Size.Height
							? _xxxx____x_____xx___xx_.__x__x_xxxx_x_xxxxxxxxx._x_______xx_xx_x_xxx : _xxxx____x_____xx___xx_.__x__x_xxxx_x_xxxxxxxxx._x_________xx_x_xx);

			// The call runs for its effects only; the Count it returns is discarded.
			_ = __x_xx____xxx_x__xx___x._xxx_x_x_x___x_x_x_xxx(brain._xxx_xx_x_xxx__xx___x_).Count;

			// The next two assignments wire the view's name and status events to UpdateTabName and
			// UpdateTabBrainStatus.
			____xx_x__xx____xxxx__ = new ___xx___xx_________xxxx(brain, _xx__xxx__x_x__x__xxx_, options, layout);

			((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)____xx_x__xx____xxxx__.______x_x__xx__xxx_xxxx_)._x_xx_xx_x_xxx_____xxx_x =
				new _x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx.UpdateTabNameHandler(UpdateTabName);

			((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)____xx_x__xx____xxxx__.______x_x__xx__xxx_xxxx_).__xx_x_xx_xxx_x__xx_____ =
				new _x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx.UpdateTabBrainStatusHandler(UpdateTabBrainStatus);

			Content = ____xx_x__xx____xxxx__;
			____xx_x__xx____xxxx__._x_____xx___x_x_xx(activate);

			// The flag is set only when the service for _x____x_x__xxxx_x_x_ returns true for the
			// current id.
			if (__x_x_xx____x____xx_x_x._x_xxxxxx_x__x___xxx_xxx.__xxx_x____xxxxxx__x_xxx<_x_x___x_xx_xx_xx______x._x____x_x__xxxx_x_x_>().
				_x______xx_x__x_xx_x_xxx(_xx__xxx__x_x__x__xxx_))
			{
				____xx_x__xx____xxxx__._x__xx_xxx___x___xx_x_ = true;
			}

			_x____xx__x___xx___x__ = true;

			RequestIndexing(brain, true);
		}

		/// <summary>
		/// With start false, it passes four null callbacks for the brain. With start true, it posts
		/// a Working item and registers four callbacks: the first re-posts the item, the second
		/// marks it Finished and posts a Notice built from three values, the third reports
		/// progress, and the fourth marks it Finished, logs the error and posts a Notice. Both
		/// paths end by handing the brain to _xx___xxxxxxxx__xxxx_ when that is non-null.
		/// </summary>
		void RequestIndexing(_x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x brain, bool start)
		{
			____xx__x__x__x__x._x_xx___x_x_xx__xx__x__ statusService;
			____xx__x__x__x__x._xx__xxx__x__x_x____x__x statusItem;
			long brainSize;
			string brainName;
			System.Guid primaryId = brain.__x_______xxx__x_x___x_;
			System.Guid brainId = brain._xxx_xx_x_xxx__xx___x_;

			if (!start)
			{
				__x_x_xx____x____xx_x_x._x_x__xxxx_x_______x_xx.____x___xxxx____xx__xx_(primaryId,
					brainId,
					null,
					null,
					null,
					null);
			}
			else
			{
				brainSize = _xxxx_x_xx__xxx_xx__xx_x.__xxxxxxx__xx_x___x_xx__._xx___x_x_x__x_x_xx__x_(brain);
				brainName = brain._xx__x_xx___x_x;
				statusService = __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x;
				statusItem = ____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x_xxxxxx_xx__x___x_xx_(string.Format(____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("", ""), 0, false), brainName), brainId, primaryId,
						____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Working, ____xx__x__x__x__x._xxxx_____x_x_x_xxxx_xxx.User);

				__x_x_xx____x____xx_x_x._x_x__xxxx_x_______x_xx.____x___xxxx____xx__xx_(primaryId,
												brainId,
												(id =>
												{
													statusService.___x__x__xxxx_xxxx___x_(statusItem);
												}),
												((id, first, second, third) =>
												{
													statusItem.___x_xx_xx___x_xx____x_ = ____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Finished;
													statusService.___x__x__xxxx_xxxx___x_(statusItem);
													string message = string.Format(____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("", "Ï\u008A!Ñ\rû|J\nö"), 0, false), first, second, third);
													__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x_xxxxxx_xx__x___x_xx_(message, brainId, primaryId,
														____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Notice, ____xx__x__x__x__x._xxxx_____x_x_x_xxxx_xxx.None));
												}),
												((id, first, second, third) =>
												{
													// Turns the three counts into a percentage of
													// brainSize. For example, 200 + 150 + 150 of 2000
													// gives 25.00.
													double value = (first + second + third) * 100d / brainSize;
													Logger._xx_xxx_xxx__x__xx____x(_xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("çÛØ¦²ñ¨\u00AD\u0089\u008A\u0086\u009Epy+8]TL]Ub", "×õ\u008ERç") + brainId + DecodeString("'0",
										"\u001BÑ¶evÔ9") + first +
										DecodeString("", "ù\u0018ãÍ©¥0l\u0001") + second + DecodeString("§âüòÈÙ\u009D\u0098", "²ÅhnÓùo") + third + DecodeString("¬\nRZ", "\nPõPúöú") + value.ToString("N2") + DecodeString("\u009D\u0096", "\u008Fô")), 186);
													// The cap keeps the progress shown during Working at
													// 99 or below, even when the counts exceed
													// brainSize.
													statusItem.__xxxx_xxxxxx_x__xxxx_x = (int)Math.Min(value, 99d);
													__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(
																	statusItem);
												}),
												((id, error) =>
												{
													statusItem.___x_xx_xx___x_xx____x_ = ____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Finished;
													statusService.___x__x__xxxx_xxxx___x_(statusItem);

													Logger._xxxx________x_x_xxxxxx_(_xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("qDPRP@`aEUP@Qaa`F@CD`@aQ`³\u0092", "3jü¦s#") + error + DecodeString("Á", "ÉyÔ±Ê")), 192);

													string s = string.Format(____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("", ""), 0, false), brainName);
													__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x_xxxxxx_xx__x___x_xx_(s, brainId, primaryId,
														____xx__x__x__x__x._xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Notice, ____xx__x__x__x__x._xxxx_____x_x_x_xxxx_xxx.None));
												}));
			}

			__x_x_xx____x____xx_x_x._xx___xxxxxxxx__xxxx_?._x_x_______x______x____(brain);
		}

		/// <summary>
		/// Does nothing without a ___xx___xx_________xxxx view. When _____x_xx____xx_xx_xx_x is
		/// set, the tab text comes from the think tooltip alone and the widget tooltip gets the
		/// view's name. Otherwise the two texts are joined with the DecodeString result between
		/// them.
		/// </summary>
		public void _x_x__x__xx____xxxxxx___()
		{
			if (____xx_x__xx____xxxx__ == null) return;

			var browserView = ____xx_x__xx____xxxx__.______x_x__xx__xxx_xxxx_;
			var tab = ((_x___x__x_xx__xxx_xxx)Parent)._x__xx_xx_x____x_x_x_x__;

			string sTooltip = browserView.__x____x__xx_x_xx_xx__x._xx__x_xx___x_x;

			var thinkToolTip = browserView._x_x_x_xx_xx__xx___x_x_;
			if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._____x_xx____xx_xx_xx_x)
			{
				sTooltip = thinkToolTip.____xxxx____xx___x_xxx_x;
				((Widget)tab).TooltipText = browserView.__x____x__xx_x_xx_xx__x._xx__x_xx___x_x;
			}
			else
			{
				sTooltip += DecodeString("á", "\u0018ðê÷V\u008DøÒ") + thinkToolTip.____xxxx____xx___x_xxx_x;
			}
			tab._x__xxx_xx__xx_x_xxx_xx = sTooltip;
		}

		void UpdateTabName(string name)
		{
			// The name is stored and the tooltip rebuilt on the UI thread; the static call after
			// this block is not part of that posted action.
			Application.Invoke(() =>
			{
				((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)____xx_x__xx____xxxx__.______x_x__xx__xxx_xxxx_).
					__x____x__xx_x_xx_xx__x._xx__x_xx___x_x = name;
				_x_x__x__xx____xxxxxx___();
			}, true);

			_xx___x_____x_x__x__.__x__xxxxxxxx__x_x___x();
		}

		/// <summary>
		/// Posts the brain, or null, to the parent's tab on the UI thread.
		/// </summary>
		void UpdateTabBrainStatus(_x_x___x_xx_xx_xx______x.___x__x_x_xx__x___x brain)
		{
			Application.Invoke(() =>
			{
				((_x___x__x_xx__xxx_xxx)Parent)._x__xx_xx_x____x_x_x_x__.___x_xx__xxx__xx_x_xxxx = brain;
			}, true);
		}

		/// <summary>
		/// Releases both non-chat views and leaves the chat view alone. Each view is first passed
		/// to _xx_xx_xx___xx__xx_xxxxx when that service is present, then shut down, and then its
		/// reference is cleared.
		/// </summary>
		public void ___xxx_xxx_xx__x_xxx____()
		{
			// dispose any existing view.
			if (____xx_x__xx____xxxx__ != null)
			{
				__x_x_xx____x____xx_x_x._xx___xxxxxxxx__xxxx_?._xx_xx_xx___xx__xx_xxxxx(((_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)____xx_x__xx____xxxx__.______x_x__xx__xxx_xxxx_).__x____x__xx_x_xx_xx__x);
				____xx_x__xx____xxxx__._x_xx______xxx____x_xx();
				____xx_x__xx____xxxx__ = null;
			}
			if (__xx_xxxxxx__x______x != null)
			{
				__x_x_xx____x____xx_x_x._xx___xxxxxxxx__xxxx_?._xx_xx_xx___xx__xx_xxxxx(__xx_xxxxxx__x______x._x_xxxxx__xxxx_xx_x_x._x__x__xx__x___x____x_xx.____x_x____x____x____x_x);
				__xx_xxxxxx__x______x.__x_x_x__x_xxx_x_xxx_x__();
				__xx_xxxxxx__x______x = null;
			}
		}

		/// <summary>
		/// True while either of the two non-chat views was the last one switched to.
		/// </summary>
		public bool ____x_xxxx__x___x_xxxxx
		{
			get
			{
				return !isChatView;
			}
		}
	}
}
