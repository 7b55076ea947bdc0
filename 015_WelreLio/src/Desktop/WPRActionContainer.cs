/*
 * Builds and runs a responsive formatting toolbar for a note editor. Toolbar items from six
 * predefined layouts are turned into widgets once. Each relayout takes the first layout whose
 * estimated width is below the available width and flows it greedily into rows of HBoxes, followed
 * by find/replace, table and generation bars that are hidden by default. Document, selection and
 * size events feed two paths: UpdateButtonStates recomputes toggle, colour and enabled states on
 * the UI thread, and RequestRelayout debounces a rebuild of the rows. Widgets are shared between
 * layouts and looked up by command id, so the button properties stay null until the first relayout
 * builds them. Static state batches deferred relayouts across all instances and caches the
 * paragraph style menu entries.
 */
namespace WelreLio.Desktop {
	using System;
	using System.Collections.Generic;
	using Xwt;
	using SkiaSharp;
	using Ixlerio;
	using Ixlerio.Editor;
	using Ixlerio.Model;
	using WelreLio.Core;
	using WelreLio.Core.Model;
	using WelreLio.Common;
	using WelreLio.Common.Logging;
	using WelreLio.Styling;
	using WelreLio.Plex;
	using WelreLio.Plex.Layout;
	using WelreLio.Desktop.Controls;
	using WelreLio.Desktop.Shell;


public class WPRActionContainer : VBox {
    private readonly OriginContext _OriginContext;
    /// <summary>
    /// Wraps _onRelayoutDue with the _relayoutDelayMs delay; every relayout request goes through
    /// RequestRelayout and this debouncer rather than calling Relayout directly.
    /// </summary>
    private Debouncer<bool> _relayoutDebouncer;

    /// <summary>
    /// False for read-only editors. When false, BuildItems makes every widget insensitive except
    /// one exempt command, and UpdateButtonStates keeps all formatting buttons disabled whatever
    /// the editor state.
    /// </summary>
    private readonly bool _isEditable;

    /// <summary>
    /// Backing value for InsertButtonVisible. BuildItems applies it again when it places the insert
    /// menu button, because the property may be set before that button exists.
    /// </summary>
    private bool _insertButtonVisible;
    const double defaultGridMargin = 0;
    const double colorIconSize = 20;
    /// <summary>
    /// Created by BuildItems only when a layout contains a word count item; while it is null,
    /// _onDocumentChanged skips all count text.
    /// </summary>
    Label _wordCountLabel;
    /// <summary>
    /// Set at the start of BuildItems so widgets are created once per instance; later relayouts
    /// only regroup the existing widgets into new rows.
    /// </summary>
    bool _itemsBuilt;
    /// <summary>
    /// Last colours drawn on each colour button by SetColorButtonImage; ShowColorPicker offers them
    /// as the previous colour unless they equal the current one.
    /// </summary>
    private PaletteColor? _lastTextColor;
    private PaletteColor? _lastHighlightColor;

