/*
 * Builds a dialog that lists message history as hints under date headers and shows a hover popup
 * with the sender's details for each hint. Init fetches histories for a time range, caches each
 * sender's contact in _Cd, filters them, then passes them through GetHints and MapDates to
 * AddItems. The hover handler and LayoutPopup read contacts from that cache, so Init must have
 * loaded a sender before any of its hints are hovered. The popup window is created lazily, reused
 * across hovers and disposed with the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Desktop.Dialogs.Search;
using WelreLio.Desktop.UIElements.Dialogs;
using WelreLio.Sys;
using WelreLioCore.CRM.Server;
using WelreLioCore.Search.Server;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Dialogs.History
{
	public class HistoryInstanceInfoDialog : SearchableInstanceInfoDialog
	{
		#region Fields

		private const int PopupWidth = 400;

		/// <summary>
		/// Contacts keyed by user id, filled by Init; a stored value may be null, which LayoutPopup
		/// handles.
		/// </summary>
		private IShell _Shell;
		private PopupWindowFrame _Po;
		private HistoryHintLayout _H;
		private VBox _Linear;
		private HistoryHintView _PopHint;
		/// <summary>
		/// User whose name and avatar the popup currently shows, so they are rebuilt only when the
		/// hovered sender changes.
		/// </summary>
		private Guid _PopUserId;
		private Label _PopLabel;
		private ImageView _PopImageView;
		private Label _PopTime;

		private Dictionary<Guid, Contact> _Cd = new Dictionary<Guid, Contact>();

		#endregion

		#region Constructors

		public HistoryInstanceInfoDialog(Widget parent, Rectangle bounds, WindowFrame fromWindow, IShell shell, Widget option) : base(parent, bounds, fromWindow, shell, option, true)
		{
			_Shell = shell;
			// Forces a vertical scrollbar even when the list is short.
			_UI.VerticalScrollPolicy = ScrollPolicy.Always;
		}

		#endregion

		#region Methods

		/// <summary>
		/// When no histories come back, added is 0 and an empty list reaches AddItems with no date
		/// header; otherwise added counts histories left after filtering.
		/// </summary>
		public void Init(DateTime from, DateTime to, bool init, Guid userId, int count, out int added)
		{
			var all = new List<HintLayout>();
			var am = _Shell.GetMessageHistories(from, to, count);

			if (am.AnySafe())
			{
				var hm = am.Item.ToList();

				// Each sender is queried once, however many messages they have.
				foreach (var uid in hm.Select(ah => ah.UserId).Distinct())
				{
					Contact userInfo = _Shell.UserQuery(uid);
					_Cd[uid] = userInfo;
				}

				//We should not see our own messages so filter those out
				if (init)
				   hm.RemoveAll(ah => ah.UserId == _Shell._Account.ContactId);
				//filter by user or skip if it is "Everyone"
				else if (userId != Guid.Empty)
					hm.RemoveAll(ah => ah.UserId != userId);

				added = hm.Count;
				all.AddRange(GetHints(hm, _Shell));
				all = MapDates(all);
			}
			else
				added = 0;

			AddItems(all);
		}
		internal List<Contact> GetContacts()
		{
			return _Cd.Values.ToList();
		}

		/// <summary>
		/// Creates the popup only on first use: a hint view above a row holding the avatar, the
		/// name and a right-aligned time. The 60 height is replaced by LayoutPopup's resize.
		/// </summary>
		private void EnsurePopupExists()
		{
			if (_Po != null)
				return;

			_Po = new PopupWindowFrame(Content, 400d, 60d);
			_H = null;

			_Linear = new VBox { Spacing = 0d, Margin = 0d };

			_PopHint = new HistoryHintView(false, false, _Shell, 400d, Colors.Transparent) { PaddingTop = 10, PaddingBottom = 25 };

			_Linear.PackStart(_PopHint);

			_PopImageView = new ImageView { MarginLeft = 10, WidthRequest = 20, HeightRequest = 20 };
			_PopLabel = new rjLabel { MarginLeft = 2 };
			_PopTime = new rjLabel { TextAlignment = Alignment.End, MarginRight = 10 };

			var hbox = new HBox { Spacing = 0 };

			hbox.PackStart(_PopImageView);
			hbox.PackStart(_PopLabel);
			hbox.PackEnd(_PopTime);

			_Linear.PackStart(hbox);

			_Po.Content = _Linear;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// The popup is its own window, so it is disposed here after the base dialog.
			if (_Po != null)
				_Po.Dispose();
		}

		/// <summary>
		/// Inserts a date header wherever the local date differs from the previous hint's; dates A,
		/// A, B give header A, h1, h2, header B, h3. An empty input yields a single header for the
		/// current date.
		/// </summary>
		private List<HintLayout> MapDates(List<HintLayout> ahl)
		{
			var newHints = new List<HintLayout>();
			var cnt = 0;
			string last = null;
			foreach (var hi in ahl)
			{

				var dateOnly = HelperMethods.FormatDateOnly(Global.ToLocal(hi.CreationDateTime), false);
				if (dateOnly != last)
				{
					newHints.Add(new HintLayout(HintSpacing.TopPadding, HintKind.DateHeader, HintAlignment.Center, SearchableEntityType.None) { Dates = dateOnly });
					last = dateOnly;
					cnt++;
				}
				newHints.Add(hi);
			}

			if (cnt == 0)
				newHints.Add(new HintLayout(HintSpacing.TopPadding, HintKind.DateHeader, HintAlignment.Center, SearchableEntityType.None) { Dates = HelperMethods.FormatDateOnly(Global.NowAsNZ(), false) });

			return newHints;
		}

		protected override void LayoutPopupForHintLayoutHover(HistoryHintLayout hl)
		{
			// Any hover hides the open popup; it is shown again only for non-message layouts that
			// carry an entity, placed to the left of the hovered layout by the popup's width.
			hl.HoverChanged = (layout, hovered) =>
			{
				if (!hovered)
					return;

				if (_Po != null)
					_Po.Hide();

				if (!(hl is MessageHintLayout) && layout.Entity != null)
				{
					EnsurePopupExists();
					Rectangle bounds = UIServices._Layout.GetScreenBounds(layout);
					Point location = bounds.Location;
					location.X -= _Po.Width;
					LayoutPopup(layout.Entity, layout.HistoryLines);
					_Po.Location = location;
					_Po.Show();
					_H = layout;
				}
			};

			if (hl is MessageHintLayout)
				return;

			// Looks up the first history's sender in _Cd, so a sender Init did not cache throws;
			// the callback reads the same cache entry into Popup again.
			hl.Popup = UIServices._CacheManager.Get(_Cd[hl.HistoryLines[0].UserId], () => { hl.Popup = UIServices._CacheManager.Get(_Cd[hl.HistoryLines[0].UserId], null); });
		}

		/// <summary>
		/// XORs each character with (seed + 7i) % 255, where seed is the sum of the key's first
		/// four characters, so the key needs at least four; a seed of 100 masks index 2 with 114.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		private void LayoutPopup(ISearchableEntity entity, List<MessageHistory> histories)
		{
			int count;
			if (_PopUserId != histories[0].UserId)
			{
				_PopUserId = histories[0].UserId;
				Contact contact = _Cd[_PopUserId];
				// The name joins contact fields with short separators produced by Unscramble.
				if (contact == null)
					_PopLabel.Text = "";
				else if (string.IsNullOrEmpty(contact.FirstName))
					_PopLabel.Text = contact.Username + Unscramble(".=", "\u00B4\u00E2K+(\u00EC") + contact.EmailAddress + Unscramble("\u000F", "\u0002\u00C3\u00EEq\u00BB \u009F\u00D4fO\u00BAkT\u00ADZ");
				else
					_PopLabel.Text = contact.FirstName + Unscramble("!", "\u0015_!k\u008C") + contact.LastName;

				_PopImageView.Image = UIServices._CacheManager.Get(_Cd[_PopUserId], null).WithSize(20d);
			}

			count = histories.Count;
			// Histories run newest first: one message, or a span of 60 seconds or less, shows the
			// first one's time; 10:00 to 10:05 is 300 seconds, so a range is shown.
			if (count == 1)
				_PopTime.Text = HelperMethods.FormatTime(Global.ToLocal(histories[0].CreationDateTime), false);
			else if ((histories[0].CreationDateTime - histories[count - 1].CreationDateTime).TotalSeconds > 60d)
				_PopTime.Text = DateRangeFormatter.Format(histories[count - 1].CreationDateTime.ToLocalTime(), histories[0].CreationDateTime.ToLocalTime(), false, false, false, true);
			else
				_PopTime.Text = HelperMethods.FormatTime(Global.ToLocal(histories[0].CreationDateTime), false);

			_PopHint.SetHistory(entity.Id, entity.SearchableEntityType, histories);
			_Po.Resize(PopupWidth, (int)_PopHint.MinHeight + 25);
		}

		/// <summary>
		/// The logger's name is produced by Unscramble when the type is initialised.
		/// </summary>
		protected static readonly WelreLio.Sys.Logging.ILogger _Logger = WelreLio.Sys.Logging.LogManager.GetLogger(Unscramble("\u0011$6\u0018\u0013\t\u0006\u0018S\u00C0\u00EE\u00E1\u00F2\u00D4\u00C8\u00DE\u009B\u00EE\u00A6\u00A9\u00B4\u00B6\u00AB\u00A5\u0085\u0095\u0095dobHpVBB^0", "\u00DB\u00A7\u0082?\u00D3"));

		#endregion
	}


}
