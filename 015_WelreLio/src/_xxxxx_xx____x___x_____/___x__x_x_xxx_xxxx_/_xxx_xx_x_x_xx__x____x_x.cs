/*
 * A window lists the items a service returns for one brain source, loading them on a background
 * task each time the window is shown or the refresh button is clicked. While a load runs, the list
 * holds a single placeholder row, the spinner is visible and the refresh button is disabled. The
 * results are written back on the UI thread, together with the count, the time of the update, a
 * status and any warnings. Selecting a real row shows its title, its description and up to two
 * action buttons. When the window has an owner, selecting a row also sends the owner to that
 * item's source. Every displayed string comes from the local character-mixing routine and is then
 * passed to the text lookup.
 */
namespace WelreLio._xxxxx_xx____x___x_____.___x__x_x_xxx_xxxx_;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio.___xxxx____x___x___xx_x_.EntityProcessing;
using Xwt;
using Xwt.Drawing;

internal sealed class _xxx_xx_x_x_xx__x____x_x : _xx___xx____x_xxx__x__x
{
	private static readonly ILogger Logger = ______xx_x__x___xxxx_xxx.GetLogger(Decode("áÔ¦\u0088£¹¶\u0088Ã°\u009Epaewo\u0008i]Z.&7$p!\r\u0007\u001BÈæûóúÖÂÆÀ\u0084®¯¹³\u0084", "sì\u001F6f'«£ñ"));

	private readonly ListStore _store;
	/// <summary>
	/// These three columns make up one list row: the item itself, its display text, and a flag that
	/// tells real items apart from the placeholder row.
	/// </summary>
	private readonly DataField<___xxxxx____xx_x___xxxx_> _itemField = new();
	private readonly DataField<string> _textField = new();
	private readonly DataField<bool> _isItemField = new();

	private readonly VBox _mainBox;
	private readonly Button _refreshButton;
	private readonly _xxxxx_xxxxxxxxx_x_x_xx _spinner;
	private readonly ListView _listView;
	private readonly Label _lastUpdatedLabel;
	private readonly Label _countLabel;
	private readonly Label _statusTitleLabel;
	private readonly Label _statusTextLabel;
	private readonly Label _itemTitleLabel;
	private readonly Label _itemDescriptionLabel;
	private readonly HBox _itemActionsBox;
	private readonly Label _warningsTitleLabel;
	private readonly Label _warningsLabel;

	private readonly ___xxx__xxx___x_x_x__x _service;
	private readonly __x__xx__x__xxx____xxx _owner;
	private readonly OpenBrainInfo _source;

	/// <summary>
	/// Set on the UI thread in Reload and cleared on the worker thread after the minimum-time wait,
	/// so a second refresh is ignored until the current load finishes.
	/// </summary>
	private bool _isLoading;

	public _xxx_xx_x_x_xx__x____x_x(__x__xx__x__xxx____xxx owner)
		: this(owner, owner._x_xx__x__x___xxxx_x___x.Brain)
	{
	}

	public _xxx_xx_x_x_xx__x____x_x(OpenBrainInfo source)
		: this(null, source)
	{
	}

