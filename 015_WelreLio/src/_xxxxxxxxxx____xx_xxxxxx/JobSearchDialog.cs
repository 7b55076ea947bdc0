/*
 * A search dialog: the user enters two query texts, picks a status filter and three options, and
 * the controller runs the search in a background task while a progress page replaces the form; up
 * to MaxDisplayedResults rows are then listed. A second action hands the last results back to the
 * controller for processing with determinate progress, blocks closing while it runs and closes the
 * dialog afterwards. Each piece of work creates a progress object and passes it to a shared static
 * reporter, once when it starts and again when it finishes. Widget updates after the work are sent
 * back to the UI thread through Application.Invoke. The constructor must build the layout before
 * attaching events, because the handlers reference the widgets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._xxxxxxxxxx____xx_xxxxxx._xx_xxxx_x_xxxx__xx____;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio.____xx__x__x__x__x;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

public class JobSearchDialog : __xx__xx___x____x_______
{

	/// <summary>
	/// Caps how many rows are added to the list store. The summary also uses it: a note is appended
	/// when the result list is longer than this.
	/// </summary>
	public const int MaxDisplayedResults = 50;


	private __xxxxx_xxx__x_x_xxx_xxx _controller;
	/// <summary>
	/// Written by the background search task and then read on the UI thread inside Invoke.
	/// ProcessResults hands this same list to the controller, so it holds whatever the last search
	/// produced.
	/// </summary>
	private List<_xx_x_xx___x___x_xxxx__> _results;

	/// <summary>
	/// Only one of these two pages is visible at a time. Every search or processing run switches to
	/// the progress page and switches back when it is done.
	/// </summary>
	private Widget _searchPage;
	private Widget _progressPage;

	private TextEntry _queryEntry;
	private TextEntry _secondQueryEntry;

	private ComboBox _statusFilterCombo;

	private Button _searchButton;

	private Label _resultSummaryLabel;
	private Label _resultsHeaderLabel;

	private ListView _resultsListView;

	private CheckBox _firstOptionCheckBox;
	private CheckBox _secondOptionCheckBox;
	private CheckBox _thirdOptionCheckBox;

	private readonly DataField<string> _titleField = new DataField<string>();
	private readonly DataField<string> _descriptionField = new DataField<string>();

	private ListStore _resultsStore;

	/// <summary>
	/// These five texts are both the combo items and the values RunSearch compares SelectedText
	/// against. Matching is by text equality, so if two of them were equal the earlier branch would
	/// always win.
	/// </summary>
	private string _filterAll = _x__x__x_xx_x__x_x.GetText(DecodeString("ÅãÿüÞÈÉæÞ²¥±´»¡\u0085\u0092\u0096mn>CvJYTR5\u0006.;8\u0017", "åv²tÀ"), 0, false);
	private string _filterNotApplied = _x__x__x_xx_x__x_x.GetText(DecodeString("", "\u00853\u0089R9Ç"), 0, false);

	private string _filterApplied = _x__x__x_xx_x__x_x.GetText(DecodeString("", ""), 0, false);

	private string _filterRefused = _x__x__x_xx_x__x_x.GetText(DecodeString("", ""), 0, false);
	private string _filterRemoved = _x__x__x_xx_x__x_x.GetText(DecodeString("¼kgtVpA~VJ-),3\u0019\r\n\u001E\u0016ç©ÏáèÂÉÙÝÛ\u0093¿¸¨", ""), 0, false);

	/// <summary>
	/// Snapshot of all inputs from the previous change event. Because it starts empty, the first
	/// change with a non-empty query always enables the search button.
	/// </summary>
	private string _lastCriteria = "";

	/// <summary>
	/// Read by OnCloseRequested. It is false only while ProcessResults is running.
	/// </summary>
	private bool _canClose = true;

	private static readonly ILogger Log = _xxxxxxxxxx_xx_x___xxx_x.GetLogger(DecodeString("ÁôÆèÃÙÖ¨ã\u0090¾\u0091\u0082\u0084\u0098\u008E(K}uFh^Sl <?;\u0002\r+\u001F\u001Cèäõ", "Ú\u000Fw4®}á\u0005§\u00AD"));

	/// <summary>
	/// Constructor
	/// </summary>
	public JobSearchDialog(__xxxxx_xxx__x_x_xxx_xxx controller)
	{
		// BuildLayout must run before AttachEvents, because the handlers subscribe to widget
		// fields that BuildLayout creates.
		_controller = controller;

		BuildLayout();

		AttachEvents();
	}


	private void AttachEvents()
	{
		_queryEntry.Changed += delegate
		{
			OnCriteriaChanged();
		};
		_secondQueryEntry.Changed += delegate
		{
			OnCriteriaChanged();
		};
		_statusFilterCombo.SelectionChanged += delegate
		{
			// Choosing the applied filter disables the third option and forces it off. For any
			// other filter, the option is enabled only when the controller's collection is
			// non-empty, the same rule BuildLayout applies at startup.
			if (_statusFilterCombo.SelectedText == _filterApplied)
			{
				_thirdOptionCheckBox.Sensitive = false;
				_thirdOptionCheckBox.State = CheckBoxState.Off;
			}
			else
			{
				_thirdOptionCheckBox.Sensitive = _controller._xxx_x_____x______xx_x_x.Count > 0;
			}
			OnCriteriaChanged();
		};
		_firstOptionCheckBox.Toggled += delegate
		{
			OnCriteriaChanged();
		};
		_secondOptionCheckBox.Toggled += delegate
		{
			OnCriteriaChanged();
		};
		_thirdOptionCheckBox.Toggled += delegate
		{
			OnCriteriaChanged();
		};
		_searchButton.Clicked += delegate
		{
			RunSearch();
		};
	}

	/// <summary>
	/// Maps the selected filter text to a search kind. Any text outside the five known items throws
	/// InvalidOperationException before any UI state changes.
	/// </summary>
	private void RunSearch()
	{
		__x_xxxxxx_xxxx___x___._x___x___xx____xx_x_x___ searchType;
		if (_statusFilterCombo.SelectedText == _filterAll)
		{
			searchType = __x_xxxxxx_xxxx___x___._x___x___xx____xx_x_x___.All;
		}
		else if (_statusFilterCombo.SelectedText == _filterNotApplied)
		{
			searchType = __x_xxxxxx_xxxx___x___._x___x___xx____xx_x_x___.NotApplied;
		}
		else if (_statusFilterCombo.SelectedText == _filterApplied)
		{
			searchType = __x_xxxxxx_xxxx___x___._x___x___xx____xx_x_x___.Applied;
		}
		else if (_statusFilterCombo.SelectedText == _filterRefused)
		{
			searchType = __x_xxxxxx_xxxx___x___._x___x___xx____xx_x_x___.Refused;
		}
		else
		{
			if (!(_statusFilterCombo.SelectedText == _filterRemoved))
			{
				throw new InvalidOperationException();
			}
			searchType = __x_xxxxxx_xxxx___x___._x___x___xx____xx_x_x___.Removed;
		}
		// Disables the search button and swaps to the progress page before starting. A second
		// search cannot start until a later criteria change enables the button again.
		_searchButton.Sensitive = false;
		_searchPage.Visible = false;
		_progressPage.Visible = true;
		_xx__xxx__x__x_x____x__x progress = _xx__xxx__x__x_x____x__x._x_xxxxxx_xx__x___x_xx_(_x__x__x_xx_x__x_x.GetText(DecodeString("", "ºÙÈãî\u008D67&cäÀ|\u0086x"), 0, false), _controller._x___x_xx___x_x__xx___x_, _controller.__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_, _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Running, _xxxx_____x_x_x_xxxx_xxx.Indeterminate);
		__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
		// All widget values are read here on the UI thread. The worker delegate then only uses
		// these copies and touches no widgets itself.
		string query = _queryEntry.Text;
		string secondQuery = _secondQueryEntry.Text;
		bool firstOption = _firstOptionCheckBox.State == CheckBoxState.On;
		bool secondOption = _secondOptionCheckBox.State == CheckBoxState.On;
		bool thirdOption = _thirdOptionCheckBox.State == CheckBoxState.On;
		Task.Run(delegate
		{
			bool failed = false;
			try
			{
				// If the controller throws, the error is logged with its message and full text.
				// The failed flag is set and _results becomes an empty list, so the UI code below
				// still has a non-null list to count.
				_results = _controller.__x_xxx____x______x_xx_(searchType, query, secondQuery, firstOption, secondOption, thirdOption);
			}
			catch (Exception ex)
			{
				Log._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(DecodeString("NjzEWZ\\S-j5--\u000F\u0003\u0013[Òûõá÷ÀÛõÓ¯¬\u008E¸¹¶\u008E\u0082\u0095`kj60\u0004", "\u001D2Wd\u001C¨D"), ex.Message, DecodeString("oB", "~&²é\u0096\u0096"), $"{ex}")));
				failed = true;
				_results = new List<_xx_x_xx___x___x_xxxx__>();
			}
			// The Finished state is reported from the worker thread, before the UI update is
			// queued.
			progress.___x_xx_xx___x_xx____x_ = _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Finished;
			__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
			Xwt.Application.Invoke(delegate
			{
				_searchPage.Visible = true;
				_progressPage.Visible = false;
				int total = _results.Count;
				_resultsStore.Clear();
				List<_xx_x_xx___x___x_xxxx__> source;
				// Excluded items are dropped from the display. If nothing remains, the full list
				// is shown instead under a different header. For example, if 10 results are all
				// Excluded, source holds all 10 and the "nothing visible" summary reports a total
				// of 10.
				List<_xx_x_xx___x___x_xxxx__> visibleResults = (from item in _results
					where item._x___xx_x____x___xx_xxx_ != __x_xxxxxx_xxxx___x___.____x_x__x__x__xxxx_.Excluded
					select item).ToList();
				bool hasVisibleResults = visibleResults.Count() > 0;
				if (hasVisibleResults)
				{
					source = visibleResults;
					_resultsHeaderLabel.Text = _x__x__x_xx_x__x_x.GetText(DecodeString("", "ª0ð\u0085º"), 0, false) + DecodeString("k", "i\u009C\u0084ÆÐîýUÍJ\u001B");
				}
				else
				{
					source = _results;
					_resultsHeaderLabel.Text = _x__x__x_xx_x__x_x.GetText(DecodeString("^vHIuU&\u001B5'2\u0004\u000F\u0016>èéãùú\u008Aù×Êµ«º¦", "ò§[\"ç\u009B£u\u008AFsxÄ"), 0, false) + DecodeString("Ç", "qïæµà^\u0097ûe¸Þ¦¤");
				}
				// shownCount is the size of the source list, not the number of rows added. With
				// 120 visible results, 50 rows are added, shownCount is 120 and the cap note is
				// appended.
				int shownCount = source.Count;
				int rowCount = 0;
				foreach (_xx_x_xx___x___x_xxxx__ item in source)
				{
					int row = _resultsStore.AddRow();
					_resultsStore.SetValue(row, _titleField, item.__x_xx_x__xx__xx__x__xx);
					_resultsStore.SetValue(row, _descriptionField, item.__xx__x______xxxx_xxx___);
					rowCount++;
					if (rowCount == MaxDisplayedResults)
					{
						break;
					}
				}
				string summary;
				// A failed search always has an empty _results, so hasVisibleResults is false
				// there too. The failure branch is reached only because the first test also
				// requires !failed.
				if (!hasVisibleResults && !failed)
				{
					summary = _x__x__x_xx_x__x_x.GetText(DecodeString("%\u0003\u001F\u001C>èéÆþÒÅÑÔÛ\u0081¥²¶\u008E\u008FÁ»\u009Cqo{\u007FRn@CS ", "POYj\u000B]©"), new string[] { total.ToString(DecodeString(".W", "")) });
				}
				else if (failed)
				{
					summary = _x__x__x_xx_x__x_x.GetText(DecodeString("", "lj\u008F<aáa\u009C?è,"), 0, false);
				}
				else
				{
					summary = _x__x__x_xx_x__x_x.GetText(DecodeString("\u001C\u0008\u0006\u000B7\u0013àÙ÷éÌÆÍÐøª«½·¸È¨\u0086\u0089lxb^pSCP", "ø![ä\u00191.\\"), new string[] { shownCount.ToString(DecodeString("st", "")), total.ToString(DecodeString("\u001Eg", "\u0094\u00AD`\u00AD\u0010\u008CµñæM\nuå")) });
				}
				if (shownCount > MaxDisplayedResults)
				{
					summary += DecodeString("\u008F", "r¿\u000Brýä\u0012") + _x__x__x_xx_x__x_x.GetText(DecodeString("\u0018\u000C\u0002\u0017;ïìÝóíÈÊÑÜ\u0084®¯¹³\u0084Ä·\u0091rtzX}[yYWH(", "\u009EâÁ\u001BR³ÕÓ"), new string[] { MaxDisplayedResults.ToString(DecodeString("\u0018m", "")) });
				}
				_resultSummaryLabel.Text = summary;
				// This widget is enabled only when no result survives the Excluded filter yet the
				// search returned something.
				___x_xx_x____xx_x_x_xxxx.Sensitive = !hasVisibleResults && total > 0;
				_resultsHeaderLabel.Visible = true;
				_resultsListView.Visible = true;
			}, true);
		});
	}

	/// <summary>
	/// Disables both widgets, shows the progress page and blocks closing. It then lets the
	/// controller process _results on a worker thread, and each processed-count callback updates
	/// the progress and reports it again.
	/// </summary>
	private void ProcessResults()
	{
		___x_xx_x____xx_x_x_xxxx.Sensitive = false;
		wh.Sensitive = false;
		_searchPage.Visible = false;
		_progressPage.Visible = true;
		_canClose = false;

		_xx__xxx__x__x_x____x__x progress = _xx__xxx__x__x_x____x__x._x_xxxxxx_xx__x___x_xx_(_x__x__x_xx_x__x_x.GetText(DecodeString("\u009D\u008B\u0087\u0094¶\u0090b_qkNHSRz,-?5\u0006F=\u0013\rèêñðÎÀ", ""), 0, false), _controller._x___x_xx___x_x__xx___x_, _controller.__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_, _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Running, _xxxx_____x_x_x_xxxx_xxx.Determinate);
		__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
		Task.Run(delegate
		{
			bool failed = false;
			try
			{
				_controller.___xx_xx__xxxx___x____x(_results, delegate(int processedCount)
				{
					progress.__xxxx_xxxxxx_x__xxxx_x = processedCount;
					__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
				});
			}
			catch (Exception ex)
			{
				// On failure, the exception is logged and remembered. The message box is shown
				// only after the dialog has closed.
				Log._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(DecodeString("", "»^<#2("), ex.Message, DecodeString("îÍ", ""), $"{ex}")));
				failed = true;
			}
			progress.___x_xx_xx___x_xx____x_ = _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Finished;
			__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.___x__x__xxxx_xxxx___x_(progress);
			Xwt.Application.Invoke(delegate
			{
				// _canClose must be reset before Close(), because OnCloseRequested would otherwise
				// refuse the close.
				_canClose = true;
				Close();
				if (failed)
				{
					__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(DecodeString("", "\u0090ÁF\u0098Ë"), 0, false), _x__x__x_xx_x__x_x.GetText(DecodeString("ÇááòÜÊÏàÜ°«¯¶¹§\u0083\u0090\u0094o` Pd@OALV)#\u0017:\u0017\u000E\u0018\u0003", ""), 0, false));
				}
			}, true);
		});
	}

	protected override bool OnCloseRequested()
	{
		// Returning false keeps the dialog open while processing runs.
		return _canClose;
	}

	/// <summary>
	/// Joins both texts, the combo index and the three check states into one snapshot string. An
	/// empty first query always disables search. Otherwise any difference from the previous
	/// snapshot enables search and disables the widget. The comparison is with the previous event,
	/// not the last search: toggling an option on and then off again leaves search enabled.
	/// </summary>
	private void OnCriteriaChanged()
	{
		string text = _queryEntry.Text + DecodeString("ï", "") + _secondQueryEntry.Text + DecodeString("(", "d$äæ\nLd¢") + _statusFilterCombo.SelectedIndex.ToString() + DecodeString("v", "") + (_firstOptionCheckBox.State == CheckBoxState.On).ToString() + DecodeString("&", "'²¥Úôº»") + (_secondOptionCheckBox.State == CheckBoxState.On).ToString() + DecodeString("|", "n3\tUf\u0087\u0005ûm") + (_thirdOptionCheckBox.State == CheckBoxState.On).ToString();
		if (_queryEntry.Text.Length == 0)
		{
			_searchButton.Sensitive = false;
		}
		else if (text != _lastCriteria)
		{
			_searchButton.Sensitive = true;
			___x_xx_x____xx_x_x_xxxx.Sensitive = false;
		}
		// Updated on every event, including when the query is empty.
		_lastCriteria = text;
	}

	/// <summary>
	/// Builds a grid that holds the form and the results, and a progress view hidden below it. Both
	/// are packed into one VBox so that visibility alone switches between them.
	/// </summary>
	private void BuildLayout()
	{
		base.Title = _x__x__x_xx_x__x_x.GetText(DecodeString("", "ªó\u000B1\u0001Pó\u0007×'<f"), 0, false);
		// Build the main layout
		Table table = new Table();
		_searchPage = table;
		// The progress view is given the controller and a fixed height of 100 with wide side
		// margins. It starts hidden.
		_xxxxx_x_x_x____xx_x_x progressView = new _xxxxx_x_x_x____xx_x_x(_controller.__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_, _controller, false, false, 4, null)
		{
			HeightRequest = 100.0
		};
		_progressPage = progressView;
		_progressPage.MarginTop = 25.0;
		_progressPage.MarginLeft = _progressPage.MarginRight = 200.0;
		_progressPage.Visible = false;
		VBox vBox = new VBox();
		Content = vBox;
		vBox.PackStart(_searchPage);
		vBox.PackStart(_progressPage);
		table.Add(new ____x_x_xx_x_x_xxx__x__x(_x__x__x_xx_x__x_x.GetText(DecodeString("", "²ÆD\u0017<¦h°|"), 0, false) + DecodeString("¸", "\u0097ù\u00ADC\u0001-Ô£wµ")), 0, 0);
		_queryEntry = new _____xx_xxxx______xx_xx
		{
			WidthRequest = 300.0
		};
		table.Add(_queryEntry, 1, 0, 1, 1, hexpand: false, vexpand: false, WidgetPlacement.Fill, WidgetPlacement.Center);
		table.Add(new ____x_x_xx_x_x_xxx__x__x(_x__x__x_xx_x__x_x.GetText(DecodeString("ZJDUyQ\"\u001F1+\u000E\u0008\u0013\u0012:ìíÿõÆ\u0086ýÓÍ¨ª±¼", ""), 0, false) + DecodeString("\u001A", "^÷G\u0082Dz£<':Dð")), 0, 1);
		_secondQueryEntry = new _____xx_xxxx______xx_xx();
		table.Add(_secondQueryEntry, 1, 1);
		table.Add(new ____x_x_xx_x_x_xxx__x__x(_x__x__x_xx_x__x_x.GetText(DecodeString("", "\u009E=gª[Ù\u000E\u000B8o9"), 0, false) + DecodeString("ã", "Ú©Ç\u008DÍû\u000B½\u0004K")), 2, 0);
		_statusFilterCombo = new __x_xxxx_xx_xx___x__xx_
		{
			WidthRequest = 300.0
		};
		// The order of these items fixes the SelectedIndex values that OnCriteriaChanged puts into
		// the snapshot. Index 0 is the all filter.
		_statusFilterCombo.Items.Add(_filterAll);
		_statusFilterCombo.Items.Add(_filterNotApplied);
		_statusFilterCombo.Items.Add(_filterApplied);
		_statusFilterCombo.Items.Add(_filterRefused);
		_statusFilterCombo.Items.Add(_filterRemoved);
		_statusFilterCombo.SelectedIndex = 0;
		table.Add(_statusFilterCombo, 3, 0);
		HBox hBox = new HBox();
		_firstOptionCheckBox = new ___x__x_xxxx_____x__(_x__x__x_xx_x__x_x.GetText(DecodeString("", "®r|\u0080Õ"), 0, false));
		_firstOptionCheckBox.State = CheckBoxState.Off;
		_secondOptionCheckBox = new ___x__x_xxxx_____x__(_x__x__x_xx_x__x_x.GetText(DecodeString("¾iijTrGxTHS'.1\u001F\u000B\u0008\u001C\u0018\u0019«ÞöýÄÐ", "ü}ø\u0085Î"), 0, false));
		_secondOptionCheckBox.State = CheckBoxState.Off;
		hBox.PackStart(_firstOptionCheckBox);
		hBox.PackStart(_secondOptionCheckBox);
		table.Add(hBox, 3, 1);
		HBox hBox2 = new HBox();
		_thirdOptionCheckBox = new ___x__x_xxxx_____x__(_x__x__x_xx_x__x_x.GetText(DecodeString("", "É4\u0096#¯>l"), 0, false));
		_thirdOptionCheckBox.Sensitive = _controller._xxx_x_____x______xx_x_x.Count > 0;
		_thirdOptionCheckBox.State = CheckBoxState.Off;
		hBox2.PackStart(_thirdOptionCheckBox);
		table.Add(hBox2, 3, 2);
		HBox hBox3 = new HBox();
		_searchButton = new _x_x_xx__x_xxxx_x__xxxxx(_x__x__x_xx_x__x_x.GetText(DecodeString("", "\r\u0015/Ð"), 0, false))
		{
			// Search stays disabled until a criteria change with a non-empty first query.
			Sensitive = false
		};
		_resultSummaryLabel = new ____x_x_xx_x_x_xxx__x__x();
		hBox3.PackStart(_searchButton);
		hBox3.PackStart(_resultSummaryLabel);
		table.Add(hBox3, 1, 2, 1, 2, hexpand: false, vexpand: false, WidgetPlacement.Start, WidgetPlacement.Center);
		_resultsHeaderLabel = new ____x_x_xx_x_x_xxx__x__x(_x__x__x_xx_x__x_x.GetText(DecodeString("_IIJtR'\u00184(3\u0007\u000E\u0011?ëèüøù\u008BþÖÉ´¤»¥", "©q\u0014éèõE"), 0, false) + DecodeString("Î", ""));
		table.Add(_resultsHeaderLabel, 0, 3);
		_resultsListView = new ListView
		{
			HeightRequest = 180.0
		};
		table.Add(_resultsListView, 1, 3, 1, 3);
		_resultsStore = new ListStore(_titleField, _descriptionField);
		_resultsListView.DataSource = _resultsStore;
		_resultsListView.Columns.Add(new ListViewColumn(_x__x__x_xx_x__x_x.GetText(DecodeString("¸ocpZLMbRN)-0?%\u0001\u000E\u001A\u0012ã¥ÐüÆÈÜÐ", "×âyÊ\u008B"), 0, false), new TextCellView(_titleField)));
		_resultsListView.Columns.Add(new ListViewColumn(_x__x__x_xx_x__x_x.GetText(DecodeString("³\u0095joSwDuKEP\")4\u001C6\u0007\u0001\u001B\u001C¬Èöãû×", "Z¼\u008CRÐà\u0013"), 0, false), new TextCellView(_descriptionField)));
		// The results header and list stay hidden until the first search completes.
		_resultsHeaderLabel.Visible = false;
		_resultsListView.Visible = false;
		Label infoLabel = new ____x_x_xx_x_x_xxx__x__x(_x__x__x_xx_x__x_x.GetText(DecodeString("ÅãÿüÞÈÉæÞ²¥±´»¡\u0085\u0092\u0096mn>@\u007FWBZT&", "·Bæ¢\u0089¾Ù3Õ"), 0, false))
		{
			Wrap = WrapMode.Word
		};
		table.Add(infoLabel, 1, 4, 1, 3);
		// Registers an action whose callback is ProcessResults. The next line keeps that widget
		// disabled until a search leaves only Excluded results.
		_x__xxx___xx_x____x__xxx(_x__x__x_xx_x__x_x.GetText(DecodeString("K}uFh^Sl <?;\u0002\r+\u001F\u001Cèäõ·òÂÞÙÝ\u00A0¯", ""), 0, false), delegate
		{
			ProcessResults();
		});
		___x_xx_x____xx_x_x_xxxx.Sensitive = false;
		_xxxxx___x_____x__x_x___();
	}

	/// <summary>
	/// Sums the first four characters of key into one char c. Each character at index i is then
	/// XORed with (c + 7·i) % 255. For example, c = 400 gives mask 145 at i = 0 and 152 at i = 1.
	/// XOR with the same mask is its own inverse, so applying the method twice with the same key
	/// returns the input.
	/// </summary>
	private static string DecodeString(string value, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = value.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}
}
