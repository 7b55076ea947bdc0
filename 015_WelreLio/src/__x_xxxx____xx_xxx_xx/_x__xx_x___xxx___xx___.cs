/*
 * Provides a report-builder panel in which the user picks a report type, sort order, access type,
 * attachment filter, tags, time range and text filters, and then saves, loads or deletes named
 * report definitions. Saving copies every filter field into a definition object that the injected
 * store persists. Loading reads that definition back from the first line of the report's file as
 * JSON and pushes the values through the property setters and helper methods. Each enum-backed
 * property setter moves its combo box to the matching index and triggers a visibility update or a
 * refresh. A shared dirty flag is set by filter changes and cleared after construction, saving and
 * loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
	public partial class _x__xx_x___xxx___xx___ : VBox
	{
		/// <summary>
		/// Divisor in the bounds handler: the scroll view's screen height divided by this gives the
		/// count stored in _x_xxxxxx__x_x_xxx_xxxx_.
		/// </summary>
		private const int _x_xx__x_x__xx_______xx_ = 20;
		private const int _xxx______xxxx__xx_xx___ = 30;
		private const float _x_x_x___x_xxx__xx__xxx_ = 0.5f;
		private const int _xx_x______xx_x__x_x__x_ = 60;

		/// <summary>
		/// The report currently loaded or last saved, or null when none is; save, delete and
		/// custom-mode switching all compare against it by its id.
		/// </summary>
		public __x_x__xxxx__xx__xx___x_ ___x___xxxx_x___x__xx__ { get; private set; }
		private Color _xxx_x__x__x_xx_xx_xxx_x;
		private Color _x_x_x_x___x____x___xxx_;
		private Color __x_____x__xxx__xx___;
		private Color __________x_____xxx_xxxx;
		private Color __x___x_xxxx__x_xx__xx_;
		private bool _xxx_xx__xx___xx__x_x__ = false;
		/// <summary>
		/// Read-only view of the dirty flag, which is true when the filters have changed since the
		/// last save, load or construction.
		/// </summary>
		public bool _xxxxx_xx__xx__x___xxx => ___xxxxx____xxx____x___;
		private const int ___x_xxx___x____xxxxx_x_ = 300;
		private bool ___xxxxx____xxx____x___ = false;
		private Thread __xx_xx_xx_x_x____x___xx;

		private bool _x_xx_xxxxx_x__xxx__x___ = false;

		private ___xx__xx_xx_xx______x__ ___x_x___x__xx_xxxxx;

		private __x_xx_xx_x_xx_x_x_x_x_ _x_x__xxx___xxxx___xxxx;

		/// <summary>
		/// A fresh value for each panel instance, assigned in the constructor.
		/// </summary>
		private Guid __xx_x_xx_x_____xxxx__x_;

		private List<Guid> ____xxx_x______x_x__xx__ = new List<Guid>();
		private List<Guid> _xxxx_xxx___x__x_____ = new List<Guid>();
		private List<Guid> __xxx____xxxx_x_x___xx = new List<Guid>();
		private List<Guid> ___x____xxx_x_x___x_x_x = new List<Guid>();
		private Dictionary<int, ___xx___xx__xx_xx__x__x> _x_xx__xx__xxxx_x_x_x_x = new Dictionary<int, ___xx___xx__xx_xx__x__x>();
		private ComboBox __x_x__xxx_x_xxx_x__xx_x;
		private ___xx_xxx_xxxxxxxxxxxx__ _x___xxxx_x__xx__xx_x_ = ___xx_xxx_xxxxxxxxxxxx__.All;
		private ComboBox ___x___x_x_xx_____xx_x_;
		private TextEntry _x__x__xxxxx_xx___xx_;
		private string ___x___x_xxxxxxx_x____ = "";
		private ComboBox _xx___xxx__x_x_xxx_xx_x_;
		private TextEntry ___x__xxxx_xx__x__x___x_;
		private string _xx_x___xx_x__x_xx_xx_x = "";
		private TextEntry ____xxx_xx__x_x_x__x_x;
		private string _x_x___x_xx_xx__xxxxxxxx = "";
		private ComboBox ____x__x_xxxxxx_x___x_xx;
		private Button _x_xxx__x_x_xx_xx____x_;
		private Button __x___x___xx__x__x___x__;
		private Button _xxx__x____x_x_x___;
		/// <summary>
		/// Holds 5 only until the first bounds change replaces it with the height-derived count.
		/// </summary>
		private int _x_xxxxxx__x_x_xxx_xxxx_ = 5;
		/// <summary>
		/// Starts from a shared setting, and the sort-order setter writes back to it, so a new
		/// panel begins with the last chosen order.
		/// </summary>
		private _x__x_xxxx_____xxxxx_x_x _x__x__x____x______x__ = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_xxxx_xxxx____xxxx__;
		private _xxx_xx__xx____xxxxx__x __x__xxxxx_____x___x_xx = _xxx_xx__xx____xxxxx__x.Local;

		private HBox _xxxxx_x__x_xx_xxx_xxxxx;
		private HBox __xxx____xxxxxxxxx____;
		private HBox ___xx___x__x___x___x__xx;
		private HBox ___xx__xx___xx____x_x__x;
		private HBox ________xxxx__xxxx__xx;
		private HBox _______xx____x__xx_xx__x;
		private HBox _____xxxxxxxxx_x_xx_xx__;
		private HBox ____xx_x_xxxx___xx_x_;
		private HBox _xxxx_x_x__xxxxxxx_xxx__;
		private VBox ___xxx_x__xx____x_xxxx_x;
		private DateTime __x__xx__xx_xx____x___x;
		private DateTime _x_x__x_x_x__________xx;
		private _xx_xxx__x_x_x__x_______ _xx__xx__xx____x__xx_;
		private __xxxx_______x_x__x_x___ ___x_x___x_x_x_x___x_xx;
		private List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_> _xxx___x_xx_xxx__x_xx;
		private __xx_xxxxxx_xxx____x_x_ _xxx_xxxx____x___xx_x_xx;
		private __xx_x_xxxxx_xx__x___xxx ___xxx_x_xxx____x_xxxx_;
		private _x__xx__xx_xx_x____xxxx ____xx__x__x_xx___xx_;
		private ScrollView __xx__x___x__xx_xxxxxx__;
		private int _x_x_xxxxxx_xxxx_x__xx;
		private int _____xx_x_x______xxx_;
		/// <summary>
		/// True only while a loaded definition is being copied into the fields and controls.
		/// </summary>
		private bool __xxxxx_x_xx_xxxxx___x_x = false;
		private int __xx__x_x_x_x_xxx_xxx__x = 0;
		private int __xx________xxx___x_x_;
		private Label __x_xxxx__x_xxxx__xxx;
		private _xxxx_xx_x_x_x_x___x__x_ ____xx_xx__xxxxx_x___;
		private const int ___x_x_x________xx_xx___ = 64;

		/// <summary>
		/// Attachment filter; setting it also decides which attachment rows are visible.
		/// </summary>
		public ___xx_xxx_xxxxxxxxxxxx__ _xx___x__xx___xx_x__
		{
			get => _x___xxxx_x__xx__xx_x_;
			private set
			{
				// The early return on an equal value keeps the combo box sync below from looping
				// back into this setter.
				if (_x___xxxx_x__xx__xx_x_ == value)
					return;

				_x___xxxx_x__xx__xx_x_ = value;
				// Combo indices are zero-based and the enum values are offset by one, so enum
				// value 3 maps to index 2.
				if (___x___x_x_xx_____xx_x_.SelectedIndex != (int)_x___xxxx_x__xx__xx_x_ - 1)
					___x___x_x_xx_____xx_x_.SelectedIndex = (int)_x___xxxx_x__xx__xx_x_ - 1;

				__xx_x_x_____xxxx__x_xx();
			}
		}

		/// <summary>
		/// Sort order; unlike the report-type and attachment setters it refreshes directly and
		/// skips the visibility update.
		/// </summary>
		public _x__x_xxxx_____xxxxx_x_x ____xxxxx_xx__xx__xxx_x
		{
			get => _x__x__x____x______x__;
			private set
			{
				if (_x__x__x____x______x__ == value)
					return;

				_x__x__x____x______x__ = value;
				// Persists the choice into the shared setting that initialises this field.
				__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_xxxx_xxxx____xxxx__ = _x__x__x____x______x__;
				___xxxxx____xxx____x___ = true;
				if (_xx___xxx__x_x_xxx_xx_x_.SelectedIndex != (int)_x__x__x____x______x__ - 1)
					_xx___xxx__x_x_xxx_xx_x_.SelectedIndex = (int)_x__x__x____x______x__ - 1;

				// Called with null arguments, as in every other call in this class.
				__xx_xxxxx____xx_xxx_xx_(null, null);
			}
		}

		/// <summary>
		/// Report type; the visibility update it triggers also sets the dirty flag and refreshes.
		/// </summary>
		public _xxxx_xx_x_x_x_x___x__x_ ___x____xx_xxxxx__x_____
		{
			get => ____xx_xx__xxxxx_x___;
			private set
			{
				if (____xx_xx__xxxxx_x___ == value)
					return;

				____xx_xx__xxxxx_x___ = value;
				if (__x_x__xxx_x_xxx_x__xx_x.SelectedIndex != (int)____xx_xx__xxxxx_x___ - 1)
					__x_x__xxx_x_xxx_x__xx_x.SelectedIndex = (int)____xx_xx__xxxxx_x___ - 1;

				__xx_x_x_____xxxx__x_xx();
			}
		}

		/// <summary>
		/// Access type; it marks the panel dirty and refreshes in the same way as the sort order.
		/// </summary>
		public _xxx_xx__xx____xxxxx__x __xx_____xx___x_x_xx_x__
		{
			get => __x__xxxxx_____x___x_xx;
			private set
			{
				if (__x__xxxxx_____x___x_xx == value)
					return;

				__x__xxxxx_____x___x_xx = value;
				___xxxxx____xxx____x___ = true;
				if (____x__x_xxxxxx_x___x_xx.SelectedIndex != (int)__x__xxxxx_____x___x_xx - 1)
					____x__x_xxxxxx_x___x_xx.SelectedIndex = (int)__x__xxxxx_____x___x_xx - 1;

				__xx_xxxxx____xx_xxx_xx_(null, null);
			}
		}

		/// <summary>
		/// Stores the two dependencies, defaults the report type to Thoughts by writing the field
		/// directly so no setter side effects run, builds the controls and then clears the dirty
		/// flag.
		/// </summary>
		public _x__xx_x___xxx___xx___(__x_xx_xx_x_xx_x_x_x_x_ ____x__xx_____x_xxxx__x_, ___xx__xx_xx_xx______x__ __________x__xxxxx_xx_)
		{
			_x_x__xxx___xxxx___xxxx = ____x__xx_____x_xxxx__x_;
			___x_x___x__xx_xxxxx = __________x__xxxxx_xx_;

			__xx_x_xx_x_____xxxx__x_ = Guid.NewGuid();

			____xx_xx__xxxxx_x___ = _xxxx_xx_x_x_x_x___x__x_.Thoughts;

			_x__x_x_x____xx_x_x__x_();

			_____x_xxx__x___x___xx();

			___xxxxx____xxx____x___ = false;
			// Schedules the first refresh with a 500 delay instead of running it inside the
			// constructor; the callback returns false after that one refresh.
			______x__x_xxx_x____x_.__x_x__x_x_x_x__xxxx__x_(500, () =>
			{
				__xx_xxxxx____xx_xxx_xx_(null, null);
				return false;
			});
		}

		/// <summary>
		/// XORs each character of the first argument with (seed + i * 7) % 255, where seed is the
		/// sum of the key's first four characters, wrapped to a char. For key "abcd" the seed is
		/// 97+98+99+100 = 394, so character 0 is XORed with 139 and character 1 with 401 % 255 =
		/// 146. Because XOR is its own inverse, running the output through again with the same key
		/// restores the input.
		/// </summary>
		private static string _xx__x___x_xx_xxx__xx_(string _x____x__xxx__x__x__x__x, string _x__xx_x___x_xx__xx_x__)
		{
			char seed = (char)(_x__xx_x___x_xx__xx_x__[0] + _x__xx_x___x_xx__xx_x__[1] + _x__xx_x___x_xx__xx_x__[2] + _x__xx_x___x_xx__xx_x__[3]);
			char[] chars = _x____x__xxx__x__x__x__x.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

			return new string(chars);
		}

		/// <summary>
		/// Asks for a report name, resolves a clash with an existing saved report and then saves
		/// the current filters under that name.
		/// </summary>
		public void _x__x_xx_x__xx_x__x_x_x_()
		{
			string reportName = null;
			_xx__xx_____xx__xxxxx_xx nameDialog = new _xx__xx_____xx__xxxxx_xx(
				_xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("\u0094¨¤´\u0090\u009DÞ²\u0090rhfIGY_EJ\u000B->?", "Ù=Áí%s÷"), 0, false),
				_xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("\n:\u0016\u0002\u0006\u000F¬Ûõçñ×ØýÛ¬\u00AD", "\u0094¬1åT¹¯÷]"), 0, false),
				null,
				40,
				enteredName => reportName = enteredName,
				false);
			nameDialog._xxxx____xx___xxx_xx__xx(_x___x__x_xxx_xxx__x__xx.Current);

			// A dialog that was cancelled or given a blank name leaves reportName null or blank,
			// and nothing is saved.
			if (string.IsNullOrWhiteSpace(reportName))
				return;

			___x_xx__x_x__xxx_x__x_x[] savedReports = ((_x_x_xx__x_____xxx_xx_)_x_x__xxx___xxxx___xxxx)._x__x_____x_xx_x_x_x____();
			// SingleOrDefault gives null when no saved report has exactly this name and throws if
			// more than one does.
			__x_x__xxxx__xx__xx___x_ existingReport = _x_x__xxx___xxxx___xxxx._xxx_____x__x__x_x__xx_(savedReports.SingleOrDefault(saved => saved.Name == reportName));
			if (existingReport != null)
			{
				// No confirmation is asked when the name belongs to the report that is already
				// loaded; overwriting another report needs the user to pick the overwrite button.
				if (___x___xxxx_x___x__xx__ == null || existingReport.____xxxx_xxxx__x_x__xx != ___x___xxxx_x___x__xx__.____xxxx_xxxx__x_x__xx)
				{
					string overwriteButton = _xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("\0<$#1\u000BB<\u000CäúøäôÐÎ", ""), 0, false);
					string answer = __xx_x___xx_xxx_x____x.___x_x__x_x__xx____._x_xx__xx___xxx_xx__x_x_(
						_xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("", ""), 0, false),
						_xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("¶\u008E\u0082\u0096s|!YkAYEK)3+\u00163\r\u000C\u0018\n\u0012çùýôÌ", "\u0011à)Éz!ÙÝ\u009A"), new string[] { existingReport._x______xxxxx___xx__xxxx }),
						new string[] { overwriteButton, _xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("uK18<4O+\u000E\u0018\u001Eáç", ""), 0, false) });
					if (answer != overwriteButton)
						return;
				}

				// The old entry is removed without a second prompt so the new definition can take
				// its name.
				_xxx_____xxxxx_x__xx(existingReport, false);
			}

			// False because any clash was already removed above.
			___xx____x______x__x_xx_(reportName, false);
		}

		/// <summary>
		/// Builds a definition from every filter field and saves it under the given name,
		/// optionally deleting the current report first without asking; a blank name throws.
		/// </summary>
		public void ___xx____x______x__x_xx_(string ___x_xxx____x__x___x_x_, bool _xxx______xx__xx__x___x)
		{
			if (string.IsNullOrWhiteSpace(___x_xxx____x__x___x_x_))
				throw new Exception(_xx__x___x_xx_xxx__xx_(",\u0017\u0013êäæ¹ÓÆØÐ\u009C±¯¡·\u00AD\u0092Í\u0083\u0092wb~mk\u0006L\u0014U#$5", ""));

			if (_xxx______xx__xx__x___x)
				_xxx_____xxxxx_x__xx(___x___xxxx_x___x__xx__, false);

			_____xxxxx_x_xx_x__xxx__ definition = new _____xxxxx_x_xx_x__xxx__(___x_xxx____x__x___x_x_);
			definition.ReportType = ___x____xx_xxxxx__x_____;
			definition.ReportSortOrder = ____xxxxx_xx__xx__xxx_x;
			definition.ReportThoughtAccessType = __xx_____xx___x_x_xx_x__;
			definition.SelectedTypes = _xxxx_xxx___x__x_____;
			definition.WithTags = __xxx____xxxx_x_x___xx;
			definition.WithoutTags = ___x____xxx_x_x___x_x_x;
			definition.StartTime = __x__xx__xx_xx____x___x;
			definition.EndTime = _x_x__x_x_x__________xx;
			definition.TimeFilterType = _xx__xx__xx____x__xx_;
			definition.AttachmentFilter = _xx___x__xx___xx_x__;
			definition.AttachmentsQueryTextEntry = ___x___x_xxxxxxx_x____;
			definition.AttachmentsSizeTextEntry = _xx_x___xx_x__x_xx_xx_x;
			definition.SearchFilterTextEntry = _x_x___x_xx_xx__xxxxxxxx;

			// The concrete store returns the saved record, which is converted into the report
			// object that becomes current.
			___x_xx__x_x__xxx_x__x_x savedReport = ((_x_x_xx__x_____xxx_xx_)_x_x__xxx___xxxx___xxxx)._x_xx_xxxx_x_xx_x___xxxx(definition, false);
			___x___xxxx_x___x__xx__ = _x_x__xxx___xxxx___xxxx._xxx_____x__x__x_x__xx_(savedReport);
			// A report that has just been saved counts as unchanged.
			___xxxxx____xxx____x___ = false;
		}

		/// <summary>
		/// Makes the given report current and restores its definition into the fields and controls.
		/// </summary>
		public void _______x_x_xxxx___(__x_x__xxxx__xx__xx___x_ __x_xxxx__x__x_x_x_____)
		{
			___x___xxxx_x___x__xx__ = __x_xxxx__x__x_x_x_____;

			string line = "";
			// Only the first line is read, so the whole definition must sit on one JSON line; an
			// empty file throws.
			using (StreamReader reader = new StreamReader(__x_xxxx__x__x_x_x_____.__x__xx_xx__x_x_xxx__xx))
			{
				if ((line = reader.ReadLine()) == null)
					throw new Exception(_xx__x___x_xx_xxx__xx_("", "\u000C@æBt#';,"));
			}

			_____xxxxx_x_xx_x__xxx__ definition = JsonConvert.DeserializeObject<_____xxxxx_x_xx_x__xxx__>(line);

			// Each group of restored values is followed by its own helper call, so each helper
			// sees the new values.
			__xxxxx_x_xx_xxxxx___x_x = true;
			___x____xx_xxxxx__x_____ = definition.ReportType;
			____xxxxx_xx__xx__xxx_x = definition.ReportSortOrder;
			__xx_____xx___x_x_xx_x__ = definition.ReportThoughtAccessType;

			_xxxx_xxx___x__x_____ = definition.SelectedTypes;
			_x_x______xxx__x____xx_x();

			__xxx____xxxx_x_x___xx = definition.WithTags;
			___x____xxx_x_x___x_x_x = definition.WithoutTags;
			____x___x_x_x____x__x_x();

			__x__xx__xx_xx____x___x = definition.StartTime;
			_x_x__x_x_x__________xx = definition.EndTime;
			_xx__xx__xx____x__xx_ = definition.TimeFilterType;
			__x___x_____xx_xx_xxx_();

			_xx___x__xx___xx_x__ = definition.AttachmentFilter;
			___x___x_xxxxxxx_x____ = definition.AttachmentsQueryTextEntry;
			_x__x__xxxxx_xx___xx_.Text = ___x___x_xxxxxxx_x____;
			_xx_x___xx_x__x_xx_xx_x = definition.AttachmentsSizeTextEntry;
			___x__xxxx_xx__x__x___x_.Text = _xx_x___xx_x__x_xx_xx_x;
			_x_x___x_xx_xx__xxxxxxxx = definition.SearchFilterTextEntry;
			____xxx_xx__x_x_x__x_x.Text = _x_x___x_xx_xx__xxxxxxxx;
			__xxxxx_x_xx_xxxxx___x_x = false;

			__xx_xxxxx____xx_xxx_xx_(null, null);
			// The setters above mark the panel dirty, so the flag is cleared last to make a
			// freshly loaded report count as unchanged.
			___xxxxx____xxx____x___ = false;
		}

		/// <summary>
		/// Deletes a saved report, first asking the user when the flag is true and stopping unless
		/// the delete button was chosen.
		/// </summary>
		public void _xxx_____xxxxx_x__xx(__x_x__xxxx__xx__xx___x_ ___x___xx___xxxx________, bool _x_x____xx_xx___xx_xx__x)
		{
			if (_x_x____xx_xx___xx_xx__x)
			{
				string deleteButton = _xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("", "\u0081o\u00883?"), 0, false);
				string answer = __xx_x___xx_xxx_x____x.___x_x__x_x__xx____._x_xx__xx___xxx_xx__x_x_(
					_xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("", "\u00A0'F7ag"), 0, false),
					_xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("\u00184(0\u0014\u0019Z?çåõãûæÃÝÜ¨º¢·©\u008D\u0084\u009C", ""), new string[] { ___x___xx___xxxx________._x______xxxxx___xx__xxxx }),
					new string[] { deleteButton, _xxxxx__xxxxxxx_xx____xx.GetText(_xx__x___x_xx_xxx__xx_("ÍãéÐÄÜ\u0097\u0083¦\u00A0¶¹\u008F", "xÒüG°x"), 0, false) });
				if (answer != deleteButton)
					return;
			}

			((_x_x_xx__x_____xxx_xx_)_x_x__xxx___xxxx___xxxx)._x____xx_xxx_xx__xx(___x___xx___xxxx________.____xxxx_xxxx__x_x__xx, true);
			// Drops the current reference when the deleted report is the one loaded, so a later
			// save cannot target a removed report.
			if (___x___xxxx_x___x__xx__ != null && ___x___xxxx_x___x__xx__.____xxxx_xxxx__x_x__xx == ___x___xx___xxxx________.____xxxx_xxxx__x_x__xx)
				___x___xxxx_x___x__xx__ = null;
		}

		/// <summary>
		/// Switches to the custom report type and detaches from any loaded report.
		/// </summary>
		public void __x_____x__xx___xx_x_x__()
		{
			// The setter would return early on an unchanged value, so an explicit refresh is
			// needed here.
			if (___x____xx_xxxxx__x_____ == _xxxx_xx_x_x_x_x___x__x_.Custom)
			{
				__xx_xxxxx____xx_xxx_xx_(null, null);
				return;
			}

			___x___xxxx_x___x__xx__ = null;
			___x____xx_xxxxx__x_____ = _xxxx_xx_x_x_x_x___x__x_.Custom;
		}

		/// <summary>
		/// Shows or hides the filter rows for the current report type and attachment filter, then
		/// marks the panel dirty and refreshes.
		/// </summary>
		private void __xx_x_x_____xxxx__x_xx()
		{
			bool attachmentsReport = ___x____xx_xxxxx__x_____ == _xxxx_xx_x_x_x_x___x__x_.Attachments;

			// Every report type except Orphans shows this row.
			___xx__xx___xx____x_x__x.Visible = ___x____xx_xxxxx__x_____ != _xxxx_xx_x_x_x_x___x__x_.Orphans;
			_______xx____x__xx_xx__x.Visible = attachmentsReport;
			_____xxxxxxxxx_x_xx_xx__.Visible = attachmentsReport && _xx___x__xx___xx_x__ == ___xx_xxx_xxxxxxxxxxxx__.Query;
			____xx_x_xxxx___xx_x_.Visible = attachmentsReport && _xx___x__xx___xx_x__ != ___xx_xxx_xxxxxxxxxxxx__.Missing;
			// The size row shows only for attachment reports whose filter is none of the five
			// values listed here.
			_xxxx_x_x__xxxxxxx_xxx__.Visible = attachmentsReport
				&& _xx___x__xx___xx_x__ != ___xx_xxx_xxxxxxxxxxxx__.Folders
				&& _xx___x__xx___xx_x__ != ___xx_xxx_xxxxxxxxxxxx__.Notes
				&& _xx___x__xx___xx_x__ != ___xx_xxx_xxxxxxxxxxxx__.Internal
				&& _xx___x__xx___xx_x__ != ___xx_xxx_xxxxxxxxxxxx__.WebLinks
				&& _xx___x__xx___xx_x__ != ___xx_xxx_xxxxxxxxxxxx__.Query;

			if (___x____xx_xxxxx__x_____ == _xxxx_xx_x_x_x_x___x__x_.Thoughts)
			{
				_xxxxx_x__x_xx_xxx_xxxxx.Visible = true;
				__xxx____xxxxxxxxx____.Visible = true;
			}
			else
			{
				// Forgotten and Duplicates also hide this row.
				if (___x____xx_xxxxx__x_____ == _xxxx_xx_x_x_x_x___x__x_.Forgotten || ___x____xx_xxxxx__x_____ == _xxxx_xx_x_x_x_x___x__x_.Duplicates)
					___xx___x__x___x___x__xx.Visible = false;

				_xxxxx_x__x_xx_xxx_xxxxx.Visible = false;
				__xxx____xxxxxxxxx____.Visible = false;
			}

			___xxxxx____xxx____x___ = true;
			__xx_xxxxx____xx_xxx_xx_(null, null);
		}

		/// <summary>
		/// Creates the empty list and subscribes to bounds changes so the height-derived count
		/// follows the panel's size.
		/// </summary>
		private void _x__x_x_x____xx_x_x__x_()
		{
			_xxx___x_xx_xxx__x_xx = new List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_>();

			BoundsChanged += (_x__xx__x_xxx_x_x_xx__x_, _____xx_xxxx_x__xxx_xx) =>
			{
				// Bounds changes that arrive before the panel is attached to a window are ignored.
				if (ParentWindow == null)
					return;

				// A scroll view 600 high gives 600 / 20 = 30.
				_x_xxxxxx__x_x_xxx_xxxx_ = (int)(__xx__x___x__xx_xxxxxx__.ScreenBounds.Height / _x_xx__x_x__xx_______xx_);

				// Only when that static value is set, the flag on the second dependency is true
				// and the list is not empty does it call the method with 0.
				if (_x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_ != null && ___x_x___x__xx_xxxxx.__xxx__xxx______xxx_x__ == true)
				{
					if (_xxx___x_xx_xxx__x_xx.Count > 0)
						__xxxxx_x____xxx___x__xx(0);
				}
			};
		}
	}
}