	/// <summary>
	/// Both public constructors end here. When it is built from a source alone, _owner is null and
	/// selecting a row cannot navigate anywhere.
	/// </summary>
	private _xxx_xx_x_x_xx__x____x_x(__x__xx__x__xxx____xxx owner, OpenBrainInfo source)
	{
		_owner = owner;
		_source = source;
		_service = _x_xxx____x___x__x_____x.__xxxxx____x____xx___xx.____x__xxxx_xx_xx_xxxx<___xxx__xxx___x_x_x__x>();

		_store = new ListStore(_itemField, _textField, _isItemField);
		_listView = new ListView { DataSource = _store };
		_listView.Columns.Add(new ListViewColumn("", new TextCellView(_textField)));
		_listView.SelectionChanged += OnSelectionChanged;
		_listView.HeadersVisible = false;
		_listView.HeightRequest = 200;
		_listView.WidthRequest = 400;

		_refreshButton = new ___x___xx_xxx_xx_x__x__x();
		_refreshButton.Clicked += (sender, args) => Reload();
		_spinner = new _xxxxx_xxxxxxxxx_x_x_xx();
		_lastUpdatedLabel = new _xxxx__xxx_xx_____xxx_ { TextAlignment = Alignment.End };
		_countLabel = new _xxxx__xxx_xx_____xxx_();

		var toolbar = new HBox();
		toolbar.PackStart(_refreshButton);
		toolbar.PackStart(_spinner);
		toolbar.PackStart(_lastUpdatedLabel, true);

		_itemTitleLabel = new _xxxx__xxx_xx_____xxx_
		{
			Wrap = WrapMode.Word,
			MarginBottom = 5,
		};
		_itemTitleLabel.Font = _itemTitleLabel.Font.WithWeight(FontWeight.Bold);
		_itemDescriptionLabel = new _xxxx__xxx_xx_____xxx_
		{
			Wrap = WrapMode.Word,
		};
		_itemActionsBox = new HBox();

		var detailsBox = new VBox { WidthRequest = 200 };
		detailsBox.PackStart(_itemTitleLabel);
		detailsBox.PackStart(_itemDescriptionLabel);
		detailsBox.PackStart(_itemActionsBox);

		var contentBox = new HBox();
		contentBox.PackStart(_listView);
		contentBox.PackStart(detailsBox, true);

		_mainBox = new VBox();
		_mainBox.PackStart(toolbar);
		_mainBox.PackStart(_countLabel);
		_mainBox.PackStart(contentBox);

		var statusBox = new VBox();
		_mainBox.PackStart(statusBox);

		_statusTitleLabel = new _xxxx__xxx_xx_____xxx_
		{
			MarginBottom = 5,
		};
		_statusTitleLabel.Font = _statusTitleLabel.Font.WithWeight(FontWeight.Bold);
		_statusTextLabel = new _xxxx__xxx_xx_____xxx_();
		statusBox.PackStart(_statusTitleLabel);
		statusBox.PackStart(_statusTextLabel);

		_warningsTitleLabel = new _xxxx__xxx_xx_____xxx_
		{
			Text = _x___x_xx____xxx_x_xxx__.GetText(Decode("", ""), 0, false),
			Visible = false,
			MarginTop = 10,
		};
		_warningsTitleLabel.Font = _warningsTitleLabel.Font.WithWeight(FontWeight.Bold);
		_warningsLabel = new _xxxx__xxx_xx_____xxx_ { Visible = false };
		statusBox.PackStart(_warningsTitleLabel);
		statusBox.PackStart(_warningsLabel);

		Width = 650;
		Content = _mainBox;
		Resizable = true;
		Title = _x___x_xx____xxx_x_xxx__.GetText(Decode("", ""), _source.Name);
		// The list is loaded on every show, not only the first one.
		Shown += (sender, args) => Reload();
	}