    private IIxlerioWrapperView IxlerioWrapperView => _OriginContext.IxlerioWrapperView;
    public IIxlerioOrganizer IxlerioOrganizer => IxlerioWrapperView.IxlerioOrganizer;
    public IxlerioDocument IxlerioDocument => IxlerioOrganizer.IxlerioDocument;

#region Layout
private				HBox											_findBar;
private				SearchEntry										_findEntry;
private				ToolbarButton									_findNextButton;
private				ToolbarButton									_findPreviousButton;
private				ToolbarButton									_closeFindButton;
private				HBox											_replaceBar;
private				SearchEntry										_replaceEntry;
private				Button											_replaceButton;
private				Button											_replaceAllButton;
private				VBox											_findSeparator;
private				HBox											_tableBar;
private				ToolbarButton									_tableMenuButton;
private				IconButton										_rowBelowButton;
private				IconButton										_rowAboveButton;
private				IconButton										_columnLeftButton;
private				IconButton										_columnRightButton;
private				IconButton										_deleteTableButton;
private				VBox											_tableSeparator;
public				HBox											_generationBar;
private				VBox											_generationSeparator;
private				FlatButton										_keepButton;
private				FlatButton										_discardButton;
private				FlatButton										_keepPlainButton;
private				string											_lastSearchText;
/// <summary>
/// Cached ResponsivePanel ancestor and the direct child of it that contains this toolbar;
/// GetAvailableWidth reads the child's bounds inside that panel.
/// </summary>
private				ResponsivePanel									_widthSource;
private				Widget											_widthSourceChild;
/// <summary>
/// False until the first Relayout completes. While it is false and the parent is not shown,
/// relayouts go into the static deferred set instead of running.
/// </summary>
private				bool											_wasLaidOut;
/// <summary>
/// Per-instance guard, so RegisterParagraphStyles fills _paragraphStyleByCommand from the first
/// item list only.
/// </summary>
private				bool											_paragraphStylesRegistered;
/// <summary>
/// Style name last passed to ShowParagraphStyle; ShowParagraphStyleMenu ticks the popup entry whose
/// key equals it.
/// </summary>
private				string											_currentParagraphStyle;
private				ColorPickerWindow								_colorPicker;
private				LinkPopup										_linkPopup;
private				const		Double								defaultPanelWidth			=	250d;
private				const		Double								smallGap					=	10d;
private				const		Double								iconButtonWidth				=	25d;
private				System.Timers.Timer								_flashTimer;
/// <summary>
/// Tick counter within one flash cycle. It runs from 0 and wraps to 0 when it reaches
/// iconButtonWidth (25), which ends one cycle.
/// </summary>
private 			Int32											_flashStep;
private				Xwt.Drawing.Color								_flashBaseColor;
private				const		Int32								flashRepeatCount			=	3;
/// <summary>
/// Flash cycles still to run; it starts at flashRepeatCount (3) and StopFlashing runs when it
/// reaches 0.
/// </summary>
private 			Int32											_flashRemaining;
/// <summary>
/// Debounce delay for relayouts: 50 ms on Mac, 500 ms elsewhere.
/// </summary>
private				readonly	Int32								_relayoutDelayMs			= PlatformInfo.IsMac		?		50				:		500;
#endregion

/// <summary>
/// Maps command id to paragraph style name. BuildItems fills it for styled items and
/// RegisterParagraphStyles for the style menu's sub items; ShowParagraphStyle uses it to decide
/// which style buttons are active.
/// </summary>
protected 			Dictionary<string, string>		_paragraphStyleByCommand			= 	new Dictionary<string, string>();
/// <summary>
/// Row boxes built by the last Relayout, one per visual toolbar line; they are emptied and
/// discarded on every relayout.
/// </summary>
protected 			List<HBox>						_rows								= 	new List<HBox>();
/// <summary>
/// Replaced by BuildItems with the sub items of the insert and more menu entries; when several
/// layouts contain the menu, the last layout processed wins.
/// </summary>
public 				List<ToolbarItem>				InsertMenuItems						= 	new List<ToolbarItem>();
public 				List<ToolbarItem>				MoreMenuItems						= 	new List<ToolbarItem>();
/// <summary>
/// One widget list per toolbar layout, in the same order as _layoutWidths. The last entry is the
/// read-only layout used for non-rich documents, and the same widget instance can appear in several
/// lists.
/// </summary>
protected readonly	List<List<Widget>>				_layouts							=	new List<List<Widget>>();
/// <summary>
/// Estimated width of each layout, summed from requested widths and fixed allowances in BuildItems
/// rather than measured.
/// </summary>
protected readonly	List<double>					_layoutWidths						=	new List<double>();
/// <summary>
/// Command id to widget, filled once by BuildItems; every button property below reads from it.
/// </summary>
protected readonly	Dictionary<string, Widget>		_widgetsByCommand					=	new Dictionary<string, Widget>();

/// <summary>
/// Fallback colours for the colour buttons when the selection has no explicit colour.
/// UpdateButtonStates replaces them from the organizer defaults after drawing the buttons.
/// </summary>
private PaletteColor _textColor 		= PaletteColor.Black;
private PaletteColor _highlightColor 	= PaletteColor.Yellow;

/// <summary>
/// Width used by the last Relayout; an equal width makes a non-forced relayout return early.
/// </summary>
private double _lastGridOuterWidth;

/// <summary>
/// Generation pause setting captured when the toolbar is created. The generation bar restores
/// AppSettings to it, because choosing the third format option pauses generation.
/// </summary>
public bool SavedGenerationPaused 	= 	AppSettings.Editor.GenerationPaused;

/// <summary>
/// Read-only editors still get a toolbar, but _isEditable false keeps its controls insensitive. The
/// organizer and document subscriptions made here are removed again in Dispose.
/// </summary>
public WPRActionContainer(OriginContext _pOriginContext, bool _pReadOnly)
{
    _OriginContext = _pOriginContext;
    _isEditable = !_pReadOnly;

	Spacing = defaultGridMargin;
	BoundsChanged += _HandleSizeChanged;
	IxlerioOrganizer._onKzoPickedAgain			+= _onKzoPickedAgain;
	IxlerioDocument.Changed += _onDocumentChanged;
	IxlerioDocument.Reloaded += _onDocumentReloaded;
	_relayoutDebouncer = new Debouncer<bool>(_relayoutDelayMs, _onRelayoutDue, false);
	ButtonPressed += _HandleMouseInteractionForTheFloatingEvent;
}

#region the floating thing

/// <summary>
/// Acts only on a double press, and only when a main window instance exists; it then calls the main
/// window's method for editing in the floating editor.
/// </summary>
private void _HandleMouseInteractionForTheFloatingEvent(object _sender, ButtonEventArgs _e)		
{
	if(_e.MultiplePress == 2 && MainWindow.Instance != null)
	{
		MainWindow.Instance.DoThisWhenShouldDisplayKzoEditorInFloaterSoEditThroughTheKzoEditor();
	}
}

/// <summary>
/// XORs each character with a value derived from the key. num is the sum of the key's first four
/// characters cut to a char, and character i is XORed with (num + i * 7) % 255; for example, num
/// 100 and i 2 give 114. Applying it twice with the same key returns the input, since XOR with the
/// same value cancels out.
/// </summary>
private static string RotateCipher(string _pString, string _pRotateCypher)
{
    var num = (char)(_pRotateCypher[0] + _pRotateCypher[1] + _pRotateCypher[2] + _pRotateCypher[3]);
    var list = _pString.ToCharArray();
    for (int i = 0; i < list.Length; i++)
    {
        list[i] = (char)(list[i] ^ (char)((num + i * 7) % 255));
    }
    return new string(list);
}
#endregion

/// <summary>
/// Detaches from the organizer selection event and the document change and reload events, so they
/// stop calling into this toolbar after disposal.
/// </summary>
protected override void Dispose(bool disposing)
{
    IxlerioOrganizer._onKzoPickedAgain			-= _onKzoPickedAgain;
	IxlerioDocument.Changed -= _onDocumentChanged;
	IxlerioDocument.Reloaded -= _onDocumentReloaded;
	base.Dispose(disposing);
}

/// <summary>
/// A reload is handled like any document change, refreshing button states and counts.
/// </summary>
void			 _onDocumentReloaded(object _Source, System.EventArgs _E)
{
    _onDocumentChanged(null, null);
}

/// <summary>
/// Runs on the UI thread and refreshes the buttons before the label. With a selection, the label
/// shows the selected word count and the tooltip the whole-note word count; without one, the label
/// shows the note word count and the tooltip the character count. Find and CloseFindBars also call
/// it directly with null arguments.
/// </summary>
void _onDocumentChanged(object _Source, DocumentChangedEventArgs _E)
{
    Application.Invoke(() =>
    {
	    UpdateButtonStates();
	    if (_wordCountLabel == null)
		    return;
	    if (IxlerioOrganizer.HasSelection)
	    {
		    _wordCountLabel.Text = GetSelectedWordCountText();
		    _wordCountLabel.TooltipText = GetWordCountText();
		    return;
	    }
	    _wordCountLabel.Text = GetWordCountText();
	    _wordCountLabel.TooltipText = GetCharacterCountText();
    }, true);
}

#region Counts
/// <summary>
/// Any count other than 1, including 0, uses the first localized string with the count formatted
/// into it; exactly 1 uses the second string, which takes no arguments. On the plural path the
/// words are counted twice.
/// </summary>
private string GetWordCountText()
{
	if (IxlerioDocument.CountWords(_OriginContext.NoteId) != 1)
	{
		return Loc.Get(RotateCipher("q)91('\r\u0019\u0003\u0011÷¢ÄõÓÌøÙÏ\u00A0¸", "$ÙLô\nI$¶"), 1, new string[] { IxlerioDocument.CountWords(_OriginContext.NoteId).ToString(RotateCipher("j\u001B", "")) });
	}
	return Loc.Get(RotateCipher("Æàâø×îÖÐ´¨¼û\u008B\u008C\u0098\u0095¯oujf", ""), 0, false);
}

/// <summary>
/// Same singular and plural choice as GetWordCountText, applied to the character count of the note.
/// </summary>
private string GetCharacterCountText()
{
	if (IxlerioDocument.CountCharacters(_OriginContext.NoteId) != 1)
	{
		return Loc.Get(RotateCipher("êÄÆÜ³\u0082ª¼¨\u008C\u0098ß»hf|t\u007FWOC{W'?58\u0016\u000C\u0002\u0004", "â´©cÐ¿ûÈ\u001B8J"), 1, new string[] { IxlerioDocument.CountCharacters(_OriginContext.NoteId).ToString(RotateCipher("\u0080å", "")) });
	}
	return Loc.Get(RotateCipher("\u001F7+\u0003\u001E1\u001Fëýÿå°æÄÒÈ\u00A0«»³¯§\u0083\u0093\u008B`k{soW", ""), 0, false);
}

/// <summary>
/// Same singular and plural choice, using the organizer's count of words in the current selection.
/// </summary>
private string GetSelectedWordCountText()
{
	if (IxlerioOrganizer.SelectedWordCount != 1)
	{
		return Loc.Get(RotateCipher("ÓËß×Ê\u0085£§¡³\u0091Ä£\u009DsrbaNFYDTK5", "\u0084L¨$áÏß\n"), 1, new string[] { IxlerioOrganizer.SelectedWordCount.ToString(RotateCipher("\u000Fx", "6<üÑø")) });
	}
	return Loc.Get(RotateCipher("9\u0011ñéàßÅÁÛÙÏê\u0099·ª\u0095\u008B\u009A§\u0099w~~mS", "sÇ\u0001;Ù"), 0, false);
}
#endregion

#region Button states
/// <summary>
/// Ignores null, because button getters return null before BuildItems or when a command is in no
/// layout.
/// </summary>
private void SetActive(ToolbarButton _pButton, bool _pValue)
{
	if (_pButton == null)
		return;
	_pButton.IsActive = _pValue;
}

/// <summary>
/// Returns false when the selection has no start position; otherwise it reads the character format
/// of the selection. Kinds other than the seven listed throw, with the kind's name in the message.
/// </summary>
internal bool IsFormatActive(FormatKind _pKind)
{
	if (IxlerioOrganizer.Selection.Start == TextPosition.None)
		return false;
	ParagraphFormat paragraphFormat;
	CharacterFormat characterFormat;
	IxlerioOrganizer.Formatter.GetFormatting(IxlerioOrganizer.Selection, out paragraphFormat, out characterFormat);
	switch (_pKind)
	{
		case FormatKind.Bold:
			return characterFormat.IsBold;
		case FormatKind.Italic:
			return characterFormat.IsItalic;
		case FormatKind.Underline:
			return characterFormat.IsUnderline;
		case FormatKind.Code:
			return characterFormat.IsCode;
		case FormatKind.Strikethrough:
			return characterFormat.IsStrikethrough;
		case FormatKind.Superscript:
			return characterFormat.IsSuperscript;
		case FormatKind.Subscript:
			return characterFormat.IsSubscript;
		default:
			throw new Exception(string.Concat(RotateCipher("", ""), $"{_pKind}"));
	}
}

/// <summary>
/// The whole update runs in one UI-thread invocation, so callers on any thread can use it.
/// </summary>
public void UpdateButtonStates()
{
	Application.Invoke(() =>
	{
		ParagraphFormat paragraphFormat;
		CharacterFormat characterFormat;
		IxlerioOrganizer.Formatter.GetFormatting(IxlerioOrganizer.Selection, out paragraphFormat, out characterFormat);
		SetActive(BoldButton, characterFormat.IsBold);
		SetActive(ItalicButton, characterFormat.IsItalic);
		SetActive(UnderlineButton, characterFormat.IsUnderline);
		SetActive(StrikethroughButton, characterFormat.IsStrikethrough);
		SetActive(CodeButton, characterFormat.IsCode);
		SetActive(SubscriptButton, characterFormat.IsSubscript);
		SetActive(SuperscriptButton, characterFormat.IsSuperscript);
		if (TextColorButton != null)
		{
			// Shows the selection's explicit colour, or the stored fallback when the format
			// reports SKColor.Empty.
			if (characterFormat.TextColor != SKColor.Empty)
				SetColorButtonImage(TextColorButton, UiUtil.ToPaletteColor(WidgetHelper.ToXwtColor(characterFormat.TextColor)));
			else
				SetColorButtonImage(TextColorButton, _textColor);
		}
		if (HighlightColorButton != null)
		{
			if (characterFormat.HighlightColor != SKColor.Empty)
				SetColorButtonImage(HighlightColorButton, UiUtil.ToPaletteColor(WidgetHelper.ToXwtColor(characterFormat.HighlightColor)));
			else
				SetColorButtonImage(HighlightColorButton, _highlightColor);
		}
		// The fallbacks are refreshed from the organizer defaults only after both buttons are
		// drawn, so a button drawn above uses the value saved by the previous call (black and
		// yellow before the first call).
		_textColor = UiUtil.ToPaletteColor(WidgetHelper.ToXwtColor(IxlerioOrganizer.Defaults.TextColor));
		_highlightColor = UiUtil.ToPaletteColor(WidgetHelper.ToXwtColor(IxlerioOrganizer.Defaults.HighlightColor));
		SetActive(AlignLeftButton, paragraphFormat.IsAlignedLeft);
		SetActive(AlignCenterButton, paragraphFormat.IsCentered);
		SetActive(AlignRightButton, paragraphFormat.IsAlignedRight);
		// A Mixed list type is narrowed first. Inside one paragraph it takes the list kind at the
		// selection start; across paragraphs the common paragraph type is mapped to a list kind.
		if (paragraphFormat.ListType == ListKind.Mixed)
		{
			if (IxlerioDocument.IsSameParagraph(IxlerioOrganizer.Selection.Start, IxlerioOrganizer.Selection.End))
			{
				paragraphFormat.ListType = IxlerioOrganizer.GetListKindAt(IxlerioOrganizer.Selection.Start);
			}
			else
			{
				ParagraphType paragraphType = IxlerioDocument.GetParagraphType(IxlerioOrganizer.Selection.Start, IxlerioOrganizer.Selection.End, out ListKind _, false);
				paragraphFormat.ListType = IxlerioOrganizer.Lists.ListKindOf(paragraphType);
			}
		}
		// The bullet button also lights up when the kind is still Mixed after narrowing.
		SetActive(BulletListButton, paragraphFormat.ListType == ListKind.Mixed || paragraphFormat.ListType == ListKind.Bullet);
		SetActive(NumberedListButton, paragraphFormat.ListType == ListKind.Numbered);
		SetActive(ChecklistButton, paragraphFormat.ListType == ListKind.Checklist);
		// ShowParagraphStyle may make the style menu button sensitive; the lock, sync, generation
		// and code view check further down runs afterwards and overrides it.
		string styleName = ParagraphStyles.GetStyleName(paragraphFormat);
		ShowParagraphStyle(styleName);

		// All three flags start false, so if the state checks throw ArgumentOutOfRangeException,
		// every group of buttons ends up disabled.
		bool canFormatParagraph = false;
		bool canEditLists = false;
		bool canFormatText = false;
		try
		{
			// Paragraph formatting also needs the selection to be outside a code block. List
			// editing ignores code view, history and diff, and text formatting ignores code
			// blocks.
			canFormatParagraph = !_OriginContext.IsReadOnly && !_OriginContext.IsLocked && !_OriginContext.IsGenerating && !_OriginContext.IsSyncing && !_OriginContext.IsCodeView && !_OriginContext.Organizer.IsInCodeBlock(_OriginContext.Organizer.Selection) && !_OriginContext.IsShowingHistory && !_OriginContext.IsShowingDiff;
			canEditLists = !_OriginContext.IsReadOnly && !_OriginContext.IsLocked && !_OriginContext.IsGenerating && !_OriginContext.IsSyncing;
			canFormatText = !_OriginContext.IsReadOnly && !_OriginContext.IsLocked && !_OriginContext.IsGenerating && !_OriginContext.IsSyncing && !_OriginContext.IsCodeView && !_OriginContext.IsShowingHistory && !_OriginContext.IsShowingDiff;
		}
		catch (ArgumentOutOfRangeException _e)
		{
			Log.Warning(LogMessage.Create(string.Concat(RotateCipher(";\u001EîèüüòÄ\u008AÔÀÜ£½\u00A0²\u008D\u0087Ð\u0080\u0096oaq;C]DRS58:4\u0006H\u001B\u0019]ãîæ¹ÉÉÈÚÎ®«¥±°\u0088Í\u0092\u0094q*b}kRDZ\\b=?82\u0007\r\u0001ZãýûâòÊ\u008BÁÜ®´§¡µ\u0095\u0083\u0085\u0081:'", ""), $"{_e}"), Array.Empty<object>()), 201);
		}

		// Buttons are grouped by the flag that enables them; missing buttons appear as null
		// entries and are skipped.
		ToolbarButton[] paragraphButtons = new ToolbarButton[] { HeadingButton, QuoteButton, OutdentButton, IndentButton, CodeBlockButton, DividerButton, TableButton, ImageButton };
		ToolbarButton[] listButtons = new ToolbarButton[] { BulletListButton, NumberedListButton, ChecklistButton };
		ToolbarButton[] textButtons = new ToolbarButton[] { BoldButton, ItalicButton, UnderlineButton, CodeButton, SuperscriptButton, SubscriptButton, TextColorButton, HighlightColorButton, LinkButton, AlignCenterButton, AlignLeftButton, AlignRightButton, StrikethroughButton, ClearFormattingButton };
		foreach (ToolbarButton button in paragraphButtons)
		{
			if (button != null)
				button.Sensitive = _isEditable ? canFormatParagraph : false;
		}
		foreach (ToolbarButton button in listButtons)
		{
			if (button != null)
				button.Sensitive = _isEditable ? canEditLists : false;
		}
		foreach (ToolbarButton button in textButtons)
		{
			if (button != null)
				button.Sensitive = _isEditable ? canFormatText : false;
		}
		// Read-only mode and history or diff views are not part of this check; in read-only mode
		// ParagraphStyleMenuButton is already null.
		if (_OriginContext.IsSyncing || _OriginContext.IsLocked || _OriginContext.IsGenerating || _OriginContext.IsCodeView)
		{
			if (ParagraphStyleMenuButton != null)
				ParagraphStyleMenuButton.Sensitive = false;
			if (ParagraphStyleIconButton != null)
				ParagraphStyleIconButton.Sensitive = false;
		}

		// Hides the table bar when the selection is not inside one table; the setter's frame shift
		// and state refresh then apply.
		if (TableBarVisible)
		{
			bool selectionInOneTable = false;
			if (IxlerioDocument.IsInTable(IxlerioOrganizer.Selection.Start.Paragraph) && IxlerioDocument.IsInTable(IxlerioOrganizer.Selection.End.Paragraph))
			{
				// A caret, or a range whose start and end paragraphs are both in tables, counts as
				// one table only if the table indices match.
				if (!IxlerioOrganizer.Selection.IsRange)
				{
					selectionInOneTable = true;
				}
				else
				{
					// Only the table indices are compared; the row and column outputs are
					// discarded.
					int startTable, endTable, row, column;
					TableHelper.GetCellPosition(IxlerioDocument, IxlerioOrganizer.Selection.Start.Paragraph, out startTable, out row, out column);
					TableHelper.GetCellPosition(IxlerioDocument, IxlerioOrganizer.Selection.End.Paragraph, out endTable, out column, out row);
					if (startTable == endTable)
						selectionInOneTable = true;
				}
			}
			if (!selectionInOneTable)
				TableBarVisible = false;
			if (TableBarVisible)
			{
				_rowAboveButton.Refresh();
				_rowBelowButton.Refresh();
				_columnLeftButton.Refresh();
				_columnRightButton.Refresh();
				_deleteTableButton.Refresh();
			}
		}
	}, true);
}

/// <summary>
/// A selection change only affects button states, not the counts in the label.
/// </summary>
private void _onKzoPickedAgain(object _Source, SelectionChangedEventArgs _E)
{
	UpdateButtonStates();
}
#endregion

public bool InsertButtonVisible
{
	get
	{
		return _insertButtonVisible;
	}
	// Applies the value at once when the insert menu button already exists; otherwise BuildItems
	// applies it later.
	set
	{
		_insertButtonVisible = value;
		if (InsertMenuButton != null)
			InsertMenuButton.Visible = _insertButtonVisible;
	}
}

/// <summary>
/// Size changes request a non-forced relayout, which returns early when the available width has not
/// changed.
/// </summary>
private void _HandleSizeChanged(object _Source, EventArgs _E)
{
	RequestRelayout(false);
}

public MenuButton InsertMenuButton { get; private set; }
public MenuButton MoreMenuButton { get; private set; }

#region Building
/// <summary>
/// Builds widgets for the six item layouts in the order listed, recording each layout's widget list
/// and estimated width. Buttons, toggles, colour buttons and menus with the same key reuse one
/// widget across layouts through createdWidgets, while custom items and separators get new widgets
/// per layout. The find, replace, generation and table bars are built once afterwards and left
/// hidden.
/// </summary>
private void BuildItems()
{
	_itemsBuilt = true;
	// Linux widgets get a 5 px top margin; other platforms get none.
	int topMargin = PlatformInfo.IsLinux ? 5 : 0;
	IReadOnlyCollection<ToolbarItem>[] layouts = new IReadOnlyCollection<ToolbarItem>[] { NoteEditorShared.ToolbarItemsFull, NoteEditorShared.ToolbarItemsLarge, NoteEditorShared.ToolbarItemsMedium, NoteEditorShared.ToolbarItemsSmall, NoteEditorShared.ToolbarItemsCompact, NoteEditorShared.ToolbarItemsReadOnly };
	Dictionary<string, Widget> createdWidgets = new Dictionary<string, Widget>();
	for (int layoutIndex = 0; layoutIndex < layouts.Length; layoutIndex++)
	{
		IReadOnlyCollection<ToolbarItem> items = layouts[layoutIndex];
		_layouts.Add(new List<Widget>());
		double layoutWidth = 0d;
		foreach (ToolbarItem item in items)
		{
			// The key starts as the item kind's name. Unless it equals one of the two fixed
			// strings, a separator and the command id are appended (or the item name when there is
			// no command id), so different buttons of one kind get different keys.
			string key = item.Kind.ToString() ?? "";
			if (key != RotateCipher("ÓâþôîÂÞÞÊ", "ó[kÅæl#") && key != RotateCipher("", ""))
			{
				if (item.Command != null && item.Command.CommandId != null)
					key = key + RotateCipher("W", "") + item.Command.CommandId;
				else if (item.Name != "")
					key = key + RotateCipher("W", "") + item.Name;
			}
			if (item.Kind == ToolbarItemKind.Button || item.Kind == ToolbarItemKind.Toggle || item.Kind == ToolbarItemKind.ColorButton)
			{
				Widget widget = null;
				// Reusing the widget means one instance is listed in several layouts; Relayout
				// detaches it before packing it into a new row.
				if (createdWidgets.ContainsKey(key))
				{
					widget = createdWidgets[key];
				}
				else
				{
					ToolbarItemView view = new ToolbarItemView(item);
					widget = view.Widget;
					createdWidgets[key] = widget;
					if (item.Command != null && item.Command.CommandId != null)
					{
						// Only newly created widgets are registered; styled commands are also
						// recorded for ShowParagraphStyle.
						_widgetsByCommand[item.Command.CommandId] = widget;
						string styleName = item.StyleName;
						if (styleName != null && styleName != "")
						{
							string commandId = item.Command.CommandId;
							_paragraphStyleByCommand[commandId] = styleName;
						}
					}
					widget.Margin = 1d;
					widget.MarginTop = topMargin;
				}
				// One command stays sensitive even in read-only mode; every other button follows
				// _isEditable.
				if (item.Command?.CommandId == RotateCipher("", "·\nc<\u0002s~ÅYÖ"))
					widget.Sensitive = true;
				else
					widget.Sensitive = _isEditable;
				_layouts[layoutIndex].Add(widget);
				// The estimate uses requested sizes: a widget with the 1 px margins and a
				// WidthRequest of 24 adds 1 + 1 + 24 = 26.
				layoutWidth += widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
			}
			else if (item.Kind == ToolbarItemKind.Custom)
			{
				// Custom items are not looked up in createdWidgets, so each layout gets a fresh
				// view and widget.
				ToolbarItemView view = new ToolbarItemView(item);
				Widget widget = view.Widget;
				widget.Margin = 1d;
				widget.MarginTop = topMargin;
				_layouts[layoutIndex].Add(widget);
				layoutWidth += widget.MarginLeft + widget.MarginRight + widget.WidthRequest;
			}
			else if (item.Kind == ToolbarItemKind.Separator)
			{
				// Separators are always new instances and add a fixed 3 to the estimate.
				_layouts[layoutIndex].Add(new ToolbarSeparator() { MarginTop = PlatformInfo.IsLinux ? 4 : 0, MarginBottom = PlatformInfo.IsLinux ? 2 : 2 });
				layoutWidth += 3d;
			}
			else if (item.Kind == ToolbarItemKind.ParagraphStyle)
			{
				MenuButton styleButton;
				// The style menu button has a fixed width of 150. Its styles are registered and
				// its popup is attached only when it is first created.
				if (createdWidgets.ContainsKey(key))
				{
					styleButton = createdWidgets[key] as MenuButton;
				}
				else
				{
					string tooltip = string.Format(RotateCipher("6\u0001\u00155\u000Cäåý´åÍÜÝÉ«»ü\u0090\u008D\u0086\u0089\u0090\u008F*E}mET\0N\u000C>d!68", ""), item.Name);
					styleButton = new MenuButton(Loc.Get(RotateCipher("", "·ûJÐá") + item.Name, 0, false), tooltip, 24, true) { WidthRequest = 150d, MarginTop = PlatformInfo.IsLinux ? 6 : 2, MarginBottom = PlatformInfo.IsLinux ? 2 : 4 };
					createdWidgets[key] = styleButton;
					_widgetsByCommand[item.Command.CommandId] = styleButton;
					RegisterParagraphStyles(item.SubItems);
					if (item.SubItems != null)
						AttachParagraphStyleMenu(styleButton, item.SubItems);
				}
				styleButton.Sensitive = _isEditable;
				_layouts[layoutIndex].Add(styleButton);
				layoutWidth += 150d;
			}
			else if (item.Kind == ToolbarItemKind.InsertMenu)
			{
				// Insert menu button: created once, width 70 in the estimate, sub items exposed
				// through InsertMenuItems.
				if (createdWidgets.ContainsKey(key))
				{
					InsertMenuButton = createdWidgets[key] as MenuButton;
				}
				else
				{
					string tooltip = string.Format(RotateCipher("^y}]TL]Ul\r5$5\u0011\u0003\u0003TÈåîñø×\u0085üÖ´¢½û\u009D\u0087\u008E°\u008Ctfm}qFDE\u0016O(*", "ý°§³ aþr©±Ä"), Array.Empty<object>());
					InsertMenuButton = new MenuButton(Loc.Get(RotateCipher("îÛÖ¯¨¾³ð", "ég\u000BQ9u") + item.Name, 0, false), tooltip, 24, true) { WidthRequest = 70d, MarginTop = PlatformInfo.IsLinux ? 5 : 2, MarginBottom = PlatformInfo.IsLinux ? 1 : 4 };
					createdWidgets[key] = InsertMenuButton;
					_widgetsByCommand[item.Command.CommandId] = InsertMenuButton;
					if (item.SubItems != null)
					{
						string menuTooltip = Loc.Get(RotateCipher("", "=\u00A0\u008Afa\u0097JÑX³æLÐW_#"), 1, false);
						AttachDropdownMenu(InsertMenuButton, item.SubItems, menuTooltip);
					}
				}
				InsertMenuItems = item.SubItems;
				InsertMenuButton.Sensitive = _isEditable;
				_layouts[layoutIndex].Add(InsertMenuButton);
				// Visibility is applied per layout because InsertButtonVisible may have changed
				// since the button was created.
				InsertMenuButton.Visible = _insertButtonVisible;
				layoutWidth += 70d;
			}
			else if (item.Kind == ToolbarItemKind.MoreMenu)
			{
				// More menu button: same pattern as the insert menu, width 65 in the estimate.
				if (createdWidgets.ContainsKey(key))
				{
					MoreMenuButton = createdWidgets[key] as MenuButton;
				}
				else
				{
					string tooltip = string.Format(RotateCipher("", ""), Array.Empty<object>());
					MoreMenuButton = new MenuButton(Loc.Get(RotateCipher("{P+ 55\u0006G", "¡IÍ\u007F\u0018í") + item.Name, 0, false), tooltip, 24, true) { WidthRequest = 65d, MarginTop = PlatformInfo.IsLinux ? 5 : 2, MarginBottom = PlatformInfo.IsLinux ? 1 : 4 };
					createdWidgets[key] = MoreMenuButton;
					_widgetsByCommand[item.Command.CommandId] = MoreMenuButton;
					if (item.SubItems != null)
					{
						string menuTooltip = Loc.Get(RotateCipher("o\\W,)!2s*\u0004\u0006\u001Có©ÇûïÆØÅ", "Z¼Ô@zþÍn\u001A\u001E"), 1, false);
						AttachDropdownMenu(MoreMenuButton, item.SubItems, menuTooltip);
					}
				}
				MoreMenuItems = item.SubItems;
				MoreMenuButton.Sensitive = _isEditable;
				_layouts[layoutIndex].Add(MoreMenuButton);
				layoutWidth += 65d;
			}
			else if (item.Kind == ToolbarItemKind.WordCount)
			{
				// The word count label is shared across layouts; Relayout detaches it and
				// repositions it at the end of the last row.
				if (createdWidgets.ContainsKey(key))
				{
					_wordCountLabel = createdWidgets[key] as Label;
				}
				else
				{
					_wordCountLabel = new ToolbarLabel("");
					_wordCountLabel.MarginRight = 5d;
					_wordCountLabel.TextAlignment = Alignment.End;
					_wordCountLabel.TextColor = ThemeColors.SecondaryText;
					createdWidgets[key] = _wordCountLabel;
				}
				_layouts[layoutIndex].Add(_wordCountLabel);
				layoutWidth += 55d;
			}
		}
		// Widths are appended in layout order, so _layoutWidths[i] matches _layouts[i].
		_layoutWidths.Add(layoutWidth);
	}

	// The find bar and replace bar stay hidden until ShowFindBars; Relayout packs them under the
	// rows.
	_findBar = new HBox() { Spacing = 0d, Visible = false };
	_findEntry = new SearchEntry(DocumentMode.Plain, true, false, true) { MarginTop = PlatformInfo.IsLinux ? 5 : 2, MarginBottom = PlatformInfo.IsLinux ? 2 : 0, MarginLeft = 5d, MarginRight = 2d, PlaceholderText = Loc.Get(RotateCipher("¤\u009E\u008CetKquWEC\u0016y/#0", "eZ%\u0006"), 0, false) };
	_findNextButton = new ToolbarButton(RotateCipher("ËÎÈöÉ£\u00A0¾ù\u009A\u0080\u009F\u0098\u008Emy>^sDKVIo\u0006 \"8\u0017E<\u0016ôâý»ÒÆÒÅ\u0096Ï¨ª", ""), RotateCipher("éÁÁÙ°\u008Fµ±«\u0089\u009FÚµfre", "\u009FÐ¦\u0090»àCÇØy:M\u000C")) { MarginTop = PlatformInfo.IsLinux ? 2 : 0 };
	_findPreviousButton = new ToolbarButton(RotateCipher("", ")n·\u008D¹Eäõ\u0018¾¶"), RotateCipher("¹\u0091rhg^F@DXLk\u001C!?\u0017", "Lû·÷¡kÅ")) { MarginTop = PlatformInfo.IsLinux ? 2 : 0 };
	_closeFindButton = new ToolbarButton(RotateCipher("", "(\u008EÕ¸ÚàW³èó¸\u0083Éè×"), RotateCipher("", "©XVï%Ø#")) { MarginRight = 2d, MarginTop = PlatformInfo.IsLinux ? 2 : 0 };
	_findBar.PackStart(_findEntry, true);
	_findBar.PackStart(_findPreviousButton);
	_findBar.PackStart(_findNextButton);
	_findBar.PackStart(_closeFindButton);

	_replaceBar = new HBox() { Spacing = 0d, Visible = false };
	_replaceEntry = new SearchEntry(DocumentMode.Plain, true, false, true) { MarginTop = PlatformInfo.IsLinux ? 5 : 2, MarginLeft = 5d, MarginRight = 2d };
	_replaceEntry.PlaceholderText = Loc.Get(RotateCipher("&\0\u0002\u0018÷ÎöðÔÈÜ\u009Bî¦º½¹¼\u0083", "L\u0096Ô°æ\u0080l\u0098óÀPÜ\u00AD/Ù"), 0, false);
	_replaceButton = CreateBarButton(Loc.Get(RotateCipher("", "\u001Bß\u0018w\u009B[\u000B"), 0, false));
	_replaceAllButton = CreateBarButton(Loc.Get(RotateCipher("ÙñÑÉÀÿ¥¡»¹¯Ê¹\u0097\u0089mils\\HG", "¸\\Ã¾\u0019¿\u0005J"), 0, false));
	_replaceBar.PackStart(_replaceEntry, true);
	_replaceBar.PackStart(_replaceButton);
	_replaceBar.PackStart(_replaceAllButton);
	_findSeparator = new VBox() { BackgroundColor = ThemeColors.Separator, HeightRequest = 1d, Visible = false };

	_closeFindButton.Activated += (_Source, _E) =>
	{
		CloseFindBars();
	};
	_findNextButton.Activated += (_Source, _E) =>
	{
		Find(true);
	};
	_findPreviousButton.Activated += (_Source, _E) =>
	{
		Find(false);
	};
	_replaceButton.Clicked += (_Source, _E) =>
	{
		Replace(true);
	};
	// Restarts the search first when nothing is selected or the find text changed since the last
	// search, so ReplaceAll works on the current search.
	_replaceAllButton.Clicked += (_Source, _E) =>
	{
		if (!IxlerioOrganizer.HasSelection || _lastSearchText != _findEntry.Text)
			Find(true);
		IxlerioOrganizer.ReplaceAll(_replaceEntry.Text);
	};
	// Enter searches forward and Escape closes both bars; setting Handled stops further key
	// processing.
	_findEntry.KeyPressed += (_Source, _E) =>
	{
		if (_E.Key == Key.Return || _E.Key == Key.NumPadEnter)
		{
			Find(true);
			_E.Handled = true;
			return;
		}
		if (_E.Key == Key.Escape)
		{
			CloseFindBars();
			_E.Handled = true;
		}
	};
	// Enter in the replace entry replaces once and moves on; Escape closes the bars as in the find
	// entry.
	_replaceEntry.KeyPressed += (_Source, _E) =>
	{
		if (_E.Key == Key.Return || _E.Key == Key.NumPadEnter)
		{
			Replace(true);
			_E.Handled = true;
			return;
		}
		if (_E.Key == Key.Escape)
		{
			CloseFindBars();
			_E.Handled = true;
		}
	};

	// Generation bar is 30 px high on Mac and 45 elsewhere; the expanding fillers on each side
	// center the content.
	_generationBar = new HBox() { BackgroundColor = ThemeColors.HighlightBackground, HeightRequest = PlatformInfo.IsMac ? 30 : 45, Visible = false };
	HBox leftFiller = new HBox() { ExpandHorizontal = true };
	HBox rightFiller = new HBox() { ExpandHorizontal = true };
	HBox generationContent = new HBox() { Spacing = smallGap, MarginTop = PlatformInfo.IsMac ? 0 : 2, VerticalPlacement = WidgetPlacement.Center, HorizontalPlacement = WidgetPlacement.Center, ExpandHorizontal = true };
	ToolbarLabel generationPrompt = new ToolbarLabel(Loc.Get(RotateCipher("½\u0095vlc9_Lx[U4/'\"\u001A\u0001\u0005\u0017\u000BáóçúòàÅßÞÖ´\u00A0\u0090²\u0083\u0085\u009F\u0090ÐPdql", ""), 0, false) + RotateCipher("\u009A", "{\u0091ü\u0096"));
	generationPrompt.MarginBottom = PlatformInfo.IsMac ? 0 : 5;
	ToolbarComboBox formatCombo = new ToolbarComboBox() { MarginTop = 5d, MarginBottom = 5d, MarginRight = 24d, WidthRequest = 92d, VerticalPlacement = WidgetPlacement.Center, HorizontalPlacement = WidgetPlacement.Center };
	formatCombo.Items.Add(Loc.Get(RotateCipher("§\u009F\u0083\u009Bu#UrvA_BY-8\u0014?\u000F\r\u001D\u0017\tíäüÚÏÉÈÜÎ®\u008E¸¹³\u0089\u008AÚ´qcvqqGA", "\rB\u0006\u0094x1ùÕû"), 0, false));
	formatCombo.Items.Add(Loc.Get(RotateCipher("", "Z\u008C\u0006ô["), 0, false));
	formatCombo.Items.Add(Loc.Get(RotateCipher("°iyqh\u000ChYcV*942\u0015/\n\u0018\u0018öêæðÏÉíÚÒ¥££µ\u009B\u008F\u008C\u0098\u0094d$\\}mAHP", "ò2\u000BÎT\u007FZ\u0083\tU"), 0, false));
	// Set before the SelectionChanged handler is attached, so the initial rich-text choice does
	// not switch the text mode.
	formatCombo.SelectedIndex = 1;
	formatCombo.SelectionChanged += (_Source, _E) =>
	{
		// Ignored while the bar is hidden. The keep and discard handlers reset the index to 1
		// after hiding the bar, so that reset does not switch the text mode again.
		if (!GenerationBarVisible)
			return;
		_keepButton.Sensitive = true;
		_discardButton.Sensitive = true;
		_keepPlainButton.Sensitive = true;
		// The pause setting is restored before the switch because option 2 pauses it; moving from
		// 2 to 0 or 1 therefore returns to the saved value.
		AppSettings.Editor.GenerationPaused = SavedGenerationPaused;
		switch (formatCombo.SelectedIndex)
		{
			// Option 0 shows plain text and disables Keep, leaving Discard and the plain keep
			// button.
			case 0:
				IxlerioDocument.SetTextMode(_OriginContext.NoteId, _OriginContext.PlainTextMode);
				_keepButton.Sensitive = false;
				break;
			case 1:
			default:
				IxlerioDocument.SetTextMode(_OriginContext.NoteId, _OriginContext.RichTextMode);
				break;
			// Option 2 switches to sourced text, pauses generation and allows web sources for the
			// organizer.
			case 2:
				IxlerioDocument.SetTextMode(_OriginContext.NoteId, _OriginContext.SourcedTextMode);
				AppSettings.Editor.GenerationPaused = true;
				IxlerioOrganizer.AllowWebSources = true;
				break;
		}
		UpdateGenerateButton();
	};

	_keepButton = new FlatButton(Loc.Get(RotateCipher("ÅáîúòÃ\u0085óÐ\u0094¯¡\u00A0»\u008B\u009E¶\u009Dnb|thJE_{P(+=)\u000F-\u0019\u0016\u0012êë½ÛÂËÊÆÉ", ""), 0, false)) { MarginTop = 5d, MarginBottom = 5d, WidthRequest = PlatformInfo.IsMac ? 60 : 80, VerticalPlacement = WidgetPlacement.Center, HorizontalPlacement = WidgetPlacement.Center };
	// Accepts the generated rich text: restores the pause setting, switches to rich mode, marks
	// the generation reviewed and clears every pending-generation flag.
	_keepButton.Clicked += (_Source, _E) =>
	{
		AppSettings.Editor.GenerationPaused = SavedGenerationPaused;
		UpdateGenerateButton();
		IxlerioDocument.SetTextMode(_OriginContext.NoteId, _OriginContext.RichTextMode);
		IxlerioDocument.MarkGenerationReviewed(_OriginContext.NoteId, true);
		_OriginContext.SetGenerating(false);
		GenerationBarVisible = false;
		NoteEditorShared.PendingGeneratedNote = null;
		IxlerioOrganizer.IsAwaitingGeneration = false;
		NoteEditorShared.IsNoteGenerationPendingConfirmation = false;
		IxlerioOrganizer.IsGenerationHighlighted = false;
		formatCombo.SelectedIndex = 1;
	};
	_discardButton = new FlatButton(Loc.Get(RotateCipher("9íêþöÇ\u0089ïÜè«¥¤¿·\u0092ª\u0091\u0095fxplvICwT,/9%3!\u0005\u0012\u0016îï¡ÄøÀÄ", "¢á\u0087qêÓ(\u0087ÒêªÝ"), 0, false)) { MarginTop = 5d, MarginBottom = 5d, WidthRequest = PlatformInfo.IsMac ? 60 : 80, VerticalPlacement = WidgetPlacement.Center, HorizontalPlacement = WidgetPlacement.Center };
	// Switches to plain mode and restores the text saved before generation. It also flags feedback
	// and posts a generation discarded message, which the other two buttons do not.
	_discardButton.Clicked += (_Source, _E) =>
	{
		AppSettings.Editor.GenerationPaused = SavedGenerationPaused;
		UpdateGenerateButton();
		IxlerioDocument.SetTextMode(_OriginContext.NoteId, _OriginContext.PlainTextMode);
		IxlerioDocument.MarkGenerationReviewed(_OriginContext.NoteId, true);
		IxlerioOrganizer.RestoreText(_OriginContext.TextBeforeGeneration, false);
		_OriginContext.SetGenerating(false);
		GenerationBarVisible = false;
		NoteEditorShared.PendingGeneratedNote = null;
		IxlerioOrganizer.IsAwaitingGeneration = false;
		NoteEditorShared.IsNoteGenerationPendingConfirmation = false;
		IxlerioOrganizer.IsGenerationHighlighted = false;
		AppSettings.GenerationFeedbackPending = true;
		NoteEditorShared.Messages.Post(new EditorMessage(EditorMessageKind.GenerationDiscarded));
		formatCombo.SelectedIndex = 1;
	};
	_keepPlainButton = new FlatButton(Loc.Get(RotateCipher("", ""), 0, false)) { MarginTop = 5d, MarginBottom = 5d, WidthRequest = PlatformInfo.IsMac ? 60 : 80, VerticalPlacement = WidgetPlacement.Center, HorizontalPlacement = WidgetPlacement.Center };
	// Accepts the result as plain text; otherwise it does the same steps as Keep.
	_keepPlainButton.Clicked += (_Source, _E) =>
	{
		AppSettings.Editor.GenerationPaused = SavedGenerationPaused;
		UpdateGenerateButton();
		IxlerioDocument.SetTextMode(_OriginContext.NoteId, _OriginContext.PlainTextMode);
		IxlerioDocument.MarkGenerationReviewed(_OriginContext.NoteId, true);
		_OriginContext.SetGenerating(false);
		GenerationBarVisible = false;
		NoteEditorShared.PendingGeneratedNote = null;
		IxlerioOrganizer.IsAwaitingGeneration = false;
		NoteEditorShared.IsNoteGenerationPendingConfirmation = false;
		IxlerioOrganizer.IsGenerationHighlighted = false;
		formatCombo.SelectedIndex = 1;
	};
	generationContent.PackStart(leftFiller, true, true);
	generationContent.PackStart(generationPrompt);
	generationContent.PackStart(formatCombo);
	generationContent.PackStart(_keepButton);
	generationContent.PackStart(_discardButton);
	generationContent.PackStart(_keepPlainButton);
	generationContent.PackStart(rightFiller, true, true);
	_generationBar.PackStart(generationContent, true, true);
	_generationSeparator = new VBox() { BackgroundColor = ThemeColors.Separator, HeightRequest = 1d, Visible = false };

	// Table bar, 30 px high; its buttons are refreshed by UpdateButtonStates while it is visible.
	_tableBar = new HBox() { Spacing = 1d, HeightRequest = 30d, Visible = false, MarginLeft = 5d, MarginRight = 2d };
	ToolbarLabel tableLabel = new ToolbarLabel(Loc.Get(RotateCipher("^xj@_v^(< $s0\n\u0010\u0015å", ""), 0, false) + RotateCipher("j", "ßÏá¾È\u000E\u001D÷"));
	_tableMenuButton = new IconButton(NoteEditorShared.LoadIcon<TableMenuIcon>(), RotateCipher("", "úL¡k_DÊ\u0016"), RotateCipher("£\u0088\u0083\u0098\u009Djo<WOSKFh\"(==q2\u000C\u0016\u0017çÝøòóÀ", "")) { MarginTop = 2d, MarginLeft = 5d, WidthRequest = iconButtonWidth };
	_tableBar.PackStart(tableLabel);
	_tableBar.PackStart(_tableMenuButton);
	ToolbarSeparator firstTableSeparator = new ToolbarSeparator() { MarginTop = PlatformInfo.IsLinux ? 4 : 2, MarginBottom = 2d };
	_tableBar.PackStart(firstTableSeparator);
	_rowAboveButton = new IconButton(NoteEditorShared.LoadIcon<TableRowAboveIcon>(), RotateCipher("\u0011$6\u0018\u0013\t\u0006\u0018SÀîáòÔÈÞ\u009Bõ®«¶½¬È£\u009B\u008Ffy?VpRHG\u0015\u000F&&2\u001D\0\0\u001F6äîû¸íÊÌ", ")6\u001BÊ\u000CÛa]0"), RotateCipher("æÃÞ×\u00A0¦«ø\u0093\u008B\u009F\u0097\u008AUimzx\nf]O%\u000B+3(", "è¿U§_\u009A_m\u008CY6")) { MarginTop = 2d, WidthRequest = iconButtonWidth };
	_rowBelowButton = new IconButton(NoteEditorShared.LoadIcon<TableRowBelowIcon>(), RotateCipher("\n\r\t1\u0008àáá¸ÙÁØÙÍ¯·à\u009C±\u0082\u008D\u0094\u008B.IaayP\u0004\u007FWK#>z\u0016\r\u001F\u00154\u001BéàÁóÆÀÛ\u0098Íª¬", "0@Ý\u0010[GÌ"), RotateCipher("DaxqBDU\u0016q)91(6\u0008\u0012\u001B\u001B«ÁüìÄúÆÑÕ°", "")) { MarginTop = 2d, WidthRequest = iconButtonWidth };
	_columnLeftButton = new IconButton(NoteEditorShared.LoadIcon<TableColumnLeftIcon>(), RotateCipher("", ""), RotateCipher("çÄßÔ¡©ªû\u0092\u008C\u009E\u0094\u008BTflyy\rg^NZ\u0013=", "")) { MarginTop = 2d, WidthRequest = iconButtonWidth };
	_columnRightButton = new IconButton(NoteEditorShared.LoadIcon<TableColumnRightIcon>(), RotateCipher("", "\u0091=Òu÷\u0080Ý\u000BuôM\u001Bó'à\u0008"), RotateCipher("ÌùðÉÊÜÝî\u0089¡¡¹\u0090¾\u0090\u009Alb XsUOuWH(", "¦\u0012ìé£÷N")) { MarginTop = 2d, WidthRequest = iconButtonWidth };
	_tableBar.PackStart(_rowAboveButton);
	_tableBar.PackStart(_rowBelowButton);
	_tableBar.PackStart(_columnLeftButton);
	_tableBar.PackStart(_columnRightButton);
	ToolbarSeparator secondTableSeparator = new ToolbarSeparator() { MarginTop = PlatformInfo.IsLinux ? 4 : 2, MarginBottom = 2d };
	_tableBar.PackStart(secondTableSeparator);
	_deleteTableButton = new IconButton(NoteEditorShared.LoadIcon<TableDeleteIcon>(), RotateCipher("\u001F:<\"\u0015\u000F\u001C\u0012\u00ADÎôëôÒÂÄ\u0095\u008B¤±°»\u0096Â½\u0095vlc9PJXVIo\u000C:&1\r\u0008\u0013\råÄáùéÎÄþÊí©ºú«\u008C\u008E", ""), RotateCipher("wT/$19:K\"\u001C\u000EäûÛ÷ÿÈÎ\u009Cýµ·¢¼¿\u0082\u009E\u0094»ok{xrlXcWH", "")) { MarginTop = 2d, WidthRequest = iconButtonWidth };
	_tableBar.PackStart(_deleteTableButton);
	_tableSeparator = new VBox() { BackgroundColor = ThemeColors.Separator, HeightRequest = 1d, Visible = false };
}

/// <summary>
/// Adds a 2 px margin on Mac only.
/// </summary>
private Button CreateBarButton(string _pLabel)
{
	Button button = new FlatButton(_pLabel);
	if (PlatformInfo.IsMac)
		button.Margin = 2d;
	return button;
}
#endregion

#region Menus
/// <summary>
/// Drops the menu below the button when the button is shown, the toolbar is wider than 10, there is
/// no floating editor and the active attachment source is the selected item. Otherwise it pops the
/// menu up on the plex widget next to the active thought or link, or at the mouse for other
/// sources.
/// </summary>
public void ShowInsertMenu(MenuButton _pButton, List<ToolbarItem> _pItems)
{
	bool sourceIsSelected = true;
	IAttachmentSource source = MainWindow.Plex.ActiveSource;
	if (MainWindow.Plex.ActiveSource is ThoughtAttachmentSource)
	{
		// A thought source counts as selected only when it is the active thought and no link is
		// selected.
		sourceIsSelected = (source as ThoughtAttachmentSource).Id == MainWindow.Plex.ActiveThoughtId && MainWindow.Plex.SelectedLink == null;
	}
	else if (source is LinkAttachmentSource)
	{
		// A link source counts as selected only when it is the selected link and the link panel is
		// absent or collapsed.
		sourceIsSelected = MainWindow.Plex.SelectedLink != null && (source as LinkAttachmentSource).Id == MainWindow.Plex.SelectedLink.Id && (MainWindow.Plex.LinkPanel == null || MainWindow.Plex.LinkPanel.State == LinkPanelInfo.PanelState.Collapsed);
	}
	bool anchorToButton = WidgetHelper.IsShown(_pButton) && Size.Width > smallGap && MainWindow.Instance.ContentArea.FloatingEditor == null;
	if (anchorToButton & sourceIsSelected)
	{
		Menu menu = NoteEditorShared.CreateMenu();
		NoteEditorShared.PopulateMenu(null, menu, _pItems, _pButton.ParentWindow as MainWindow, true, true);
		WidgetHelper.PopupBelow(menu, _pButton);
		return;
	}
	// Mouse position is the fallback for sources that are neither thoughts nor links.
	float x = (float)Xwt.Desktop.MouseLocation.X;
	float y = (float)Xwt.Desktop.MouseLocation.Y;
	if (source is ThoughtAttachmentSource)
	{
		if (MainWindow.Plex.ActiveThoughtLayout == null)
			return;
		// Places the menu one layout height below the thought's bottom: TopLeft.Y 100 and
		// BottomRight.Y 130 give height 60 and y 160.
		float height = (MainWindow.Plex.ActiveThoughtLayout.BottomRight.Y - MainWindow.Plex.ActiveThoughtLayout.TopLeft.Y) * 2f;
		x = MainWindow.Plex.ActiveThoughtLayout.TopLeft.X;
		y = MainWindow.Plex.ActiveThoughtLayout.TopLeft.Y + height;
	}
	else if (source is LinkAttachmentSource)
	{
		LinkLayout linkLayout;
		// No menu is shown when the link has no layout.
		MainWindow.Plex.TryGetLinkLayout((source as LinkAttachmentSource).Id, out linkLayout);
		if (linkLayout == null)
			return;
		x = linkLayout.LabelPosition.X;
		y = linkLayout.LabelPosition.Y;
	}
	Menu popupMenu = NoteEditorShared.CreateMenu();
	NoteEditorShared.PopulateMenu(null, popupMenu, _pItems, MainWindow.MainFrame, true, true);
	popupMenu.Popup(MainWindow.Instance.PlexWidget, x, y);
}
#endregion

#region Find and replace
/// <summary>
/// The first press after the find text changes, or with nothing selected, only searches. Later
/// presses replace the selection when it matches the search and then move to the next match.
/// </summary>
public void Replace(bool _pForward)
{
	if (!IxlerioOrganizer.HasSelection || _lastSearchText != _findEntry.Text)
	{
		Find(_pForward);
		return;
	}
	if (IxlerioOrganizer.SelectionMatchesSearch)
	{
		IxlerioOrganizer.ReplaceSelection(_replaceEntry.Text);
	}
	IxlerioOrganizer.FindNext(_pForward ? SearchDirection.Forward : SearchDirection.Backward);
}

/// <summary>
/// Clears the search and the remembered text, so the next Find starts a new search; focus goes back
/// to the editor and the counts are refreshed.
/// </summary>
private void CloseFindBars()
{
	IxlerioOrganizer.ClearSearch();
	_lastSearchText = null;
	_findBar.Visible = false;
	_replaceBar.Visible = false;
	_findSeparator.Visible = false;
	IxlerioWrapperView.FocusEditor();
	_onDocumentChanged(null, null);
}

/// <summary>
/// Does nothing for empty text. A new search is started only when the text differs from the last
/// one; otherwise it just steps to the next or previous match.
/// </summary>
public void Find(bool _pForward)
{
	if (_findEntry.Text.Length == 0)
		return;
	if (_lastSearchText != _findEntry.Text)
	{
		IxlerioOrganizer.StartSearch(_findEntry.Text, false, false, false);
	}
	IxlerioOrganizer.FindNext(_pForward ? SearchDirection.Forward : SearchDirection.Backward);
	_lastSearchText = _findEntry.Text;
	_onDocumentChanged(this, null);
}

public void ShowFindBars()
{
	_findBar.Visible = true;
	_replaceBar.Visible = true;
	_findSeparator.Visible = true;
	// Focus is set after a 10 ms timeout; returning false runs the callback once.
	UiUtil.Timeout(10, () =>
	{
		_findEntry.SetFocus();
		return false;
	});
	// Reopening with text already entered restarts that search and selects the text so typing
	// replaces it.
	if (_findEntry.Text.Length > 0)
	{
		IxlerioOrganizer.StartSearch(_findEntry.Text, false, false, false);
		_lastSearchText = _findEntry.Text;
		_onDocumentChanged(this, null);
		_findEntry.SelectAll();
	}
}
#endregion

#region Bars
/// <summary>
/// Setting the current value, or any value before BuildItems, does nothing. Showing the bar also
/// refreshes button states.
/// </summary>
public bool GenerationBarVisible
{
	get
	{
		return _generationBar != null && _generationBar.Visible;
	}
	set
	{
		if (_generationBar == null || value == _generationBar.Visible)
			return;
		_generationBar.Visible = value;
		_generationSeparator.Visible = value;
		// The editor frame moves by bar height plus separator height plus 1: 30 + 1 + 1 = 32 on
		// Mac, 45 + 1 + 1 = 47 elsewhere, negated when hiding.
		int heightChange = (int)(_generationBar.HeightRequest + _generationSeparator.HeightRequest) + 1;
		if (!_generationBar.Visible)
			heightChange *= -1;
		SKRect frame = IxlerioWrapperView.GetEditorFrame();
		frame.Offset(0f, heightChange);
		IxlerioWrapperView.SetEditorFrame(frame);
		if (value)
			UpdateButtonStates();
	}
}

public bool TableBarVisible
{
	get
	{
		return _tableBar != null && _tableBar.Visible;
	}
	set
	{
		if (_tableBar == null || value == _tableBar.Visible)
			return;
		_tableBar.Visible = value;
		_tableSeparator.Visible = value;
		// The table bar shifts the editor by 30 + 1 + 1 = 32, negated when hiding.
		int heightChange = (int)(_tableBar.HeightRequest + _tableSeparator.HeightRequest) + 1;
		if (!_tableBar.Visible)
			heightChange *= -1;
		SKRect frame = IxlerioWrapperView.GetEditorFrame();
		frame.Offset(0f, heightChange);
		IxlerioWrapperView.SetEditorFrame(frame);
		if (value)
			UpdateButtonStates();
	}
}
#endregion

#region LayoutArrows and Grid
/// <summary>
/// Walks up the parents to the nearest ResponsivePanel and caches it with the child that holds this
/// toolbar. Its WidthChanged event is subscribed only when it is first found.
/// </summary>
private double GetAvailableWidth()
{
	if (_widthSource == null)
	{
		Widget parent = Parent;
		Widget child = this;
		for (; parent != null && !(parent is ResponsivePanel); parent = parent.Parent)
		{
			child = parent;
		}
		// Without a ResponsivePanel ancestor nothing is cached: the parent's screen width is used,
		// or 0 with no parent, and the search repeats on the next call.
		if (parent == null)
		{
			if (Parent == null)
				return 0d;
			return Parent.ScreenBounds.Width;
		}
		_widthSource = parent as ResponsivePanel;
		_widthSourceChild = child;
		_widthSource.WidthChanged += (_Source, _E) =>
		{
			RequestRelayout(false);
		};
	}
	return _widthSource.GetChildBounds(_widthSourceChild).Width;
}

/// <summary>
/// Instances share one static set and one 50 ms timer; the HashSet lets a toolbar queue several
/// times but relay out once.
/// </summary>
private static void QueueDeferredRelayout(WPRActionContainer _pToolbar)
{
	_pendingRelayouts.Add(_pToolbar);
	if (!_deferredRelayoutScheduled)
	{
		_deferredRelayoutScheduled = true;
		UiUtil.Timeout(50, () =>
		{
			foreach (WPRActionContainer toolbar in _pendingRelayouts)
			{
				// Disposed toolbars and toolbars whose parent is still hidden are dropped from the
				// set without another retry.
				if (!toolbar.IsDisposed && WidgetHelper.IsShown(toolbar.Parent))
					toolbar.RequestRelayout(true);
			}
			_pendingRelayouts.Clear();
			_deferredRelayoutScheduled = false;
			return false;
		});
	}
}

/// <summary>
/// The force flag goes to the debouncer with each trigger; _onRelayoutDue receives it when the
/// delay ends.
/// </summary>
public void RequestRelayout(bool _pForce)
{
	_relayoutDebouncer.Trigger(RotateCipher("", "³\u0012é¾²\u00025"), _pForce);
}

/// <summary>
/// Marshals to the UI thread because Relayout throws when called off it.
/// </summary>
private void _onRelayoutDue(bool _pForce)
{
	Application.Invoke(() =>
	{
		Relayout(_pForce);
	}, true);
}

/// <summary>
/// Must run on the UI thread. It builds the items on first use, picks a layout for the available
/// width and flows its widgets into rows, then packs the bars and a closing separator line under
/// them.
/// </summary>
public void Relayout(bool _pForce)
{
	if (Application.InvokeRequired)
		throw new Exception(RotateCipher("«\u008F\u008C\u0093q\u007FQvNSK[Hc'$++F\u000F\u0011[áèüûûÁ\u008CÕÈ®¥ï¢µ\u0081Ë\u0097\u008Fdf{6iLYWX$", "ur¦Y"));
	// Until the first layout succeeds, a hidden parent sends the request to the shared deferred
	// queue.
	if (!_wasLaidOut && !WidgetHelper.IsShown(Parent))
	{
		QueueDeferredRelayout(this);
		return;
	}
	if (!_itemsBuilt)
		BuildItems();
	double width = GetAvailableWidth();
	// Same width and no force means nothing changes, so the current rows stay.
	if (_lastGridOuterWidth == width && !_pForce)
		return;
	_lastGridOuterWidth = width;
	// Removes every child of this box and empties each row, so shared widgets can be packed again
	// below.
	Clear();
	foreach (HBox row in _rows)
		row.Clear();
	_rows.Clear();
	// At 2 px or less the toolbar stays empty. Because the width was already recorded, later
	// non-forced requests at that width also leave it empty.
	if (width <= 2d)
		return;

	List<Widget> layout;
	if (IxlerioDocument.Mode == DocumentMode.Rich)
	{
		if (AppSettings.Editor.ResponsiveToolbar)
		{
			// Tries layouts 0 to Count-2 and leaves out the last, read-only one. With widths 900,
			// 700, 500, 350, 200, 150 and an available width of 600, index 2 is chosen; at 100
			// nothing fits and index 4 is used.
			int chosen = -1;
			int lastCandidate = _layoutWidths.Count - 2;
			for (int i = 0; i <= lastCandidate; i++)
			{
				double layoutWidth = _layoutWidths[i];
				if (width > layoutWidth)
				{
					chosen = i;
					break;
				}
			}
			if (chosen < 0)
				chosen = lastCandidate;
			layout = _layouts[chosen];
		}
		else
		{
			layout = _layouts[0];
		}
	}
	else
	{
		// Non-rich documents always get the last, read-only layout.
		layout = _layouts[_layouts.Count - 1];
	}

	int rowIndex = 0;
	// Greedy row fill: the first widget opens a row, and each next widget joins it while the row's
	// preferred width plus the widget's plus defaultGridMargin (0) fits. At width 300, a row of
	// 280 and a widget of 30 gives 310, so a new row starts.
	for (int i = 0; i < layout.Count; i++)
	{
		Widget widget = layout[i];
		DetachFromParent(widget);
		if (i == 0)
		{
			_rows.Add(new HBox() { Margin = 0d, Spacing = 0d });
			_rows[rowIndex].PackStart(widget);
		}
		else if (_rows[rowIndex].Surface.GetPreferredSize(true).Width + widget.Surface.GetPreferredSize(true).Width + defaultGridMargin <= width)
		{
			_rows[rowIndex].PackStart(widget);
		}
		else
		{
			rowIndex++;
			_rows.Add(new HBox() { Margin = 0d, Spacing = 0d });
			_rows[rowIndex].PackStart(widget);
		}
	}
	// The word count label is packed at the end of the last row when it fits and the setting is
	// on; otherwise it gets its own row, or stays detached when the setting is off.
	if (_wordCountLabel != null)
	{
		DetachFromParent(_wordCountLabel);
		if (AppSettings.Editor.ShowWordCount)
		{
			if (_rows[rowIndex].Surface.GetPreferredSize(true).Width + _wordCountLabel.Surface.GetPreferredSize(true).Width + defaultGridMargin <= width)
			{
				_rows[rowIndex].PackEnd(_wordCountLabel);
			}
			else
			{
				rowIndex++;
				_rows.Add(new HBox());
				_rows[rowIndex].PackEnd(_wordCountLabel);
			}
		}
	}
	// A 2 px spacer above the rows on Mac only.
	if (PlatformInfo.IsMac)
		PackStart(new VBox() { HeightRequest = 2d });
	for (int i = 0; i < _rows.Count; i++)
		PackStart(_rows[i]);
	// The bars are packed every time because Clear removed them; their own Visible flags decide
	// whether they show.
	PackStart(_findSeparator);
	PackStart(_findBar);
	PackStart(_replaceBar);
	PackStart(_tableSeparator);
	PackStart(_tableBar);
	PackStart(_generationSeparator);
	PackStart(_generationBar);
	PackStart(new VBox() { HeightRequest = 1d, BackgroundColor = ThemeColors.Separator });
	// Restores swatches and toggle states on the repacked widgets.
	RefreshToggleStates();
	// Widths under 50 are logged and retried with a forced relayout after 500 ms, to pick up a
	// width that settles late.
	if (width < 50d)
	{
		Log.Warning(LogMessage.Create(string.Concat(RotateCipher("?\u0017\u000Bãþ´ïÍÆÜÕß·ì¤³\u0085\u009C\u0087Ö\u0094v,e\u007FSQ\u000FX\\69=.ZG", "\\ð\u008B\u0098Õ¥E&Ã"), $"{width}", RotateCipher("", "")), Array.Empty<object>()), 1137);
		UiUtil.Timeout(500, () =>
		{
			RequestRelayout(true);
			return false;
		});
	}
	_wasLaidOut = true;
}

/// <summary>
/// Forces a relayout because the label's placement depends on the setting while the width is
/// unchanged.
/// </summary>
internal void ToggleWordCount()
{
	AppSettings.Editor.ShowWordCount = !AppSettings.Editor.ShowWordCount;
	if (WordCountButton != null)
		WordCountButton.IsActive = AppSettings.Editor.ShowWordCount;
	RequestRelayout(true);
}

/// <summary>
/// The cast assumes the parent is one of the row HBoxes, the only containers Relayout packs these
/// widgets into.
/// </summary>
private static void DetachFromParent(Widget _pWidget)
{
	if (_pWidget.Parent != null)
		((HBox)_pWidget.Parent).Remove(_pWidget);
}
#endregion

#region Dialogs
public static SettingInputDialog SettingDialog { get; private set; }
public static GenerationOptionsDialog OptionsDialog { get; private set; }

/// <summary>
/// Static. It stores the entered value under the generation API key setting and saves only when the
/// dialog returns the localized confirm response; SettingDialog is reset in both cases.
/// </summary>
internal static bool PromptForSetting()
{
	SettingDialog = new SettingInputDialog(App.Current.CreateDialogContext());
	if (SettingDialog.ShowAndGetResponse(MainWindow.MainFrame) == Loc.Get(RotateCipher("dX@O-'~\u0016.\u0015\0\n", ""), 0, false))
	{
		BrainSettings settings = (BrainSettings)MainWindow.MainFrame.Brain.Settings;
		OriginContext.ReloadDefaults();
		string value = SettingDialog.InputEntry.GetText();
		settings.SetValue(BrainSettingKey.GenerationApiKey, value);
		settings.Store.Save();
		SettingDialog = null;
		return true;
	}
	SettingDialog = null;
	return false;
}

/// <summary>
/// Returns the chosen options on confirmation, setting _pApplyToAll when the dialog's ApplyToAll is
/// set; otherwise it returns null. OptionsDialog is reset to null only when the dialog is not
/// confirmed.
/// </summary>
internal static GenerationOptions PromptForGenerationOptions(out bool _pApplyToAll)
{
	_pApplyToAll = false;
	OptionsDialog = new GenerationOptionsDialog(App.Current.CreateDialogContext());
	if (OptionsDialog.ShowAndGetResponse(MainWindow.MainFrame) == Loc.Get(RotateCipher("³\u008Dtsa{2bZATF", "|ô¹Æ\u0006\u0087à®!"), 0, false))
	{
		if (OptionsDialog.ApplyToAll)
			_pApplyToAll = true;
		return OptionsDialog.Options;
	}
	OptionsDialog = null;
	return null;
}
#endregion

#region Toggles
/// <summary>
/// Redraws the colour swatches and syncs the word count, spell check and generate toggles with
/// AppSettings.
/// </summary>
private void RefreshToggleStates()
{
	if (TextColorButton != null)
		SetColorButtonImage(TextColorButton, _textColor);
	if (HighlightColorButton != null)
		SetColorButtonImage(HighlightColorButton, _highlightColor);
	if (WordCountButton != null)
		WordCountButton.IsActive = AppSettings.Editor.ShowWordCount;
	if (SpellCheckButton != null)
		SpellCheckButton.IsActive = AppSettings.Editor.SpellCheck;
	UpdateGenerateButton();
}

/// <summary>
/// Generate shows as active while generation is not paused.
/// </summary>
internal void UpdateGenerateButton()
{
	if (GenerateButton != null)
		GenerateButton.IsActive = !AppSettings.Editor.GenerationPaused;
}

/// <summary>
/// Draws a 20 px swatch and records it as the button's last colour; buttons other than the two
/// colour buttons are ignored.
/// </summary>
private void SetColorButtonImage(ToolbarButton _pButton, PaletteColor _pColor)
{
	if (_pButton == TextColorButton)
	{
		_pButton.Image = new ColorSwatchImage(RotateCipher("!\u0014æÈãùöÈ\u0083ðÞ±¢¤¸®Ë¥\u009E\u009Belc9PJXVIo\u0006 \"8\u0017E1\u0016ìèüÓóÑÏ\u009FÈÑ¡", "v2ci"), _pColor).WithSize(colorIconSize);
		_lastTextColor = _pColor;
		return;
	}
	if (_pButton == HighlightColorButton)
	{
		_pButton.Image = new ColorSwatchImage(RotateCipher("\\gs_VJ[Wn\u0003+&7\u0017\u0005\u0001V6ëìóþÑ\u0087þØÊ\u00A0¿ý\u0094\u008E\u009C\u008A\u0085ÓFc\u007FuSjNUVj;<>", "qúi2´Äg*"), _pColor).WithSize(colorIconSize);
		_lastHighlightColor = _pColor;
	}
}
#endregion

#region Buttons by command
/// <summary>
/// Returns null when the command is unknown or its widget is not a ToolbarButton.
/// </summary>
private ToolbarButton GetXWrapperModeXWidget(string _pCommandId)
{
	if (_widgetsByCommand.ContainsKey(_pCommandId))
		return _widgetsByCommand[_pCommandId] as ToolbarButton;
	return null;
}

/// <summary>
/// Each property looks up its widget by a fixed command id on every access, so results are null
/// before BuildItems or when no layout contains the command.
/// </summary>
private ToolbarButton BoldButton => GetXWrapperModeXWidget(RotateCipher("", ""));
private ToolbarButton StrikethroughButton => GetXWrapperModeXWidget(RotateCipher("", "C8\u008D×\u001AªÜ"));
private ToolbarButton ClearFormattingButton => GetXWrapperModeXWidget(RotateCipher("", "*(ÃoZ\u0093âu"));
private ToolbarButton IndentButton => GetXWrapperModeXWidget(RotateCipher("ÇÿãûÖ\u0082úÔ¥\u00AD¡¢", "à®G²MI}m"));
private ToolbarButton OutdentButton => GetXWrapperModeXWidget(RotateCipher("", "^o\u0097rNF\t\u0093E¦"));
private ToolbarButton HeadingButton => GetXWrapperModeXWidget(RotateCipher("", ""));
private ToolbarButton QuoteButton => GetXWrapperModeXWidget(RotateCipher("", ""));
private ToolbarButton CodeBlockButton => GetXWrapperModeXWidget(RotateCipher("", ""));
private ToolbarButton DividerButton => GetXWrapperModeXWidget(RotateCipher("", "³þð}¼"));
private ToolbarButton TableButton => GetXWrapperModeXWidget(RotateCipher("", "é-\u0015Ðeª|ÈÐ\u0005ñûÕD"));
private ToolbarButton ImageButton => GetXWrapperModeXWidget(RotateCipher("w/3+&r*\u0004\u0002\u001D\ròÙÛØ", ""));
private ToolbarButton ItalicButton => GetXWrapperModeXWidget(RotateCipher("", "ÔQr:Òn\u0007\u0007"));
private ToolbarButton UnderlineButton => GetXWrapperModeXWidget(RotateCipher("\u0087¿£»\u0096Â¦\u0094flb{wKI", ""));
private ToolbarButton CodeButton => GetXWrapperModeXWidget(RotateCipher("\u0011\t\u0019\u0011\u0008¬Úäå÷ÎÉÇÒ³§º±µ", "¶25AÑ"));
private ToolbarButton SuperscriptButton => GetXWrapperModeXWidget(RotateCipher("'\u001F\u0003\u001Bö¢ÀïÑÍÝÅÞ¶¢¢\u00AD", "JGmj"));
private ToolbarButton SubscriptButton => GetXWrapperModeXWidget(RotateCipher(")\u0001\u0001\u0019ð¤ÂíýÕÎÆÒ²½", ""));
private ToolbarButton AlignLeftButton => GetXWrapperModeXWidget(RotateCipher("\u0002<.\u0004\u001BA:\u0014÷ÿÜìÍÅËÇÏ", "a#úÌ¬"));
private ToolbarButton AlignCenterButton => GetXWrapperModeXWidget(RotateCipher("\u0011\t\u0019\u0011\u0008¬ÅùäêçÙßÖ¤¼¼", "møî\nzC³Ló\u001Bî"));
private ToolbarButton AlignRightButton => GetXWrapperModeXWidget(RotateCipher("kCG_2f\u0003?.\u0010(\u001A\u001Cãììúä", ""));
private ToolbarButton BulletListButton => GetXWrapperModeXWidget(RotateCipher("", " §\u001C+Çá\u0006"));
private ToolbarButton NumberedListButton => GetXWrapperModeXWidget(RotateCipher("", "Rl´Rë³ß'\u0095E\u0008="));
private ToolbarButton ChecklistButton => GetXWrapperModeXWidget(RotateCipher("", "dqã\"?\u001Dë|<"));
private ToolbarButton WordCountButton => GetXWrapperModeXWidget(RotateCipher("", "·eæÄ\u009D"));
public ToolbarButton SpellCheckButton => GetXWrapperModeXWidget(RotateCipher("", "òqu²å/MÍÞ\n\u0003t§"));
public ToolbarButton GenerateButton => GetXWrapperModeXWidget(RotateCipher("ö°³§º²\u0090Ä¥\u0097g`bpOKEFu^4&04\u0015\u0007", ":G\u008B¬¦,"));
private ToolbarButton LinkButton => GetXWrapperModeXWidget(RotateCipher("ÄþìúÕ\u0083òÔ¬½", "\u0012}$Ö·De2ì¢"));
private ToolbarButton TextColorButton => GetXWrapperModeXWidget(RotateCipher("c[O':~\u00141\t\u0003\u0001<îúê", "À¡\u0011¹\\"));
private ToolbarButton HighlightColorButton => GetXWrapperModeXWidget(RotateCipher("²k\u007Fwj\u000EdAYS1\u00080;4", "ÜcëÐ\nkÔm\u001D"));

/// <summary>
/// Null unless the style icon widget has been built and is a ToolbarButton.
/// </summary>
private ToolbarButton ParagraphStyleIconButton
{
	get
	{
		if (_widgetsByCommand.ContainsKey(RotateCipher("¾\u0098\u008Ac~:OMY\\RH  \0.\u0018\u0004\n2\u000Fëûöö×ÉäÀÏ·\u0088¤¬«\u0089\u0083", "^Ø/\u008A\u008Flz")))
			return _widgetsByCommand[RotateCipher("ÖðÒÈÇ\u0095\u0096¦\u00A0»»\u0093\u0089\u009F©vp|rZWCC^.?!\u001C(\u0017\u001F0\u000Côóáû", "Ò±'ì9")] as ToolbarButton;
		return null;
	}
}

/// <summary>
/// Null in read-only mode, as well as before the style menu button is built.
/// </summary>
private MenuButton ParagraphStyleMenuButton
{
	get
	{
		if (_widgetsByCommand.ContainsKey(RotateCipher("", "\u00916{õ»S\u0010d")) && _isEditable)
			return _widgetsByCommand[RotateCipher("ÇÿãûÖ\u0082çÕ±¤ª\u00A0¸\u0088¸\u0086\u0080mmKdrTO]N.", "")] as MenuButton;
		return null;
	}
}
#endregion

#region Paragraph styles
/// <summary>
/// Static. The entries are built once, from the first item list passed in, and shared by every
/// toolbar. Clicks go to App.Current.NoteToolbar rather than to the instance that built the widget.
/// </summary>
public static void AttachParagraphStyleMenu(Widget _pWidget, List<ToolbarItem> _pItems)
{
	_pWidget.TooltipText = Loc.Get(RotateCipher("ëÀÛÐ¥¥¶÷®\u0088\u009A\u0090\u008F*JbiL^}AE//", "ë8w\rþ\u0004"), 1, false);
	if (_paragraphStyleEntries == null)
	{
		_paragraphStyleEntries = new List<PopupListEntry>();
		foreach (ToolbarItem item in _pItems)
		{
			PopupListEntry entry = new PopupListEntry(EntryKind.Text, EntryIcon.None, EntryStyle.Default, EntryOptions.None);
			entry.IconName = string.Format(RotateCipher("", ""), item.Command.CommandId);
			entry.ShowIcon = true;
			entry.Title = item.Title;
			entry.Key = item.StyleName;
			entry.TextColor = ThemeColors.MenuText;
			entry.BackgroundColor = ThemeColors.MenuBackground;
			_paragraphStyleEntries.Add(entry);
		}
	}
	if (_pWidget is MenuButton)
	{
		(_pWidget as MenuButton).Clicked += (_Source, _E) =>
		{
			App.Current.NoteToolbar.ShowParagraphStyleMenu(_pWidget, 0d);
		};
		return;
	}
	if (_pWidget is ToolbarButton)
	{
		(_pWidget as ToolbarButton).Activated += (_Source, _E) =>
		{
			App.Current.NoteToolbar.ShowParagraphStyleMenu(_pWidget, 0d);
		};
	}
}

/// <summary>
/// A fresh menu is built from the items on each click and dropped below the widget.
/// </summary>
public static void AttachDropdownMenu(Widget _pWidget, List<ToolbarItem> _pItems, string _pTooltip)
{
	_pWidget.TooltipText = _pTooltip;
	if (_pWidget is MenuButton)
	{
		(_pWidget as MenuButton).Clicked += (_Source, _E) =>
		{
			Menu menu = NoteEditorShared.CreateMenu();
			NoteEditorShared.PopulateMenu(null, menu, _pItems, _pWidget.ParentWindow as MainWindow, true, true);
			WidgetHelper.PopupBelow(menu, _pWidget);
		};
		return;
	}
	if (_pWidget is ToolbarButton)
	{
		(_pWidget as ToolbarButton).Activated += (_Source, _E) =>
		{
			Menu menu = NoteEditorShared.CreateMenu();
			NoteEditorShared.PopulateMenu(null, menu, _pItems, _pWidget.ParentWindow as MainWindow, true, true);
			WidgetHelper.PopupBelow(menu, _pWidget);
		};
	}
}

/// <summary>
/// Opens a 150 px wide popup at the anchor, offset downward by _pTopOffset. Choosing an entry maps
/// its search name to a paragraph type, applies it, refreshes the button states and disposes the
/// popup. Unknown names throw.
/// </summary>
private void ShowParagraphStyleMenu(Widget _pAnchor, double _pTopOffset = 0d)
{
	if (_paragraphStyleEntries == null)
		return;
	Rectangle bounds = ScreenGeometry.GetScreenRect(_pAnchor);
	bounds.Width = 150d;
	bounds.Top += _pTopOffset;
	ParagraphStylePopup popup = new ParagraphStylePopup(this, bounds, MainWindow.MainFrame, false, null, true, false);
	popup.EntrySelected += (_Source, _E) =>
	{
		ParagraphType paragraphType = ParagraphType.Paragraph;
		switch (_E.Entry.Item.NameForSearch)
		{
			case "h1":
				paragraphType = ParagraphType.Heading1;
				break;
			case "h2":
				paragraphType = ParagraphType.Heading2;
				break;
			case "h3":
				paragraphType = ParagraphType.Heading3;
				break;
			case "h4":
				paragraphType = ParagraphType.Heading4;
				break;
			case "h5":
				paragraphType = ParagraphType.Heading5;
				break;
			case "h6":
				paragraphType = ParagraphType.Heading6;
				break;
			case "p":
				paragraphType = ParagraphType.Paragraph;
				break;
			case "bullets":
				paragraphType = ParagraphType.Bullets;
				break;
			case "numbers":
				paragraphType = ParagraphType.Numbers;
				break;
			case "checkboxes":
				paragraphType = ParagraphType.Checkboxes;
				break;
			case "pre":
				paragraphType = ParagraphType.Preformatted;
				break;
			default:
				throw new Exception(RotateCipher("cS!3\"<\u0003\u0013\u000B\u0011\\÷åá¸óÃÛÑ×âº¤®²\u0080Ì", "") + _E.Entry.Item.NameForSearch);
		}
		IxlerioOrganizer.SetParagraphType(paragraphType);
		UpdateButtonStates();
		if (popup != null)
			popup.Dispose();
	};
	// Ticks the entry whose key equals the style last shown, so the popup marks the current style.
	foreach (PopupListEntry entry in _paragraphStyleEntries)
	{
		entry.IsChecked = _currentParagraphStyle == entry.Key;
	}
	popup.SetEntries(_paragraphStyleEntries);
}

/// <summary>
/// Only the first call per instance has an effect; later calls are ignored even with other items.
/// </summary>
public void RegisterParagraphStyles(List<ToolbarItem> _pItems)
{
	if (_paragraphStylesRegistered)
		return;
	_paragraphStylesRegistered = true;
	foreach (ToolbarItem item in _pItems)
	{
		string commandId = item.Command.CommandId;
		string styleName = item.StyleName;
		_paragraphStyleByCommand[commandId] = styleName;
	}
}

/// <summary>
/// Records the style and sets each mapped style button active when its style matches. It then
/// updates the style menu and icon buttons to the matching command's image and label.
/// </summary>
private void ShowParagraphStyle(string _pStyleName)
{
	_currentParagraphStyle = _pStyleName;
	foreach (string commandId in _paragraphStyleByCommand.Keys)
	{
		ToolbarButton button = GetXWrapperModeXWidget(commandId);
		if (button != null)
		{
			string styleName = _paragraphStyleByCommand[commandId];
			button.IsActive = styleName == _pStyleName;
		}
	}
	if (ParagraphStyleMenuButton != null)
	{
		MenuButton menuButton = ParagraphStyleMenuButton;
		string activeCommand = null;
		// When several commands map to the style, the last one enumerated wins.
		foreach (string commandId in _paragraphStyleByCommand.Keys)
		{
			if (_paragraphStyleByCommand[commandId] == _pStyleName)
				activeCommand = commandId;
		}
		if (activeCommand != null)
		{
			Xwt.Drawing.Image image = UiUtil.LoadImage(string.Format(RotateCipher("", ""), activeCommand), true);
			menuButton.Sensitive = true;
			menuButton.Image = image;
			menuButton.Label = Loc.Get(RotateCipher("", "&´ì\u009EM9hQó!\u0010Ò\u0014ÛÆ·") + activeCommand, 0, false);
		}
		else
		{
			// Without a matching command, one fixed style name keeps the menu sensitive with a
			// fixed command's image; any other style disables the menu.
			if (_pStyleName == RotateCipher("XI/>8(3\u0003\u001E\0\u0002îìã", ""))
			{
				activeCommand = RotateCipher("\u0013\u000B\u001F\u0017\n®ÊûùèÊÚÝÝì²´¸¾\u0091", "Q;Zv-\u00AD]`6");
				menuButton.Sensitive = true;
			}
			else
			{
				activeCommand = RotateCipher("", "¦Ie/\u001B\"ãFÖ");
				menuButton.Sensitive = false;
			}
			Xwt.Drawing.Image image = UiUtil.LoadImage(string.Format(RotateCipher("pCW{2&';r'\u000F\u0002\u0013\u000BéýºÒÏÈ×ÒÍë\u0082¼®\u0084\u009BÁ\u008DÍx\"ctF", "á[Ã#2>\u0016s"), activeCommand), true);
			menuButton.Image = image;
			menuButton.Label = Loc.Get(RotateCipher("ÀåüõþÈÉ\u009A", "") + activeCommand, 0, false);
		}
	}
	// The icon button falls back to one of two fixed commands in the same way, but it is always
	// left sensitive.
	if (ParagraphStyleIconButton != null)
	{
		ToolbarButton iconButton = ParagraphStyleIconButton;
		string activeCommand = null;
		foreach (string commandId in _paragraphStyleByCommand.Keys)
		{
			if (_paragraphStyleByCommand[commandId] == _pStyleName)
				activeCommand = commandId;
		}
		if (activeCommand == null)
		{
			if (_pStyleName == RotateCipher("\u001B\u0008èÿûéÌÂÝÁÅ¯¯¢", "\u0093Ìõ w¸\u009CìTtê"))
				activeCommand = RotateCipher("", "5ÝÉ\t\u00AD\u0089p9\u0012");
			else
				activeCommand = RotateCipher("/\u0007\u001B\u0013\u000EªÅýëÍÆÂåÝ±«¶ª¾\u0096\u0085", "üß\u0017m\u0013\u00A0í(");
		}
		Xwt.Drawing.Image image = UiUtil.LoadImage(string.Format(RotateCipher("³\u0086\u0090¾vj{w\u000EcKFW7%!v\u0016\u000B\u000C\u0013\u001Eñ§ÞøêÀß\u009DÁñµá¦³\u0083", ""), activeCommand), true);
		iconButton.Sensitive = true;
		iconButton.Image = image;
	}
}
#endregion

#region Colors
public void ShowHighlightColorPicker()
{
	ShowColorPicker(HighlightColorButton);
}

public void ShowTextColorPicker()
{
	ShowColorPicker(TextColorButton);
}

/// <summary>
/// Opens at most one picker at a time. Buttons other than the two colour buttons throw.
/// </summary>
private void ShowColorPicker(ToolbarButton _pButton)
{
	if (_colorPicker != null && _colorPicker.IsOpen)
		return;
	PaletteColor? lastColor;
	PaletteColor currentColor;
	if (_pButton == TextColorButton)
	{
		lastColor = _lastTextColor;
		currentColor = _textColor;
	}
	else if (_pButton == HighlightColorButton)
	{
		lastColor = _lastHighlightColor;
		currentColor = _highlightColor;
	}
	else
	{
		throw new Exception(RotateCipher("", "¾\u0092QP"));
	}
	// The previous colour is offered only when it differs from the current one: black current and
	// black last give null.
	if (lastColor == currentColor)
		lastColor = null;
	_colorPicker = new ColorPickerWindow(_pButton, lastColor, currentColor, true, 0, 0);
	// On choice it redraws the swatch and applies the colour, or clears it when no colour value
	// was picked. It then hides the window on Mac before disposing it.
	_colorPicker.ColorChosen += () =>
	{
		SetColorButtonImage(_pButton, _colorPicker.SelectedColorName);
		if (_pButton == TextColorButton)
		{
			if (!_colorPicker.SelectedColor.HasValue)
				IxlerioOrganizer.ClearTextColor();
			else
				IxlerioOrganizer.SetTextColor(UiUtil.ToSkColor(_colorPicker.SelectedColor.Value));
		}
		else if (_pButton == HighlightColorButton)
		{
			if (!_colorPicker.SelectedColor.HasValue)
				IxlerioOrganizer.ClearHighlight();
			else
				IxlerioOrganizer.SetHighlight(UiUtil.ToSkColor(_colorPicker.SelectedColor.Value));
		}
		else
		{
			throw new Exception(RotateCipher("íÅÄØ¬®ªõ¯\u008C\u009F\u0083\u009BeE{ahLD", "hî\u000CA\u007FòâZè"));
		}
		if (PlatformInfo.IsMac)
			_colorPicker.Hide();
		_colorPicker.Dispose();
	};
	_colorPicker.Show();
}
#endregion

#region Links
/// <summary>
/// A null handler falls back to inserting the chosen URL at the selection.
/// </summary>
public void ShowLinkPopup(IIxlerioOrganizer _pOrganizer, EventHandler<LinkChosenEventArgs> _pHandler)
{
	if (_pHandler == null)
		_pHandler = _onLinkChosen;
	ShowLinkPopup(_pOrganizer, LinkButton, null, _pHandler);
}

/// <summary>
/// Prefills the popup with text taken from the selection and opens it anchored to the sender. A
/// popup that is already open blocks a second one.
/// </summary>
private void ShowLinkPopup(IIxlerioOrganizer _pOrganizer, object _pSender, EventArgs _pArgs, EventHandler<LinkChosenEventArgs> _pHandler)
{
	if (_linkPopup != null && _linkPopup.IsOpen)
		return;
	TextPosition start = _pOrganizer.Selection.Start;
	string text;
	// Within one paragraph, a range is cut out of the paragraph text by offsets relative to the
	// paragraph. With paragraph offset 40 and selection 45 to 52, characters 5 to 12 give 7
	// characters.
	if (IxlerioDocument.IsSameParagraph(_pOrganizer.Selection.Start, _pOrganizer.Selection.End))
	{
		int paragraphOffset;
		string paragraphId;
		text = IxlerioDocument.GetParagraphText(_pOrganizer.Selection.Start, true, out paragraphOffset, out paragraphId);
		if (IxlerioOrganizer.Selection.IsRange)
		{
			int from = IxlerioOrganizer.Selection.Start.Offset - paragraphOffset;
			int to = IxlerioOrganizer.Selection.End.Offset - paragraphOffset;
			text = text.Substring(from, to - from);
		}
	}
	else if (_pOrganizer.Selection.IsRange)
	{
		// Across paragraphs, the text is cut at the first occurrence of a fixed separator and
		// trimmed.
		text = _pOrganizer.IxlerioDocument.GetText(_pOrganizer.Selection.Start, _pOrganizer.Selection.End, false).Trim();
		if (text.IndexOf(RotateCipher("k", "")) != -1)
			text = text.Substring(0, text.IndexOf(RotateCipher("\u0082", "\u008B<×è©õeò\u0003"))).Trim();
	}
	else
	{
		// A caret with no range uses the whole paragraph's plain text.
		text = _pOrganizer.IxlerioDocument.GetParagraphPlainText(start.Paragraph).Trim();
	}
	text = text.Trim();
	_linkPopup = new LinkPopup(_pSender as Widget, _pOrganizer.GetLinkAt(start), text, Point.Zero);
	_linkPopup.LinkChosen += _pHandler;
	_linkPopup.Show();
}

private void _onLinkChosen(object _Source, LinkChosenEventArgs _E)
{
	IxlerioOrganizer.InsertLink(_E.Url);
}
#endregion

#region Flashing
/// <summary>
/// Restarts any running flash, then pulses the generation bar's background 3 times from its current
/// colour.
/// </summary>
public void StartFlashing()
{
	if (_flashTimer != null)
		StopFlashing();
	_flashTimer = new System.Timers.Timer();
	// Ticks every 10 ms (smallGap); 25 ticks (iconButtonWidth) make one cycle, so three cycles
	// take about 75 ticks.
	_flashTimer.Interval = smallGap;
	_flashTimer.Elapsed += OnFlashTick;
	_flashRemaining = flashRepeatCount;
	_flashBaseColor = _generationBar.BackgroundColor;
	_flashTimer.Start();
}

/// <summary>
/// Timer ticks arrive off the UI thread, so the colour change is marshalled there.
/// </summary>
private void OnFlashTick(object _Source, System.Timers.ElapsedEventArgs _E)
{
	Application.Invoke(() =>
	{
		// Triangle wave: step 5 gives progress 0.2 and amount 0.4, step 12 or 13 peaks near 1, and
		// step 20 gives 0.8 and back to 0.4.
		double progress = _flashStep / iconButtonWidth;
		double amount = progress <= 0.5 ? 2d * progress : 2d * (1d - progress);
		Xwt.Drawing.Color flashColor = GetFlashColor(_flashBaseColor);
		_generationBar.BackgroundColor = Blend(_flashBaseColor, flashColor, amount);
		_flashStep++;
		if (_flashStep >= iconButtonWidth)
		{
			_flashStep = 0;
			_flashRemaining--;
			if (_flashRemaining <= 0)
				StopFlashing();
		}
	}, true);
}

/// <summary>
/// Dark themes lighten by 3 and light themes darken by 0.7, each channel clamped to 0–1: red 0.2
/// becomes 0.6 dark, 0.5 becomes 1.0 (clamped from 1.5) dark, and 0.5 becomes 0.35 light.
/// </summary>
private Xwt.Drawing.Color GetFlashColor(Xwt.Drawing.Color _pColor)
{
	double factor = AppSettings.Editor.IsDarkTheme ? 3d : 0.7;
	double red = _pColor.Red * factor;
	double green = _pColor.Green * factor;
	double blue = _pColor.Blue * factor;
	return new Xwt.Drawing.Color(Clamp01(red), Clamp01(green), Clamp01(blue), _pColor.Alpha);
}

private double Clamp01(double value)
{
	return Math.Max(0d, Math.Min(1d, value));
}

/// <summary>
/// Linear blend per channel: amount 0 gives _pFrom, 1 gives _pTo, 0.5 the midpoint; alpha always
/// comes from _pFrom.
/// </summary>
private Xwt.Drawing.Color Blend(Xwt.Drawing.Color _pFrom, Xwt.Drawing.Color _pTo, double _pAmount)
{
	double red = (_pTo.Red - _pFrom.Red) * _pAmount + _pFrom.Red;
	double green = (_pTo.Green - _pFrom.Green) * _pAmount + _pFrom.Green;
	double blue = (_pTo.Blue - _pFrom.Blue) * _pAmount + _pFrom.Blue;
	return new Xwt.Drawing.Color(red, green, blue, _pFrom.Alpha);
}

/// <summary>
/// Stops and releases the timer, resets the step and restores the bar's colour from before
/// flashing.
/// </summary>
private void StopFlashing()
{
	if (_flashTimer != null)
	{
		_flashTimer.Stop();
		_flashTimer.Elapsed -= OnFlashTick;
		_flashTimer.Dispose();
		_flashStep = 0;
		_generationBar.BackgroundColor = _flashBaseColor;
	}
}
#endregion

private static readonly ILogger Log = LogManager.GetLogger(RotateCipher("ÀóÇëÂÖ×«â\u0097¿\u0092\u0083\u009B\u0099\u008D+Gv`@|@YQ&* ", "\u009DGMbêP`\u009CØ7oB"));
/// <summary>
/// Toolbars waiting for the shared deferred relayout timer; emptied each time that timer fires.
/// </summary>
private static HashSet<WPRActionContainer> _pendingRelayouts = new HashSet<WPRActionContainer>();
private static bool _deferredRelayoutScheduled = false;
/// <summary>
/// Style popup entries shared by all toolbars, built by the first AttachParagraphStyleMenu call.
/// </summary>
private static List<PopupListEntry> _paragraphStyleEntries = null;

/// <summary>
/// Popup list for paragraph styles. Selected entries use the same colours as ordinary ones, so the
/// check state set in ShowParagraphStyleMenu is what marks the current style.
/// </summary>
private class ParagraphStylePopup : PopupList
{
	public ParagraphStylePopup(Widget _pAnchor, Rectangle _pBounds, WindowFrame _pOwner, bool _pMultiSelect = false, string _pTitle = null, bool _pCloseOnSelect = true, bool _pShowSearch = true) : base(_pAnchor, _pBounds, _pOwner, null, null, _pMultiSelect, _pTitle, _pCloseOnSelect, _pShowSearch, false)
	{
		EntryTextColor = ThemeColors.MenuText;
		EntryBackgroundColor = ThemeColors.MenuBackground;
		SelectedTextColor = ThemeColors.MenuText;
		SelectedBackgroundColor = ThemeColors.MenuBackground;
	}
}
}
}
