/*
 * Backs a report settings panel: typed properties hold the report type, sort order, access type
 * and attachment filter, and each setter keeps its combo box in step. The panel can save its state
 * as a named entry in a store, load an entry back from its file, and delete entries, asking the
 * user first where needed. A dirty flag is raised by setters and by the visibility pass, and
 * cleared after a save or a load. Most changes end in a call to __x__xxxx___x_xxx____x(null,
 * null), and report-type or attachment-filter changes first update which rows are visible.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	public partial class _x__xxx______xx__xxx_x__ : VBox
	{
		/// <summary>
		/// Divisor for the scroll view's screen height in the BoundsChanged handler. For example, a
		/// height of 430 gives 430 / 20 = 21 after integer truncation.
		/// </summary>
		private const int _xxx__x__xx_xx___x__xxx_ = 20;
		private const int _____x__x___x___x__xxx_x = 30;
		private const float _x__xxx__xx____xx____x_x = 0.5f;
		private const int _xxx__xxx___xxx________ = 60;
		private const int __x_xxx__x____xxx_x__x_ = 300;
		private const int _x_xxx___x_xx__xxxx___x = 64;

		private Color __xx______xxxxx_xx_x____;
		private Color _x_x__x_xxx_____x__xxxx_;
		private Color _x_xx__xxxxxxxxxx_x_x__x;
		private Color _____xxxxxx_x____xx__x_x;
		private Color __xx___x_x__x_x____xx_xx;
		private bool _x_x_xxx_xxxx_xx_xx___xx;
		/// <summary>
		/// Unsaved-changes flag, exposed through _x____x_____x___xxxx__. It is set by the
		/// sort-order and access-type setters and by the visibility pass, and cleared by saving and
		/// loading.
		/// </summary>
		private bool __x___xx_x_x_xx_xx__x___;

		private Thread __xx___xx____xx__xxxxxx_; //thread
		private bool _x__x___xxxxx__xx_xx__xx;

		/// <summary>
		/// Provider whose _____x_____x_xxxx_x__xx flag is one of the conditions for reloading from
		/// index 0 when the bounds change.
		/// </summary>
		private _xxxx___x__x_xx_xxxxx__x __x_x_x_xx_x_xx___xxxxx_;
		/// <summary>
		/// Store used to list, save and delete named settings entries.
		/// </summary>
		private _x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x _xx_xxxx______;
		private Guid __xx_x_x_xxxxxx_x__xx_x_;
		private ComboBox __xx___x__x_x_____x___x;
		private ComboBox __x____xxxxxxxxx__x_xxx;
		private ComboBox __x_xxx___x__xx__x_x_x_;
		private Button ___x__xxxx_xxx___x__x_xx;
		private Button ___xxx_xxx___x_x__xxxx;
		private Button _xxxxx_x_____x____x_x_x;
		private List<Guid> _xxx__x_xxx_xxx_xx__x = new List<Guid>();
		/// <summary>
		/// Together with the two lists below, written into the settings object on save and replaced
		/// by the loaded lists on load.
		/// </summary>
		private List<Guid> _x__xx____xx_xxx_xxxxx__ = new List<Guid>();
		private List<Guid> _x_x__xxxx_x___xx_xx_xx_ = new List<Guid>();
		private List<Guid> __xx_xx_x_x_x_xx_x__xx_x = new List<Guid>();
		private Dictionary<int, _xxx_xxx_x__x__x___xxx_x> _xxx_xxx_xxxxxx____xx_xx = new Dictionary<int, _xxx_xxx_x__x__x___xxx_x>();
		private _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_xx_x___xx__x__xx _x_x__xxx_x__x__xx__x_xx = _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_xx_x___xx__x__xx.None;
		private string _x_x__x_x__xxxx_x_x_xx = "";
		private string ___xx___xxxx__x_x_x_x__ = "";
		private string _xx_xxxxxx_xxx___x___xx_ = "";
		/// <summary>
		/// Starts at 5 and is recomputed from the view height each time the bounds change while the
		/// panel is in a window.
		/// </summary>
		private int __xx__xxx_xxx_x__x_xxxx = 5;
		/// <summary>
		/// Starts from a shared default, and the sort-order setter writes every change back to that
		/// default.
		/// </summary>
		private _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x_x_xx_xxx_xx__x___x_ _x__xxx__xxx_xxxxx_xx = _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x_x_xxxxx_xx_x_xxx_;
		private _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x__xxxx__x_xxxxx___x _xx__x___xx__xxx__x_xxx_ = _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x__xxxx__x_xxxxx___x.Best;
		private DateTime __x_x_xx___xxx_xxx_xxxx_;
		private DateTime __x_xxxx_______x_x_x_x_x;
		private _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x_xx_x_xxx_x__xxxx____ _x___xx__x______xx__x___;
		private __x_x_x_x_xx_xxx__xx__x ____x_x_x___x___x____xxx;
		private List<_x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_> __xxx__x_x__xx_xx_xxx__x;
		private _x__xxxx___xx_xxx__x_x_x _xxxxxx__x_xx_xxx_____x_;
		private __xxx_xx_x_x____x_xxxx_ _x__xx_____xxx_x___x__x;
		private ____x___xxxx__xxx__xx_ __x___x_____xxxx__xx__xx;
		private ComboBox _x__xxxx___xx_xxx_xxxxx_;
		private TextEntry _xx_xx_x_xxxx_xx_xxx___x;
		private TextEntry ___x_xx__x_xxxx____x_xxx;
		private TextEntry __x__xx___x_xx__xxxxx_xx;
		private HBox _x_x_xxxxx_x__xx___x_xxx;
		private HBox ____x___xx__xxx____xxxxx;
		private HBox ___xxxxxxx_xx__xxx__x_x;
		private HBox _x_x______x_x___x____xx_;
		private HBox _xxxxx__xx__x_xxx___xx_x;
		private HBox __x_xxx__x_xxxx__xxxxxx;
		private HBox __x_xxx_____x_x_x__xxxx;
		private HBox ____x__x_xx__xxx____x__;
		private HBox _____xx_xx____x_x_xx_xx_;
		private VBox __x__xxx_____xx____x___x;
		private ScrollView _xx__xx_xxx__x__xx__x_x_;
		private int _x_x___x__xxxx__x__;
		private int _x_x_x__xxx_xx__x__x_;
		/// <summary>
		/// True only while a load is assigning values, and set back to false before the final
		/// refresh.
		/// </summary>
		private bool _____x_x__xx___xxxx_x_x;
		private int _xxx___x_x_x_xx____x_x__;
		private int __x_xx_xx_x_x_xx_x_x__xx;
		private Label ___xx_xxxx_xxxx_xxxx_x__;
		private _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx__xxx_x_xx___x____x_ _x____x_x___xx___x_x____;

		/// <summary>
		/// The entry last saved or loaded. Deleting that entry, or switching to Cards from another
		/// type, sets it to null.
		/// </summary>
		public _x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x _xxxx_x___x_xx__xx_xx__ { get; private set; }
		public bool _x____x_____x___xxxx__ { get { return __x___xx_x_x_xx_xx__x___; } }
		/// <summary>
		/// Combo indices equal the enum's integer value minus one, so value 1 selects the first
		/// item. Setting the current value again returns at once, without a visibility pass or
		/// refresh.
		/// </summary>
		public _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_xx_x___xx__x__xx _xxxxx__xxxx__x_x_xxx___
		{
			get { return _x_x__xxx_x__x__xx__x_xx; }
			private set
			{
				if (_x_x__xxx_x__x__xx__x_xx == value) return;
				_x_x__xxx_x__x__xx__x_xx = value;
				// Comparing first skips writing an index the combo already shows.
				if (_x__xxxx___xx_xxx_xxxxx_.SelectedIndex != (int)_x_x__xxx_x__x__xx__x_xx - 1)
					_x__xxxx___xx_xxx_xxxxx_.SelectedIndex = (int)_x_x__xxx_x__x__xx__x_xx - 1;
				_xxxx_x_x___x__x___x_xxx();
			}
		}
		/// <summary>
		/// Unlike the report-type and attachment-filter setters, this setter skips the visibility
		/// pass. It marks the panel dirty, copies the value to the shared default and refreshes
		/// directly.
		/// </summary>
		public _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x_x_xx_xxx_xx__x___x_ ___x__xxxx__x_xxx_xxxx__ { get { return _x__xxx__xxx_xxxxx_xx; } private set {
				if (_x__xxx__xxx_xxxxx_xx == value) return;
				_x__xxx__xxx_xxxxx_xx = value;
				_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x_x_xxxxx_xx_x_xxx_ = _x__xxx__xxx_xxxxx_xx;
				__x___xx_x_x_xx_xx__x___ = true;
				if (__x____xxxxxxxxx__x_xxx.SelectedIndex != (int)_x__xxx__xxx_xxxxx_xx - 1)
					__x____xxxxxxxxx__x_xxx.SelectedIndex = (int)_x__xxx__xxx_xxxxx_xx - 1;
				__x__xxxx___x_xxx____x(null, null);
			}
		}
		/// <summary>
		/// Going through this setter keeps the combo in step and runs the visibility pass, which
		/// also marks the panel dirty and refreshes.
		/// </summary>
		public _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx__xxx_x_xx___x____x_ _x_xxx___x__xxx__xxxxx__ { get { return _x____x_x___xx___x_x____; } private set {
				if (_x____x_x___xx___x_x____ == value) return;
				_x____x_x___xx___x_x____ = value;
				if (__xx___x__x_x_____x___x.SelectedIndex != (int)_x____x_x___xx___x_x____ - 1)
					__xx___x__x_x_____x___x.SelectedIndex = (int)_x____x_x___xx___x_x____ - 1;
				_xxxx_x_x___x__x___x_xxx();
			}
		}
		/// <summary>
		/// Marks the panel dirty and refreshes without changing which rows are visible.
		/// </summary>
		public _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._x__xxxx__x_xxxxx___x __xx_x_xx_x_xx______x___ { get { return _xx__x___xx__xxx__x_xxx_; } private set {
				if (_xx__x___xx__xxx__x_xxx_ == value) return;
				_xx__x___xx__xxx__x_xxx_ = value;
				__x___xx_x_x_xx_xx__x___ = true;
				if (__x_xxx___x__xx__x_x_x_.SelectedIndex != (int)_xx__x___xx__xxx__x_xxx_ - 1)
					__x_xxx___x__xx__x_x_x_.SelectedIndex = (int)_xx__x___xx__xxx__x_xxx_ - 1;
				__x__xxxx___x_xxx____x(null, null);
			}
		}

		public _x__xxx______xx__xxx_x__(_x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x __xxx__x_xxx__xxxx_xx___, _xxxx___x__x_xx_xxxxx__x __x_xxxx__x_x_x_x_xx__)
		{
			_xx_xxxx______ = __xxx__x_xxx__xxxx_xx___;
			__x_x_x_xx_x_xx___xxxxx_ = __x_xxxx__x_x_x_x_xx__;
			__xx_x_x_xxxxxx_x__xx_x_ = Guid.NewGuid();
			// Assigned to the field directly, so no combo sync or visibility pass runs before the
			// two setup calls below.
			_x____x_x___xx___x_x____ = _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx__xxx_x_xx___x____x_.Thoughts;
			_xx___xxxx____xxx__x_x();
			___x_x____x_xx__x__xxxxx();
			// Cleared after both setup calls, so construction does not count as an unsaved change.
			__x___xx_x_x_xx_xx__x___ = false;
			// Schedules a delayed refresh with a 500 delay. The delegate returns false after one
			// refresh.
			_____x______xx______xxxx.__x__xx_x_xxx_x____x_x__(500, () =>
			{
				__x__xxxx___x_xxx____x(null, null);
				return false;
			});
		}

		/// <summary>
		/// Creates the list checked by the bounds handler and subscribes that handler. Events that
		/// arrive before the panel has a ParentWindow are ignored.
		/// </summary>
		private void _xx___xxxx____xxx__x_x()
		{
			__xxx__x_x__xx_xx_xxx__x = new List<_x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_>();
			BoundsChanged += (__xx_x__x__x_xxxx__x__x, _x_x_x_x______xxxxxxx_x) =>
			{
				if (ParentWindow == null)
					return;
				__xx__xxx_xxx_x__x_xxxx = (int)(_xx__xx_xxx__x__xx__x_x_.ScreenBounds.Height / _xxx__x__xx_xx___x__xxx_);
				// A reload from index 0 happens only when the static value is non-null, the
				// provider flag is set and the list has at least one item.
				if (___x__xx_x____x___x_xxx_.___x___xxxxxx_x___xxxxx_ != null && __x_x_x_xx_x_xx___xxxxx_._____x_____x_xxxx_x__xx && __xxx__x_x__xx_xx_xxx__x.Count > 0)
					______xx__xxx__x_xxx__xx(0);
			};
		}

		/// <summary>
		/// Asks for a name in a dialog with a length of 40, and captures the result through the
		/// callback. A blank or cancelled name does nothing.
		/// </summary>
		public void __xxxxxxxxxx_xxx_x_x()
		{
			const string encodedTitle = "{53::2M.\u0014\u0014\u001Aòè";
			string ___x_x_xxxxxxx_x__x__xx_ = null;
			____x_x_x_xxxxxxx_xx__ dialog = new ____x_x_x_xxxxxxx_xx__(
				_x__x__xx_______xxxxx__x.Translator.GetText(_xxxxxxxx_x_xxxx_x_x_x_(encodedTitle, "¾ù2ÁÅþS£à"), 0, false),
				_x__x__xx_______xxxxx__x.Translator.GetText(_xxxxxxxx_x_xxxx_x_x_x_("¸\u0094\u0088ouz;NFZ^JK\u0008,9>", ".ëÓüÓºB\u0018i\u0016"), 0, false),
				null, 40, ___xx_xx__x__x__x______x => ___x_x_xxxxxxx_x__x__xx_ = ___xx_xx__x__x__x______x, false);
			dialog.___xx_x_x___x__xx__xx_(___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx);
			if (!string.IsNullOrWhiteSpace(___x_x_xxxxxxx_x__x__xx_))
			{
				// SingleOrDefault throws if two stored entries share the same name.
				var existing = _xx_xxxx______._x_x___xx_xxx_x_x__xx_x_().SingleOrDefault(_xxxxxxxxxxxx__xxx_x_x => _xxxxxxxxxxxx__xxx_x_x.____xx___x_xx_x__xx_xx_ == ___x_x_xxxxxxx_x__x__xx_);
				if (existing != null)
				{
					// A confirmation is needed only when the name belongs to an entry other than
					// the current one. Re-saving over the current entry goes ahead without asking.
					if (_xxxx_x___x_xx__xx_xx__ == null || existing._xxxx_____x__x__x__x___ != _xxxx_x___x_xx__xx_xx__._xxxx_____x__x__x__x___)
					{
						string overwriteButton = _x__x__xx_______xxxxx__x.Translator.GetText(_xxxxxxxx_x_xxxx_x_x_x_("", "Ù.\u0091Âï0gÑ\u001E÷"), 0, false);
						// Any answer other than the overwrite button aborts the save.
						if (_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.____xx_xxx_x___x_xx_xx__(
							_x__x__xx_______xxxxx__x.Translator.GetText(_xxxxxxxx_x_xxxx_x_x_x_("\n:\")\u000B\u0005\\6öâüâîÊÞÔ", ""), 0, false),
							_x__x__xx_______xxxxx__x.Translator.GetText(_xxxxxxxx_x_xxxx_x_x_x_("#\u001D\u000FéÿàµíßÕÅÉ·¥§¿¢\u0087\u0081\u0090\u0094warnHGA", "Ð\u0012\\2\u0090jZ"), new string[] { existing.____xx___x_xx_x__xx_xx_ }),
							new string[] { overwriteButton, _x__x__xx_______xxxxx__x.Translator.GetText(_xxxxxxxx_x_xxxx_x_x_x_("", "¾þ\u0095@s5IûÂÑ\u0011¤\u0089\n%µ^"), 0, false) })
							!= overwriteButton)
							return;
					}
					// The existing entry is removed without a second prompt, then the save runs
					// with false so the current entry is not deleted first.
					_x_x_xx_xxxxxx__xx_xxxx(existing, false);
				}
				__x__x_x_xx_xx_x_x_x_x_x(___x_x_xxxxxxx_x__x__xx_, false);
			}
		}

		/// <summary>
		/// Builds a settings object from the panel's fields and stores it under the given name.
		/// With the flag true, the current entry is deleted first, so the new save replaces it. A
		/// blank name throws.
		/// </summary>
		public void __x__x_x_xx_xx_x_x_x_x_x(string _x____xxx_xx___x__x_x_x_, bool ____xxx_x___xx___xxx_xx_)
		{
			if (string.IsNullOrWhiteSpace(_x____xxx_xx___x__x_x_x_))
				throw new Exception(_xxxxxxxx_x_xxxx_x_x_x_("SvpKCG\u001A2)93}\u0016\u000E\u0002\u0016òó®âõ×ÂÞÍËæ¬ôµ\u0083\u0084\u0095", "S\u0086;útE"));

			if (____xxx_x___xx___xxx_xx_)
				_x_x_xx_xxxxxx__xx_xxxx(_xxxx_x___x_xx__xx_xx__, false);

			_x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_x___xx_x__xxxx_x_ settings = new _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_x___xx_x__xxxx_x_(_x____xxx_xx___x__x_x_x_);
			settings.ReportType = _x_xxx___x__xxx__xxxxx__;
			settings.ReportSortOrder = ___x__xxxx__x_xxx_xxxx__;
			settings.ReportThoughtAccessType = __xx_x_xx_x_xx______x___;
			settings.SelectedTypes = _x__xx____xx_xxx_xxxxx__;
			settings.WithTags = _x_x__xxxx_x___xx_xx_xx_;
			settings.WithoutTags = __xx_xx_x_x_x_xx_x__xx_x;
			settings.StartTime = __x_x_xx___xxx_xxx_xxxx_;
			settings.EndTime = __x_xxxx_______x_x_x_x_x;
			settings.TimeFilterType = _x___xx__x______xx__x___;
			settings.AttachmentFilter = _xxxxx__xxxx__x_x_xxx___;
			settings.AttachmentsQueryTextEntry = _x_x__x_x__xxxx_x_x_xx;
			settings.AttachmentsSizeTextEntry = ___xx___xxxx__x_x_x_x__;
			settings.SearchFilterTextEntry = _xx_xxxxxx_xxx___x___xx_;

			// The store returns the saved entry, which becomes the current one.
			_xxxx_x___x_xx__xx_xx__ = _xx_xxxx______.____xxx__xx__x__x__x__x(settings);
			__x___xx_x_x_xx_xx__x___ = false;
		}

		/// <summary>
		/// Each character is XORed with a mask derived from the key. Applying the same key twice
		/// gives back the input.
		/// </summary>
		private static string _xxxxxxxx_x_xxxx_x_x_x_(
			string _x___xxx_xxx__x_x__x_x_, string ___xx_xxxx_x_x___xx_x)
		{
			// The first four key characters are summed, and the total is cast to char, so it wraps
			// at 65536.
			char seed = (char)(___xx_xxxx_x_x___xx_x[0] + ___xx_xxxx_x_x___xx_x[1] +
			                   ___xx_xxxx_x_x___xx_x[2] + ___xx_xxxx_x_x___xx_x[3]);
			char[] chars = _x___xxx_xxx__x_x__x_x_.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i*7)%255);
			return new string(chars);
		}

		/// <summary>
		/// Loads settings from only the first line of the entry's file and applies them to the
		/// panel. An empty file throws before any field changes, although the current entry has
		/// already been replaced.
		/// </summary>
		public void ___xxxxxx__xx_xxxx_x____(_x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x _xxxx__xxxx__xx___x_x)
		{
			_xxxx_x___x_xx__xx_xx__ = _xxxx__xxxx__xx___x_x;
			string line = "";
			using (var reader = new StreamReader(_xxxx__xxxx__xx___x_x.__xx__xxx__x_______xx__))
				if ((line = reader.ReadLine()) == null) throw new Exception(_xxxxxxxx_x_xxxx_x_x_x_("üØß¡\u009E¶ª\u008E\u009A\u009BÌÝfm}:OG[\u0016O!*6y\u0014\u000F\u000BU\u0016ðåÿ¸ùÏÁÑ", "T\u0003'2CÉx³"));
			// Parses the line as JSON with Newtonsoft.Json.
			_x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_x___xx_x__xxxx_x_ settings = Newtonsoft.Json.JsonConvert.DeserializeObject<_x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_x___xx_x__xxxx_x_>(line);
			// Each property setter below can sync a combo, run the visibility pass and refresh, so
			// several refreshes can happen during one load.
			_____x_x__xx___xxxx_x_x = true;
			_x_xxx___x__xxx__xxxxx__ = settings.ReportType;
			___x__xxxx__x_xxx_xxxx__ = settings.ReportSortOrder;
			__xx_x_xx_x_xx______x___ = settings.ReportThoughtAccessType;
			_x__xx____xx_xxx_xxxxx__ = settings.SelectedTypes;
			__x_x__x___x_xx__xx_xxx();
			_x_x__xxxx_x___xx_xx_xx_ = settings.WithTags;
			__xx_xx_x_x_x_xx_x__xx_x = settings.WithoutTags;
			_x__xxxx__xxxx_x_xx_();
			__x_x_xx___xxx_xxx_xxxx_ = settings.StartTime;
			__x_xxxx_______x_x_x_x_x = settings.EndTime;
			_x___xx__x______xx__x___ = settings.TimeFilterType;
			___x_xx_x_x_____x_x__xx();
			_xxxxx__xxxx__x_x_xxx___ = settings.AttachmentFilter;
			_x_x__x_x__xxxx_x_x_xx = settings.AttachmentsQueryTextEntry;
			// The text entries are written directly, together with their backing fields.
			_xx_xx_x_xxxx_xx_xxx___x.Text = _x_x__x_x__xxxx_x_x_xx;
			___xx___xxxx__x_x_x_x__ = settings.AttachmentsSizeTextEntry;
			___x_xx__x_xxxx____x_xxx.Text = ___xx___xxxx__x_x_x_x__;
			_xx_xxxxxx_xxx___x___xx_ = settings.SearchFilterTextEntry;
			__x__xx___x_xx__xxxxx_xx.Text = _xx_xxxxxx_xxx___x___xx_;
			_____x_x__xx___xxxx_x_x = false;
			__x__xxxx___x_xxx____x(null, null);
			// Cleared last, because the setters above mark the panel dirty.
			__x___xx_x_x_xx_xx__x___ = false;
		}

		/// <summary>
		/// Deletes the entry from the store, first asking for confirmation when the flag is true.
		/// Any answer other than the delete button aborts.
		/// </summary>
		public void _x_x_xx_xxxxxx__xx_xxxx(_x__x__xx_______xxxxx__x.___xx_x___x_x_xx_xx_x_x _xx_x_____xx_xxx__xx___, bool _xx__x_x_____x____x____x)
		{
			if (_xx__x_x_____x____x____x)
			{
				string deleteButton = _x__x__xx_______xxxxx__x.Translator.GetText(_xxxxxxxx_x_xxxx_x_x_x_("", ""), 0, false);
				if (_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.____xx_xxx_x___x_xx_xx__(
					_x__x__xx_______xxxxx__x.Translator.GetText(_xxxxxxxx_x_xxxx_x_x_x_("{53::2M.\u0014\u0014\u001Aòè", "Ù3Iâª^ÙF´\u0089ì\u0097\u0001"), 0, false),
					_x__x__xx_______xxxxx__x.Translator.GetText(_xxxxxxxx_x_xxxx_x_x_x_("øÔÈÐ´¹ú\u009F\u0087\u0085\u0095\u0083\u009BEbz}K[]VJ,#=", ""), new string[] { _xx_x_____xx_xxx__xx___.____xx___x_xx_x__xx_xx_ }),
					new string[] { deleteButton, _x__x__xx_______xxxxx__x.Translator.GetText(_xxxxxxxx_x_xxxx_x_x_x_("ÃýûâòÊ\u0085ñØ®¤«¹", ""), 0, false) })
					!= deleteButton)
						return;
			}

			_xx_xxxx______._xxxxxxxx_x__x__xxxxxxx(_xx_x_____xx_xxx__xx___._xxxx_____x__x__x__x___, true);

			// Entries are matched by the same id field that is passed to the store. If the deleted
			// entry was the current one, the current entry is cleared.
			if (_xxxx_x___x_xx__xx_xx__ != null && _xxxx_x___x_xx__xx_xx__._xxxx_____x__x__x__x___ == _xx_x_____xx_xxx__xx___._xxxx_____x__x__x__x___)
				_xxxx_x___x_xx__xx_xx__ = null;
		}

		/// <summary>
		/// If the report type is already Cards, this only refreshes. Otherwise it drops the current
		/// entry and switches to Cards through the setter, which syncs the combo and runs the
		/// visibility pass.
		/// </summary>
		public void _x____x______xx___xxx___()
		{
			if (_x_xxx___x__xxx__xxxxx__ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx__xxx_x_xx___x____x_.Cards)
				__x__xxxx___x_xxx____x(null, null);
			else
			{
				_xxxx_x___x_xx__xx_xx__ = null;
				_x_xxx___x__xxx__xxxxx__ = _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx__xxx_x_xx___x____x_.Cards;
			}
		}

		/// <summary>
		/// Sets row visibility from the report type and attachment filter, then marks the panel
		/// dirty and refreshes. Every report-type or filter change made through a setter therefore
		/// counts as unsaved.
		/// </summary>
		private void _xxxx_x_x___x__x___x_xxx()
		{
			_x_x______x_x___x____xx_.Visible = _x_xxx___x__xxx__xxxxx__ != _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx__xxx_x_xx___x____x_.Annotations;
			__x_xxx__x_xxxx__xxxxxx.Visible = _x_xxx___x__xxx__xxxxx__ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx__xxx_x_xx___x____x_.Filters;
			__x_xxx_____x_x_x__xxxx.Visible = _x_xxx___x__xxx__xxxxx__ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx__xxx_x_xx___x____x_.Filters && _xxxxx__xxxx__x_x_xxx___ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_xx_x___xx__x__xx.Tags;
			// For example, with Filters and Everything, this row is hidden while the row on the
			// next line stays visible.
			____x__x_xx__xxx____x__.Visible = _x_xxx___x__xxx__xxxxx__ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx__xxx_x_xx___x____x_.Filters && _xxxxx__xxxx__x_x_xxx___ != _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_xx_x___xx__x__xx.Everything;
			// Visible only under Filters, and never with the Timeline, Search, Attachments,
			// Refresh or Tags filter.
			_____xx_xx____x_x_xx_xx_.Visible = _x_xxx___x__xxx__xxxxx__ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx__xxx_x_xx___x____x_.Filters && _xxxxx__xxxx__x_x_xxx___ != _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_xx_x___xx__x__xx.Timeline && _xxxxx__xxxx__x_x_xxx___ != _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_xx_x___xx__x__xx.Search && _xxxxx__xxxx__x_x_xxx___ != _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_xx_x___xx__x__xx.Attachments && _xxxxx__xxxx__x_x_xxx___ != _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_xx_x___xx__x__xx.Refresh && !(_xxxxx__xxxx__x_x_xxx___ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x___x_xx_x___xx__x__xx.Tags);
			if (_x_xxx___x__xxx__xxxxx__ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx__xxx_x_xx___x____x_.Thoughts)
			{
				_x_x_xxxxx_x__xx___x_xxx.Visible = true;
				____x___xx__xxx____xxxxx.Visible = true;
			}
			else
			{
				// This row is hidden for the two card views, and this method never makes it
				// visible again.
				if (_x_xxx___x__xxx__xxxxx__ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx__xxx_x_xx___x____x_.CardsGrid || _x_xxx___x__xxx__xxxxx__ == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx__xxx_x_xx___x____x_.CardsExplorer)
					___xxxxxxx_xx__xxx__x_x.Visible = false;
				_x_x_xxxxx_x__xx___x_xxx.Visible = false;
				____x___xx__xxx____xxxxx.Visible = false;
			}

			__x___xx_x_x_xx_xx__x___ = true;
			__x__xxxx___x_xxx____x(null, null);
		}
	}
}
