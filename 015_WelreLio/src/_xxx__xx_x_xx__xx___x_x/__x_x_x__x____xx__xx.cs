/*
 * Holds one view at a time as its Content and swaps between a journal view, a workspace view and a
 * query view, keeping the parent tab header's name and status in step. The journal view is built
 * once and reused until a query is shown. Query and workspace views are built anew on each show
 * and released by ___xxx__x___x_xx__xxxx_x. The workspace id property and _showsJournal record
 * what is shown. Tab header updates cast Parent to __x_xx___xx_x__xxx_xxx__, so the widget must
 * sit in that type before they run. Text passes through DecodeString before reaching
 * Localization.GetText.
 */
using System;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	///////////////////////////////////////////////////////////////////////////////////////////////
	public class __x_x_x__x____xx__xx : Widget
	{
		/// <summary>
		/// Query view set by _x_x____xx_x___xxxx__xx_ and nulled by ___xxx__x___x_xx__xxxx_x; while
		/// it is non-null, _xxx__xxxxxx__xxx__x_xx does nothing.
		/// </summary>
		public _x___xx__xxxx_xxxx_x___x __xxx__x__xxxx_x__xx_x
		{
			get;
			private set;
		}
		/// <summary>
		/// Journal view, created lazily by _____x__xxxxxx_xx_x_xx__ and reused on later journal
		/// shows; _xxxxxxx_xxx____xxxxx___ nulls it so the next journal show builds a new one.
		/// </summary>
		public _x_xxx__x_xx_xx__x_xxxx ____x__xxxx____x___x_xx_
		{
			get;
			private set;
		}
		/// <summary>
		/// Workspace view, replaced by each _xxx_x____x__xx_x_xxx_xx call and released by
		/// ___xxx__x___x_xx__xxxx_x.
		/// </summary>
		public _xx_x__xx_xx_xxxx _x__x_xx__xx_x____xxxx_
		{
			get;
			private set;
		}
		/// <summary>
		/// Set true by the journal, workspace and query show methods; nothing in this class sets it
		/// back to false.
		/// </summary>
		public bool ___x__x_x__xx_x__xxx_xxx
		{
			get;
			private set;
		}
		/// <summary>
		/// Workspace id used when a query view is built, so it must be set before
		/// _x_x____xx_x___xxxx__xx_ runs.
		/// </summary>
		public Guid _xx_xxx_xx___xxx__x_xx
		{
			get;
			private set;
		}
		/// <summary>
		/// Starts true even when the constructor skips the journal, so _____x_____x_xxxxx_xxx
		/// reports false until a workspace or query view is shown.
		/// </summary>
		private bool _showsJournal = true;
		///////////////////////////////////////////////////////////////////////////////////////////
		///
		/// <summary>
		///   Initializes a new instance of the <see cref="__x_x_x__x____xx__xx"/> class.
		/// </summary>
		/// ----------------------------------------------------------------------------------------
		public __x_x_x__x____xx__xx(Guid workspaceId, bool showJournal, bool refresh = false)
		{
			// Stored even when showJournal is false, because the query view methods take no id and
			// read this one.
			_xx_xxx_xx___xxx__x_xx = workspaceId;
			BackgroundColor = __x_____x_x_xxx__x_x_x_.___x___x______x____xxx;
			if (showJournal)
			{
				_____x__xxxxxx_xx_x_xx__(workspaceId, refresh);
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		///
		/// <summary>
		///   Disposes the Content.
		/// </summary>
		/// ----------------------------------------------------------------------------------------
		void DisposeContent()
		{
			// Content is cleared before the old widget is disposed, so the widget never keeps a
			// disposed child as its content.
			if (Content != null)
			{
				Widget oldContent = Content;
				Content = null;
				oldContent.Dispose();
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		///
		/// <summary>
		///   Shows the query.
		/// </summary>
		/// <param name="query">The query.</param>
		/// ----------------------------------------------------------------------------------------
		public void _xxxxxxx_xxx____xxxxx___(WelreLio._x_____x_xxxxxx__xx___x.__x_xx___x_x_xx_xx_____ query)
		{
			DisposeContent();
			// The journal view may be the content just disposed, so the reference is dropped and
			// the next journal show creates a fresh one.
			____x__xxxx____x___x_xx_ = null;
			_x_x____xx_x___xxxx__xx_(query, null);
			// The tab name is built from the query view just created, so this call must come after
			// the one above.
			__xx__xxx___xx_x_x_x_();
			OnBrainStatusChanged(query.__x_x_xxxx_xx_xxxx_xx__);
			// With the as cast, a parent window of another type reaches the call as null.
			_xxx__x_xx__x_x_x__xx_x_._xx___xx__xxxx_x_xxx(ParentWindow as __x_xx__xx__xxxx_x_x__xx);
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		///
		/// <summary>
		///   Switches the journal to the given workspace while no brain view is shown.
		/// </summary>
		/// <param name="workspaceId">The workspace id.</param>
		/// ----------------------------------------------------------------------------------------
		public void _xxx__xxxxxx__xxx__x_xx(Guid workspaceId)
		{
			// A workspace switch is applied only while no query view exists; otherwise the call is
			// ignored and the stored id is unchanged.
			if (__xxx__x__xxxx_x__xx_x == null)
			{
				_xx_xxx_xx___xxx__x_xx = workspaceId;
				__x_xx__xx__xxxx_x_x__xx._x___xx__x_xxxx____xx__(_xx_xxx_xx___xxx__x_xx);
				// The journal view is reloaded with refresh forced to true for the new workspace.
				____x__xxxx____x___x_xx_._x__x_x___xx_x__x__xx__x(true);
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		///
		/// <summary>
		///   Shows the journal view.
		/// </summary>
		/// <param name="workspaceId">The workspace id.</param>
		/// <param name="refresh">Passed on to the journal view.</param>
		/// ----------------------------------------------------------------------------------------
		public void _____x__xxxxxx_xx_x_xx__(Guid workspaceId, bool refresh = false)
		{
			_showsJournal = true;
			_xx_xxx_xx___xxx__x_xx = workspaceId;
			__x_xx__xx__xxxx_x_x__xx._x___xx__x_xxxx____xx__(_xx_xxx_xx___xxx__x_xx);
			// The old content is disposed before the journal view is assigned, so a query or
			// workspace view does not stay in Content.
			DisposeContent();
			if (____x__xxxx____x___x_xx_ == null)
			{
				____x__xxxx____x___x_xx_ = new _x_xxx__x_xx_xx__x_xxxx(this);
				// The selection handler is attached only when the journal view is created, so a
				// reused journal view keeps the handler it got first.
				____x__xxxx____x___x_xx_.__x__xxx__x____x__x_x_x_ = new Action<WelreLio._x_____x_xxxxxx__xx___x.__x_xx___x_x_xx_xx_____>((selected) =>
				{
					// Items with this status that pass the check show a localized message instead
					// of opening.
					if ((selected.__x_x_xxxx_xx_xxxx_xx__ == WelreLio._x_____x_xxxxxx__xx___x._x__x_xxxx_x_______xxxx_._xxxx___xxx_x_x_x__) && (___xx__xx__xx___xxx_x_x._xx_xx_xx__x__x____x_xx.______x_xxxxx__x_xx_x___(selected)))
					{
						___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("éÎÁÊ¡\u00A0«û\u009E\u0091\u008B\u0098\u0096ItLpuMMc]K4$1-\u0007\r", "\u009A.Ê\u0011|ØÍo"), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u009A.Ê\u0011|ØÍo", "ÛfêÃ\u000Cë\u0090ýSÀ`"), 1, false));
						return;
					}
					// The selected item is reachable only through this static field while the call
					// below runs, so it is set first and cleared right after.
					__x_x_xxxxx_xxx__xx_x___.__xx_x_x_xxx_x_x__x___x_ = selected;
					// Command on macOS and Control elsewhere pick the first of the two target
					// types; without the modifier the second is used.
					if ((Keyboard.CurrentModifiers.HasFlag(WelreLio.Common.ClientInfo.IsMacOS ? ModifierKeys.Command : ModifierKeys.Control)))
					{
						_xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x._x__xx___x__x_xx_____x_x>().__x_xxx_x__x_xxx_x____(new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_));
					}
					else
					{
						_xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x._xxxxx_xxxxxx_xxxx_x___x>().__x_xxx_x__x_xxx_x____(new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_));
					}
					__x_x_xxxxx_xxx__xx_x___.__xx_x_x_xxx_x_x__x___x_ = null;
					return;
				});
			}
			____x__xxxx____x___x_xx_._x__x_x___xx_x__x__xx__x(refresh);
			Content = ____x__xxxx____x___x_xx_;
			___x__x_x__xx_x__xxx_xxx = true;
			// Query and workspace views are released after the journal became content, so none of
			// them outlives the switch.
			___xxx__x___x_xx__xxxx_x();
			// The tab title is set through Application.Invoke because this method may run off the
			// UI thread.
			Application.Invoke((Action)(() =>
			{
				((__x_xx___xx_x__xxx_xxx__)Parent).___xx___x____xx_x_____xx._x_x_x_x___x_x_xx_x_xx = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("KbvwK`ZI5f\r$<\r\u0005\u0001", ""), 0, false);
				return;
			}), true);
			// Showing the journal always resets the tab status to this fixed value.
			OnBrainStatusChanged(WelreLio._x_____x_xxxxxx__xx___x._x__x_xxxx_x_______xxxx_._x___xxxxxx_xx_x__xx__);
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		///
		/// <summary>
		///   Gives focus to the current view.
		/// </summary>
		/// ----------------------------------------------------------------------------------------
		public void _x_xx_x_xxxx____x_x_x__x()
		{
			// Focus goes to the query view when there is one, else to the journal view; the
			// workspace view is never focused here.
			if (__xxx__x__xxxx_x__xx_x != null)
			{
				__xxx__x__xxxx_x__xx_x._x_xxx__x_________._x_xx______xxx_x_xx__xxx();
			}
			else
			if (____x__xxxx____x___x_xx_ != null)
			{
				____x__xxxx____x___x_xx_._xx___xxx___x_xxxx_xx._x_xx______xxx_x_xx__xxx();
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		///
		/// <summary>
		///   Replaces the content with the workspace view.
		/// </summary>
		/// <param name="workspaceId">The workspace id.</param>
		/// ----------------------------------------------------------------------------------------
		public void _xxx_x____x__xx_x_xxx_xx(Guid workspaceId)
		{
			_showsJournal = false;
			_xx_xxx_xx___xxx__x_xx = workspaceId;
			// A new workspace view is built on every call, even for the same id.
			_x__x_xx__xx_x____xxxx_ = new _xx_x__xx_xx_xxxx(workspaceId);
			Content = _x__x_xx__xx_x____xxxx_;
			___x__x_x__xx_x__xxx_xxx = true;
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		///
		/// <summary>
		///   Shows welrelio view for the query.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="searchOptions">The search options.</param>
		/// ----------------------------------------------------------------------------------------
		public void _x_x____xx_x___xxxx__xx_(WelreLio._x_____x_xxxxxx__xx___x.__x_xx___x_x_xx_xx_____ query, WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx.__xxx___x__xx_____x___ searchOptions = null)
		{
			_showsJournal = false;
			_xx____x__xx____x_xxx_x_.__xx__xxxx__x_x__xx___xx layout;
			// A zero width or height means the widget has no size yet, so the second layout is
			// used.
			if ((Size.Width == 0d) || (Size.Height == 0))
			{
				layout = _xx____x__xx____x_xxx_x_.__xx__xxxx__x_x__xx___xx._xx__x__xx__xx__x_____x_;
			}
			else
			{
				// Width 1000 and height 700 give 800 > 700, so the first layout; height 900 gives
				// 800 < 900, so the second.
				layout = (Size.Width*0.8 > Size.Height)?_xx____x__xx____x_xxx_x_.__xx__xxxx__x_x__xx___xx._xxxxxxx_x_x_x_x___x_x:_xx____x__xx____x_xxx_x_.__xx__xxxx__x_x__xx___xx._xx__x__xx__xx__x_____x_;
			}
			// Counted before the view is built, for the Shift check below.
			var hasEntries = __x_xx__xx__xxxx_x_x__xx.____xxx___xx_x_x___x__(query._x__xxx__x_x_xxxxx_x__xx).Count > 0;
			__xxx__x__xxxx_x__xx_x = new _x___xx__xxxx_xxxx_x___x(query, _xx_xxx_xx___xxx__x_xx, searchOptions, layout);
			// Both callbacks are wired before the view becomes content, so its name and status
			// changes reach the tab header.
			__xxx__x__xxxx_x__xx_x.___x_x____x___x_xxxxx_x_.__x_____xx___x_xxxxxx_x_ = new WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx.UpdateTabNameHandler(OnTabNameChanged);
			__xxx__x__xxxx_x__xx_x.___x_x____x___x_xxxxx_x_._xx_x___xxxx__x__xx___ = new WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx.UpdateTabBrainStatusHandler(OnBrainStatusChanged);
			Content = __xxx__x__xxxx_x__xx_x;
			__xxx__x__xxxx_x__xx_x._xx_x___xx__xx__x__xxxx_();
			// The flag is set when the service reports true for the current workspace id.
			if ((___xx__xx__xx___xxx_x_x.__xx_____xxxxx_x_x__x___._______x_____x__x__x__x_<WelreLio._x_____x_xxxxxx__xx___x._xxxx___x____xxx__x__x_x>()._x______x__x_x_x__x__xxx(_xx_xxx_xx___xxx__x_xx)))
			{
				__xxx__x__xxxx_x__xx_x.__x_x___x__x_x___x____ = true;
			}
			___x__x_x__xx_x__xxx_xxx = true;
			// A progress window opens when the view asks for it, or when Shift is held and the
			// query has no entries.
			if ((__xxx__x__xxxx_x__xx_x.___x_x____x___x_xxxxx_x_._xx_xxxxxx_xxxx_x__xx_()) || ((Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift)) && (!hasEntries)))
			{
				____xxxxx_xxx__xx___x_x_._x_x__xxxx_x_xx_xxx___x_(100, new Func<bool>(() =>
				{
					// The window and label are made here; the view's work runs in Task.Run and
					// reports through the callback below.
					var progressWindow = new _x___xxxxxxx__xx__xx__x();
					progressWindow.Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("8êëý÷ø\u0088ïÁÈ»ç\u0096¾¬\u0096\u0098¦\u0089gYbrnD^RN('!", ""), 0, false);
					var progressLabel = new _x_xx__xx_x__xxx_xx_x_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString(":Èó\v]^Îç", "fCÎ«\u009Fë\u0085Òù¾"), 0, false)) { Margin = 10, Wrap = Xwt.WrapMode.Word, WidthRequest = 300, TextAlignment = Xwt.Alignment.Center };
					progressWindow.Content = progressLabel;
					WelreLio._xxx______xxxxx_xx__xxx_._x_x___x_xxxx__x_xx_xx_.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
					{
						__xxx__x__xxxx_x__xx_x.___x_x____x___x_xxxxx_x_.___x_x___xxxx___xx___x__(new Action<int, int, string>((int stage, int progress, string message) =>
					{
						// Each report arrives on the task's thread and is passed to the UI thread
						// before the window or label is touched.
						Application.Invoke((Action)(() =>
		 			{
						 // Stage -1 marks the end: the window is closed and disposed; any other
						 // stage rewrites the label from stage, progress and the localized
						 // message.
						 if (stage == -1)
						 {
							 progressWindow._xx__xx_x__x_xxx____x__ = true;
							 progressWindow.Close();
							 progressWindow.Dispose();
						 }
						 else
						 {
							 progressLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("|\u008D×¯\u008Dµ>\u0098¿\u0082", "fÒ\u00ADìz0^\u0002*½\u0010_"), new string[] { stage.ToString(DecodeString("¼É", "")), progress.ToString(DecodeString("ì\u0099", "")), WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "#r\u009A\u008EFÚ>n¼¼") + message, 0, false) });
						 }
						}), true);
					}));
					}));
					// The task is already running when the window is shown, and its updates reach
					// the window only through Application.Invoke.
					progressWindow._x__xx_x__x___x_xxxxxxx(__x_xx__xx__xxxx_x_x__xx._xx_x___x_xxxxx__xx__xx);
					return false;
				}));
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		///
		/// <summary>
		///   Updates the tab name.
		/// </summary>
		/// ----------------------------------------------------------------------------------------
		public void __xx__xxx___xx_x_x_x_()
		{
			// Without a query view there is no brain to name, so the tab header is left as it is.
			if (__xxx__x__xxxx_x__xx_x == null)
				return;
			var brainView = __xxx__x__xxxx_x__xx_x.___x_x____x___x_xxxxx_x_;
			var tabHeader = ((__x_xx___xx_x__xxx_xxx__)Parent).___xx___x____xx_x_____xx;
			var tabName = brainView._x_xxx___xxx_xx_xx_x___._x_x_xx_xx___xx_x_x_x_;
			var brain = brainView._x___x_xxx___xx__x_x_x_x;
			// When this static flag is set, the tab shows only the brain's name; otherwise it
			// shows the view's name, a separator and the brain's name.
			if ((___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x___x__x_x_x__x_x_x__x))
			{
				tabName = brain.___x_xxx_x_xx__x__x_x;
			}
			else
			{
				tabName = tabName + DecodeString("\u0099¼ç", "\u001CædR»V¼¡Ô") + brain.___x_xxx_x_xx__x__x_x;
			}
			tabHeader._x_x_x_x___x_x_xx_x_xx = tabName;
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		///
		/// <summary>
		///   Updates the name of the tab.
		/// </summary>
		/// <param name="newTabName">The new tab name.</param>
		/// ----------------------------------------------------------------------------------------
		void OnTabNameChanged(string newTabName)
		{
			// The new name is stored in the view before the tab title is rebuilt from it, both
			// inside the invoked action.
			Application.Invoke((Action)(() =>
			{
				__xxx__x__xxxx_x__xx_x.___x_x____x___x_xxxxx_x_._x_xxx___xxx_xx_xx_x___._x_x_xx_xx___xx_x_x_x_ = newTabName;
				__xx__xxx___xx_x_x_x_();
				return;
			}), true);
			// This call is outside the invoked action, so this code does not order it after the
			// tab name change.
			__x______xx__x_xxxxxxx_x.___xx_xxxxx_x_x_x_xxx___();
		}
		/// ----------------------------------------------------------------------------------------
		///
		/// <summary>
		///   Updates welrelio status.
		/// </summary>
		/// <param name="brainStatus">Welrelio status.</param>
		/// ----------------------------------------------------------------------------------------
		void OnBrainStatusChanged(WelreLio._x_____x_xxxxxx__xx___x._x__x_xxxx_x_______xxxx_ brainStatus)
		{
			// Status changes can arrive from the query view callback, so the header is updated
			// through Application.Invoke.
			Application.Invoke((Action)(() =>
			{
				((__x_xx___xx_x__xxx_xxx__)Parent).___xx___x____xx_x_____xx.______xxxx_x_x_xxx____x = brainStatus;
				return;
			}), true);
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		///
		/// <summary>
		///   Disposes the middle control.
		/// </summary>
		/// ----------------------------------------------------------------------------------------
		public void ___xxx__x___x_xx__xxxx_x()
		{
			// Each view is released with its own method and then dropped; Content is not touched
			// here, so callers replace it themselves.
			if (__xxx__x__xxxx_x__xx_x != null)
			{
				__xxx__x__xxxx_x__xx_x._xxxxx____x_x_x______x();
				__xxx__x__xxxx_x__xx_x = null;
			}
			if (_x__x_xx__xx_x____xxxx_ != null)
			{
				_x__x_xx__xx_x____xxxx_._xxxx_xxxx__xx_x_x_xxxxx();
				_x__x_xx__xx_x____xxxx_ = null;
			}
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		///
		/// <summary>
		///   Gets a value indicating whether this tab shows something other than the journal.
		/// </summary>
		/// <value><c>true</c> if this tab does not show the journal; otherwise, <c>false</c>.</value>
		/// ----------------------------------------------------------------------------------------
		public bool _____x_____x_xxxxx_xxx
		{
			get { return !_showsJournal; }
		}
		///////////////////////////////////////////////////////////////////////////////////////////
		///
		/// <summary>
		///   Decodes a string stored in encoded form.
		/// </summary>
		/// <param name="encoded">The encoded text.</param>
		/// <param name="key">The key.</param>
		/// ----------------------------------------------------------------------------------------
		static string DecodeString(string encoded, string key)
		{
			// The seed is the sum of the first four key characters, wrapped to a char; the key
			// needs at least four characters.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// The % binds before ^, so each char is XORed with (seed + i*7) % 255; with seed
				// 400, i = 0 gives 145 and i = 1 gives 152. Running it twice with the same key
				// gives back the input.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	///////////////////////////////////////////////////////////////////////////////////////////////
}
