/*
 * Lays out one editor document as a fixed stack of sections: title, notes, attachments, free text,
 * spacer, connections header, links, text mentions and unlinked mentions. Each section is filled
 * with marked-up text built from BrainService data. The constructor calls InitializeSections,
 * which needs a document holding only an empty root section and stores the section ids that every
 * other method writes through. LoadConnectionsAsync starts LoadTextMentionsAsync, which chains
 * into LoadUnlinkedMentionsAsync, and that chain ends in ApplyFoldState. ApplyFoldState sets the
 * flag that ReadFoldState checks, and OnEntryChanged clears it again. A static RecentNotes cache
 * adds recently remembered note texts to search results, so mentions in those notes are also
 * found.
 */
namespace WelreLio.Client.Notes
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Threading.Tasks;

	using global::Ixlerio.Documents;
	using global::Ixlerio.Editor;
	using WelreLio.Core;
	using WelreLio.Core.Model;
	using WelreLio.Core.Model.Data;
	using WelreLio.Core.Results;
	using WelreLio.Sys;
	using WelreLio.Sys.Logging;

	using SkiaSharp;

	/// <summary>
	/// Section ids, fold flags and _foldStateApplied belong to each instance, while RecentNotes,
	/// Logger and FieldCodeRegex are static and shared by every instance.
	/// </summary>
	public class NotesPage
	{
		private BrainService _store;
		private IIxlerioNotesEditor _editor;
		/// <summary>
		/// Paragraph text longer than this is cut to this many characters before the
		/// unlinked-mention regex runs on it.
		/// </summary>
		private const int MaxParagraphLength = 10000;
		/// <summary>
		/// Upper bound on matching paragraphs listed per thought in the unlinked mentions section;
		/// the paragraph loop stops once this many are found.
		/// </summary>
		private const int MaxMentionsPerThought = 10;
		/// <summary>
		/// Attachment lists whose calendar attachment has more events than this are cut down by
		/// TrimEvents to this many events, the newest first.
		/// </summary>
		private const int MaxCalendarEvents = 50;
		/// <summary>
		/// Set by ApplyFoldState and cleared by OnEntryChanged; while false, ReadFoldState leaves
		/// the collapsed flags untouched.
		/// </summary>
		private bool _foldStateApplied;
		/// <summary>
		/// When RememberNotes adds an entry that takes RecentNotes past this count, it evicts the
		/// entry with the oldest UpdatedUtc.
		/// </summary>
		private const int MaxRecentNotes = 10;

		/// <summary>
		/// Resolved through the editor on every access rather than cached, so Document always
		/// reflects the organizer's current document.
		/// </summary>
		private IIxlerioOrganizer Organizer
		{
			get
			{
				return _editor.Organizer;
			}
		}

		private IxlerioDocument Document
		{
			get
			{
				return Organizer.Document;
			}
		}

		private readonly string _paragraphBreak = "\uF401";
		private readonly string _lineBreak = "\uF402";
		private readonly string _thinSpace = "\u2009";
		private readonly string _counterMarker = "\uF407";
		/// <summary>
		/// Written into every section that should show nothing; it is one character long, which is
		/// why GetTitleLinkText and GetNotesLinkText treat text of length 1 as empty.
		/// </summary>
		private readonly string _emptySection = "\uF403";
		private readonly string _fieldMarker = "\uF408";

		/// <summary>
		/// InitializeSections runs here, so the editor's document must already exist and hold only
		/// an empty root section, or construction throws.
		/// </summary>
		public NotesPage(BrainService store, IIxlerioNotesEditor editor)
		{
			_store = store;
			_editor = editor;
			InitializeSections();
		}

		/// <summary>
		/// For each index i the character is XORed with (seed + i * 7) % 255, because % binds
		/// tighter than ^, so every mask lies in 0..254. The seed is the sum of the first four key
		/// characters cast to char. For example, with seed 100 the character at i = 3 is XORed with
		/// 121. XOR undoes itself, so applying the same key twice returns the input, and the output
		/// always has the same length as the input.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Assigned once by InitializeSections and never reassigned in this class; all section
		/// reads and writes go through these ids.
		/// </summary>
		public Guid TitleSection { get; private set; }
		public Guid NotesSection { get; private set; }
		public Guid AttachmentsSection { get; private set; }
		public Guid FreeTextSection { get; private set; }
		public Guid SpacerSection { get; private set; }
		public Guid ConnectionsHeaderSection { get; private set; }
		public Guid LinksSection { get; private set; }
		public Guid TextMentionsSection { get; private set; }
		public Guid UnlinkedMentionsSection { get; private set; }

		/// <summary>
		/// Read from the store on each access, so it follows whatever brain the store currently
		/// holds.
		/// </summary>
		public Guid BrainId
		{
			get
			{
				return _store.Brain.Id;
			}
		}

		/// <summary>
		/// Resets every section except FreeTextSection, which is the only section
		/// InitializeSections leaves editable.
		/// </summary>
		public void ClearSections()
		{
			Document.SetSectionText(TitleSection, _emptySection);
			Document.SetSectionText(NotesSection, _emptySection);
			Document.SetSectionText(AttachmentsSection, _emptySection);
			Document.SetSectionText(SpacerSection, _emptySection);
			Document.SetSectionText(ConnectionsHeaderSection, _emptySection);
			Document.SetSectionText(LinksSection, _emptySection);
			Document.SetSectionText(TextMentionsSection, _emptySection);
			Document.SetSectionText(UnlinkedMentionsSection, _emptySection);
		}

		/// <summary>
		/// The free text is set to an empty string rather than the empty-section marker. Invalidate
		/// is called only after all section text has changed.
		/// </summary>
		public void Reset()
		{
			ClearSections();
			Document.SetSectionText(FreeTextSection, "");
			Organizer.Invalidate();
		}

		/// <summary>
		/// Throws unless the document has exactly one section and that root section is empty. The
		/// root becomes the title, and the other sections are appended in order with AddSection.
		/// FreeTextSection is the only one added with 100 as the first argument, and it is the only
		/// one not made non-editable. Spell check is turned off for the other eight sections, but
		/// selection is disabled only for title, notes and attachments, so the generated connection
		/// sections stay selectable.
		/// </summary>
		private void InitializeSections()
		{
			// The exception message ends with the current section count.
			if (Document.Sections.Count > 1)
			{
				throw new Exception(string.Concat(Unscramble("&\u0006\u0013\u0002\u0013àâçºÌÝÜÂ\u009D¦®ò¸À\u0094\u0087\u009B\u009Bhn2jEDZ\\S-dq\u001B>\n\u0001T?íêåúûËØ\u009Dù\u00AD\u00AD®¤õÍË\u0090\u009Cgg}s=GYWX4. 2|-\u0005\u0005\u001D\u000CËèàúöÌÈÃö\u00A0\u00A0£¿\u0093ÆÏ¥\u0098fxzuO\u0008LYH*?hy", ""), $"{Document.Sections.Count}"));
			}
			if (!Document.IsSectionEmpty(Document.RootSectionId))
			{
				throw new Exception(Unscramble(" \u0004\u0011\u000Cíâàá¼ÐÏÒÌÖ©£ô¶\u0097\u009A\u0084×\u009Cc-qvR]I\u0019\u001E\u0006-?6A,\0\u0015\u0008éîüí\u008EäÂÐÝ±âøø½\u0083\u008B\u009B\u0089f*rjzGY]U%i\u001E8*\0\u001F>\u001FõéÛóåÐã×Õ°¢¼û", ""));
			}
			// Reusing the root section as the title means nothing can sit above it.
			TitleSection = Document.RootSectionId;
			NotesSection = Document.AddSection(0, null);
			AttachmentsSection = Document.AddSection(0, null);
			FreeTextSection = Document.AddSection(100, null);
			SpacerSection = Document.AddSection(0, null);
			ConnectionsHeaderSection = Document.AddSection(0, null);
			LinksSection = Document.AddSection(0, null);
			TextMentionsSection = Document.AddSection(0, null);
			UnlinkedMentionsSection = Document.AddSection(0, null);
			// Only the four connection sections get the 0.08 spacing.
			Document.SetSpacing(ConnectionsHeaderSection, 0.08);
			Document.SetSpacing(LinksSection, 0.08);
			Document.SetSpacing(TextMentionsSection, 0.08);
			Document.SetSpacing(UnlinkedMentionsSection, 0.08);
			Document.SetEditable(TitleSection, false);
			Document.SetEditable(NotesSection, false);
			Document.SetEditable(AttachmentsSection, false);
			Document.SetEditable(SpacerSection, false);
			Document.SetEditable(ConnectionsHeaderSection, false);
			Document.SetEditable(TextMentionsSection, false);
			Document.SetEditable(LinksSection, false);
			Document.SetEditable(UnlinkedMentionsSection, false);
			Document.SetSpellCheck(TitleSection, false);
			Document.SetSpellCheck(NotesSection, false);
			Document.SetSpellCheck(AttachmentsSection, false);
			Document.SetSpellCheck(SpacerSection, false);
			Document.SetSpellCheck(ConnectionsHeaderSection, false);
			Document.SetSpellCheck(TextMentionsSection, false);
			Document.SetSpellCheck(LinksSection, false);
			Document.SetSpellCheck(UnlinkedMentionsSection, false);
			Document.SetSelectable(TitleSection, false);
			Document.SetSelectable(NotesSection, false);
			Document.SetSelectable(AttachmentsSection, false);
		}

		/// <summary>
		/// Set only by ReadFoldState and consumed by ApplyFoldState, so they carry over from one
		/// entry to the next.
		/// </summary>
		public bool IsConnectionsCollapsed { get; private set; }
		public bool IsLinksCollapsed { get; private set; }
		public bool IsTextMentionsCollapsed { get; private set; }
		public bool IsUnlinkedMentionsCollapsed { get; private set; }

		/// <summary>
		/// Copies the current fold state from the document into the collapsed flags, but only after
		/// ApplyFoldState has run for the current entry; until then the document's folds do not yet
		/// reflect these flags. A null result from IsSectionFolded, meaning a one-paragraph section
		/// or an out-of-range paragraph, leaves that flag unchanged.
		/// </summary>
		public void ReadFoldState()
		{
			if (!_foldStateApplied)
			{
				return;
			}
			// Offset 1 skips the leading paragraph break that LoadConnectionsAsync puts at the
			// start of the header text; ApplyFoldState folds at the same offset.
			bool? folded = IsSectionFolded(ConnectionsHeaderSection, 1);
			if (folded.HasValue)
			{
				IsConnectionsCollapsed = folded.Value;
			}
			folded = IsSectionFolded(LinksSection, 0);
			if (folded.HasValue)
			{
				IsLinksCollapsed = folded.Value;
			}
			folded = IsSectionFolded(TextMentionsSection, 0);
			if (folded.HasValue)
			{
				IsTextMentionsCollapsed = folded.Value;
			}
			folded = IsSectionFolded(UnlinkedMentionsSection, 0);
			if (folded.HasValue)
			{
				IsUnlinkedMentionsCollapsed = folded.Value;
			}
		}

		/// <summary>
		/// Does nothing while the title or notes section is modified, so text the user is typing
		/// there is never overwritten.
		/// </summary>
		public void LoadNotes(Guid entryId, Attachment.SourceKind ownerType, bool showPlaceholder)
		{
			if (Document.IsModified(TitleSection) || Document.IsModified(NotesSection))
			{
				return;
			}
			string name = _store.GetDisplayName(entryId, ownerType);
			string notes = _store.GetNotesText(entryId, ownerType);
			string titleText = GetTitleLinkText().Trim();
			string notesText = GetNotesLinkText().Trim();
			// A blank shown note becomes null. With the caret in the notes and an empty stored
			// note, the comparison "" != null is then true, and the notes link is rebuilt.
			if (notesText.Length == 0)
			{
				notesText = null;
			}
			if (_editor.ShowTitle)
			{
				// The title is left alone only when the stored name equals the shown one, is
				// non-empty, and the caret is in the title; any other case rebuilds it.
				if (name != titleText || name.Length == 0 || Document.GetSectionAt(Organizer.Selection.Caret) != TitleSection)
				{
					Document.SetSectionText(TitleSection, BuildTitle(entryId, ownerType));
				}
			}
			else
			{
				Document.SetSectionText(TitleSection, _emptySection);
			}
			if (_editor.ShowTitle && _editor.ShowNotes)
			{
				DocumentPosition start;
				DocumentPosition end;
				Document.GetSectionRange(NotesSection, true, out start, out end);
				bool caretInNotes = Document.GetSectionAt(Organizer.Selection.Caret) == NotesSection;
				// Branches in order: text files never show notes; a placeholder appears when
				// requested, no notes exist and the caret is elsewhere; with no notes it is
				// emptied; otherwise it is rebuilt when the stored text differs from the shown
				// text or the caret is outside the notes.
				if (ownerType == Attachment.SourceKind.TextFile)
				{
					Document.SetSectionText(NotesSection, _emptySection);
				}
				else if (showPlaceholder && string.IsNullOrEmpty(notes) && !caretInNotes)
				{
					Document.SetSectionText(NotesSection, string.Concat(Unscramble("~GHR", "\u008FZ\u0015^5p"), $"{_fieldMarker}\uF400\uF400{_fieldMarker}"));
				}
				else if (string.IsNullOrEmpty(notes) && !caretInNotes)
				{
					Document.SetSectionText(NotesSection, _emptySection);
				}
				else if (notes != notesText || !caretInNotes)
				{
					Document.SetSectionText(NotesSection, BuildNotesLink(entryId, ownerType));
				}
				// For text files the title baseline is the file name and the notes baseline is not
				// set.
				if (ownerType == Attachment.SourceKind.TextFile)
				{
					Document.SetBaseline(TitleSection, _store.GetTextFileName(entryId));
					return;
				}
				Document.SetBaseline(TitleSection, name);
				Document.SetBaseline(NotesSection, Localizer.GetText(Unscramble("", "|w®\u0094¬K\u0090j"), 0, false));
				return;
			}
			// Reached when either the title or the notes is hidden; the title was already handled
			// above.
			Document.SetSectionText(NotesSection, _emptySection);
		}

		public string BuildTitle(Guid entryId, Attachment.SourceKind ownerType)
		{
			string path = GetNotesFilePath(entryId, ownerType);
			string inline = "";
			string before = "";
			string after = "";
			if (path != null)
			{
				path = path.Replace('\\', '/');
				path = path.Replace(Unscramble("\u0094", "tiI\u0095ð)r6\u0015"), Unscramble(")'*", ""));
				path = path.Replace(Unscramble("¼", "}\u0085JHj\u0014|"), Unscramble("xPZ", "\u001B3\u0007\u0008«¨´"));
				if (_editor.FileLinkPlacement == FileLinkPlacement.Inline)
				{
					inline = Unscramble("", "0À\u001D/") + path + Unscramble("Û$skmh\u000EBTQX.9ijSY\0SW¥", "");
				}
				else if (_editor.FileLinkPlacement == FileLinkPlacement.Above)
				{
					before = Unscramble("î\u008D\u0080Ì", "") + path + Unscramble("º\u0084ÐÇÑÈ«÷âë¯ÂÄ", "çõâØ\u0016\u009FÌ\u000C") + _paragraphBreak + Unscramble("À", "YHcÅïµóî\\");
				}
				else if (_editor.FileLinkPlacement == FileLinkPlacement.Below)
				{
					after = Unscramble("£\u0091ìãí", "\u0016\u0014M2z¬)ÁGq") + path + Unscramble("\u0008\u0016N)#:=aPY\u0001\\V", "");
				}
			}
			string name = _store.GetDisplayName(entryId, ownerType);
			return string.Concat(before, Unscramble("âè", "þDú\u0083"), $"{inline}{_fieldMarker}\uF400{name}\uF400{_fieldMarker}{after}");
		}

		/// <summary>
		/// Asks the organizer for the link under the caret and returns null, with color null, when
		/// there is none. Thought links get colors from settings, overridden by the thought's own
		/// colors once it is loaded. They get an href only when the thought has an external notes
		/// file, and their label falls back to localized text when the thought is not found. Any
		/// other target is wrapped in a WebLink attachment so the editor can supply its URL, and
		/// its label is the raw target.
		/// </summary>
		public string GetLinkAtCaret(out SKColor? color)
		{
			string text;
			string target;
			DocumentPosition start;
			DocumentPosition end;
			bool isImage;
			Organizer.GetLinkAt(Organizer.Selection.Caret, out text, out target, out start, out end, out isImage);
			LinkKind kind;
			Guid thoughtId = default(Guid);
			string href;
			string label;
			Guid brainId = default(Guid);
			if (target != null)
			{
				// ParseLink fills brainId and thoughtId by reference; both start as empty GUIDs.
				kind = Util.ParseLink(target, ref brainId, ref thoughtId);
				href = "";
				if (kind == LinkKind.Thought || kind == LinkKind.ThoughtNotes)
				{
					SKColor foreground = ToSkColor(_store.Settings.Colors.LinkForeground);
					SKColor background = ToSkColor(_store.Settings.Colors.LinkBackground);
					Thought thought = _store.FindThought(thoughtId).Thought;
					if (thought != null)
					{
						((ILoader<Thought>)_store.GetLoader()).Load(thought);
						foreground = thought.ForegroundColor.HasValue ? ToSkColor(thought.ForegroundColor.Value) : foreground;
						background = thought.BackgroundColor.HasValue ? ToSkColor(thought.BackgroundColor.Value) : background;
					}
					// The background is mixed with the page background by factor 0.4, and the page
					// background itself is what is returned through color.
					background = ColorUtil.Blend(background, ToSkColor(_store.Settings.Colors.PageBackground), 0.4f);
					color = ToSkColor(_store.Settings.Colors.PageBackground);
					string style;
					if (thought != null)
					{
						string path = GetNotesFilePath(thoughtId, Attachment.SourceKind.Thought);
						if (path != null)
						{
							path = path.Replace('\\', '/');
							path = path.Replace(Unscramble("÷", "\u009AÎ:<)Î*Ý\u000F"), Unscramble("\u0093\u0089ô", "hhèüjäaó\u0095Õ@"));
							path = path.Replace(Unscramble("P", ""), Unscramble("NFH", "Eu\u009A\u0016@=\u0099ÀDû«+Õb"));
							href = string.Concat(Unscramble("à\u0093\u0092þ", ""), path, Unscramble("1=TBVA\u0011+/8?7\u0012PEJ²ù´¾", ""));
						}
						label = thought.Name;
					}
					else
					{
						label = Localizer.GetText(Unscramble("³c~gzEL\u001Es[68:4\0\u001C\u0006\u0019\u0013ÐãýìÇÏÚûÓ·\u008C¾\u00AD±\u0082", ""), 0, false);
					}
					style = string.Concat(new string[] { Unscramble("×Ü\u0088ws}}\"\u0004N[W-;j", ""), WelreLio.SkiaCommon.SkiaColors.ToHtml(foreground), Unscramble("ã½\u0087\u008E\u009F\u009Cqedv{\u000BN[W-;j", "¹Û;\u0008\u0084¬"), WelreLio.SkiaCommon.SkiaColors.ToHtml(background), Unscramble("íÿç", "\u0081Ù³Àg") });
					// The style markup is appended to the label, so it ends up inside whichever
					// wrapper the return picks.
					label += style;
				}
				else
				{
					color = null;
					var attachment = new Attachment(BrainId, thoughtId, Attachment.SourceKind.Thought, text, target, 0L, null, AttachmentType.WebLink, 0d);
					string location = GetAttachmentLocation(attachment);
					if (location != null)
					{
						location = location.Replace('\\', '/');
						location = location.Replace(Unscramble(";", "h5xü`'°"), Unscramble("", "ösÚe"));
						location = location.Replace(Unscramble("\u008F", "\u00ADì\u001CïÊ8Ê\u0085"), Unscramble("ðèÒ", ""));
						href = string.Concat(Unscramble("", "H\u001CeðÂ"), location, Unscramble("", "C=!\u008Ew\u0014"));
					}
					label = target;
				}
				// A non-empty href selects the wrapper that includes the href; otherwise only the
				// label is wrapped.
				if (!string.IsNullOrEmpty(href))
				{
					return string.Concat(new string[] { Unscramble("8", ""), href, Unscramble("|", ""), label, Unscramble("Ñ", "Þ\"½3Òýhì\u0013X") });
				}
				return string.Concat(Unscramble("/", "à\u007FgGø\u00A0Y"), label, Unscramble("T", "5\u001Byª·E"));
			}
			color = null;
			return null;
		}

		/// <summary>
		/// ToArgb's signed int is reinterpreted as uint, which matches SKColor's 0xAARRGGBB layout;
		/// for example -16777216 becomes 0xFF000000, opaque black.
		/// </summary>
		private static SKColor ToSkColor(WelreLio.Drawing.ArgbColor color)
		{
			return new SKColor((uint)color.ToArgb());
		}

		public string BuildNotesLink(Guid entryId, Attachment.SourceKind ownerType)
		{
			string text = _store.GetNotesText(entryId, ownerType);
			return string.Concat(Unscramble("v\u007F@J", "Tº\u001C*Æ*$g°"), $"{_fieldMarker}\uF400{text}\uF400{_fieldMarker}");
		}

		/// <summary>
		/// Runs on the thread pool. It finds thoughts whose notes mention the renamed thought,
		/// using exact search matches for its current name plus recently remembered notes and
		/// excluding the thought itself. It then rewrites each match of a case-insensitive regex
		/// built from the escaped old and current names into a link to newName, and saves each
		/// changed note with SaveReason.AutoLink. Exceptions are logged and never reach the caller.
		/// </summary>
		private async Task ReplaceMentionLinksAsync(Guid thoughtId, Attachment.SourceKind ownerType, string oldName, string newName)
		{
			await Task.Run(() =>
			{
				try
				{
					string currentName = ThoughtNames.Get(thoughtId);
					var results = _store.Search(currentName, true, false, 100)
						.Where(result => result.MatchQuality == SearchMatchQuality.Exact && result.EntityId != thoughtId)
						.ToList();
					var recent = GetRecentMatches(currentName)
						.Where(result => result.EntityId != thoughtId)
						.ToList();
					// Recent matches are added only when their entity is not already among the
					// search results, so each thought is processed once.
					results.AddRange(recent.Where(result => !results.Any(other => other.EntityId == result.EntityId)));
					var regex = new Regex(
						Unscramble("¼¼", "E¦\u0086nÁk{\ri") + Regex.Escape(oldName) + Unscramble("º°¨Ó+hcyvH\u0017h\u0014\u001Ef\u000B\t\u0002J1Y", "üT8]BeÖ") + Regex.Escape(currentName) + Unscramble("5_, Ù¥Î°\u0088ô\u0086", ""),
						RegexOptions.IgnoreCase | RegexOptions.Compiled);
					foreach (var result in results)
					{
						if (result.Entity.SearchableEntityType == SearchableEntityType.Thought)
						{
							Thought thought = _store.FindThought(result.EntityId).Thought;
							string notesPath;
							DateTime modified;
							string notes = _store.GetNotes(thought.Id, Attachment.SourceKind.Thought, out notesPath, out modified, false);
							MatchCollection matches = regex.Matches(notes);
							if (matches != null && matches.Count > 0)
							{
								string link = Util.BelleRenPrefix + currentName + "/" + LinkEncoder.Encode(newName);
								string replacement = Unscramble("¬", "ÎÕ¢°ë") + newName + Unscramble("Ëµ", "\u0089/,±\u000CEðR") + link + Unscramble("\u000B", "_®j©²¼");
								foreach (Match match in matches)
								{
									// String.Replace swaps every occurrence of the matched value,
									// not only the one at the match position.
									notes = notes.Replace(match.Value, replacement);
								}
								_store.SaveNotes(result.EntityId, Attachment.SourceKind.Thought, notes, false, SaveReason.AutoLink);
							}
						}
					}
				}
				catch (Exception ex)
				{
					Logger.Error(LogText.Format(Unscramble("ù»©´¨«\u008F\u0082\u009AÛjd1KkG_@h'(\"46#\u0003\u00016èæäåÉËù××¡ª«ß§Ó\u0097", "?©Þô"), new object[] { ex }), 341);
				}
			});
		}

		/// <summary>
		/// Starts the rename work without awaiting it; the caller returns at once and any failure
		/// shows up only in the log.
		/// </summary>
		public void ReplaceMentionLinks(Guid thoughtId, Attachment.SourceKind ownerType, string oldName, string newName)
		{
			_ = ReplaceMentionLinksAsync(thoughtId, ownerType, oldName, newName);
		}

		/// <summary>
		/// Returns a path only for thoughts whose notes are not deleted and are stored as an
		/// external file; every other case returns null. The thought is loaded first so that its
		/// Notes data is available.
		/// </summary>
		private string GetNotesFilePath(Guid entryId, Attachment.SourceKind ownerType)
		{
			if (ownerType != Attachment.SourceKind.Thought)
			{
				return null;
			}
			Thought thought = _store.FindThought(entryId).Thought;
			((ILoader<Thought>)_store.Loaders.Thoughts).Load(thought);
			if (!thought.Notes.IsDeleted)
			{
				if (thought.Notes.Location == NotesLocation.ExternalFile)
				{
					return thought.Notes.FilePath;
				}
			}
			return null;
		}

		/// <summary>
		/// Hidden attachments clear the section. A failed lookup logs the joined errors and shows
		/// localized error text. The calendar attachment, if any, is put first, an empty list
		/// clears the section, and more than MaxCalendarEvents events are trimmed before the text
		/// is built.
		/// </summary>
		public void LoadAttachments(Guid entryId, Attachment.SourceKind ownerType)
		{
			if (!_editor.ShowAttachments)
			{
				Document.SetSectionText(AttachmentsSection, _emptySection);
				return;
			}
			Result<List<Attachment>> result = _store.GetAttachments(entryId, ownerType, false);
			if (!result.IsSuccess())
			{
				Logger.Warning(LogText.Format(Unscramble("", "£ùñ·Q\u0096") + string.Join(Unscramble("\u009A\u009D", "\u0094aXh7ÞÐØ\u0091"), result.Errors), Array.Empty<object>()), 369);
				Document.SetSectionText(AttachmentsSection, Localizer.GetText(Unscramble("ÞøêÀßöÞ¨¼\u00A0¤ó·\u008E\u0091\u008DhgaBx\\_wK2(<", "#7ÞW4½w\u0095"), new string[] { _paragraphBreak }));
				return;
			}
			Attachment calendar = _store.GetCalendarAttachment(entryId);
			if (calendar != null)
			{
				// Inserted at index 0 so the calendar entry is listed before the other
				// attachments.
				result.Item.Insert(0, calendar);
			}
			if (result.Item.Count == 0)
			{
				Document.SetSectionText(AttachmentsSection, _emptySection);
				return;
			}
			bool trimmed = false;
			Attachment calendarEvents = result.Item.FirstOrDefault(attachment => attachment.Type == AttachmentType.CalendarEvents);
			if (calendarEvents != null && calendarEvents.CalendarEvents.Count > MaxCalendarEvents)
			{
				// TrimEvents sorts and shortens this event list in place, and BuildAttachmentsText
				// is then told that the list was trimmed.
				TrimEvents(calendarEvents.CalendarEvents);
				trimmed = true;
			}
			Document.SetSectionText(AttachmentsSection, BuildAttachmentsText(entryId, ownerType, result, trimmed));
		}

		/// <summary>
		/// Builds the same text as LoadAttachments without touching the document; both a failed
		/// lookup and an empty list give an empty string, and nothing is logged.
		/// </summary>
		public string GetAttachmentsText(Guid entryId, Attachment.SourceKind ownerType)
		{
			Result<List<Attachment>> result = _store.GetAttachments(entryId, ownerType, false);
			if (!result.IsSuccess())
			{
				return "";
			}
			Attachment calendar = _store.GetCalendarAttachment(entryId);
			if (calendar != null)
			{
				result.Item.Insert(0, calendar);
			}
			if (result.Item.Count == 0)
			{
				return "";
			}
			bool trimmed = false;
			Attachment calendarEvents = result.Item.FirstOrDefault(attachment => attachment.Type == AttachmentType.CalendarEvents);
			if (calendarEvents != null && calendarEvents.CalendarEvents.Count > MaxCalendarEvents)
			{
				TrimEvents(calendarEvents.CalendarEvents);
				trimmed = true;
			}
			return BuildAttachmentsText(entryId, ownerType, result, trimmed);
		}

		/// <summary>
		/// Table layout starts with a header row of localized column titles, three with file
		/// details and two without, and writes one row per item. List layout starts from the
		/// organizer's bullet prefix and places attachments inline. Calendar events are listed
		/// newest first with a CalendarEvent field code each. Counter markers bracket the files:
		/// with three files, list layout writes 0 before the first and 1, 2, 3 after each, while
		/// table layout starts rows with 0, 1, 2 and the ending adds 3, so both give four markers.
		/// </summary>
		private string BuildAttachmentsText(Guid entryId, Attachment.SourceKind ownerType, Result<List<Attachment>> result, bool trimmed)
		{
			var sb = new StringBuilder();
			string indent;
			// Built once from the editor's cell padding and reused after every cell and list item.
			string cellSeparator = string.Concat(Unscramble("rg%)\u001D\u0007\u0017D¢ááûè\u008EÙØÂÚü", "¡wtº\tV"), $"{_editor.CellPadding}", Unscramble("ÁÉÛÃ", "¨\u000Br¾\u0087¦"));
			if (_editor.UseTableLayout)
			{
				indent = "";
				if (_editor.ShowFileDetails)
				{
					sb.Append(string.Concat(new string[]
					{
						Unscramble("\u0018", ""),
						Localizer.GetText(Unscramble("©\u0081\u0081\u0099wNvpTH\\\u001B}7>0;7\u000B\u0008\u001A\u000FÌèýò", ""), 0, false),
						Unscramble("»ãøæÃ", "zdä\u0004ïº\u0006"),
						Localizer.GetText(Unscramble("", ""), 0, false),
						Unscramble("/wLRO", "¥é\u0017¬\u0092Ê BL"),
						Localizer.GetText(Unscramble("ÇÿãûÖé×Óµ§½ø\u009C\u0090\u009F\u0093\u009AiejxiwBH\\", ""), 0, false),
						Unscramble("º", ""),
						$"{_paragraphBreak}\uF403"
					}));
				}
				else
				{
					sb.Append(string.Concat(new string[]
					{
						Unscramble("\u0006", "\u0004\"H\u000C_W¯»J\u000E¹¬2\u0091"),
						Localizer.GetText(Unscramble("", "Z3Ey¿"), 0, false),
						Unscramble("3{p^K", ""),
						Localizer.GetText(Unscramble("", ""), 0, false),
						Unscramble("Ï", "'%\u009CÊã\u008EüVLÐO"),
						$"{_paragraphBreak}\uF403"
					}));
				}
			}
			else
			{
				indent = TextHelper.Normalize(Organizer.GetListPrefix(global::Ixlerio.BlockStyle.Bullet));
				sb.Append($"{indent}{_paragraphBreak}{cellSeparator}");
			}
			int itemCount = 0;
			int fileIndex = 0;
			string ending;
			foreach (Attachment attachment in result.Item)
			{
				string location = GetAttachmentLocation(attachment);
				if (attachment.Type == AttachmentType.CalendarEvents)
				{
					// Sorted newest first by StartDateTime, the same order TrimEvents keeps.
					List<CalendarEvent> events = attachment.CalendarEvents.OrderByDescending(calendarEvent => calendarEvent.StartDateTime).ToList();
					if (!_editor.UseTableLayout)
					{
						sb.Append(string.Concat(new string[] { "\uF403", Unscramble("@", "Fø¥e\u00ADh"), indent, Unscramble("", "WÎ\u0083\u009DjbÙ.Iµ´"), $"{_paragraphBreak}\uF403" }));
					}
					// After a trim, shown is MaxCalendarEvents and total comes from the store's
					// full calendar, so the note reads as a count such as 50 of 73.
					if (trimmed)
					{
						int total = _store.GetCalendar(entryId).CalendarEvents.Count;
						int shown = attachment.CalendarEvents.Count;
						// The text color is mixed with the background by factor 0.4 and formatted
						// through string interpolation.
						string colorStyle = string.Concat(Unscramble("", "m\u0011¡\u009FZi)c"), $"{ColorUtil.Blend(Organizer.Theme.TextColor, Organizer.Theme.BackgroundColor, 0.4)}", Unscramble("\u009DËÛÕ¶ä£¾¤\u0080ÖËÊ'+9-", "\u009F\u008DC6ÀÖÕ"));
						sb.Append(Unscramble("Ã¬", "") + string.Format(Localizer.GetText(Unscramble("E}mETkQU7%#v\u0013\u000F\0\u001D\u000FÇÿõùêÖèÚÉ±¤®¯¸\u0080¢\u009C·n|j", ""), 0, false), shown, total) + colorStyle + Unscramble("\u000B", "^î^Ëcüah«Á\u0098") + _paragraphBreak);
					}
					foreach (CalendarEvent calendarEvent in events)
					{
						string when = WelreLio.Client.Formatting.DateFormatter.FormatRange(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, false, true, true);
						var code = new FieldCode(FieldCodeKind.CalendarEvent, new object[] { calendarEvent.Id });
						string href = Unscramble("¢ÑÌ°", "Ã0·×\u0006« ¯\u001Bë)¢z\u0016") + location + Unscramble("", "´+]\u0081");
						string anchor = string.Concat(new string[] { Unscramble("a", "\u0085$Ø·Ã\u00AD&À"), href, _thinSpace, TextHelper.Escape(calendarEvent.Summary, true), Unscramble("½Ï", "\u0008£nÆ:"), $"{code}", Unscramble("R", "~+kfÉ\u0092\u009F") });
						sb.Append(Unscramble("¿À", "æ«²p\u0089ÇP\u0084»") + anchor + cellSeparator + Unscramble("r", "\u0082+¿\u00A0SYÃA\u0085") + when + cellSeparator + Unscramble("µ", "ÞRq'\\À\u001Dßi\u00A0:>") + _paragraphBreak);
						// Calendar events raise itemCount but not fileIndex, so counter markers
						// number only the non-calendar attachments.
						itemCount++;
					}
					if (!_editor.UseTableLayout)
					{
						sb.Append(Unscramble("\u0089", "") + indent + _paragraphBreak + cellSeparator);
					}
				}
				else
				{
					var code = new FieldCode(FieldCodeKind.Attachment, new object[] { attachment.Id });
					string name = TextHelper.Escape(attachment.Name, true);
					string suffix = "";
					if (attachment.Type == AttachmentType.ExternalFile || attachment.Type == AttachmentType.ExternalFolder)
					{
						suffix = Unscramble(">ce\u007FSDNO\0!3&<\u0012\t\u000F\u0019Qåãýý", "");
					}
					string href = Unscramble("¯ÎÁ\u008B", "\u0086ËqÊÔÓ¾9\u0087Ì") + location + Unscramble("FH\u0007\u001Fùü¢þøÍÌÚÍýöüå¬", "ÁF`üe3³") + suffix + Unscramble("dn", "y~Å\u0082ó\u000Búä");
					if (_editor.UseTableLayout)
					{
						string anchor = string.Concat(new string[] { Unscramble("+", ""), href, _thinSpace, name, Unscramble("{\u0005", ""), $"{code}", Unscramble("\u0017", "") });
						// Size is shown for external files and internal files and folders;
						// external folders get an empty size.
						string size = attachment.Type == AttachmentType.ExternalFile || attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder ? _editor.FormatSize(attachment.DataLength) : "";
						if (_editor.ShowFileDetails)
						{
							// Only files have a modification date; folders leave the date cell
							// empty.
							DateTime? modified = attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.ExternalFile ? attachment.FileModificationDateTime : null;
							string date = modified.HasValue ? Util.FormatDate(modified.Value.ToLocalTime(), false) : "";
							sb.Append(string.Concat(new string[] { Unscramble("\u0098å", "nå¹\u0084\u0010a"), $"{_counterMarker}{fileIndex}{_counterMarker}{anchor}{cellSeparator}", Unscramble("\u0090", "\u00AD_!¾gTL¥D"), date, cellSeparator, Unscramble("8", ""), size, cellSeparator, Unscramble("\u008A", "Já\u000B¿$2i\u009D\u009Df"), _paragraphBreak }));
						}
						else
						{
							sb.Append(string.Concat(new string[] { Unscramble("\u0084é", "]ð\u009B¤¼v²á"), $"{_counterMarker}{fileIndex}{_counterMarker}{anchor}{cellSeparator}", Unscramble("×", "7\u000C\u0086áÃ0"), size, cellSeparator, Unscramble("V", "\"áû*æ!wÑÙ®\u0080yd"), _paragraphBreak }));
						}
					}
					else
					{
						if (fileIndex == 0)
						{
							sb.Append($"{_counterMarker}{fileIndex}{_counterMarker}");
						}
						// Spaces become no-break spaces so an inline name does not wrap between
						// its words.
						name = name.Replace(' ', '\u00A0');
						string anchor = string.Concat(new string[] { Unscramble("\u000E", "\u0017Ý\u0089Ö.Ù\"Þ$8"), href, _thinSpace, name, Unscramble("_!", "§)ð@B{P\"\u0013\u0006m\u0084Û"), $"{code}", Unscramble("\u008C", "") });
						// Every list item after the first, including one that follows calendar
						// events, gets a separator in front of it.
						if (itemCount > 0)
						{
							sb.Append(Unscramble("G", "ÐìgB\u0012\td#Ù¿\"\\Uð"));
						}
						sb.Append(string.Concat(anchor, Unscramble("#", ""), $"{_counterMarker}{fileIndex + 1}{_counterMarker}"));
					}
					itemCount++;
					fileIndex++;
				}
			}
			ending = Unscramble("Ö", "¨Y¤6ÛÌñ°%") + _paragraphBreak;
			if (_editor.UseTableLayout)
			{
				ending = string.Concat(Unscramble("\u0083", "\u0083®ù]d°0uª"), $"{_counterMarker}{fileIndex}{_counterMarker}{_paragraphBreak}");
			}
			// Trim removes only leading and trailing whitespace from the built text before the
			// layout's ending is appended.
			return sb.ToString().Trim() + ending;
		}

		/// <summary>
		/// Sorts newest first, since the comparison returns 1 when first starts earlier, and then
		/// drops everything from index MaxCalendarEvents onward. Callers invoke it only when there
		/// are more than MaxCalendarEvents events, so excess is at least 1; for example 73 events
		/// lose 23 and keep the 50 newest.
		/// </summary>
		private void TrimEvents(List<CalendarEvent> events)
		{
			if (events == null)
			{
				return;
			}
			events.Sort((first, second) => first.StartDateTime < second.StartDateTime ? 1 : first.StartDateTime > second.StartDateTime ? -1 : 0);
			int excess = events.Count - MaxCalendarEvents;
			events.RemoveRange(MaxCalendarEvents, excess);
		}

		/// <summary>
		/// Resolving the URL is left entirely to the editor.
		/// </summary>
		private string GetAttachmentLocation(Attachment attachment)
		{
			return _editor.GetAttachmentUrl(attachment);
		}

		/// <summary>
		/// Only clears _foldStateApplied, so ReadFoldState ignores the document's folds until the
		/// new entry's mention sections have loaded and ApplyFoldState runs.
		/// </summary>
		public void OnEntryChanged(Guid entryId, Attachment.SourceKind ownerType)
		{
			_foldStateApplied = false;
		}

		/// <summary>
		/// Joins the text of the four connection sections, in document order, with a separator.
		/// </summary>
		public string GetGeneratedText()
		{
			return string.Join(Unscramble("±", "-¹J\u008A¶"), new string[]
			{
				Document.GetSectionText(ConnectionsHeaderSection),
				Document.GetSectionText(LinksSection),
				Document.GetSectionText(TextMentionsSection),
				Document.GetSectionText(UnlinkedMentionsSection)
			});
		}

		/// <summary>
		/// Graphs are fetched only for thoughts. A missing graph, or all three connection options
		/// switched off, clears the spacer and every connection section. Otherwise it writes the
		/// header and, when links are shown, builds the links text from parents (with their linked
		/// children), siblings and jumps. Mention loading then starts: it is awaited in the
		/// foreground, and in the background the old mentions are cleared unless keepMentions is
		/// set. The links section is written only after that, and the spacer last.
		/// </summary>
		public async Task LoadConnectionsAsync(Guid entryId, Attachment.SourceKind ownerType, bool keepMentions, bool runInBackground)
		{
			ThoughtGraph graph = null;
			GraphResult graphResult = null;
			if (ownerType == Attachment.SourceKind.Thought)
			{
				graphResult = _store.GetGraph(entryId, _editor.GraphOptions, false);
				if (graphResult.IsSuccess())
				{
					graph = graphResult.Data;
				}
			}
			// && binds tighter than ||, so this reads: no graph, or none of links, text mentions
			// and unlinked mentions is shown.
			if (graph == null || !_editor.ShowLinks && !_editor.ShowTextMentions && !_editor.ShowUnlinkedMentions)
			{
				Document.SetSectionText(SpacerSection, _emptySection);
				Document.SetSectionText(ConnectionsHeaderSection, _emptySection);
				Document.SetSectionText(LinksSection, _emptySection);
				Document.SetSectionText(TextMentionsSection, _emptySection);
				Document.SetSectionText(UnlinkedMentionsSection, _emptySection);
				return;
			}
			// The header text starts with a paragraph break, which is why fold checks on this
			// section use offset 1.
			string header = _paragraphBreak + Unscramble("+\u000B\u000C\u0015\u001D", "ýuï½") + TextHelper.Escape(GetEntryName(entryId, ownerType), false) + _paragraphBreak;
			Document.SetSectionText(ConnectionsHeaderSection, header);
			if (_editor.ShowLinks)
			{
				var linksText = new StringBuilder();
				SortThoughts(graph.Parents, _editor.SortOrder);
				SortThoughts(graph.Jumps, _editor.SortOrder);
				SortThoughts(graph.Children, _editor.SortOrder);
				SortThoughts(graph.Siblings, _editor.SortOrder);
				// Counts parents, siblings, jumps and children; graph.Links is not included in
				// this total.
				int total = graphResult.Data.Parents.Count + graphResult.Data.Siblings.Count + graphResult.Data.Jumps.Count + graphResult.Data.Children.Count;
				linksText.Append(Unscramble("IR[\\¦", "ó¨(¥Ç\u000Es|¦") + total.ToString(Unscramble("ú\u008B", "ß£âNz+\\")) + Unscramble("\u0010", "ßEÑ9\u0012%S¢í") + Localizer.GetText(Unscramble("7ïóëæÙÇÃÅ×Íè\u0080µ«\u0092\u008C\u0094»\u0097hfg", "d\u0080¥îb"), 0, false) + _paragraphBreak);
				if (total != 0)
				{
					// Starts true, so a separator line comes before the first group that prints
					// anything, and after each printed item it is set true again. With no parents
					// and two siblings, the result is a separator, both siblings, and a closing
					// separator.
					bool needsSeparator = true;
					foreach (Thought parent in graphResult.Data.Parents)
					{
						if (needsSeparator)
						{
							linksText.Append(Unscramble("", "4û*Én®Ö\tád!\u000C") + _paragraphBreak);
							needsSeparator = false;
						}
						linksText.Append(Unscramble("´åìó⅋ÁÈ´", "yÔ\u009DÒLZ") + TextHelper.Escape(parent.Name, true) + Unscramble("ß¡", "") + GetBelleRen(parent) + Unscramble("D", "\u0098\u0019Cxò") + _paragraphBreak);
						IEnumerable<Guid> childIds = graphResult.Data.Children.Select(child => child.Id);
						// Counts links from this parent to any child of the active thought. Up to
						// 20 such children are listed under the parent; above 20 only a count line
						// is written.
						int linkedCount = graphResult.Data.Links.Count(link => link.ThoughtIdA == parent.Id && childIds.Contains(link.ThoughtIdB));
						if (linkedCount > 0)
						{
							if (linkedCount <= 20)
							{
								foreach (Thought child in graphResult.Data.Children)
								{
									if (graphResult.Data.Links.Any(link => link.ThoughtIdA == parent.Id && link.ThoughtIdB == child.Id))
									{
										linksText.Append(Unscramble("]WEL⇡ZÚ", "p±±\u0083wU\u007F`") + TextHelper.Escape(child.Name, true) + Unscramble("î\u0092", "»Ð>ècF¼#") + GetBelleRen(child) + Unscramble(":", "") + _paragraphBreak);
									}
								}
							}
							else
							{
								linksText.Append(string.Concat(new string[] { Unscramble("\u001Fn", ""), $"{linkedCount}", Unscramble("Ý", "¿Û´\u00ADhR\n\u001F\u008F%"), Localizer.GetText(Unscramble("", "\u0007Ê?Ç\u000FåÆ6"), 0, false), Unscramble("\u001A", "") }));
							}
						}
						needsSeparator = true;
					}
					if (graphResult.Data.Siblings.Count > 0)
					{
						if (needsSeparator)
						{
							linksText.Append(Unscramble("ñ.'<", "") + _paragraphBreak);
							needsSeparator = false;
						}
						foreach (Thought sibling in graphResult.Data.Siblings)
						{
							linksText.Append(Unscramble("oLS⇪¡Ó", "S:\u0094CÏQ\u001Cy°K") + TextHelper.Escape(sibling.Name, true) + Unscramble("Å·", "ûw\u0093\u0091.") + GetBelleRen(sibling) + Unscramble("©", ";\u0093Mdµ{I\u0010:") + _paragraphBreak);
							needsSeparator = true;
						}
					}
					if (graphResult.Data.Jumps.Count > 0)
					{
						if (needsSeparator)
						{
							linksText.Append(Unscramble("\t'<5", "qÜHl¹3\n\\\u00ADwç") + _paragraphBreak);
							needsSeparator = false;
						}
						foreach (Thought jump in graphResult.Data.Jumps)
						{
							linksText.Append(Unscramble("", "@w\u0083Y") + TextHelper.Escape(jump.Name, true) + Unscramble("7Y", "DuU[t!") + GetBelleRen(jump) + Unscramble("ï", "êÖr\u0092øß") + _paragraphBreak);
							needsSeparator = true;
						}
					}
					if (needsSeparator)
					{
						linksText.Append(Unscramble("²\u0092ëà", "") + _paragraphBreak);
						needsSeparator = false;
					}
				}
				// In the foreground this waits for both mention sections, so the links text
				// appears together with them. In the background, mention text is computed on the
				// thread pool and written after the clearing below.
				Task mentionsTask = LoadTextMentionsAsync(entryId, ownerType, graph, runInBackground);
				if (!runInBackground)
				{
					await mentionsTask;
				}
				else if (!keepMentions)
				{
					Document.SetSectionText(TextMentionsSection, _emptySection);
					Document.SetSectionText(UnlinkedMentionsSection, _emptySection);
				}
				Document.SetSectionText(LinksSection, linksText.ToString());
			}
			else
			{
				Task mentionsTask = LoadTextMentionsAsync(entryId, ownerType, graph, runInBackground);
				if (!runInBackground)
				{
					await mentionsTask;
				}
				else if (!keepMentions)
				{
					Document.SetSectionText(TextMentionsSection, _emptySection);
					Document.SetSectionText(UnlinkedMentionsSection, _emptySection);
				}
				Document.SetSectionText(LinksSection, _emptySection);
			}
			Document.SetSectionText(SpacerSection, _paragraphBreak + Unscramble("q", "\u001Fo¬@¬") + _paragraphBreak);
		}

		/// <summary>
		/// The comparer is created with the editor's order and then given sortOrder, so the
		/// parameter decides the order. The list is sorted in place.
		/// </summary>
		private void SortThoughts(List<Thought> thoughts, ThoughtSortOrder sortOrder)
		{
			var comparer = new WelreLio.Client.Sorting.ThoughtComparer(_editor.SortOrder, _store.GetLoader(), _store.Options.SortCulture);
			comparer.SortOrder = sortOrder;
			thoughts.Sort(comparer.GetComparison());
		}

		/// <summary>
		/// Returns null when the section spans a single paragraph or when start plus offset is not
		/// a valid paragraph; otherwise it returns the organizer's fold state. For example, a
		/// header section starting at paragraph 12 with offset 1 checks paragraph 13.
		/// </summary>
		public bool? IsSectionFolded(Guid section, int offset = 0)
		{
			DocumentPosition start;
			DocumentPosition end;
			Document.GetSectionRange(section, false, out start, out end);
			if (end.Paragraph == start.Paragraph)
			{
				return null;
			}
			int paragraph = start.Paragraph + offset;
			if (!Document.IsValidParagraph(paragraph))
			{
				return null;
			}
			return Organizer.IsFolded(paragraph);
		}

		/// <summary>
		/// Toggles only when the paragraph is not already folded, since toggling a folded paragraph
		/// would unfold it.
		/// </summary>
		public void FoldSection(Guid section, int offset = 0)
		{
			DocumentPosition start;
			DocumentPosition end;
			Document.GetSectionRange(section, true, out start, out end);
			int paragraph = start.Paragraph + offset;
			if (!Organizer.IsFolded(paragraph))
			{
				Organizer.ToggleFold(paragraph, false);
			}
		}

		/// <summary>
		/// Text files whose display name is empty fall back to their file name.
		/// </summary>
		public string GetEntryName(Guid entryId, Attachment.SourceKind ownerType)
		{
			string name = _store.GetDisplayName(entryId, ownerType);
			if (ownerType == Attachment.SourceKind.TextFile && name.Length == 0)
			{
				name = _store.GetTextFileName(entryId);
			}
			return name;
		}

		/// <summary>
		/// With text mentions hidden, the section is cleared and unlinked mentions still load with
		/// an empty location list. Otherwise, on the thread pool, it gathers thoughts from exact
		/// search matches and recent notes, drops type thoughts when SkipTypeThoughts is set, sorts
		/// them, and lists every paragraph of their notes that contains the name. Each thought gets
		/// a heading line the first time one of its paragraphs matches. The results are written,
		/// and the unlinked load is chained, only if the entry is still current.
		/// </summary>
		private async Task LoadTextMentionsAsync(Guid entryId, Attachment.SourceKind ownerType, ThoughtGraph graph, bool runInBackground)
		{
			if (!_editor.ShowTextMentions)
			{
				// Checked because the user may have moved to another entry while this ran; a stale
				// result is only logged.
				if (_editor.CurrentEntryId == entryId)
				{
					Document.SetSectionText(TextMentionsSection, _emptySection);
					Task unlinkedTask = LoadUnlinkedMentionsAsync(entryId, ownerType, graph, new List<MentionLocation>());
					if (!runInBackground)
					{
						await unlinkedTask;
					}
				}
				else
				{
					Logger.Debug(LogText.Format(Unscramble("z]/'=?3\u0003K\0\u001Cóòâáï\u0083ÌÞÊ\u009F¤¬·°\u008E\u0080\u009E\u009C\u008D& 4hM\\BT[e$2)A\u000B\u0007\u0017\u0013ãîö", "-\u0008\\¡H\u009A*´^©Ò\u000C\u009F"), Array.Empty<object>()), 714);
				}
				return;
			}
			string name = ThoughtNames.Get(entryId);
			string searchText = name;
			var mentionsText = new StringBuilder();
			var locations = new List<MentionLocation>();
			await Task.Run(() =>
			{
				try
				{
					List<SearchResult> results = _store.Search(searchText, true, false, 100);
					results = results
						.Where(result => result.MatchQuality == SearchMatchQuality.Exact && result.EntityId != entryId)
						.ToList();
					List<SearchResult> recent = GetRecentMatches(name);
					results.AddRange(recent.Where(result => !results.Any(other => other.EntityId == result.EntityId)));
					var thoughts = new List<Thought>();
					foreach (SearchResult result in results)
					{
						if (result.Entity.SearchableEntityType == SearchableEntityType.Thought)
						{
							Thought thought = _store.FindThought(result.EntityId).Thought;
							// Skips a thought already added, which happens when several search
							// results resolve to the same thought.
							if (!thoughts.Contains(thought))
							{
								if (thought.ACType != 1 || !_editor.SkipTypeThoughts)
								{
									thoughts.Add(thought);
								}
							}
						}
					}
					SortThoughts(thoughts, _editor.SortOrder);
					int count = 0;
					foreach (Thought thought in thoughts)
					{
						int found = 0;
						string notesPath;
						DateTime modified;
						string notes = _store.GetNotes(thought.Id, Attachment.SourceKind.Thought, out notesPath, out modified, false);
						// A throwaway Markdown document splits the notes into paragraphs without
						// touching the page's own document.
						var document = new IxlerioDocument(DocumentFormat.Markdown, false);
						document.SetSectionText(document.RootSectionId, notes);
						for (int paragraph = 0; paragraph < document.ParagraphCount; paragraph++)
						{
							// A case-sensitive substring test, unlike the case-insensitive regex
							// that unlinked mentions use.
							if (document.GetParagraphText(paragraph).Contains(name))
							{
								if (found == 0)
								{
									mentionsText.Append(Unscramble("ÕÌÍ¯", "y«¡\u0019cþèâ") + TextHelper.Escape(thought.Name, true) + Unscramble("y\u0003", "ýAÈ\u001C|d") + GetBelleRen(thought) + Unscramble("\u0088", "Ô*ËÖpÎx\u0093\u001EeÇ\u000Eæ") + _lineBreak);
								}
								string excerpt = document.GetParagraphMarkup(paragraph, 1, true, true);
								// Lines of the excerpt that already appear in the mentions text
								// are dropped, so overlapping paragraph markup is not repeated.
								excerpt = RemoveDuplicateLines(excerpt, mentionsText);
								mentionsText.Append(Unscramble("©", "3l\u0098kõðf$Ú\u0096©âT\"ë") + excerpt);
								// Records the thought and paragraph index so that
								// LoadUnlinkedMentionsAsync skips paragraphs already listed here.
								locations.Add(new MentionLocation(thought.Id, paragraph));
								found++;
								count++;
							}
						}
					}
					// The count header is inserted at the front once the total is known.
					mentionsText.Insert(0, Unscramble("ÏÐÙ!)", "\u00A0bÜ\rÞV¨.Ì") + count.ToString(Unscramble("\u001Fh", "Ó\u008B-ÄbU¹\u0010P")) + Unscramble("\u0015", "") + Localizer.GetText(Unscramble("", "\u00A0Ñ°F±1vcÖ¸"), 0, false) + _paragraphBreak);
				}
				catch (Exception ex)
				{
					// If an exception occurs partway through, the text built so far is still
					// written below.
					Logger.Warning(LogText.Format(Unscramble("\u00A0\u0094\u0090\u009Fr}yxp\u0005_V[3+'?3\u0003K\u0014\u0016ò§ìôÿÈÆØÖÔµ÷ô", "¸Õ!6\u0099\u0015") + ex?.ToString(), Array.Empty<object>()), 787);
				}
			});
			if (_editor.CurrentEntryId == entryId)
			{
				Document.SetSectionText(TextMentionsSection, mentionsText.ToString());
				Task unlinkedTask = LoadUnlinkedMentionsAsync(entryId, ownerType, graph, locations);
				if (!runInBackground)
				{
					await unlinkedTask;
				}
			}
			else
			{
				Logger.Debug(LogText.Format(Unscramble("", "g\u009F¼_yÂ"), Array.Empty<object>()), 798);
			}
		}

		/// <summary>
		/// With unlinked mentions hidden, the section is cleared and folds are applied at once.
		/// Otherwise it builds search terms from the active thought's name and, with
		/// SplitCommaNames set, from its comma-separated parts. It searches each term, scans the
		/// notes of the matching thoughts for a regex built from the terms and their word forms,
		/// and lists paragraphs not already shown as text mentions. A match that lies outside any
		/// link or markup is wrapped with a Mention field code.
		/// </summary>
		private async Task LoadUnlinkedMentionsAsync(Guid entryId, Attachment.SourceKind ownerType, ThoughtGraph graph, List<MentionLocation> linkedLocations)
		{
			if (!_editor.ShowUnlinkedMentions)
			{
				if (_editor.CurrentEntryId == entryId)
				{
					Document.SetSectionText(UnlinkedMentionsSection, _emptySection);
					ApplyFoldState();
				}
				else
				{
					Logger.Debug(LogText.Format(Unscramble("hOAYO-%5y\u0012\u0002\u001D\0\u0010÷ù±þðÔ\u008DÙÞ¬½¹¸°\u0096ÌÞÚqfee}@\u000C[[2h,><\n\u000C\u0017\u001D", ""), Array.Empty<object>()), 812);
				}
				return;
			}
			var unlinkedText = new StringBuilder();
			await Task.Run(() =>
			{
				try
				{
					int count = 0;
					string name = graph.ActiveThought.Name;
					var searchTerms = new List<string>();
					searchTerms.Add(name);
					string otherForm;
					if (_editor.SplitCommaNames)
					{
						string[] parts = name.Split(',', StringSplitOptions.None);
						// For example, the name "Paris, France" with a parent named "France" adds
						// the term "Paris" but not "France", so parts already covered by a
						// parent's name are not searched.
						if (parts.Length > 1)
						{
							var parentNames = new HashSet<string>();
							foreach (Thought parent in graph.Parents)
							{
								foreach (string part in parent.Name.Split(',', StringSplitOptions.None))
								{
									parentNames.Add(part.Trim());
								}
							}
							foreach (string part in parts)
							{
								string term = part.Trim();
								string variant = Util.GetWordForms(term, out otherForm);
								if (!parentNames.Contains(term) && !parentNames.Contains(variant))
								{
									searchTerms.Add(term);
								}
							}
						}
					}
					var pattern = new StringBuilder();
					pattern.Append(Unscramble("\0", "p\u000C\u0089\"©_\u001D"));
					foreach (string term in searchTerms)
					{
						string trimmed = term.Trim();
						string variant = Util.GetWordForms(trimmed, out otherForm);
						// The opening piece is one character long, so a Length above 1 means an
						// alternative has already been appended and needs a separator first.
						if (pattern.Length > 1)
						{
							pattern.Append(Unscramble("r", "\u0011~Þ\u009F"));
						}
						// Each alternative covers the trimmed term and the word form that
						// GetWordForms returns for it, both escaped.
						pattern.Append(Unscramble("8\t", "ã á~}Õ]\u0090yJ") + Regex.Escape(trimmed) + Unscramble("", "HX\u000B4\u0090ò\u0015~ë*¶") + Regex.Escape(variant) + Unscramble("\u009Dª", "_8>ë+$Ù"));
					}
					pattern.Append(Unscramble("c", "«~8ç\u009E"));
					var regex = new Regex(pattern.ToString(), RegexOptions.IgnoreCase | RegexOptions.Compiled);
					var visited = new HashSet<Guid>();
					var thoughts = new List<Thought>();
					foreach (string term in searchTerms)
					{
						string trimmed = term.Trim();
						// Terms shorter than two characters are not searched, though they still
						// take part in the regex.
						if (trimmed.Length >= 2)
						{
							List<SearchResult> results = _store.Search(trimmed, true, false, 100)
								.Where(result => result.MatchQuality == SearchMatchQuality.Exact && result.EntityId != entryId)
								.ToList();
							string recentKey;
							// The recent-note lookup uses the form returned through the out
							// parameter, not the term itself.
							Util.GetWordForms(trimmed, out recentKey);
							List<SearchResult> recent = GetRecentMatches(recentKey)
								.Where(result => result.EntityId != entryId)
								.ToList();
							results.AddRange(recent.Where(result => !results.Any(other => other.EntityId == result.EntityId)));
							foreach (SearchResult result in results)
							{
								if (result.Entity.SearchableEntityType == SearchableEntityType.Thought)
								{
									Thought thought = _store.FindThought(result.EntityId).Thought;
									if (!thoughts.Contains(thought))
									{
										if (thought.ACType != 1 || !_editor.SkipTypeThoughts)
										{
											thoughts.Add(thought);
										}
									}
								}
							}
						}
					}
					SortThoughts(thoughts, _editor.SortOrder);
					foreach (Thought thought in thoughts)
					{
						// visited keeps a thought's notes from being scanned twice.
						if (!visited.Contains(thought.Id))
						{
							visited.Add(thought.Id);
							int found = 0;
							DateTime modified;
							string notes = _store.GetNotes(thought.Id, Attachment.SourceKind.Thought, out otherForm, out modified, false);
							var document = new IxlerioDocument(DocumentFormat.Markdown, false);
							document.SetSectionText(document.RootSectionId, notes);
							DocumentPosition rangeStart;
							DocumentPosition rangeEnd;
							document.GetSectionRange(document.RootSectionId, false, out rangeStart, out rangeEnd);
							for (int paragraph = rangeStart.Paragraph; paragraph <= rangeEnd.Paragraph && found < MaxMentionsPerThought; paragraph++)
							{
								string text = document.GetParagraphText(paragraph);
								if (text.Contains(Unscramble("", "")))
								{
									continue;
								}
								if (text.Length > MaxParagraphLength)
								{
									// Only the first MaxParagraphLength characters are matched.
									text = text.Remove(MaxParagraphLength);
								}
								Match match = regex.Match(text);
								if (!match.Success)
								{
									continue;
								}
								int matchIndex = match.Index;
								int currentParagraph = paragraph;
								// Paragraphs already listed as text mentions for the same thought
								// are skipped.
								if (linkedLocations.Any(location => location.ThoughtId == thought.Id && location.Paragraph == currentParagraph))
								{
									continue;
								}
								string markup = document.GetParagraphMarkup(paragraph, 1, false, true);
								markup = RemoveDuplicateLines(markup, unlinkedText);
								// LastIndexOf returns -1 when the character is missing, so
								// contentStart is then 0 and the whole markup is searched.
								int contentStart = markup.LastIndexOf(Unscramble("t", "Ú2ï\u0081Zù\u007FÞSÜ2")) + 1;
								string plain = markup;
								// Tokens, markup and field codes are stripped only from
								// contentStart onward, and the match is repeated on the stripped
								// text.
								plain = MarkupRewriter.ReplaceTokens(plain, token => "", -1, contentStart);
								plain = TextHelper.MarkupRegex.Replace(plain, "", -1, contentStart);
								bool hadCodes = false;
								MatchCollection codes = FieldCodeRegex.Matches(plain);
								string stripped = FieldCodeRegex.Replace(plain, "", -1, contentStart);
								// A changed string means field codes were removed; they are put
								// back at their original indices below so the listed markup keeps
								// them.
								hadCodes = stripped != plain;
								plain = stripped;
								match = regex.Match(plain, contentStart);
								if (!match.Success)
								{
									continue;
								}
								markup = plain;
								match = regex.Match(markup, contentStart);
								if (!match.Success)
								{
									continue;
								}
								if (found == 0)
								{
									unlinkedText.Append(Unscramble("éÀÑ£", "\u0011Ø\u0003öæåÞóõ¦K") + TextHelper.Escape(thought.Name, true) + Unscramble("\u0083Í", "") + GetBelleRen(thought) + Unscramble("w", "agßµG£\u000EÀ¹w(_Ñ") + _lineBreak);
								}
								if (hadCodes)
								{
									foreach (Match code in codes)
									{
										markup = markup.Insert(code.Index, code.Value);
									}
								}
								// A match that starts inside or right at the end of a link token,
								// or inside markup, is listed without a new link.
								bool canLink = true;
								foreach (global::Ixlerio.Documents.Markup.Token token in LinkScanner.FindLinks(markup))
								{
									if (token.Start <= match.Index && token.Start + token.Length >= match.Index)
									{
										canLink = false;
									}
								}
								if (TextHelper.Parse(markup).IsInsideMarkup(match.Index))
								{
									canLink = false;
								}
								if (canLink)
								{
									// The mention records the entry, the thought, the paragraph
									// relative to the notes range, the match position and length
									// in the raw paragraph text, and the notes modification ticks.
									var mention = new FieldCode(FieldCodeKind.Mention, new object[] { entryId, thought.Id, paragraph - rangeStart.Paragraph, matchIndex, match.Length, modified.Ticks });
									// The closing part is inserted after the match before the
									// opening part is inserted at match.Index, so the first
									// insertion cannot shift the position used by the second.
									string linked = markup.Insert(match.Index + match.Length, string.Concat(Unscramble("@\u000C", "ìÌuíÀ"), $"{mention}", Unscramble("ä", ""), "\uF404"));
									linked = linked.Insert(match.Index, string.Concat("\uF404", Unscramble("\0", "")));
									unlinkedText.Append(Unscramble("Í", "¼=\u001B²\u001AÇY\u0015") + linked + _lineBreak);
								}
								else
								{
									unlinkedText.Append(Unscramble("=", "A5Ñî¹Â¯w]úIuè-ÜÞ") + markup + _lineBreak);
								}
								count++;
								found++;
							}
						}
					}
					// The count header is inserted at the front once all thoughts are scanned.
					unlinkedText.Insert(0, Unscramble("T]¦¯³", "") + count.ToString(Unscramble("¨Ý", "(\u0094ÖSÇNÇÄÀ  v~")) + Unscramble("b", "Lx`\u001DZ\u008C") + Localizer.GetText(Unscramble("", ""), 0, false) + _paragraphBreak);
				}
				catch (Exception ex)
				{
					Logger.Warning(LogText.Format(Unscramble("", "") + ex?.ToString(), Array.Empty<object>()), 1038);
				}
			});
			if (_editor.CurrentEntryId == entryId)
			{
				Document.SetSectionText(UnlinkedMentionsSection, unlinkedText.ToString());
				// Folds are applied only after the last connection section has its text, which
				// also enables ReadFoldState.
				ApplyFoldState();
			}
			else
			{
				Logger.Debug(LogText.Format(Unscramble("", ""), Array.Empty<object>()), 1049);
			}
		}

		/// <summary>
		/// Splits text on '\n' and drops leading lines found in existing that are followed there by
		/// '\n' or by the end of the builder; each search starts from where the previous line was
		/// found. The first line not found ends skipping, and every later line is kept. The last
		/// line is never checked and is always kept. For example, "A\nB\nC" with "A" already
		/// present gives "B" and "C" joined. Empty text comes back empty.
		/// </summary>
		public static string RemoveDuplicateLines(string text, StringBuilder existing)
		{
			string[] lines = text.Split(new char[] { '\n' }, StringSplitOptions.None);
			int searchFrom = 0;
			bool skipping = true;
			var kept = new List<string>();
			for (int i = 0; i < lines.Length - 1; i++)
			{
				if (skipping)
				{
					string line = lines[i];
					int found = StringBuilderExtensions.IndexOf(existing, line, searchFrom, false);
					if (found != -1)
					{
						char next = '\0';
						if (existing.Length > found + line.Length)
						{
							next = existing[found + line.Length];
						}
						if (next == 0 || next == '\n')
						{
							searchFrom = found;
							continue;
						}
					}
					skipping = false;
				}
				kept.Add(lines[i]);
			}
			kept.Add(lines[lines.Length - 1]);
			return string.Join(Unscramble("3", ""), kept);
		}

		/// <summary>
		/// Returns the store's URL for the thought, used as the link target in connection and
		/// mention lines.
		/// </summary>
		private string GetBelleRen(Thought thought)
		{
			return _store.GetThoughtUrl(thought, (string)null, false);
		}

		/// <summary>
		/// Collapsed connections fold the whole header at offset 1 and skip the other three
		/// sections; otherwise each flagged section is folded. Nothing here ever unfolds.
		/// </summary>
		private void ApplyFoldState()
		{
			if (IsConnectionsCollapsed)
			{
				FoldSection(ConnectionsHeaderSection, 1);
			}
			else
			{
				if (IsLinksCollapsed)
				{
					FoldSection(LinksSection, 0);
				}
				if (IsTextMentionsCollapsed)
				{
					FoldSection(TextMentionsSection, 0);
				}
				if (IsUnlinkedMentionsCollapsed)
				{
					FoldSection(UnlinkedMentionsSection, 0);
				}
			}
			_foldStateApplied = true;
		}

		/// <summary>
		/// Matches cached note texts from the current brain by case-insensitive substring; an empty
		/// text matches every cached entry, since IndexOf returns 0 for an empty string. Only
		/// thought entries become search results.
		/// </summary>
		private List<SearchResult> GetRecentMatches(string text)
		{
			List<RecentNote> entries = RecentNotes.Values
				.Where(entry => entry.BrainId == _store.CurrentBrainId && entry.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) != -1)
				.ToList();
			var results = new List<SearchResult>();
			foreach (RecentNote entry in entries)
			{
				if (entry.OwnerType == Attachment.SourceKind.Thought)
				{
					results.Add(SearchResult.FromEntity(_store.FindThought(entry.EntryId).Thought));
				}
			}
			return results;
		}

		internal string ExtractField(string text, int fieldIndex)
		{
			int start = 0;
			int index = 0;
			do
			{
				start = text.IndexOf('\uF400', start);
				if (start == -1)
				{
					throw new Exception(Unscramble("Äþì¿ÃÃÛÎ¥¡ð±·\u0080\u0080\u0097\u0089", "E/ÍH\"¦"));
				}
				int end = text.IndexOf('\uF400', start + 1);
				if (end == -1)
				{
					throw new Exception(Unscramble("TN\u0008JXYd?=>\u0007\u000B\u000B\u0006", ""));
				}
				if (index == fieldIndex)
				{
					return text.Substring(start + 1, end - (start + 1));
				}
				index++;
				start = end + 1;
			}
			while (start <= text.Length - 1);
			throw new Exception(Unscramble("", "tyØ\u0017¾6é·É²%\u008A³"));
		}

		/// <summary>
		/// An existing entry gets its text and timestamp refreshed. A new entry is added, and once
		/// the count passes MaxRecentNotes the entry with the earliest UpdatedUtc is removed.
		/// </summary>
		public static void RememberNotes(Guid brainId, Guid entryId, Attachment.SourceKind ownerType, string text)
		{
			if (RecentNotes.ContainsKey(entryId))
			{
				RecentNotes[entryId].Update(text);
				return;
			}
			var entry = new RecentNote(brainId, entryId, ownerType, text);
			RecentNotes.Add(entryId, entry);
			DateTime oldest = DateTime.UtcNow;
			Guid oldestId = Guid.Empty;
			if (RecentNotes.Count > MaxRecentNotes)
			{
				foreach (RecentNote recent in RecentNotes.Values)
				{
					if (recent.UpdatedUtc < oldest)
					{
						oldest = recent.UpdatedUtc;
						oldestId = recent.EntryId;
					}
				}
				RecentNotes.Remove(oldestId);
			}
		}

		/// <summary>
		/// Text of length 0 or 1, such as a section holding only the empty-section marker, counts
		/// as no title.
		/// </summary>
		public string GetTitleLinkText()
		{
			string text = Document.GetSectionText(TitleSection);
			if (text.Length <= 1)
			{
				return "";
			}
			return ExtractField(text, 0);
		}

		/// <summary>
		/// Follows the same rules as GetTitleLinkText, but for the notes section.
		/// </summary>
		public string GetNotesLinkText()
		{
			string text = Document.GetSectionText(NotesSection);
			if (text.Length <= 1)
			{
				return "";
			}
			return ExtractField(text, 0);
		}

		private static readonly ILogger Logger = LogManager.GetLogger(Unscramble("", "\u008CW&DVý0"));

		/// <summary>
		/// Used by LoadUnlinkedMentionsAsync both to strip field codes and to find them again for
		/// reinsertion.
		/// </summary>
		private static readonly Regex FieldCodeRegex = new Regex(Unscramble("", "x5]£¢Æ"), RegexOptions.Compiled);

		/// <summary>
		/// Keyed by entry id, so each entry has at most one cached note.
		/// </summary>
		private static Dictionary<Guid, RecentNote> RecentNotes = new Dictionary<Guid, RecentNote>();

		/// <summary>
		/// Pairs a thought id with a paragraph index counted from 0 in the throwaway document;
		/// LoadUnlinkedMentionsAsync compares these against its own paragraph numbers to skip
		/// paragraphs already listed.
		/// </summary>
		private class MentionLocation
		{
			public Guid ThoughtId;
			public int Paragraph;

			public MentionLocation(Guid thoughtId, int paragraph)
			{
				ThoughtId = thoughtId;
				Paragraph = paragraph;
			}
		}

		/// <summary>
		/// A copy of a note's text with the UTC time of its last update, which RememberNotes uses
		/// to choose what to evict.
		/// </summary>
		private class RecentNote
		{
			public Guid EntryId { get; private set; }
			public Guid BrainId { get; private set; }
			public Attachment.SourceKind OwnerType { get; private set; }
			public string Text { get; private set; }
			public DateTime UpdatedUtc { get; private set; }

			public RecentNote(Guid brainId, Guid entryId, Attachment.SourceKind ownerType, string text)
			{
				BrainId = brainId;
				EntryId = entryId;
				OwnerType = ownerType;
				Text = text;
				UpdatedUtc = DateTime.UtcNow;
			}

			public void Update(string text)
			{
				Text = text;
				UpdatedUtc = DateTime.UtcNow;
			}
		}
	}
}
