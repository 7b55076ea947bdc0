/*
 * Shows a resizable window that runs a check against a brain object on a background task and lists
 * the items it returns, with a details pane for the selected item. RunCheck starts when the window
 * is shown and when the refresh button is clicked. It first fills the store with a non-selectable
 * placeholder, then runs the checker off the UI thread and pads the run to at least
 * MinimumDuration. It then uses Application.Invoke to refill the store and update the labels.
 * OnSelectionChanged reads the item back from the same store, adds up to two action buttons and,
 * when an owner exists, passes the item's linked object to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio.__xxx_x_xxxx_____x_xxx_;
using WelreLio.__xxx_x_xxxx_____x_xxx_._xxx___xx___x_x__x_x___x;
using WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__.___xx_xxxx_xxxx__x_x___
{
	internal sealed class _xxx___x_x___xx_xx_x_x_x : _xxx_x_xxxx___x___xx_x
	{
		private readonly ListStore                 _store;
		private readonly VBox                      _mainBox;
		private readonly Button                    _refreshButton;
		private readonly ____xxx___x__xxxxxxx_     _spinner;
		private readonly ListView                  _listView;
		private readonly ____xx_x______x_xx__x_    _lastCheckLabel;
		private readonly ____xx_x______x_xx__x_    _countLabel;
		private readonly ____xx_x______x_xx__x_    _statusTitleLabel;
		private readonly ____xx_x______x_xx__x_    _statusLabel;
		private readonly ____xx_x______x_xx__x_    _itemTitleLabel;
		private readonly ____xx_x______x_xx__x_    _itemDescriptionLabel;
		private readonly HBox                      _actionsBox;
		private readonly ____xx_x______x_xx__x_    _warningsTitleLabel;
		private readonly ____xx_x______x_xx__x_    _warningsLabel;
		/// <summary>
		/// Obtained once per window through a static generic lookup and reused for every run of
		/// RunCheck.
		/// </summary>
		private readonly __x_xx_xxx_xxxxxx_____x   _checker;
		/// <summary>
		/// Null when the window is built from a brain alone; OnSelectionChanged then stops after
		/// building the action buttons.
		/// </summary>
		private readonly _xx__xxxx__x_x____xxxxx   _owner;
		private readonly __xx___x_x____x_xx_xxx__  _brain;
		/// <summary>
		/// Guards RunCheck against overlapping runs; it is set on the UI thread and cleared on the
		/// background task.
		/// </summary>
		private bool                               _isRunning;

		/// <summary>
		/// Reads the brain from the owner's property after casting it, so that property must hold
		/// that concrete type or the cast throws.
		/// </summary>
		public _xxx___x_x___xx_xx_x_x_x(_xx__xxxx__x_x____xxxxx owner)
			: this(owner, ((_x_xx___xxxx__xx__xxxx_)owner._______xxxxx_x_xxxx_)._xx__x_xx______x_x_x_) {}

		public _xxx___x_x___xx_xx_x_x_x(__xx___x_x____x_xx_xxx__ brain)
			: this(null, brain) {}

		/// <summary>
		/// The three fields are the store's columns: the item itself, the text shown in the list,
		/// and whether a row is a real item rather than the placeholder.
		/// </summary>
		private readonly DataField<__xxx___x__x__x_x_x_xx_x> _itemField       = new DataField<__xxx___x__x__x_x_x_xx_x>();
		private readonly DataField<string>                   _titleField      = new DataField<string>();
		private readonly DataField<bool>                     _selectableField = new DataField<bool>();

		private _xxx___x_x___xx_xx_x_x_x(_xx__xxxx__x_x____xxxxx owner, __xx___x_x____x_xx_xxx__ brain)
		{
			_owner = owner;
			_brain = brain;
			_checker = _x__x_x__x_xxxx________x._xx___xxxxxxx_x__x___.___x_____xxx__xx_xx__xx<__x_xx_xxx_xxxxxx_____x>();

			// The columns must be registered here before any SetValue or GetValue call uses these
			// fields.
			_store = new ListStore(_itemField, _titleField, _selectableField);
			_listView =
				new ListView {
					DataSource = _store
				};
			// One untitled column; headers are hidden just below, so only the titles show.
			_listView.Columns.Add("", new TextCellView(_titleField));
			_listView.SelectionChanged += OnSelectionChanged;
			_listView.HeadersVisible = false;
			_listView.HeightRequest  = 200;
			_listView.WidthRequest   = 400;
			_refreshButton = new _xxx____xx___x_xxx_x_x();
			_refreshButton.Clicked += delegate { RunCheck(); };
			_spinner = new ____xxx___x__xxxxxxx_();
			_lastCheckLabel = new ____xx_x______x_xx__x_
				{ TextAlignment = Alignment.End };
			_countLabel = new ____xx_x______x_xx__x_();

			var toolbarBox = new HBox();
			toolbarBox.PackStart(_refreshButton);
			toolbarBox.PackStart(_spinner);
			// Only the last-check label expands, and its end alignment keeps its text at the right
			// edge of the toolbar.
			toolbarBox.PackStart(_lastCheckLabel, true);

			_itemTitleLabel = new ____xx_x______x_xx__x_
				{
					Wrap         = WrapMode.Word
				};
			_itemTitleLabel.Font         = _itemTitleLabel.Font.WithWeight(FontWeight.Bold);
			_itemTitleLabel.MarginBottom = 5;
			_itemDescriptionLabel = new ____xx_x______x_xx__x_ { Wrap = WrapMode.Word };
			_actionsBox = new HBox();

			var detailsBox =
				new VBox {
					WidthRequest = 200
				};
			detailsBox.PackStart(_itemTitleLabel);
			detailsBox.PackStart(_itemDescriptionLabel);
			detailsBox.PackStart(_actionsBox);

			var listBox = new HBox();
			listBox.PackStart(_listView);
			// The list keeps its requested 400 width while the details box takes any extra space.
			listBox.PackStart(detailsBox, true);

			_mainBox = new VBox();
			_mainBox.PackStart(toolbarBox);
			_mainBox.PackStart(_countLabel);
			_mainBox.PackStart(listBox);

			var	statusBox = new VBox();
			_mainBox.PackStart(statusBox);
			_statusTitleLabel = new ____xx_x______x_xx__x_();
			_statusTitleLabel.Font         = _statusTitleLabel.Font.WithWeight(FontWeight.Bold);
			_statusTitleLabel.MarginBottom = 5;
			_statusLabel = new ____xx_x______x_xx__x_();

			statusBox.PackStart(_statusTitleLabel);
			statusBox.PackStart(_statusLabel);
			// Stays hidden until a run returns at least one warning, and RunCheck hides it again
			// at the start of each run.
			_warningsTitleLabel = new ____xx_x______x_xx__x_
			{
				Text         = _xxx_xxxx_x____xx_x____.GetText(DecodeString("·\u0093ce\u007Fp0aMG[\u0008&;3:\u0016\u0002\u0006\0Óäïû²âÎÕÑË¯¢ºº\u008E¤\u0095\u0084\u008Dgjqh", "ÏÝ\u0090µ+"), 0, false),
				Visible      = false,
				MarginTop    = 10
			};
			_warningsTitleLabel.Font = _warningsTitleLabel.Font.WithWeight(FontWeight.Bold);
			_warningsLabel = new ____xx_x______x_xx__x_ { Visible = false };

			statusBox.PackStart(_warningsTitleLabel);
			statusBox.PackStart(_warningsLabel);

			Width     = 650;
			Content   = _mainBox;
			Resizable = true;
			Title     = _xxx_xxxx_x____xx_x____.GetText(DecodeString("XLJ«jv{9%§»", ""), new string[] { brain.__x_xx__xx_x___x_xx_x_x });
					
			// Every showing of the window starts a run, and the _isRunning guard drops it if one
			// is already active.
			Shown += delegate { RunCheck(); };
		}

		private void RunCheck()
		{
			if (_isRunning)
				return;
			_isRunning = true;
			// Clears the previous results so only the placeholder row shows while the check runs.
			_store.Clear();

			var placeholderRow = _store.AddRow();
			_store.SetValue(placeholderRow, _titleField, _xxx_xxxx_x____xx_x____.GetText(DecodeString("???¨zus\u008F¥¸^}time{wtohf`bS;>IBEQ@1`lgn", "¬)õ'Äz"), 0, false));
			// Marking the placeholder unselectable makes OnSelectionChanged ignore clicks on it.
			_store.SetValue(placeholderRow, _selectableField, false);

			_spinner.Visible = true;

			_lastCheckLabel.Text       = "";
			_countLabel.Text           = "";
			_itemTitleLabel.Text       = "";
			_itemDescriptionLabel.Text = "";
			// Details and action buttons are cleared because the previously selected item is no
			// longer in the store.
			_actionsBox.Clear();

			_statusTitleLabel.Text = _xxx_xxxx_x____xx_x____.GetText(DecodeString("(\u001A\u001Bíçè¸ÙÅßÓð®³«²®\u008A\u009E\u0088«cf`;XB^PqQ2(3)\u000B\u001D\t$\u001Däâ", "­¿¡·-"), 0, false);
			_statusLabel.Text      = _xxx_xxxx_x____xx_x____.GetText(DecodeString("z,-?5\u0006F+\u0017\tåÂüíÅÀÜÜÈº\u0099²¹±Èº\u009C\u009EmYryqo^wT/9<2*\0", ""), 0, false);

			_refreshButton.Label = _xxx_xxxx_x____xx_x____.GetText(DecodeString("7\u0013àäàñ³àÊÆØ\u0089©º°»\u0091\u0083\u0085\u0081Sdo{2pIPVQ/#3", "ï¦3©iÅhÊ "), 0, false); 
			// The button stays insensitive until the UI callback at the end of the run re-enables
			// it.
			_refreshButton.Sensitive = false;

			_warningsTitleLabel.Visible = false;
			_warningsLabel.Visible      = false;
			Task.Run((() =>
			{
				// Starts as two empty lists so that after a failure the UI callback can still
				// iterate it and adds no rows.
				var	                result    = new Tuple<List<__xxx___x__x__x_x_x_xx_x>, List<string>>(new List<__xxx___x__x__x_x_x_xx_x>(), new List<string>());
				Exception           error     = null;
				var startTime =
					DateTime.UtcNow;

				try
				{
					result = _checker.____x____x____x_____x__(_brain);
				}
				catch (Exception exception)
				{
					// The exception text is appended to a decoded prefix before logging; error is
					// then checked in the UI callback.
					Log.__xx_xxx_x_xxxxx__xxxx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("mWUX4?;6\u000EG\r\u0014\täâå¸èÎÄØÞâ¬¨²½\u0090\u0098\u009A\u0094e)tvjD\u000CZT5-($4\u0010\u0012R\ráôåæ¦\u0083", "\r²u\u0085ÆÍ") + $"{exception}"), 190);
					error = exception;
				}
				finally
				{
					var	                 elapsed    = DateTime.UtcNow - startTime;

					// Pads short runs: a check that takes 0.3 seconds sleeps another 0.7, so the
					// spinner stays up for at least one second.
					if (elapsed < MinimumDuration)
						Thread.Sleep(MinimumDuration - elapsed);

					// Cleared before the UI update is queued, but the refresh button stays
					// disabled until that queued callback runs.
					_isRunning = false;
					Application.Invoke(() =>
					{
						// Removes the placeholder row before the real items are added.
						_store.Clear();
						foreach (var item in result.Item1)
						{
							var	                 row       = _store.AddRow();
							_store.SetValue(row, _itemField, item);
							_store.SetValue(row, _titleField, item._xx_x_____xx_x_x______x_);
							_store.SetValue(row, _selectableField, true);
						}

						_spinner.Visible         = false;
						_refreshButton.Sensitive = true;
						_refreshButton.Label = _xxx_xxxx_x____xx_x____.GetText(DecodeString("M€³þéÛÂÐ\u007FƦ\t¼Ã\u007F", "3Q»Ôð}"), 0, false);

						// On failure only the status title changes; the last-check and count
						// labels stay empty and warnings stay hidden.
						if (error != null)
						{
							_statusTitleLabel.Text = _xxx_xxxx_x____xx_x____.GetText(DecodeString("\u00137\u0004\0\u001C\u001D¯ÌîâüíÅÆÜ§µ§¡¥°\u0089\u0090\u0096.@k{yQCR}M4\"&\u0017\r\u000E\u0017\u0012\u001AÈéàéÀÏÊ", "\u0088mH\u0019;,ÍÂ&òx½«"), 0, false);
							return;
						}

						// Stamps local time, formatted with a decoded format string, and shows the
						// count of items as text.
						_lastCheckLabel.Text = _xxx_xxxx_x____xx_x____.GetText(DecodeString("XJK]WXh\t5/\u0003 \u001E\u0003\u001BâþúîØûÌ×Óê\u0088½´\u0090\u008B\u008B\u0081\u0099`_{tE", "Þ\u0093³õ õV@\u0019"), new string[] { DateTime.Now.ToString(DecodeString("\u0086", "")) }); 
						_countLabel.Text     = _xxx_xxxx_x____xx_x____.GetText(DecodeString("xW[(>²¢-%LåȫݯðՑÛÿíêüËá°©\u009Ađ\u0091\u0096hw]ou\u0005E=?;R\u0088²¶Ó³±", ":X\u000E~ð¶È"), new string[] { result.Item1.Count.ToString() }); 

						_statusTitleLabel.Text = _xxx_xxxx_x____xx_x____.GetText(DecodeString("\u00124\u0005\u0007\u001D\u001E®ÃïáýêÄÅÝØ´¤\u00A0¢±\u008A\u0091\u0099ÐBl`zkGDRY7%'#2\u000B\u000E\u0018>ëæâõÅÓË", "\u0081<\\hQL"), 0, false);

						// The status line has one text for an empty result and another for a
						// non-empty one.
						if (result.Item1.Count ==0)
							_statusLabel.Text = _xxx_xxxx_x____xx_x____.GetText(DecodeString("x*+=78H)\u0015\u000FãÀþãûÂÞÚÎ¸\u009B¬·³Ê¥\u009D°r{zsnbDGW$\u0015+$)\n\u0018\u0018\u0016\u0018ËìúîÃÅâÒÍª\u00A0¦®\u0088\u0087\u0081", "·\u0015\u009DÑ"), 0, false);
						else
							_statusLabel.Text = _xxx_xxxx_x____xx_x____.GetText(DecodeString("\u00178#", "Ä"), 0, false);

						if (result.Item2.Count > 0)
						{
							_warningsTitleLabel.Visible = true;
							_warningsLabel.Visible      = true;
							// Each warning gets a decoded prefix and the warnings are joined one
							// per line.
							_warningsLabel.Text         = string.Join(Environment.NewLine, result.Item2.Select(warning => DecodeString("\u2003\u0008", "yì\u0010ªu\u001EÀUM") + warning));
						}
					}, true);
				}
			}));
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			var selectedRow = _listView.SelectedRow;

			// SelectedRow is -1 when nothing is selected.
			if (selectedRow == -1)
				return;

			// Skips the placeholder row, whose item field was never set.
			if (!_store.GetValue(selectedRow, _selectableField))
				return;
			var

				item = _store.GetValue(selectedRow, _itemField);
				
			_itemTitleLabel.Text       = item._xx_x_____xx_x_x______x_;
			_itemDescriptionLabel.Text = item._xx__xxxx__x_xxx_xx_x___;

			_actionsBox.Clear();

			// Each of the item's two optional actions becomes a button labelled from its own
			// property, and clicking it invokes that action.
			if (item._x_x_x_xxxxx_xxxx_x__x_ != null)
			{
				var firstActionButton = new Button { Label = item._x_x_x_xxxxx_xxxx_x__x_.____x_xxxxxx_xx____xx___ };
				firstActionButton.Clicked += delegate { item._x_x_x_xxxxx_xxxx_x__x_.__x____x_x_xxxx__xx_x_(); };
				_actionsBox.PackStart(firstActionButton);
			}

			if (item.___x_x_xxx___x_xxxx___ != null)
			{
				var secondActionButton = new Button { Label = item.___x_x_xxx___x_xxxx___.____x_xxxxxx_xx____xx___ };
				secondActionButton.Clicked += delegate { item.___x_x_xxx___x_xxxx___.__x____x_x_xxxx__xx_x_(); };
				_actionsBox.PackStart(secondActionButton);
			}

			// Without an owner there is nothing to pass the linked object to.
			if (_owner == null)
				return;

			// Dispatches on the runtime type of the item's linked object; a value matching none of
			// the cases is ignored.
			switch (item._x_xxx_x__xx_x_xx__x__)
				{
					// Builds a new object from the link's source id and type plus an enum value
					// cast from -1, and passes it to the owner's casted property.
					case _____xx_xx_xxx___xx_x link:

						((_x_xx___xxxx__xx__xxxx_)_owner._______xxxxx_x_xxxx_)._x___xx_xx_x____xx__x_x_(
							new _x_x__xxxxxx___x_x___x(link.SourceId, link.SourceType,
								(_x_xxxx_____xx_xxx__x_x) (-1)));
						break;
					// Both attachment kinds are passed to the same method after being cast to
					// IAttachmentSource.
					case _xx__x_x_x_x___xx__ firstAttachment:
						((_x_xx___xxxx__xx__xxxx_)_owner._______xxxxx_x_xxxx_)._x___xx_xx_x____xx__x_x_((IAttachmentSource)firstAttachment);
						break;
					case _xx_x_x__xxxx_x_x___x__x secondAttachment:
						((_x_xx___xxxx__xx__xxxx_)_owner._______xxxxx_x_xxxx_)._x___xx_xx_x____xx__x_x_((IAttachmentSource)secondAttachment);
						break;
					case _xx_xx_x__x___xx____x_ target:
						_owner.____xx_xxxxxxxxx_x_xx_(target);
						break;
				}
		}

		/// <summary>
		/// XORs each character with a mask derived from the key; XOR undoes itself, so the same
		/// routine both hides and restores text.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			// Adds the first four key characters and truncates the sum to a 16-bit char, so the
			// key needs at least four characters.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var characters = text.ToCharArray();
			for (var index = 0; index < characters.Length; ++index)
				characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
			return new string(characters);
		}

		private static readonly ILogger  Log             = ____x_xxx__xx_x___xxx_x.GetLogger(DecodeString("ÑäöØÓÉÆØ\u0093\u0080®¡²\u0094\u0088\u009EÛ¸mj~vGT\0q]7+\u00186+\u0003\n\u0006\u0012öðÔþÿÉÃÔ", "\u0082k"));
		/// <summary>
		/// Lower bound on a run's length, enforced by the sleep in RunCheck's finally block.
		/// </summary>
		private static readonly TimeSpan MinimumDuration = TimeSpan.FromSeconds(1);
	}
}
