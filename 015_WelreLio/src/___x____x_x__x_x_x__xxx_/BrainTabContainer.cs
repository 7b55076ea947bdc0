/*
 * Hosts the content of one tab and switches it between a brain list, an opened brain view and a
 * page view, dropping the old content at each switch. ShowBrainList builds the list view once and
 * wires its selection callback, while OpenBrain and UpdateTab put a new BrainView in its place and
 * link that view's callbacks back to the tab header. Title and status changes on the header are
 * queued with Application.Invoke. The parent must cast to __xxx______xxxxxxx__x_x whenever the
 * header is touched.
 */
using System;
using System.Threading.Tasks;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x____x_x__x_x_x__xxx_;
using WelreLio._xx_xx_x__xx______x____x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using static WelreLio.Common.ClientInfo;
using static WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x__x_xx____x__xxxx_x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx__x_xx_xx___;
using WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x;
using WelreLio.____xxxx_xx_x_x_x_x__x_;
using WelreLio._____xxxx___xxxxx_xx_x_.___x__xx__x_xxxx___xx__x;
using WelreLio.___x____x_xx_x_x_x_x_xx.__xx________x_x_x__xx_._x__x___x_x_x____x;
using WelreLio.___x____x_xx_x_x_x_x_xx.__xx________x_x_x__xx_._x____xx____xx___x_x;
using Xwt;
using Application=Xwt.Application;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public class BrainTabContainer : Widget
	{
		public __x_x_x__x__xxx_xxxx__x BrainView { get; private set; }
		public _x_x__x_xx__xx_x__xx_x_x BrainListView { get; private set; }
		public __xxx_xx___x____x_xx_xx PageView { get; private set; }
		public bool IsLoaded { get; private set; }

		public Guid TabId {
			get;
			private set;
		}

		/// <summary>
		/// Starts true so that HasOpenContent is false until a brain or page is shown.
		/// </summary>
		private bool isShowingBrainList = true;

		public bool HasOpenContent => !isShowingBrainList;

		/// <summary>
		/// The constructor only fills the tab when showBrainList is set; otherwise the caller must
		/// call OpenBrain, UpdateTab or ShowPage.
		/// </summary>
		public BrainTabContainer (Guid tabId, bool showBrainList, bool forceRefresh = false)
		{
			TabId = tabId;
			BackgroundColor = _x__xx__xx__xxxx_xx__x_._xx__x_x_xx__x_xxxx__xxx;

			if (showBrainList) {
				ShowBrainList (tabId, forceRefresh);
			}
		}

		/// <summary>
		/// Content is cleared before the old widget is disposed, so the widget is never disposed
		/// while it is still attached.
		/// </summary>
		void DisposeContent ()
		{
			if (Content != null) {
				var oldContent = Content;
				Content = null;
				oldContent.Dispose ();
			}
		}

		/// <summary>
		/// Dropping BrainListView makes the next ShowBrainList build a new list view and wire its
		/// callback again.
		/// </summary>
		public void OpenBrain (_xx_xx_x__xx______x____x._________x__x__xx__x_x_x brain)
		{
			DisposeContent ();
			BrainListView = null;
			UpdateTab (brain);
			UpdateTabTitle ();
			UpdateTabBrainStatus (brain._____x__x_x_x_x_x__xx);

			__xxx_x__xx_x_x__xx_xx__.__x__x_xx_x_x______xx_ (ParentWindow as __x_xx_x_____xx_x_xxxx_x);
		}

		/// <summary>
		/// While a brain is open this does nothing. Otherwise BrainListView must already exist, so
		/// ShowBrainList has to run first.
		/// </summary>
		public void RefreshBrainList (Guid tabId)
		{
			if (BrainView != null) {
				return;
			}

			TabId = tabId;
			__x_xx_x_____xx_x_xxxx_x.__xx_xxx__x_x_____xxxxxx (TabId);
			BrainListView._xx____x_____x__x____x__ (true);
		}

		public void ShowBrainList (Guid tabId, bool forceRefresh = false)
		{
			isShowingBrainList = true;
			TabId = tabId;
			__x_xx_x_____xx_x_xxxx_x.__xx_xxx__x_x_____xxxxxx (TabId);
			DisposeContent ();

			// The list view is built and wired only once and is kept across later calls while it
			// remains set.
			if (BrainListView == null) {
				BrainListView = new _x_x__x_xx__xx_x__xx_x_x (this);
				BrainListView._xx_xxxx_xxx_____x__x_ = brain => {
					// A brain whose status is Empty is not opened when the check passes; two texts
					// are shown instead and the callback ends.
					if (brain._____x__x_x_x_x_x__xx == __x____x___x_xxxx_x__x.Empty && _xxxxx_____x_xxxx___x._xxx__xxxx____x_x_xx_x_._x__xx_x_x_____xx_x_x_ (brain)) {
						_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxx__x__x___xxxx_x_x_ (_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (Decode (")\u000E\u0001\náàë»ÞÑËØÖöµ\u008F±²\u008C\u008E¢\u0092\u008AtdqmGM", "Ð%»xùÌÈIö"), 0, false), _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (Decode ("!\u0016\tòéèó³æÙÓÐ®\u008E½\u0097¹\u008A\u0084\u0096ªes||yUOU", "ð\u001B#=~ºÎS£=Lô"), 1, false));
						return;
					}

					// The brain is put in a static field only while the request below is sent, and
					// the field is cleared right after, so the handler can only read it during
					// that call.
					_xxxxx___xxx_____xx__x_.___x_x_xx_x_xx___xxx_x_ = brain;

					// Command on macOS and Control elsewhere choose the second request type in
					// place of the first.
					if (Keyboard.CurrentModifiers.HasFlag (WelreLio.Common.ClientInfo.IsMacOS ? ModifierKeys.Command : ModifierKeys.Control)) {
						__xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<___xx_xx___x_xxxxxx__x_x> ().__xxxx___xxx_x____xxxx_ (new _xx___xxxx_xx_x___x____ (_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
					} else {
						__xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<______x_xx_xx_x__xx_x_> ().__xxxx___xxx_x____xxxx_ (new _xx___xxxx_xx_x___x____ (_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
					}

					_xxxxx___xxx_____xx__x_.___x_x_xx_x_xx___xxx_x_ = null;
				};
			}

			BrainListView._xx____x_____x__x____x__ (forceRefresh);
			Content = BrainListView;
			IsLoaded = true;

			// This runs after the list becomes Content, so any brain or page view left from an
			// earlier state is released.
			ReleaseViews ();

			Application.Invoke (() => {
				((__xxx______xxxxxxx__x_x)Parent).__x__xxxx_xx____xx__x_x._xxx___xx___x_xxx__x__x_ = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (Decode (@"QN\véíÁ­çgÅ£·×Ðè£µ\A]DFqnw", "ªýÙ\nÙ¨»ÚéþÎs\\Hms"), 0, false);
			});

			UpdateTabBrainStatus (__x____x___x_xxxx_x__x.None);
		}

		/// <summary>
		/// An open brain takes priority, so the list view's layout is updated only when no brain
		/// view exists.
		/// </summary>
		public void RefreshLayout ()
		{
			if (BrainView != null) {
				BrainView._xx__xxx__x_x___xxxxx__.UpdateLayout ();
				return;
			}

			if (BrainListView != null) {
				BrainListView.__xx_xxx_____xxx__x____x.UpdateLayout ();
			}
		}

		/// <summary>
		/// TabId takes the page id here, so later calls that use TabId refer to the page.
		/// </summary>
		public void ShowPage (Guid pageId)
		{
			isShowingBrainList = false;
			TabId = pageId;
			PageView = new __xxx_xx___x____x_xx_xx (pageId);
			Content = PageView;
			IsLoaded = true;
		}

		/// <summary>
		/// HasOpenContent becomes true here even though the orientation and view are still being
		/// built.
		/// </summary>
		public void UpdateTab (_xx_xx_x__xx______x____x._________x__x__xx__x_x_x brain, _xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x_xx____x_x______x__xx startOptions = null)
		{
			isShowingBrainList = false;

			var orientation = __xxx_x___xx___xx_x_xxxx.__xxx_______x_xx___x__xx.__xx_______xxxxx__x_xx_x;

			// A zero size means the widget has no layout yet, so the default orientation is kept.
			// For 1000 by 700, 1000 * 0.8 = 800 > 700 picks the other value, while for 800 by 700,
			// 640 < 700 keeps the default.
			if (Size.Width == 0 || Size.Height == 0) {
				orientation = __xxx_x___xx___xx_x_xxxx.__xxx_______x_xx___x__xx.__xx_______xxxxx__x_xx_x;
			} else {
				orientation = Size.Width * 0.8 > Size.Height ? __xxx_x___xx___xx_x_xxxx.__xxx_______x_xx___x__xx.__xx_______xx__x____xxxx_ : __xxx_x___xx___xx_x_xxxx.__xxx_______x_xx___x__xx.__xx_______xxxxx__x_xx_x;
			}

			// The pending count is taken before the view is built, so it reflects the state before
			// the view starts.
			var hasPendingItems = __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_ (brain.___xxx_xx_______xx___x__).Count > 0;

			BrainView = new __x_x_x__x__xxx_xxxx__x (brain, TabId, startOptions, orientation);

			// The view reports name and status changes through these two delegates, which lead to
			// UpdateTabName and UpdateTabBrainStatus.
			BrainView.____x_xx___xxx____x__x__._xxx__xxxx_______x__x = UpdateTabName;
			BrainView.____x_xx___xxx____x__x__._xx__x___x___xxxxxxx_ = UpdateTabBrainStatus;

			Content = BrainView;

			BrainView.___x__x_x_x__x__x___xx ();

			if (_xxxxx_____x_xxxx___x.Services.__xxxxx_x_xx_x_x_x___<_xx_xx_x__xx______x____x._xxx_xxx____x_x_xxx___> ()._x___xx_xx___x__x__x_xxx (TabId)) {
				BrainView.___x_x____xx_xx_xx__x_x = true;
			}

			IsLoaded = true;

			// && binds tighter than ||, so the wait window appears when the controller call
			// returns true, or when Alt is held and there are no pending items.
			if (BrainView.____x_xx___xxx____x__x__.__x_xxxxxxx___xxx_xx () || Xwt.Keyboard.CurrentModifiers.HasFlag (ModifierKeys.Alt) && !hasPendingItems) {
				_x_x_x__xxx__x___x_x_.TimeoutInvoke (100, () => {
					var waitWindow = new _xxxxx__x__________x ();
					waitWindow.Title = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (Decode (@"~Ì{\ihá­¯ÃßÔÑü£¯¹§À¿Î|~iqwv2-#,'xkvU", "ò¡ÎÄ¦ÇÆ¡"), 0, false);
					var messageLabel = new _x_x__xxxx_x_xx_xx_x____ (_xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (Decode (@"_r0dUèª¹Ùãï§zü", "4ÀX\u0013nµã"), 0, false)) {
						Margin = 10,
						WidthRequest = 300,
						Wrap = Xwt.WrapMode.Word,
						TextAlignment = Xwt.Alignment.Center
					};

					waitWindow.Content = messageLabel;

					// The work runs on a pool thread, and each progress report is posted back to
					// the UI thread before it touches the window or the label.
					__x__x_x___xxxx__x_xx__.EnableExceptionLogging (System.Threading.Tasks.Task.Run (() => {
						BrainView.____x_xx___xxx____x__x__._x__x_x____x_x_x_x__xx ((current, total, itemName) => {
							Application.Invoke (() => {
								// A current value of -1 means the work is done: the window is
								// marked, then closed and disposed, and the label is not updated.
								if (current == -1) {
									waitWindow.______x_x___xxx_x____ = true;
									waitWindow.Close ();
									waitWindow.Dispose ();
									return;
								}

								messageLabel.Text = _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (Decode (@"XÑòm¹xüßìÛÕÂöï»¦öñë×âÏÞ?Iëìñð", "ª³AW¦Îþ\u0014"), new string [] { current.ToString (Decode ("\u0088ý", "KçÎÄrà_Â¦")), total.ToString (Decode ("\u0087à", "À³\rHé\u008ERåj»")), _xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText (Decode (@"TgÞ

ú?×S°9Stk_^YXUE`YPR`bfënkjpqlmàç\÷DDNAAV<@qØ]ÕÜÓÏÃÑÔñõöéÚèåàÒÍÃ§ÃÂÅßëü", "þFö,Õ»\u0014©ö÷\u008BW»j\u001A") + itemName, 0, false)});
							});
						});
					}));

					waitWindow.______x____x_xx___xxx_x (__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx);
					return false;
				});
			}
		}

		/// <summary>
		/// Without a BrainView there is no controller to read, so the header keeps its text.
		/// </summary>
		public void UpdateTabTitle ()
		{
			if (BrainView == null) {
				return;
			}

			var controller = BrainView.____x_xx___xxx____x__x__;
			var tabHeader = ((__xxx______xxxxxxx__x_x)Parent).__x__xxxx_xx____xx__x_x;
			var title = controller._x_x___xx__x__x__xxx__x.__xx_xxx_xx_x__x___xxx_x;
			var brainInfo = controller.__xxxx___xx_xxx____x__x;

			// When the flag is set, only the brain info value is shown; otherwise it is added to
			// the controller's title after a separator.
			if (_xxxxx_____x_xxxx___x._______x_x_xxxxx_____._xxxx__xxxx_xxxxxxxx_) {
				title = brainInfo._xx___x_xx_xxx__xxx_xx__;
			} else {
				title = title + Decode ("\u0004W\u0012", "XÃ×Õð÷") + brainInfo._xx___x_xx_xxx__xxx_xx__;
			}

			tabHeader._xxx___xx___x_xxx__x__x_ = title;
		}

		/// <summary>
		/// The first four key characters are summed into one char, and each text character is XORed
		/// with (sum + i * 7) % 255. If the sum were 10, index 0 would XOR with 10 and index 1 with
		/// 17. The key needs at least four characters, and running the same key over the result
		/// gives back the input.
		/// </summary>
		static string Decode (string text, string key)
		{
			char keySum = (char)(key [0] + key [1] + key [2] + key [3]);

			char [] chars = text.ToCharArray ();

			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (keySum + i * 7) % 255);
			}

			return new string (chars);
		}

		/// <summary>
		/// The name is stored and the title rebuilt on the UI thread, so the call can come from a
		/// thread other than the UI thread.
		/// </summary>
		void UpdateTabName (string tabName)
		{
			Application.Invoke (() => {
				BrainView.____x_xx___xxx____x__x__._x_x___xx__x__x__xxx__x.__xx_xxx_xx_x__x___xxx_x = tabName;
				UpdateTabTitle ();
			});

			___x_x____xxxx_x_xx_____.__xx_x_xxxxxxxx_x__xx__ ();
		}

		/// <summary>
		/// Status updates are posted the same way, so the header's status is only set on the UI
		/// thread.
		/// </summary>
		void UpdateTabBrainStatus (__x____x___x_xxxx_x__x brainStatus)
		{
			Application.Invoke (() => {
				((__xxx______xxxxxxx__x_x)Parent).__x__xxxx_xx____xx__x_x._xxxxx_x____x_xxx__x__x = brainStatus;
			});
		}

		/// <summary>
		/// Each view is cleaned up and its reference cleared, so a second call does nothing.
		/// </summary>
		public void ReleaseViews ()
		{
			if (BrainView != null) {
				BrainView.__xx_x____xx_xxx____xx_();
				BrainView = null;
			}

			if (PageView != null) {
				PageView.__x____xx___x_xx__x_x___ ();
				PageView = null;
			}
		}

	}
}