	private void Reload()
	{
		if (_isLoading)
		{
			return;
		}

		_isLoading = true;
		// The list is cleared and a non-item placeholder row is added, so any selection made
		// during loading is ignored by OnSelectionChanged.
		_store.Clear();

		var placeholderRow = _store.AddRow();
		_store.SetValue(placeholderRow, _textField, _x___x_xx____xxx_x_xxx__.GetText(Decode("\n<=\u000F\u0005\u0016V;çùõÒÌÝÕÐÌ¬¸ª\u0089\u0082\u0089\u0081Ø®fm}SRaAfO+, <\u0013\u0014", "]þ\nçf½\u000FÅ\u008A"), 0, false));
		_store.SetValue(placeholderRow, _isItemField, false);
		_spinner.Visible = true;
		_lastUpdatedLabel.Text = "";
		_countLabel.Text = "";
		_itemTitleLabel.Text = "";
		_itemDescriptionLabel.Text = "";
		_itemActionsBox.Clear();
		_statusTitleLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Decode("", ""), 0, false);
		_statusTextLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Decode("", "\u0011Û\u0094áº\u00A0Jâ"), 0, false);
		_refreshButton.Label = _x___x_xx____xxx_x_xxx__.GetText(Decode("\u0019\r\n\u001E\u0016ç©ÊôèÂãßÌÚ¡¿½¯\u009Bº\u0093\u0096\u0090(^wzLGYYY", " \u008ACoÇz-ÅbJf"), 0, false);
		_refreshButton.Sensitive = false;
		_warningsTitleLabel.Visible = false;
		_warningsLabel.Visible = false;

		Task.Run(() =>
		{
			// Starts as two empty lists, so a failed call still renders as an empty list with no
			// warnings.
			Tuple<List<___xxxxx____xx_x___xxxx_>, List<string>> result = new(new List<___xxxxx____xx_x___xxxx_>(), new List<string>());
			Exception? error = null;
			var startTime = DateTime.UtcNow;
			try
			{
				result = _service.____xx_x_xx___x_xx_xxxx_(_source);
			}
			catch (Exception exception)
			{
				Logger.___xx_____xx__xx_x_xx_x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decode("Z^NQK6 ?9~\u0006\r\u0006\u001Déü¯áõÍÇ×\u0099¥¿«¶©\u0097\u0083\u009F\u009F coa}\u0003C_LZ!?=/\u001BI\u0004\u0016\rîÿ©º", "") + $"{exception}"));
				error = exception;
			}
			finally
			{
				var elapsed = DateTime.UtcNow - startTime;
				// Pads short loads up to MinimumLoadingTime. For example, a call that takes 300 ms
				// then sleeps 700 ms, so the spinner shows for a full second.
				if (elapsed < MinimumLoadingTime)
				{
					Thread.Sleep(MinimumLoadingTime - elapsed);
				}
				_isLoading = false;

				// This block changes widgets and the store, so it is queued onto the UI thread
				// instead of running on the worker.
				Application.Invoke(() =>
				{
					_store.Clear();
					foreach (___xxxxx____xx_x___xxxx_ item in result.Item1)
					{
						var row = _store.AddRow();
						_store.SetValue(row,
							_itemField,
							item);
						_store.SetValue(row,
							_textField,
							item._x__xxx___x_xx_____x__xx);
						_store.SetValue(row,
							_isItemField,
							true);
					}
					_spinner.Visible = false;
					_refreshButton.Sensitive = true;
					_refreshButton.Label = _x___x_xx____xxx_x_xxx__.GetText(Decode("\u008B¿¼\u0088\u0084\u0095×Ei{wTJ_W^2.:,\u000F\0\u000B\u001FV-ãþàúÐÝãÔß«", ""), 0, false);
					// On failure only the status title changes. The count and the last-updated
					// text stay blank from Reload, and the status text keeps the value set at the
					// start of the load.
					if (error != null)
					{
						_statusTitleLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Decode("pR#%?0p!\r\u0007\u001BÈæûóúÖÂÆÀ\u0093¤¯»ò¤\u008F\u009F\u009DrnmPnQECtP!*1?/\u000C\u0003\u0004\u001Fâé", "Ð!ûF\u0092¶O\u0017>"), 0, false);
					}
					else
					{
						_lastUpdatedLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Decode("ú¬\u00AD¿µ\u0086Æ«\u0097\u0089dE}nDO]_I=\u001818\u000EI-\u001A\u0011óæôìúÂùÝÖ§", "øç\u0012Ëþ\u0013D©"), DateTime.Now.ToString(Decode("Ê", "")));
						_countLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Decode("³\u0097ga{|\u000CmQC_\u000C\"'?\u0006\u001A\u0006\u0002\u0004×èó÷\u008EéÛØÞ¦¸\u009E¾\u0096\u0095\u009E\u0081\u009EpL~mqB\u007FQJ7 \">0\u0002!\u0012\u0014ôéãÄø×ÄÞÌ´®¡»", "\u00A0ÝÔ¤.Báí-\u00A0\u0097"), result.Item1.Count.ToString());
						_statusTitleLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Decode("", ""), 0, false);

						// An empty result and a non-empty result get different status texts, but
						// both clear the title.
						if (result.Item1.Count == 0)
						{
							_statusTextLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Decode("\u001A\u000C\r\u001F\u0015æ¦Ë÷éÅâÜÍ¥\u00A0¼¼¨\u009A¹\u0092\u0099n)@zUPYD]L\0\"!5\u0006;\u0015\u0006\u000BìþúôÆåÎØÈ¥§\u0080¼\u0093\u0088\u0082\u0080\u0088md|", ""), 0, false);
						}
						else
						{
							_statusTextLabel.Text = _x___x_xx____xxx_x_xxx__.GetText(Decode("\u009B\u008F\u008C\u0098\u0094d$UykGdZO'.\">*\u001C?\u0010\u001Bï¦ÜóñÁÈÆø®\u008E½¦©\u0086", "Ã^?~\u00995\u00ADÚ"), 0, false);
						}

						// Warnings are shown only on success, one per line, each with a fixed
						// prefix in front.
						if (result.Item2.Count > 0)
						{
							_warningsTitleLabel.Visible = true;
							_warningsLabel.Visible = true;
							_warningsLabel.Text = string.Join(Environment.NewLine,
								result.Item2.Select(warning => Decode("\u2066k", "") + warning));
						}
					}
				}, true);
			}
		});
	}

	private void OnSelectionChanged(object sender, EventArgs e)
	{
		var row = _listView.SelectedRow;
		// SelectedRow is -1 when nothing is selected, for example after the store is cleared.
		if (row == -1)
		{
			return;
		}

		// The placeholder row carries no item, so reading _itemField for it would give nothing
		// usable.
		if (!_store.GetValue(row,
				_isItemField))
		{
			return;
		}

		var item = _store.GetValue(row, _itemField);
		_itemTitleLabel.Text = item._x__xxx___x_xx_____x__xx;
		_itemDescriptionLabel.Text = item.___x__xxx_x_xx___x_xx_xx;
		// The old buttons are removed before new ones are built, so the buttons always belong to
		// the current item. Each optional action adds one button only when it is present.
		_itemActionsBox.Clear();

		if (item._xx_____________xxx_xx__ != null)
		{
			var primaryButton = new Button(item._xx_____________xxx_xx__._x___xxx___x____x__x__xx);
			primaryButton.Clicked += (s, args) => item._xx_____________xxx_xx__.___x_x_xx____xxxxx__x_();
			_itemActionsBox.PackStart(primaryButton);
		}

		if (item._x____x__x_xxx____xx__xx != null)
		{
			var secondaryButton = new Button(item._x____x__x_xxx____xx__xx._x___xxx___x____x__x__xx);
			secondaryButton.Clicked += (s, args) => item._x____x__x_xxx____xx__xx.___x_x_xx____xxxxx__x_();
			_itemActionsBox.PackStart(secondaryButton);
		}

		// Without an owner, the selection only fills in the details panel.
		if (_owner == null)
		{
			return;
		}

		// The cases are tried in order, so a source that matches more than one type takes the
		// first. A source of any other type causes no navigation.
		switch (item._xxx___xxx__xx_x_x___xx)
		{
			case ___xx__xxx____x_x_x_xx_ entrySource:
				// The entry source is wrapped in an ImportTarget built from its id and type, with
				// a fixed -1 value cast to the third parameter's type.
				_owner._x_xx__x__x___xxxx_x___x._____xxx_xxxxxx__xx_xxxx(
					new ___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_.ImportTarget(entrySource.SourceId,
						entrySource.SourceType, (___xxxx____x___x___xx_x_.___x_x_xxxx_x__xx__xxxx_._x___xx_x__xxx_x__xxx___)(-1)));
				break;
			case __x___x_x_xxx_x_xx_x attachmentSource:
				_owner._x_xx__x__x___xxxx_x___x._____xxx_xxxxxx__xx_xxxx(attachmentSource);
				break;
			case ILink otherAttachmentSource:
				_owner._x_xx__x__x___xxxx_x___x._____xxx_xxxxxx__xx_xxxx(otherAttachmentSource);
				break;
			case BrainCalendarEvent ownerSource:
				_owner.___x__x__xx_x_xx___x_xx(ownerSource);
				break;
		}
	}

	private static string Decode(string text, string key)
	{
		// The seed is the sum of the first four key characters, truncated to a char.
		var seed = (char)(key[0] + key[1] +
		                  key[2] + key[3]);
		var chars = text.ToCharArray();
		for (var index = 0; index < chars.Length; index++)
		{
			// Each character is XORed with (seed + 7·index) mod 255. For a seed of 300, index 0
			// uses mask 45 and index 2 uses mask 59. The mask is always below 255, so only the low
			// byte of a character can change. Applying the same key twice gives back the input.
			chars[index] =
				(char)(chars[index] ^ ((seed + index * 7) % 255));
		}

		return new string(chars);
	}

	/// <summary>
	/// This is the lower limit on how long the spinner stays visible during a load.
	/// </summary>
	private static readonly TimeSpan MinimumLoadingTime = TimeSpan.FromSeconds(1);
}
