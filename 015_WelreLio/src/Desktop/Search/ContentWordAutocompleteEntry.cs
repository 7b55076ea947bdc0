/*
 * Runs incremental searches over the current brain as the user types and shows the results in a
 * dropdown popup. The base entry turns text into a query through ValueForSearch and then calls
 * SearchAsync. Command-style queries are matched against commands and settings on a worker thread.
 * Other queries go through SearchBrainAsync, which searches the whole brain and then, in full
 * mode, only the visible thoughts; results become rows through CreateRows and ConvertResults, are
 * trimmed by ApplyFilter and reach the popup through InvokeAsync on the UI thread. Selecting popup
 * items fills the selected command, setting, entity and identifier state, which Accept exposes to
 * Accepted handlers before clearing it. When SourceThoughtId is set the entry is multi-select:
 * chosen names are joined with semicolons in the text and ParseSelectedIdentifiers recovers them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Events;
using WelreLio.Common;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Core.Results;
using WelreLio.Desktop.Commands;
using WelreLio.Model;
using WelreLio.Model.Identifiers;
using Xwt;

namespace WelreLio.Desktop.Search
{
	/// <summary>
	/// Adds result conversion, filter widgets, a delayed hint window and selection tracking on top
	/// of AutocompleteEntry. Most state is reset at the start of each search and rebuilt as result
	/// batches arrive.
	/// </summary>
	public sealed class ContentWordAutocompleteEntry : AutocompleteEntry
	{
		#region Private Constants

		/// <summary>
		/// Passed as the result limit to both the whole-brain search and the search among visible
		/// thoughts, so one query can add up to twice this many rows.
		/// </summary>
		private const int MaxResultCount = 1000;

		#endregion

		#region Private Fields

		/// <summary>
		/// Static, so it is shared by every instance. ShowResults adds a popup when it creates one
		/// and OnPopupDisposed removes it. The list therefore stays in creation order, which is
		/// what lets LastPopup return the newest one.
		/// </summary>
		private static List<WordAutocompletePopup> _openPopups = new List<WordAutocompletePopup>();

		private readonly BrainViewContext _context;

		/// <summary>
		/// Null until ShowResults first creates the popup, and set back to null by OnPopupDisposed,
		/// so every use checks it first.
		/// </summary>
		private WordAutocompletePopup _popup;

		/// <summary>
		/// The filter checkbox handlers keep this flag and _selectedOnly from both being on. When
		/// both are off, _allowedIds is null and no filtering happens.
		/// </summary>
		private bool _nearbyOnly;

		private bool _selectedOnly;

		/// <summary>
		/// Reset when a search starts and raised by each batch, possibly from the worker thread.
		/// UpdateStatus, HasVisibleResults and the auto-select checks read it.
		/// </summary>
		private int _resultCount;

		private int _commandCount;

		private int _settingCount;

		/// <summary>
		/// Null means no filter. Otherwise it holds the ids a row must have to pass ApplyFilter.
		/// SearchAsync rebuilds it before each brain search from the nearby or selected filter.
		/// </summary>
		private HashSet<Guid> _allowedIds;

		/// <summary>
		/// Created only when the popup is first built for a non-command search. While it is
		/// non-null, ShowResults keeps an empty popup open instead of closing it.
		/// </summary>
		private HBox _filterBar;

		private IconButton _menuButton;

		private Label _statusLabel;

		private CheckBox _nearbyCheckBox;

		private CheckBox _selectedCheckBox;

		/// <summary>
		/// Created by ShowHintAsync and destroyed by CloseHint, which every ShowResults call runs
		/// first.
		/// </summary>
		private EntryHintWindow _hintWindow;

		private bool _showsPreview;

		private bool _autoSelectFirst;

		private bool _showStatus;

		private bool _showFilters;

		private bool _showMenuButton;

		private bool _showPromptItem;

		private bool _offerCreation;

		private bool _allowCommands;

		private bool _compactPopup;

		/// <summary>
		/// Extra height added to the popup frame. The property setter also pushes changes to an
		/// already open popup.
		/// </summary>
		private double _popupHeightDifference;

		/// <summary>
		/// These three selections are filled by OnPopupItemSelected and cleared by ClearSelection,
		/// which Accept calls after raising Accepted.
		/// </summary>
		private DesktopCommand _selectedCommand;

		private SettingsIndex.Entry _selectedSetting;

		private ISearchableEntity _selectedEntity;

		/// <summary>
		/// A public field, so any caller can assign or replace the handler chain. Accept raises it
		/// with no arguments and reads the selection state afterward.
		/// </summary>
		public EventHandler Accepted;

		/// <summary>
		/// Used as the neighborhood depth around the active thought when the nearby filter builds
		/// _allowedIds.
		/// </summary>
		private int _nearbyDepth = 3;

		/// <summary>
		/// Each SearchBrainAsync call stores a fresh CancellationTokenSource under a new Guid key
		/// and passes it to the brain search calls.
		/// </summary>
		private readonly Dictionary<Guid, CancellationTokenSource> _searchCancellations = new Dictionary<Guid, CancellationTokenSource>();

		/// <summary>
		/// Ids of thought rows shown for the current search. TrackResults fills it and each new
		/// search clears it. SelectedIdentifiers and GetExceptions read it.
		/// </summary>
		private List<Guid> _thoughtIds = new List<Guid>();

		/// <summary>
		/// Id-to-title cache that TrackResults fills from row titles and overwrites when a newer
		/// title arrives. ClosePopup clears it. GetThoughtName checks it before asking the brain.
		/// </summary>
		private Dictionary<Guid, string> _thoughtNames = new Dictionary<Guid, string>();

		private List<Guid> _linkIds = new List<Guid>();

		/// <summary>
		/// Identifiers picked from the popup. In single-select mode AddSelectedIdentifier keeps at
		/// most one; in multi-select mode it skips duplicate ids.
		/// </summary>
		private List<EntityIdentifier> _selectedIdentifiers = new List<EntityIdentifier>();

		#endregion

		#region Public Constructors

		/// <summary>
		/// Stores the display and behaviour flags and wires the keyboard, modifier and size
		/// handlers. Mode has a private setter, so it cannot change after construction.
		/// </summary>
		public ContentWordAutocompleteEntry(BrainViewContext context, EntryMode mode, bool autoSelectFirst, bool showsPreview, bool showStatus, bool showFilters, bool showMenuButton, bool showPromptItem, bool offerCreation, bool allowCommands, bool compactPopup)
		{
			_context = context;
			Mode = mode;
			_autoSelectFirst = autoSelectFirst;
			_showsPreview = showsPreview;
			_showStatus = showStatus;
			_showFilters = showFilters;
			_showMenuButton = showMenuButton;
			_showPromptItem = showPromptItem;
			_offerCreation = offerCreation;
			_allowCommands = allowCommands;
			_compactPopup = compactPopup;

			// Page keys are consumed only while a popup exists, so otherwise they reach the base
			// entry. Return and keypad Enter always call Accept and are marked handled, even with
			// no popup.
			KeyPressed += (sender, e) =>
			{
				if (e.Key == Key.PageDown && _popup != null)
				{
					_popup.PageDown();
					e.Handled = true;
					return;
				}

				if (e.Key == Key.PageUp && _popup != null)
				{
					_popup.PageUp();
					e.Handled = true;
					return;
				}

				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					Accept();
					e.Handled = true;
				}
			};

			// Keeps the hint on the prompt row, which is row 0, in step with the held modifier
			// keys. It uses the captured constructor argument showPromptItem, and does nothing
			// unless the first popup item is a PromptItem.
			KeyboardMonitor.ModifiersChanged += (sender, e) =>
			{
				if (showPromptItem && _popup != null && _popup.GetItem(0) is PromptItem)
				{
					var promptItem = _popup.GetItem(0) as PromptItem;
					PromptModifier modifier = CommandModifiers.GetPromptModifier();

					if (modifier == PromptModifier.None)
					{
						promptItem.HintText = Localize.Key(DecodeString("ßöûÓËÇäØ·¾¾\u00ADÎ¤\u009C\u0090\u009Dpn]kPOO[", "£\u001B\u0004É"), 0, false);
						return;
					}

					if (modifier == PromptModifier.Alternate)
					{
						promptItem.HintText = Localize.Key(DecodeString("õÈÕÉ¡¡\u0082²\u00AD\u0090\u0080\u0087ÔA{uvj@|RH$&;", "zÉtí¨z"), 0, false);
						return;
					}

					if (modifier == PromptModifier.Shift)
					{
						promptItem.HintText = Localize.Key(DecodeString("¦\u0099eyqqrB]@P7d\u0012*:\u0007\u0019\u00111÷äà", "è\u000BI¸öGçsRª|"), 0, false);
						return;
					}

					if (modifier == PromptModifier.Command)
					{
						// The Command modifier uses a different localization key on macOS than on
						// other platforms.
						promptItem.HintText = Localize.Key(Platform.IsMacOS ? DecodeString("ÁüÁÕÍÝî¦¹¤´«È®\u0086\u009Eb~t[wOAPl+'48)\u0016", "Ñ\rDo") : DecodeString("JEF\\VT\u0011/\"-3\u0012C7\tçèäòÝÍÅßÞ\u008C©¬\u0099\u008E", "¥:\u0080¸V"), 0, false);
						return;
					}

					// Any modifier value not handled above throws, with the modifier's name
					// appended to the message.
					throw new Exception(string.Concat(DecodeString("", "?îÆkÃ_J\u0006\u0013À\"f"), $"{modifier}"));
				}
			};

			SizeChanged += OnSizeChanged;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Returns the newest open popup from any instance, or null when none is open.
		/// </summary>
		public static WordAutocompletePopup LastPopup
		{
			get
			{
				if (_openPopups.Count > 0)
				{
					return _openPopups.Last();
				}

				return null;
			}
		}

		public bool IsNearbyFilterOn => _nearbyOnly;

		public EntryMode Mode { get; private set; }

		public EntryTarget Target { get; set; }

		public bool WidePopup { get; set; }

		/// <summary>
		/// The setter passes only the change to AdjustHeight, so an open popup grows or shrinks by
		/// the delta. For example, going from 10 to 25 adjusts it by 15. New popups get the full
		/// value through GetPopupFrame.
		/// </summary>
		public double PopupHeightDifference
		{
			get => _popupHeightDifference;
			set
			{
				var oldValue = _popupHeightDifference;

				_popupHeightDifference = value;

				if (_popup != null)
				{
					_popup.AdjustHeight(_popupHeightDifference - oldValue);
				}
			}
		}

		public double PopupWidthDifference { get; set; }

		public Guid? SourceThoughtId { get; set; }

		/// <summary>
		/// In single-select mode the getter returns stored identifiers whose ids appear in the
		/// current thought or link results, dropping picks that are no longer listed. In
		/// multi-select mode it reparses the text. The setter replaces the list reference rather
		/// than copying it.
		/// </summary>
		public List<EntityIdentifier> SelectedIdentifiers
		{
			get
			{
				if (!IsMultiSelect)
				{
					return _selectedIdentifiers.Where(identifier => _thoughtIds.Contains(identifier.Id) || _linkIds.Contains(identifier.Id)).ToList();
				}

				return ParseSelectedIdentifiers(out _);
			}
			set
			{
				_selectedIdentifiers = value;
			}
		}

		public DesktopCommand SelectedCommand => _selectedCommand;

		public SettingsIndex.Entry SelectedSetting => _selectedSetting;

		public ISearchableEntity SelectedEntity => _selectedEntity;

		public CalendarEvent SelectedCalendarEvent { get; set; }

		public override bool IsPopupVisible
		{
			get
			{
				if (_popup != null && _popup.Visible)
				{
					return true;
				}

				return false;
			}
		}

		public AutocompleteItem HighlightedItem { get; private set; }

		public AutocompleteItem AcceptedItem { get; private set; }

		/// <summary>
		/// True only while the popup exists, is visible and the current search has counted at least
		/// one row.
		/// </summary>
		public bool HasVisibleResults => _popup != null && _popup.Visible && _resultCount > 0;

		#endregion

		#region Private Properties

		private IBrain CurrentBrain => _context.Brain;

		/// <summary>
		/// Multi-select is tied only to SourceThoughtId being set, not to Mode.
		/// </summary>
		private bool IsMultiSelect => SourceThoughtId.HasValue;

		#endregion

		#region Public Methods

		/// <summary>
		/// For each stored thought identifier, looks up its name and searches the text, wrapped in
		/// a prefix and suffix from DecodeString, for an occurrence with a semicolon on each side,
		/// ignoring spaces. Only the first valid occurrence of each name counts. Non-thought
		/// identifiers, and identifiers whose name cannot be found, are skipped.
		/// </summary>
		public List<EntityIdentifier> ParseSelectedIdentifiers(out string remainingText)
		{
			var identifiers = new List<EntityIdentifier>();
			string text = DecodeString("l", "") + Text + DecodeString("\u0092", "ñ¿{|w\u000C");

			foreach (EntityIdentifier identifier in _selectedIdentifiers)
			{
				if (identifier.Type != EntityDescriptor.EntityType.Thought)
				{
					continue;
				}

				string name = GetThoughtName(identifier.Id);

				if (name == null)
				{
					continue;
				}

				// A hit without a separator on both sides moves start one past it, so a name found
				// inside a longer one is skipped and later occurrences are tried. For example,
				// "Pear" inside ";Pearl;" fails the after-check.
				int start = 0;

				while (start < text.Length)
				{
					int index = text.IndexOf(name, start);

					if (index == -1)
					{
						break;
					}

					bool separatorBefore = false;

					// Walks left over spaces only. Reaching a semicolon accepts; any other
					// character, or the start of the text, rejects.
					for (int i = index - 1; i >= 0; i--)
					{
						if (text[i] == ';')
						{
							separatorBefore = true;
							break;
						}

						if (text[i] != ' ')
						{
							break;
						}
					}

					if (!separatorBefore)
					{
						start = index + 1;
						continue;
					}

					bool separatorAfter = false;

					for (int i = index + name.Length; i < text.Length; i++)
					{
						if (text[i] == ';')
						{
							separatorAfter = true;
							break;
						}

						if (text[i] != ' ')
						{
							break;
						}
					}

					if (!separatorAfter)
					{
						start = index + 1;
						continue;
					}

					identifiers.Add(identifier);
					// Cuts the matched name out so a later identifier with the same name cannot
					// reuse this occurrence. For example, in ";Apple; Pear;" matching "Pear" at
					// index 8 leaves ";Apple; ;".
					text = text.Substring(0, index) + text.Substring(index + name.Length);
					break;
				}
			}

			// The remaining text keeps the separators, spaces and wrapping, with only the matched
			// names removed.
			remainingText = text;

			return identifiers;
		}

		/// <summary>
		/// Returns the cached title when present. Otherwise it asks the brain and returns the
		/// thought's NameForSearch, or null if the lookup fails. Brain results are not written back
		/// to the cache, so later calls for that id query the brain again.
		/// </summary>
		public string GetThoughtName(Guid id)
		{
			if (_thoughtNames.ContainsKey(id))
			{
				return _thoughtNames[id];
			}

			Logger.Debug(Log.Message.Format(string.Concat(DecodeString("´\u0098hdjr=PD\u0012_))*u", ""), $"{id}", DecodeString("k;7@\u0013\u0006\u0001;öãõÌðõÈÕÉ¡¡\u0082²\u00AD\u0090\u0080\u0087®gqd;>IC\\Q(&(v(\u0014K\u0016\u0010òâíáðÚ\u0084\u009F\u0096", "")), Array.Empty<object>()), 226);

			if (((IResult<ThoughtLookup>)((Brain)CurrentBrain).FindThought(id)).Succeeded())
			{
				Thought thought = ((Brain)CurrentBrain).FindThought(id).Thought;

				Logger.Debug(Log.Message.Format(string.Concat(DecodeString("", ""), $"{id}", DecodeString("", ""), thought.NameForSearch), Array.Empty<object>()), 230);

				return thought.NameForSearch;
			}

			Logger.Debug(Log.Message.Format(string.Concat(DecodeString("bDF^!=p;1\n\u0007\u0006\n¡îàä½", "Õ,\u0019\u000Bû\u0095à"), $"{id}", DecodeString("[äèùûûÁ\u0082", "ýbl®B\u0002FW\u0012")), Array.Empty<object>()), 233);

			return null;
		}

		/// <summary>
		/// Leaves SelectedCalendarEvent untouched; OnPopupItemSelected resets that one itself.
		/// </summary>
		public void ClearSelection()
		{
			_selectedCommand = null;
			_selectedSetting = null;
			_selectedEntity = null;
			_selectedIdentifiers.Clear();
		}

		/// <summary>
		/// The code decides what each flag adds, whatever the names say. The first adds tracked
		/// thought ids and the second adds tracked link ids. The third adds both end thoughts of
		/// every link that involves the tracked links. Duplicates are kept.
		/// </summary>
		public List<Guid> GetExceptions(bool shouldConsiderExceptions, bool shouldConsiderExceptedThoughts, bool shouldConsiderLinkInvolvedThoughts)
		{
			var exceptions = new List<Guid>();

			if (shouldConsiderExceptions)
			{
				exceptions.AddRange(_thoughtIds);
			}

			if (shouldConsiderExceptedThoughts)
			{
				exceptions.AddRange(_linkIds);
			}

			if (shouldConsiderLinkInvolvedThoughts)
			{
				foreach (Link link in ((Brain)_context.Brain).GetLinksInvolving(_linkIds).Links)
				{
					exceptions.Add(link.ThoughtIdA);
					exceptions.Add(link.ThoughtIdB);
				}
			}

			return exceptions;
		}

		/// <summary>
		/// Turns search results into popup rows. Results with an entity become link, calendar event
		/// or thought rows with colors and flags. Results without one become command rows when
		/// asCommands is set, typed rows when IsTyped is set, and are dropped otherwise.
		/// </summary>
		public List<AutocompleteRow> ConvertResults(List<SearchResult> results, bool asCommands = false)
		{
			var rows = new List<AutocompleteRow>();

			// Iterates over a copy, so the caller's list can change during the loop without
			// breaking enumeration.
			foreach (SearchResult result in results.ToArray())
			{
				AutocompleteRow row;

				if (result.Entity == null)
				{
					if (asCommands)
					{
						row = new AutocompleteRow(RowOrigin.Search, RowKind.Command, RowGroup.Results, result.Category);
						row.Command = result.Command;
						// A command title is the name alone, or the name, Separator and detail
						// when a detail exists.
						row.Title = string.IsNullOrEmpty(result.Detail) ? result.Name : string.Concat(result.Name, SearchResult.Separator, result.Detail);
						rows.Add(row);
					}
					else if (result.IsTyped)
					{
						// Typed results map to a calendar event row, a link row, or a thought row
						// for every other entity type.
						RowKind kind = result.EntityType == SearchableEntityType.CalendarEvent ? RowKind.CalendarEvent : result.EntityType == SearchableEntityType.Link ? RowKind.Link : RowKind.Thought;

						row = new AutocompleteRow(RowOrigin.Search, kind, RowGroup.Results, result.Category);
						row.SourceId = result.ResultId;
						row.Path = result.Path;
						row.Title = result.Name;
						row.Matches = result.Matches;
						rows.Add(row);
					}

					// Rows without an entity skip the shared tail below, so the source-thought
					// exclusion never applies to them.
					continue;
				}

				if (result.Entity.SearchableEntityType == SearchableEntityType.Link)
				{
					row = new AutocompleteRow(RowOrigin.Search, RowKind.Link, RowGroup.Results, result.Category);
					row.Title = result.Name;
					row.Id = result.Entity.Id;

					var link = (Link)result.Entity;

					if (link.Color.HasValue)
					{
						row.LinkColor = DesktopHelpers.ToXwtColor(link.Color.Value);
					}
				}
				else if (result.Entity.SearchableEntityType == SearchableEntityType.CalendarEvent)
				{
					var calendarEvent = (CalendarEvent)result.Entity;

					row = new AutocompleteRow(RowOrigin.Search, RowKind.CalendarEvent, RowGroup.Results, result.Category);
					row.Title = result.Name;

					if (calendarEvent.SourceId.HasValue)
					{
						// Events tied to a source show the source's name: it follows the event
						// name after Separator, or stands alone when the event name is empty.
						string sourceName = ((Brain)CurrentBrain).GetName(new EntityIdentifier(calendarEvent.SourceId.Value, calendarEvent.SourceType, IdentifierFlags.All)).Item;

						if (row.Title.Length > 0)
						{
							row.Title = string.Concat(row.Title, SearchResult.Separator, sourceName);
						}
						else
						{
							row.Title = sourceName;
						}
					}

					row.Id = result.Entity.Id;
					// Events without their own color get the palette default, so every event row
					// has an event color.
					row.EventColor = calendarEvent.Color.HasValue ? DesktopHelpers.ToXwtColor(calendarEvent.Color.Value) : Palette.DefaultEventColor;
				}
				else
				{
					row = new AutocompleteRow(RowOrigin.Search, RowKind.Thought, RowGroup.Results, result.Category);
					row.Title = result.Name;

					var thought = (Thought)result.Entity;

					if (thought != null)
					{
						row.Id = thought.Id;

						((IRepository<Thought>)((Brain)AppState.ActiveBrain).Storage.Thoughts).Refresh(thought);

						if (thought.ForegroundColor.HasValue)
						{
							row.ForegroundColor = DesktopHelpers.ToXwtColor(thought.ForegroundColor.Value);
						}

						if (thought.BackgroundColor.HasValue)
						{
							row.BackgroundColor = DesktopHelpers.ToXwtColor(thought.BackgroundColor.Value);
						}

						row.IsPrivate = thought.Access.IsPrivate;

						if (thought.ForgottenDateTime.HasValue)
						{
							row.IsForgotten = true;
						}

						row.ThoughtKind = thought.Kind;
					}
					else
					{
						row.Id = result.ResultId;
					}
				}

				// In quick mode with a source thought, the source itself is left out so it cannot
				// be picked as its own target.
				if (SourceThoughtId.HasValue && Mode == EntryMode.Quick && row.Id == SourceThoughtId.Value)
				{
					continue;
				}

				row.Matches = result.Matches;
				rows.Add(row);
			}

			return rows;
		}

		/// <summary>
		/// Builds one setting row per entry. Its title joins the localized section, group and
		/// setting name with two fixed separators. A section not listed below leaves sectionKey
		/// null, which the concatenation treats as empty.
		/// </summary>
		public List<AutocompleteRow> ConvertSettings(List<SettingsIndex.Entry> settings, bool asCommands = false)
		{
			var rows = new List<AutocompleteRow>();

			foreach (SettingsIndex.Entry setting in settings.ToArray())
			{
				var row = new AutocompleteRow(RowOrigin.Search, RowKind.Setting, RowGroup.Results, ResultCategory.Setting);

				string sectionKey = null;

				switch (setting.Section)
				{
					case SettingsSection.General:
						sectionKey = DecodeString("", "");
						break;
					case SettingsSection.Appearance:
						sectionKey = DecodeString("ÞÆÂÐÎÖ©¿", "^\u0082\u001A¡%yec");
						break;
					case SettingsSection.Editor:
						sectionKey = DecodeString("", "×m¦ÀÊ\u009C\u007FöÛ");
						break;
					case SettingsSection.Notes:
						sectionKey = DecodeString("ÎéêøÎÉÝÒ", "ULÔ\u000F\u0088ý¡");
						break;
					case SettingsSection.Sync:
						sectionKey = DecodeString("", "Ëå«m)\\àkNø");
						break;
					case SettingsSection.Advanced:
						sectionKey = DecodeString("¸}|vhHEJXI%'", "X\u008F~\u0097!Û\u00A0");
						break;
				}

				string sectionTitle = Localize.Key(DecodeString("\u00137\u0004\0\u001C\u001D¯ØýóûÁÙ××£¢½û", "\u001B\u001B<ä¬Qæ¯xê;") + sectionKey, 0, false);

				row.Title = sectionTitle
					+ DecodeString("©®·", "\u008DØ<æ²¼\u000F Jqìó")
					+ Localize.Key(DecodeString("\u007F+(<89K<\u0001\u001FçíýóóÇÎÁ\u0097", "{p¾\u0090õ2\r") + setting.Group, 0, false)
					+ DecodeString("6#\u0004", "O\u009A]Î")
					+ Localize.Key(DecodeString("", "") + setting.Name, 0, false);
				row.Setting = setting;

				rows.Add(row);
			}

			return rows;
		}

		/// <summary>
		/// Shows the selected-only checkbox only while the brain has selected thoughts. If it
		/// becomes hidden while that filter is on, the filter is turned off, which also reruns the
		/// search through SetFilters.
		/// </summary>
		public void RefreshCheckBoxes()
		{
			if (_selectedCheckBox != null)
			{
				_selectedCheckBox.Visible = ((Brain)CurrentBrain).SelectedThoughtIds.Count > 0;

				if (!_selectedCheckBox.Visible && _selectedOnly)
				{
					SetFilters(_nearbyOnly, false);
				}
			}
		}

		/// <summary>
		/// Flips only the checkbox state and relies on its Toggled handler to call SetFilters. The
		/// checkbox exists only after a popup with filters has been built; before that this throws
		/// NullReferenceException.
		/// </summary>
		public void ToggleNearbyFilter()
		{
			_nearbyCheckBox.State = _nearbyOnly ? CheckBoxState.Off : CheckBoxState.On;
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Returning null tells the base entry not to search. Text that parses as a Guid is treated
		/// as a jump: an existing thought, or failing that a link, is activated, the entry is
		/// cleared and no search runs. An unknown Guid is recorded in history and then searched as
		/// plain text.
		/// </summary>
		protected override string ValueForSearch(string entryText)
		{
			if (IsMultiSelect)
			{
				// In multi-select mode only the fragment after the last semicolon is searched. For
				// example, "Apple; Pe" searches " Pe".
				int semicolonIndex = entryText.LastIndexOf(';');

				if (semicolonIndex != -1)
				{
					entryText = entryText.Substring(semicolonIndex + 1);
				}
			}

			if (entryText == "")
			{
				// In multi-select mode, an empty fragment right after a semicolon keeps the popup
				// open so earlier picks stay visible.
				if (!IsMultiSelect)
				{
					ClosePopup();
					CloseHint();
				}

				return null;
			}

			if (Guid.TryParse(entryText, out Guid id))
			{
				EntityIdentifier match = null;
				var thoughtIdentifier = new EntityIdentifier(id, EntityDescriptor.EntityType.Thought, IdentifierFlags.All);
				var linkIdentifier = new EntityIdentifier(id, EntityDescriptor.EntityType.Link, IdentifierFlags.All);

				if (((Brain)_context.Brain).Contains(thoughtIdentifier))
				{
					match = thoughtIdentifier;
				}
				else if (((Brain)_context.Brain).Contains(linkIdentifier))
				{
					match = linkIdentifier;
				}

				if (match != null)
				{
					try
					{
						((Brain)_context.Brain).Activate(match);

						DesktopServices.History.Add(HistoryEntry.Create(Localize.Key(DecodeString("\u0082½¾\u0094\u008E\u009C©fydtk\u0008lWO+?1#;\u0001.\n3å", "\u008E=\u0014ñ*:ù§"), 0, false), ((Brain)_context.Brain).Id, HistoryEntryKind.Search, HistorySeverity.Info));
					}
					catch (EntityNotFoundException)
					{
						DesktopServices.History.Add(HistoryEntry.Create(Localize.Key(DecodeString("=\u0010\u001DñéùÊúÕØØÏì\u0099¢¾¨\u0084\u0098\u0096®jfepvQ_{S%,*8", "çs3ßãs¯Õ"), 0, false), ((Brain)_context.Brain).Id, HistoryEntryKind.Search, HistorySeverity.Info));
					}

					ClearText();

					return null;
				}

				DesktopServices.History.Add(HistoryEntry.Create(Localize.Key(DecodeString("î¡ª\u00A0º\u0088µ\u008B\u0086\u0089h\u007F<PDiAAz,??<", "²P5\u0085\u0081ç"), 0, false), ((Brain)_context.Brain).Id, HistoryEntryKind.Search, HistorySeverity.Info));
			}

			return entryText;
		}

		protected override void OnSearchCleared()
		{
			ClosePopup();
			CloseHint();
		}

		/// <summary>
		/// Besides zeroing the counters and id lists, disposes the popup. Its Disposed handler then
		/// clears _popup and removes it from the shared list.
		/// </summary>
		protected override void ResetResults()
		{
			_resultCount = 0;
			_commandCount = 0;
			_settingCount = 0;
			_thoughtIds.Clear();
			_linkIds.Clear();
			_popup?.Dispose();
		}

		/// <summary>
		/// Resets per-search state and starts the delayed hint without awaiting it. It then takes
		/// the command path or the brain-search path. Exceptions from the brain search are logged;
		/// anything else is reported through ReportException.
		/// </summary>
		protected override async Task SearchAsync(SearchQuery query)
		{
			List<AutocompleteRow> commandRows;
			List<AutocompleteRow> settingRows;

			try
			{
				_resultCount = 0;
				_commandCount = 0;
				_settingCount = 0;
				_thoughtIds.Clear();
				_linkIds.Clear();

				_ = ShowHintAsync(query);

				var rows = new List<AutocompleteRow>();
				var commands = new List<AutocompleteRow>();
				var settings = new List<AutocompleteRow>();

				if (_allowCommands && query.IsCommand)
				{
					commandRows = new List<AutocompleteRow>();
					settingRows = new List<AutocompleteRow>();

					// The command and setting lookup and conversion run on a worker thread.
					// Failures are only logged and leave the row lists empty or partial, so the
					// popup still opens with headers and zero counts.
					await Task.Run(() =>
					{
						try
						{
							List<SearchResult> commandResults = DesktopActions.FindCommands(query.Text);
							List<SettingsIndex.Entry> settingResults = SettingsIndex.Find(query.Text);

							try
							{
								List<AutocompleteRow> convertedCommands = ConvertResults(commandResults, true);
								List<AutocompleteRow> convertedSettings = ConvertSettings(settingResults, true);

								commandRows.AddRange(convertedCommands);
								settingRows.AddRange(convertedSettings);
							}
							catch (Exception exception)
							{
								Logger.Error(Log.Message.Format(DecodeString("Oi{zVY]T,i#2?\u0017\u000F\u001B\u0013ïï¯õòÉÆÓ×¤´î´²\u0087Ê\u0081\u008AeakgyMITK\u0005fj/k\u001FN", "nê¾ñã\u001A»_"), new object[] { exception }), 438);
							}
						}
						catch (Exception exception)
						{
							string details = exception == null ? null : exception.ToString();

							Logger.Error(Log.Message.Format(DecodeString("qC!, #7\n\u0002S\u0013ï¨øþôÈÎ\u0092Ý¯®\u00A0²ü\u0080\u0085\u009C\u0095aijf<BDU\u0018O4(2>\u0010\u000C\u001E\u0014\u001Bö¬àÿÀÚÌÞ\u0087ä", ")`\u001E\u008C!ÒèEp") + details, Array.Empty<object>()), 441);
						}
					});

					commands = commandRows;
					settings = settingRows;

					_commandCount = commands.Count;
					_settingCount = settings.Count;
					// The status line counts commands and settings together, not including the two
					// header rows.
					_resultCount = _commandCount + _settingCount;

					var commandHeader = new AutocompleteRow(RowOrigin.Search, RowKind.Header, RowGroup.Header, ResultCategory.None);
					var settingHeader = new AutocompleteRow(RowOrigin.Search, RowKind.Header, RowGroup.Header, ResultCategory.None);

					if (_commandCount == 1)
					{
						commandHeader.Text = Localize.Key(DecodeString("", "1÷{Kè\u0084"), 0, false);
					}
					else
					{
						commandHeader.Text = Localize.Key(DecodeString("n!* :\u00085\u000B\u0006\tïþ¿ÛðËÀÕÕ¦\u0084±£½\u008D\u0089\u0080", ""), new string[] { _commandCount.ToString(DecodeString("%b", "%§E9ü")) });
					}

					if (_settingCount == 1)
					{
						settingHeader.Text = Localize.Key(DecodeString("ÇþÃÛÓßì\u00A0¿¦¶\u0095Æ\u00A0\u0098\u0098U~v|DZJX^!\u00063-\u0003\u000F", ""), 0, false);
					}
					else
					{
						settingHeader.Text = Localize.Key(DecodeString("§\u009EbxrpMC^AW6g\0%;\u0003\t\u0001\u001FïëêÛüÐÈÚÜ³", "·'SÂ\u00AD(1?"), new string[] { _settingCount.ToString(DecodeString("Ã\u0084", "ëa\u0008XüiO\u001E")) });
					}

					// The final order is command header, commands, setting header, settings.
					// Insert at 0 on the empty list just adds the first row.
					rows.Insert(0, commandHeader);
					rows.AddRange(commands);
					rows.Add(settingHeader);
					rows.AddRange(settings);

					// Passing true stops ShowResults from building a filter bar when this call
					// creates the popup.
					ShowResults(rows, true);

					UpdateStatus(SearchStatus.Idle);

					if (_resultCount > 0 && _autoSelectFirst && _popup != null)
					{
						_popup.SelectFirst();
					}

					return;
				}

				// The nearby filter wins if both flags are somehow set. It allows the neighborhood
				// of the active thought up to _nearbyDepth; the selected filter allows only
				// currently selected thought ids.
				if (_nearbyOnly)
				{
					_allowedIds = ((Brain)CurrentBrain).GetNeighborhood(((Entity)((Brain)CurrentBrain).ActiveThought).Id, true, false, false, false, true, true, true, _nearbyDepth);
				}
				else if (_selectedOnly)
				{
					_allowedIds = new HashSet<Guid>();
					_allowedIds.UnionWith(((Brain)CurrentBrain).SelectedThoughtIds);
				}
				else
				{
					_allowedIds = null;
				}

				bool canCreate = NameRules.IsValidName(query.Text, false);
				bool headerShown = false;

				// When creation is offered and the text is a valid name, a create row is shown
				// before the search runs. headerShown then makes later batches append instead of
				// replacing it.
				if (_offerCreation & canCreate)
				{
					var createRow = new AutocompleteRow(RowOrigin.Search, RowKind.Action, RowGroup.Create, ResultCategory.None);
					createRow.Text = Localize.Key(DecodeString("", "}q2©W"), new string[] { query.Text });

					rows.Insert(0, createRow);

					ShowResults(rows, false);

					headerShown = true;
				}

				try
				{
					await SearchBrainAsync(query, headerShown);

					return;
				}
				catch (Exception exception)
				{
					string details = exception == null ? null : exception.ToString();

					Logger.Error(Log.Message.Format(DecodeString("", "") + query.RawText + DecodeString("ÂÝÎ", "HÞû½") + details, Array.Empty<object>()), 499);

					return;
				}
			}
			catch (Exception exception)
			{
				DesktopHelpers.ReportException(DecodeString("", "ZægðÛ×\u0084½M¯ózµ"), exception, false);
			}
		}

		#endregion

		#region Private Methods

		private static string DecodeString(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}

			return new string(chars);
		}

		private void AddSelectedIdentifier(EntityIdentifier identifier)
		{
			if (!IsMultiSelect)
			{
				ClearSelection();
			}

			if (!_selectedIdentifiers.Any(existing => existing.Id == identifier.Id))
			{
				_selectedIdentifiers.Add(identifier);
			}
		}

		private void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (_popup != null && _popup.Visible)
			{
				_popup.AdjustHeight(e.NewHeight - ScreenBounds.Height);
			}
		}

		private void Accept()
		{
			if (HighlightedItem is PromptItem)
			{
				AcceptedItem = HighlightedItem;
			}
			else
			{
				AcceptedItem = null;
			}

			if (AcceptedItem != null)
			{
				ClearSelection();
			}

			Accepted?.Invoke(this, EventArgs.Empty);

			ClearSelection();
		}

		private List<AutocompleteRow> ApplyFilter(List<AutocompleteRow> rows)
		{
			if (_allowedIds == null)
			{
				return rows;
			}

			var filteredRows = new List<AutocompleteRow>();

			foreach (AutocompleteRow row in rows)
			{
				if (_allowedIds.Contains(row.Id))
				{
					filteredRows.Add(row);
				}
			}

			return filteredRows;
		}

		private void TrackResults(List<AutocompleteRow> rows)
		{
			foreach (AutocompleteRow row in rows)
			{
				if (row.Kind == RowKind.Thought)
				{
					_thoughtIds.Add(row.Id);

					if (!_thoughtNames.ContainsKey(row.Id))
					{
						_thoughtNames.Add(row.Id, row.Title);
					}
					else
					{
						_thoughtNames[row.Id] = row.Title;
					}
				}
				else if (row.Kind == RowKind.Link)
				{
					_linkIds.Add(row.Id);
				}
			}
		}

		/// <summary>
		/// Runs two passes over the brain. First a whole-brain search; then, in full mode, a search
		/// limited to visible thoughts other than the active one. Each pass can deliver several
		/// batches through its callback. The finally block makes sure something is shown, resets
		/// the status and clears PendingAccept.
		/// </summary>
		private async Task SearchBrainAsync(SearchQuery query, bool headerShown)
		{
			var stopwatch = new Stopwatch();
			stopwatch.Start();

			string text = query.Text;
			// Quick mode searches names only; full mode searches everything, which produces the
			// content categories handled below.
			SearchScope scope = Mode == EntryMode.Quick ? SearchScope.Names : SearchScope.Everything;

			Guid searchKey = Guid.NewGuid();
			var cancellationTokenSource = new CancellationTokenSource();
			_searchCancellations.TryAdd(searchKey, cancellationTokenSource);

			// This return happens before the try, so the finally block's empty-result display,
			// status reset and PendingAccept clearing do not run for an already cancelled query.
			if (query.IsCancelled)
			{
				return;
			}

			try
			{
				// The prompt row is shown only when nothing else, such as a create row, has been
				// displayed yet.
				if (_showPromptItem && !headerShown)
				{
					var promptRow = new AutocompleteRow(RowOrigin.Search, RowKind.Action, RowGroup.Prompt, ResultCategory.None);
					promptRow.Text = Localize.Key(Platform.IsMacOS ? DecodeString("ø×Ø²¤¦\u0087¹\u0090\u009F\u009D\u008C.D|p}WOrPV*)\u00032\u000C\r\u001F\0\r", "Íì\u000Bå\u0085ø\u0018öRñ\\ :ø") : DecodeString("uHUI!!\u00022-\u0010\0\u0007TÂúê÷éÁèÚÐ¬£\u0083´¿¬¹", ""), 0, false);

					var promptRows = new List<AutocompleteRow>() { promptRow };

					ShowResults(promptRows, false);

					headerShown = true;
				}

				UpdateStatus(SearchStatus.Searching);

				try
				{
					// The callback runs off the UI thread. Counters and tracking lists are updated
					// there, while popup changes are posted with InvokeAsync. The header flags
					// live outside the callback, so each section header is added at most once per
					// pass.
					await Task.Run(async () =>
					{
						bool thoughtHeaderAdded = false;
						bool contentHeaderAdded = false;

						await ((Brain)CurrentBrain).SearchAsync(text, MaxResultCount, scope, results =>
						{
							if (query.IsCancelled)
							{
								return;
							}

							results = ((Brain)CurrentBrain).FilterResults(results);

							// Name hits and content hits are split so each gets its own section;
							// categories outside both lists are dropped.
							List<SearchResult> nameMatches = results.Where(result => result.Category == ResultCategory.ThoughtName).ToList();
							List<SearchResult> contentMatches = results.Where(result => result.Category == ResultCategory.NoteContent || result.Category == ResultCategory.AttachmentName || result.Category == ResultCategory.AttachmentContent).ToList();

							if (nameMatches.Count > 0)
							{
								List<AutocompleteRow> nameRows = ApplyFilter(CreateRows(query, nameMatches, stopwatch));

								_resultCount += nameRows.Count;

								TrackResults(nameRows);

								// Only full mode gets a header over name matches; quick mode shows
								// them unheaded.
								if (Mode == EntryMode.Full && nameRows.Count > 0 && !thoughtHeaderAdded)
								{
									var header = new AutocompleteRow(RowOrigin.Search, RowKind.Header, RowGroup.Header, ResultCategory.None);
									header.Text = Localize.Key(DecodeString("ÎÁÊÀÚ¨\u0095«¦©\u008F\u009Eß¬hh{rtWYpV[\n$:0\u0011", ""), 0, false);

									nameRows.Insert(0, header);

									thoughtHeaderAdded = true;
								}

								// The first batch to reach the UI replaces the popup contents.
								// Later batches are inserted at the index returned by
								// IndexOfHeader, or -1 when there is no popup.
								InvokeAsync(() =>
								{
									if (!headerShown)
									{
										ShowResults(nameRows, false);

										headerShown = true;
									}
									else
									{
										int headerIndex = _popup?.IndexOfHeader(Localize.Key(DecodeString("\u009Aµ¶¬\u0086\u0084¡\u009Fq||c0kCG_2\t;\"<\u0007\u0003\u001F\u001CîóýÔòÇïÇÝÑ²¾", "\u000E\u001AÆÚO"), 0, false)) ?? -1;

										AppendResults(nameRows, headerIndex);
									}

									// Auto-selection moves back to the first row on each batch
									// only until the user has picked something themselves.
									if (_resultCount > 0 && _autoSelectFirst && _popup != null && !_popup.HasUserSelection)
									{
										_popup.SelectFirst();
										_popup.ScrollToTop();
									}

									UpdateStatus(SearchStatus.Results);
								});
							}

							// Quick mode stops after name matches, so content rows and the
							// visible-thought pass appear only in full mode.
							if (query.IsCancelled || Mode != EntryMode.Full)
							{
								return;
							}

							if (contentMatches.Count > 0)
							{
								List<AutocompleteRow> contentRows = ApplyFilter(CreateRows(query, contentMatches, stopwatch));

								_resultCount += contentRows.Count;

								TrackResults(contentRows);

								if (contentRows.Count > 0 && !contentHeaderAdded)
								{
									var header = new AutocompleteRow(RowOrigin.Search, RowKind.Header, RowGroup.Header, ResultCategory.None);
									header.Text = Localize.Key(DecodeString("", "f39Ö\u009F=+2ó/Úiù"), 0, false);

									contentRows.Insert(0, header);

									contentHeaderAdded = true;
								}

								InvokeAsync(() =>
								{
									AppendResults(contentRows, -1);

									if (_resultCount > 0 && _autoSelectFirst && _popup != null && !_popup.HasUserSelection)
									{
										_popup.SelectFirst();
										_popup.ScrollToTop();
									}

									UpdateStatus(SearchStatus.ContentResults);
								});
							}
						}, cancellationTokenSource);

						Logger.Info(Log.Message.Format(string.Concat(DecodeString("i'=%%0\u000C\u0002\u0014Zçúàû½ÇÞÀË¥©ºõ¾\u0091\u008B\u0098\u0096 tktn@B\u0011QQf", ""), $"{stopwatch.ElapsedMilliseconds}", DecodeString("P\u001A\r«", "eR\u008B-·77x ")), Array.Empty<object>()), 671);
					});
				}
				catch (Exception exception)
				{
					Logger.Error(Log.Message.Format(string.Concat(DecodeString("ÈÊÎÊÉ¥¤º°¸Ã\u008F\u0083\u008Aou.btJFT\u0018O#?24\u0010\u0004\u0019\u0019\u0019¥ïæèÓÍÁÂ\u009D¦¹³°\u008EÇ\u009D\u0090\u009Dvhz9FH\\\u0015M6/#!\u007FD", "âe\tL&"), text, DecodeString("", "\u000E®\u001Aã"), $"{exception}"), Array.Empty<object>()), 676);
				}

				Logger.Info(Log.Message.Format(string.Concat(new string[] { DecodeString("Soc~pT@Q_b\u001A56,\u0006\u0004S\u0013ï¨ìãïÖÎÜÍà¥¼´µ\u008DÊ\u0097\u0097r',", "÷û¯_*F\u000FDLó"), text, DecodeString("\\¥åýº", ""), $"{stopwatch.ElapsedMilliseconds}", DecodeString("", "\u008CÉ£Üû¾"), $"{_resultCount}", DecodeString("", "¾î¦\u0083\"-Ãñ\u0010\u0081.<0") }), Array.Empty<object>()), 679);

				if (query.IsCancelled || Mode != EntryMode.Full)
				{
					return;
				}

				// The second pass searches only thoughts visible in the current view, with the
				// active thought taken out of the list.
				List<VisibleThought> visibleThoughts = DesktopServices.Plex.GetVisibleThoughts(((Brain)CurrentBrain).View.State, true, true, false);

				List<Guid> visibleIds = visibleThoughts
					.Select(visibleThought => visibleThought.ThoughtId)
					.Where(id => id != ((Brain)CurrentBrain).ActiveThoughtId)
					.ToList();

				visibleIds.Remove(((Brain)CurrentBrain).ActiveThoughtId);

				try
				{
					await Task.Run(async () =>
					{
						bool thoughtHeaderAdded = false;
						bool contentHeaderAdded = false;

						await ((Brain)CurrentBrain).SearchAmongAsync(text, MaxResultCount, visibleIds, scope, results =>
						{
							if (query.IsCancelled)
							{
								return;
							}

							results = ((Brain)CurrentBrain).FilterResults(results);

							List<SearchResult> nameMatches = results.Where(result => result.Category == ResultCategory.ThoughtName).ToList();
							List<SearchResult> contentMatches = results.Where(result => result.Category == ResultCategory.NoteContent || result.Category == ResultCategory.AttachmentName || result.Category == ResultCategory.AttachmentContent).ToList();

							if (nameMatches.Count > 0)
							{
								List<AutocompleteRow> nameRows = ApplyFilter(CreateRows(query, nameMatches, stopwatch));

								_resultCount += nameRows.Count;

								TrackResults(nameRows);

								// Unlike the first pass, this header is added without a mode
								// check, since this pass runs only in full mode.
								if (nameRows.Count > 0 && !thoughtHeaderAdded)
								{
									var header = new AutocompleteRow(RowOrigin.Search, RowKind.Header, RowGroup.Header, ResultCategory.None);
									header.Text = Localize.Key(DecodeString("", "ópö\u0095Çö±fü°½G\u008Cí"), 0, false);

									nameRows.Insert(0, header);

									thoughtHeaderAdded = true;
								}

								InvokeAsync(() =>
								{
									if (!headerShown)
									{
										ShowResults(nameRows, false);

										headerShown = true;
									}
									else
									{
										int headerIndex = _popup?.IndexOfHeader(Localize.Key(DecodeString("ðÏÐÊÜ®\u009F±¨\u0097\u0085\u0084Ù»~yqiLH\\yQ1) \u001B\u0015\u001C\u000E\u0015\u0015éîüíÓæÀÑùµ¯¿¬¬", "W\u0098Ïã{"), 0, false)) ?? -1;

										AppendResults(nameRows, headerIndex);
									}

									if (_resultCount > 0 && _autoSelectFirst && _popup != null && !_popup.HasUserSelection)
									{
										_popup.SelectFirst();
										_popup.ScrollToTop();
									}

									UpdateStatus(SearchStatus.Results);
								});
							}

							if (query.IsCancelled)
							{
								return;
							}

							if (contentMatches.Count > 0)
							{
								List<AutocompleteRow> contentRows = ApplyFilter(CreateRows(query, contentMatches, stopwatch));

								_resultCount += contentRows.Count;

								TrackResults(contentRows);

								if (contentRows.Count > 0 && !contentHeaderAdded)
								{
									var header = new AutocompleteRow(RowOrigin.Search, RowKind.Header, RowGroup.Header, ResultCategory.None);
									header.Text = Localize.Key(DecodeString("", ""), 0, false);

									contentRows.Insert(0, header);

									contentHeaderAdded = true;
								}

								InvokeAsync(() =>
								{
									// Content rows from this pass are appended at index -1.
									AppendResults(contentRows, -1);

									if (_resultCount > 0 && _autoSelectFirst && _popup != null && !_popup.HasUserSelection)
									{
										_popup.SelectFirst();
										_popup.ScrollToTop();
									}

									UpdateStatus(SearchStatus.ContentResults);
								});
							}
						}, cancellationTokenSource);
					});
				}
				catch (Exception exception)
				{
					Logger.Error(Log.Message.Format(string.Concat(DecodeString("", ""), text, DecodeString("_ª«×áÃÂÞÁÕ¬¤ëø", "s\u0095\u000Efóñ0Y\u001E«\nÉç"), $"{exception}"), Array.Empty<object>()), 774);
				}

				Logger.Info(Log.Message.Format(string.Concat(new string[] { DecodeString("", "YÌ©þä.Ó8I\u0083´\u0004"), text, DecodeString("?\u0004B\\\u0019", "ú=X\u008C±F¦\u008FÆèV\"U"), $"{stopwatch.ElapsedMilliseconds}", DecodeString("´öÑ\u0089ÇÞÊ\u00ADì", ""), $"{_resultCount}", DecodeString("", "w¿õÂÒ&klíó,") }), Array.Empty<object>()), 777);
			}
			finally
			{
				// If no batch, prompt or create row was displayed, an empty list is shown.
				// ShowResults keeps the popup open only when a filter bar exists, and closes it
				// otherwise.
				if (!headerShown)
				{
					ShowResults(new List<AutocompleteRow>(), false);
				}

				UpdateStatus(SearchStatus.Idle);

				PendingAccept = false;
			}
		}

		/// <summary>
		/// Resolves the raw results and marks the query as having results, which stops the pending
		/// hint from appearing. On cancellation it returns no rows. Otherwise it loads the entities
		/// before conversion so ConvertResults can read their properties.
		/// </summary>
		private List<AutocompleteRow> CreateRows(SearchQuery query, List<SearchResult> results, Stopwatch stopwatch)
		{
			var rows = new List<AutocompleteRow>();

			List<SearchResult> resolvedResults = ((Brain)CurrentBrain).ResolveResults(results, false);

			Logger.Info(Log.Message.Format(DecodeString("", ""), new object[] { query.RawText, stopwatch.ElapsedMilliseconds }), 797);

			query.HasResults = true;

			if (query.IsCancelled)
			{
				Logger.Info(Log.Message.Format(DecodeString("Ac@\u007F@ZL^\u001Dc0b$GG\r\u0014\u0012àïýôúÂ\u008DÕÝ¶¬¢÷¥Ô\u0091Ó\u009Bv) ", "\u0011\u008E\"Cê\u000B/{qRFó"), new object[] { query.RawText, stopwatch.ElapsedMilliseconds }), 800);

				return rows;
			}

			((Brain)CurrentBrain).LoadEntities(resolvedResults);

			Logger.Info(Log.Message.Format(DecodeString("", ""), new object[] { query.RawText, stopwatch.ElapsedMilliseconds }), 805);

			rows.AddRange(ConvertResults(resolvedResults, false));

			Logger.Info(Log.Message.Format(DecodeString("", "~^C/ÄSï§»\u009Bß\u008A"), new object[] { query.RawText, stopwatch.ElapsedMilliseconds }), 808);

			return rows;
		}

		/// <summary>
		/// Closes the hint, and closes the popup when this entry is not in a visible window. The
		/// popup and its filter bar are created only on the first call. A popup first built for
		/// command results therefore never gets a filter bar.
		/// </summary>
		private void ShowResults(List<AutocompleteRow> rows, bool isCommandResults)
		{
			CloseHint();

			if (!WidgetHelper.IsInVisibleWindow(this))
			{
				ClosePopup();

				return;
			}

			if (_popup == null)
			{
				Widget filterBar = null;

				if (_showMenuButton || _showFilters || _showStatus)
				{
					if (!isCommandResults)
					{
						// Creating the bar here also sets _filterBar, which later decides whether
						// an empty result set closes the popup.
						_filterBar = new HBox()
						{
							Spacing = 5d,
							MinHeight = 24d,
							BackgroundColor = Platform.IsDarkMode ? Palette.DarkBarBackground : Palette.LightBarBackground,
						};

						if (_showMenuButton)
						{
							_menuButton = new IconButton(DecodeString("rEQy0(99p!\t\0\u0011õçÿ¸ÔÉÊÕÜ³é\u008Dº±\u008E\u008B\u009F\u009CBrzasM\u0004P[K/\":(L\u0019\u001E\u0010", ",3\r¹2éÏ²\u001D\u0090"), (string)null)
							{
								MinWidth = 24d,
								MinHeight = 24d,
								IsFlat = true,
							};

							_menuButton.Pressed += (sender, e) =>
							{
								Menu menu = DesktopActions.CreateSearchMenu(_menuButton);

								// On macOS the button is marked as showing its menu until that
								// menu closes.
								if (Platform.IsMacOS)
								{
									_menuButton.IsMenuShown = true;

									menu.Closed += (menuSender, menuArgs) =>
									{
										_menuButton.IsMenuShown = false;
									};
								}
							};

							_filterBar.PackEnd(_menuButton);
						}

						if (_showStatus)
						{
							_statusLabel = new ThemedLabel() { MarginLeft = 2d };

							_filterBar.PackStart(_statusLabel);
						}

						if (_showFilters)
						{
							_selectedCheckBox = new FilterCheckBox(Localize.Key(DecodeString("", "ÛöZ\u001DöµRltu\u009E"), 0, false))
							{
								TooltipText = Localize.Key(DecodeString("ñÌÑÅÝ\u00AD\u009E¶©\u0094\u0084\u009BØ®``vyUA@Xr*'+", "h=å\u0017}xyI8,-"), 1, false),
								State = _selectedOnly ? CheckBoxState.On : CheckBoxState.Off,
								CanGetFocus = false,
							};

							// Turning on the selected filter turns off the nearby filter, and vice
							// versa below. For example, with nearby on, checking selected calls
							// SetFilters(false, true).
							_selectedCheckBox.Toggled += (sender, e) =>
							{
								bool isOn = _selectedCheckBox.State == CheckBoxState.On;

								SetFilters(_nearbyOnly && !isOn, isOn);
							};

							_nearbyCheckBox = new FilterCheckBox(Localize.Key(DecodeString("Sbog\u007FKxTKJ*9z\u0018\n\0\u001C\u0013\täþ÷ÕÏÄÖ", "\"ä9¿µV8"), 0, false))
							{
								TooltipText = Localize.Key(DecodeString("@\u007F@ZL^o!8'5\u0014I-\u001D\u0015ïîæùíÂâÚ×»", ""), 1, false),
								State = _nearbyOnly ? CheckBoxState.On : CheckBoxState.Off,
								CanGetFocus = false,
							};

							_nearbyCheckBox.Toggled += (sender, e) =>
							{
								bool isOn = _nearbyCheckBox.State == CheckBoxState.On;

								SetFilters(isOn, _selectedOnly && !isOn);
							};

							var vBox = new VBox()
							{
								ExpandVertical = false,
								VerticalPlacement = WidgetPlacement.Center,
							};

							vBox.PackStart(_nearbyCheckBox);
							_filterBar.PackEnd(vBox);

							vBox = new VBox()
							{
								ExpandVertical = false,
								VerticalPlacement = WidgetPlacement.Center,
							};

							vBox.PackStart(_selectedCheckBox);
							_filterBar.PackEnd(vBox);
						}

						filterBar = _filterBar;
					}
				}

				Rectangle frame = GetPopupFrame();

				// Full mode is passed as the popup's last argument.
				_popup = new WordAutocompletePopup(this, _context.MainWindow, _compactPopup, frame, ParentWindow, CurrentBrain, filterBar, Mode == EntryMode.Full);
				_popup.Owner = this;
				_popup.ItemSelected += OnPopupItemSelected;
				_popup.Disposed += OnPopupDisposed;
				_popup.ShowsPreview = _showsPreview;

				_openPopups.Add(_popup);
			}

			// With a filter bar, an empty popup stays open so the filters remain reachable.
			if (rows.Count == 0 && _filterBar == null)
			{
				ClosePopup();

				return;
			}

			// Runs before the rows are set, so a selected-only filter that no longer applies is
			// dropped first.
			RefreshCheckBoxes();

			// SetRows reports whether keyboard focus should return to the entry.
			bool needsFocus = _popup.SetRows(rows);

			if (_autoSelectFirst)
			{
				_popup.SelectFirst();
			}

			if (needsFocus)
			{
				SetFocus();
			}
		}

		/// <summary>
		/// Returns early when nothing changes. Setting the checkbox states below can raise Toggled
		/// again, and this check stops that from looping and from rerunning the search. Both
		/// checkboxes must already exist.
		/// </summary>
		private void SetFilters(bool nearbyOnly, bool selectedOnly)
		{
			if (_nearbyOnly == nearbyOnly && _selectedOnly == selectedOnly)
			{
				return;
			}

			_nearbyOnly = nearbyOnly;

			_selectedOnly = selectedOnly;

			_nearbyCheckBox.State = _nearbyOnly ? CheckBoxState.On : CheckBoxState.Off;

			_selectedCheckBox.State = _selectedOnly ? CheckBoxState.On : CheckBoxState.Off;

			RefreshSearch(null);
		}

		/// <summary>
		/// A pending accept runs as soon as any result has been counted. While searching, the label
		/// gets one fixed text and returns early. Other states show the count, plus a suffix for
		/// every state except Idle.
		/// </summary>
		private void UpdateStatus(SearchStatus status)
		{
			if (_resultCount > 0 && PendingAccept)
			{
				PendingAccept = false;

				Accept();
			}

			string suffix = status == SearchStatus.Idle
				? ""
				: DecodeString("\u0010", "ßVÂ7Kë+n") + Localize.Key(DecodeString("äÛ¤¾°²³\u008D\u009C\u0083\u0091q\"UuTFKeR\u0002* ", "\u0083Ê\u00AD»\u009At~éÎø´ëaû"), 0, false) + DecodeString("\r\u0004\u001F", "");

			if (_statusLabel != null)
			{
				if (status == SearchStatus.Searching)
				{
					_statusLabel.Text = Localize.Key(DecodeString("", ""), 0, false);

					return;
				}

				string text;

				if (_resultCount == 1)
				{
					text = Localize.Key(DecodeString("", "\u001DÒT*zº\u001B-cÍ"), 0, false) + suffix;
				}
				else
				{
					text = Localize.Key(DecodeString("", "qfn\u0080¡Ì"), new string[] { _resultCount.ToString(DecodeString("Pu", "×Dd½Ö²k\u0081(")) }) + suffix;
				}

				_statusLabel.Text = text;
			}
		}

		/// <summary>
		/// If the popup was disposed between batches, the rows are shown as a fresh popup instead
		/// of being inserted.
		/// </summary>
		private void AppendResults(List<AutocompleteRow> rows, int index)
		{
			if (_popup == null)
			{
				ShowResults(rows, false);

				return;
			}

			_popup.InsertRows(rows, index);
		}

		/// <summary>
		/// A wide popup keeps its right edge and grows leftward. For example, X 100 and width 200
		/// become X -200 and width 500, so the right edge stays at 300. The width and height
		/// differences are added after widening.
		/// </summary>
		private Rectangle GetPopupFrame()
		{
			Rectangle frame = DesktopServices.Layout.GetPopupFrame(this);

			if (WidePopup)
			{
				frame.X -= frame.Width * 1.5;
				frame.Width *= 2.5;
			}

			frame.Width += PopupWidthDifference;
			frame.Height += PopupHeightDifference;

			return frame;
		}

		/// <summary>
		/// The field is cleared even when the window was already disposed, so ShowHintAsync builds
		/// a new one next time.
		/// </summary>
		private void CloseHint()
		{
			if (_hintWindow != null)
			{
				if (!_hintWindow.IsDisposed)
				{
					_hintWindow.Hide();
					_hintWindow.Dispose();
				}

				_hintWindow = null;
			}
		}

		/// <summary>
		/// While note generation is running or awaiting confirmation, selection is ignored and the
		/// generator window is brought forward. Otherwise the previous selection is reset and the
		/// new item decides what gets selected, opened, accepted or appended to the text.
		/// </summary>
		private void OnPopupItemSelected(object sender, ItemSelectedEventArgs e)
		{
			if (DesktopActions.IsNoteGenerationInProgress || DesktopActions.IsNoteGenerationPendingConfirmation)
			{
				AppState.ActiveContext?.MainWindow?.NoteGenerator?.BringToFront();

				return;
			}

			SelectedCalendarEvent = null;
			_selectedCommand = null;
			_selectedSetting = null;
			_selectedEntity = null;

			HighlightedItem = e.Item;

			// Placeholder items only update HighlightedItem.
			if (e.Item is PlaceholderItem)
			{
				return;
			}

			// Prompt items are accepted on a click and never change the selection state.
			if (e.Item is PromptItem)
			{
				if (e.ClickCount > 0)
				{
					Accept();
				}

				return;
			}

			if (e.Item.Command != null)
			{
				_selectedCommand = e.Item.Command;
			}

			if (e.Item.Setting != null)
			{
				_selectedSetting = e.Item.Setting;
			}

			ISearchableEntity entity = e.Item.Entity;

			if (entity is Thought || entity is Link || entity is CalendarEvent)
			{
				_selectedEntity = e.Item.Entity;
			}

			if (e.OpensDirectly)
			{
				// Items that open directly open their thought or link and return without accepting
				// or touching the selected identifiers.
				if (e.Item.Target is Thought)
				{
					DesktopActions.OpenThought(e.Item.Target.Id);

					return;
				}

				if (e.Item.Target is Link)
				{
					DesktopActions.OpenLink(e.Item.Target.Id);
				}

				return;
			}

			if (e.Item.Target is Link || e.Item.Target is Thought)
			{
				var identifier = new EntityIdentifier(e.Item.Target.Id, e.Item.Target.SearchableEntityType, IdentifierFlags.Selected);

				AddSelectedIdentifier(identifier);

				// A click with Command or Control held adds the target to the brain's selection
				// and returns before the accept and text-append steps.
				if (e.ClickCount > 0 && (Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command) || Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control)))
				{
					((Brain)CurrentBrain).AddToSelection(e.Item.Target);

					return;
				}
			}
			else if (e.Item.Target is CalendarEvent)
			{
				// Picking a calendar event also selects its source entity, when it has one.
				SelectedCalendarEvent = ((Brain)CurrentBrain).FindCalendarEvent(e.Item.Target.Id).CalendarEvent;

				if (SelectedCalendarEvent != null)
				{
					if (SelectedCalendarEvent.SourceId.HasValue)
					{
						var sourceIdentifier = new EntityIdentifier(SelectedCalendarEvent.SourceId.Value, SelectedCalendarEvent.SourceType, IdentifierFlags.All);

						AddSelectedIdentifier(sourceIdentifier);
					}
				}
			}

			// A double click always accepts; in full mode a single click does too. The && binds
			// tighter than ||.
			if (e.ClickCount > 1 || Mode == EntryMode.Full && e.ClickCount > 0)
			{
				Accept();

				return;
			}

			// In multi-select mode a newly picked name replaces the fragment after the last
			// semicolon. For example, "Apple; Pe" becomes "Apple" plus the separator string plus
			// the target's name. IgnoreTextChanges keeps this edit from starting a new search, and
			// a click adds a suffix.
			if (IsMultiSelect && !SelectedIdentifiers.Any(identifier => identifier.Id == e.Item.Target.Id))
			{
				string suffix = "";

				if (e.ClickCount > 0)
				{
					suffix = DecodeString("\u0002`", "");
				}

				IgnoreTextChanges = true;

				int lastSemicolonIndex = Text.LastIndexOf(';');

				if (SourceThoughtId.HasValue && lastSemicolonIndex != -1)
				{
					string previousText = Text.Substring(0, lastSemicolonIndex);

					Text = string.Concat(previousText, DecodeString("yi", "nªð8"), e.Item.Target.NameForSearch, suffix);
				}
				else
				{
					Text = string.Concat(e.Item.Target.NameForSearch, suffix);
				}

				Telemetry.Track(TelemetryEvent.SearchItemAppended, false, true);

				IgnoreTextChanges = false;
			}
		}

		/// <summary>
		/// Runs when the popup is disposed from any path, so it is the one place that clears _popup
		/// and removes it from the shared list.
		/// </summary>
		private void OnPopupDisposed(object sender, EventArgs e)
		{
			_openPopups.Remove(_popup);

			_popup = null;
		}

		/// <summary>
		/// Relies on the popup's Disposed event to clear _popup. It also empties the name cache, so
		/// GetThoughtName falls back to the brain afterwards.
		/// </summary>
		private void ClosePopup()
		{
			if (_popup != null)
			{
				_popup.Dispose();
			}

			_thoughtNames.Clear();
		}

		/// <summary>
		/// Builds the hint window once and places it just below the entry at the entry's width. It
		/// then waits 250 ms and shows the hint only if the query is still live, has produced no
		/// results and the window still exists. Any open popup is closed first so the two do not
		/// overlap.
		/// </summary>
		private async Task ShowHintAsync(SearchQuery query)
		{
			if (_hintWindow == null)
			{
				_hintWindow = new EntryHintWindow(this);
				_hintWindow.Decorated = false;
				_hintWindow.Resizable = false;
				_hintWindow.Padding = 0d;
				_hintWindow.CanBecomeKey = false;
				_hintWindow.ShowInTaskbar = false;

				var content = new HBox();

				var icon = new HintIcon();
				icon.HeightRequest = 20d;
				icon.WidthRequest = 20d;

				content.PackStart(icon);
				content.PackStart(new ThemedLabel(Localize.Key(DecodeString("áÜ¡µ\u00AD½\u008E\u0086\u0099\u0084\u0094t)]p}QIYQQ!", "\u0008|û2\""), 0, false)));

				_hintWindow.Content = content;

				Point position = DesktopServices.Layout.GetScreenPosition(this);

				_hintWindow.ScreenBounds = new Rectangle(position.X, position.Y + ScreenBounds.Height, ScreenBounds.Width, 20d);
			}

			if (_hintWindow.Visible)
			{
				return;
			}

			await Task.Delay(250);

			if (query.IsCancelled || query.HasResults || _hintWindow == null)
			{
				return;
			}

			if (IsPopupVisible)
			{
				ClosePopup();
			}

			_hintWindow.Show();
		}

		#endregion

		#region Nested Types

		/// <summary>
		/// Quick mode searches names only, leaves out the source thought and skips the content and
		/// visible-thought passes. Full mode searches everything, adds section headers and accepts
		/// on a single click.
		/// </summary>
		public enum EntryMode
		{
			Quick = 0,
			Full = 1,
		}

		private enum SearchStatus
		{
			Results = 0,
			ContentResults = 1,
			Cancelled = 2,
			Failed = 3,
			Idle = 4,
			Searching = 5,
		}

		#endregion
	}
}
