/*
 * Opens an add-note editor window and exports note content for a local site. LoadAddNoteWindow
 * reads the current note editor's state, can restore a pending link and save the content, then
 * opens a new IxlerioNotesEditor that is prefilled and wired to save and options handlers.
 * GetNoteHTMLTags and ExportImagesToLocalSite copy or render images into a folder under a site
 * root named by _xxx_xxx_x_xxx______xxxx, and each returns a map from link text to its new
 * location. CreateTabsSearchContext builds a search context whose scope tabs depend on settings
 * flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ixlerio;
using CalsaVia;
using Ixlerio.Notes;
using SkiaSharp;
using WelreLio.Data;
using WelreLio.Data.Content;
using WelreLio.Data.Model;
using WelreLio.Logging;
using WelreLio.UI;
using Xwt;

namespace WelreLio
{
	public partial class IxlerioOrganizer : VBox, IIxlerioNotesEditor
	{
		internal void LoadAddNoteWindow()
		{
			// Only continues when the tab id of the current document's main thought equals
			// ___xx_xxx_xx_x____xxx_, the same tab that CreateTabsSearchContext always includes
			// and uses as its home tab.
			if (_x__x___xxx_x__x____x_.GetTabId(_xx_x_x_x__x_xxx__x__.NoteEditor.Document.MainThoughtId) != ___xx_xxx_xx_x____xxx_) {
				return;
			}
			
			string errorMessage;
			string linkedThoughtName;
			NoteActivity activity;
			NoteActivity conversation;
			bool isLast;
			_xx_x_x_x__x_xxx__x__.GetNotesEditorState(_xx_x_x_x__x_xxx__x__.NoteEditor.Document, out linkedThoughtName, out errorMessage, out activity, out conversation, out isLast);
			// Of the state read above, only the error decides anything here: a non-null error
			// shows an error for the document and no window opens.
			if (errorMessage != null) {
				ShowErrorMessage(_xx_x_x_x__x_xxx__x__.NoteEditor.Document);
				return;
			}
			
			PendingLink pendingLink = null;
			bool autoLinkEnabled = IxlerioDesktop.Settings.AutoLinkEnabled;
			// A pending link is looked up only when the editor is not request-only and the
			// auto-link setting is on. It is dropped if its thought no longer resolves, so the
			// prefill step below can read the thought's name after a non-null check.
			if (!_xx_x_x_x__x_xxx__x__.NoteEditor.IsRequestOnly && autoLinkEnabled) {
				pendingLink = _xx_x_x_x__x_xxx__x__.GetPendingLink(_xx_x_x_x__x_xxx__x__.NoteEditor.Document);
				if (pendingLink != null) {
					if (((ThoughtDocumentManager)_x___x__x_____x_xxxx__xx).GetThoughtNote((Guid)pendingLink.ThoughtId).Thought == null) {
						pendingLink = null;
					}
					else {
						_xx_x_x_x__x_xxx__x__.RestorePendingLink(pendingLink.LinkedThoughtId, pendingLink.LinkType, false);
					}
				}
			}
			
			// The Options handler uses this captured reference rather than reading the property
			// again when clicked.
			NoteEditorInfo noteEditorInfo = _xx_x_x_x__x_xxx__x__.NoteEditor;
			// Captured for the save handler's progress flag, while that handler's
			// RequestedThoughtName branch reads IsRequestOnly again at click time.
			bool isRequestOnly = _xx_x_x_x__x_xxx__x__.NoteEditor.IsRequestOnly;
			if (!isRequestOnly && autoLinkEnabled) {
				// Runs under the same condition as the pending-link lookup and before the content
				// and selection are read below.
				_xx_x_x_x__x_xxx__x__.SaveNotesEditorContent(true, true);
			}
			_xx_x_x_x__x_xxx__x__.OnIxlerioContentChanged();
			
			string noteContent = _xx_x_x_x__x_xxx__x__.ContentProvider.GetNotesEditorContent(_xx_x_x_x__x_xxx__x__.NoteEditor, false);
			string selectedText = _x__x___xxx_x__x____x_.GetSelectedText(_xx_x_x_x__x_xxx__x__.NoteEditor.Document, _xx_x_x_x__x_xxx__x__.NoteEditor.Selection, false);
			
			// This check comes after the save and the content-changed call, so those side effects
			// happen even when adding is refused. On refusal a localized title and message are
			// shown and no editor is created.
			if (!_xx_x_x_x__x_xxx__x__.CanAddNote(_xx_x_x_x__x_xxx__x__.NoteEditor.Document, _xx_x_x_x__x_xxx__x__.NoteEditor.Selection)) {
				string title = TextResources.GetText(DecodeString("PJXVI\u0004,&\"2\u0016E;\u0017öæâüøðÏÝÝÜ²¤»µ¤\u0086\u0082»\u0097hf", ""), 0, false);
				string message = TextResources.GetText(DecodeString("¦\u0080\u0082\u0098vIwsUG]\u0018t*=35\t\u0003=\u0010\u0010æéåñðÈëÛÉ\u008E\u00A0¾¼", "»*#ß1}û\u00822vÞ"), 1, false);
				IxlerioDesktop.Dialogs.ShowMessage(title, message);
				return;
			}

			IxlerioNotesEditor newNoteEditor = new IxlerioNotesEditor(BrainApplication.MainWindow, true, true, true);
			
			newNoteEditor.SetLinkedThoughtText(GetThoughtDisplayName(_xx_x_x_x__x_xxx__x__.NoteEditor.Document, false));

			// Whether the selection is a question decides both the prefill below and whether the
			// save handler shows progress messages.
			bool isQuestion = IxlerioUtilities.IsNoteQuestion(selectedText);
			
			// Prefill priority: the pending link's thought name, then non-empty content that is
			// not a question, otherwise the editor opens empty. For example, with no pending link,
			// content "abc", a non-question selection and a normal editor, CurrentText becomes
			// "abc" and the conversation processes NoteInstructions.
			if (pendingLink != null) {
				Thought linkedThought = ((ThoughtDocumentManager)_x___x__x_____x_xxxx__xx).GetThoughtNote((Guid)pendingLink.ThoughtId).Thought;
				newNoteEditor.NoteEditor.CurrentText = linkedThought.Name;
				newNoteEditor.NoteEditor.UpdateHandlerForNoteTakingMessage();
			}
			else if (noteContent != "" && !isQuestion) {
				newNoteEditor.NoteEditor.CurrentText = noteContent;
				// A request-only editor only updates the note-taking message handler, while a
				// normal editor also starts the NoteInstructions exchange.
				if (isRequestOnly) {
					newNoteEditor.NoteEditor.UpdateHandlerForNoteTakingMessage();
				}
				else {
					newNoteEditor.NoteEditor.Conversation.ProcessReceivedMessage(NoteRequestType.NoteInstructions, false, true);
				}
			}
			
			// The save handler checks in order: exactly one selected thought, then
			// ChildThoughtName, then RequestedThoughtName, and it acts on the first that applies.
			// progress messages are shown only when the editor was neither request-only nor a
			// question when the window opened.
			newNoteEditor.SaveClicked += (sender, args) => {
				bool showProgressMessages = !isRequestOnly && !isQuestion;
				// Zero or several selected thoughts fall through to the name checks.
				if (newNoteEditor.SelectedThoughts.Count == 1) {
					Thought selectedThought = ((ThoughtDocumentManager)_x___x__x_____x_xxxx__xx).GetThoughtNote(newNoteEditor.SelectedThoughts[0].ThoughtId).Thought;
					SendActionToHost(selectedThought, showProgressMessages);
					return;
				}
				if (newNoteEditor.ChildThoughtName != null) {
					// Creates a child of the active thought under a fresh id and tags it with the
					// settings' generated tag and activity source.
					var linkResult = ((ThoughtDocumentManager)_x___x__x_____x_xxxx__xx).LinkThought(((ThoughtEntity)((ThoughtDocumentManager)_x___x__x_____x_xxxx__xx).ActiveThought).Id, ThoughtUtilities.Ids.GetNewThoughtId(), newNoteEditor.ChildThoughtName, LinkRelation.Child, default(Guid?), IxlerioDesktop.Settings.OpenAIGeneratedTag, false, IxlerioDesktop.Settings.ActivitySource);
					// If linking returns no thoughts, the handler ends without sending anything.
					if (linkResult.Thoughts.Count > 0) {
						SendActionToHost(linkResult.Thoughts[0], showProgressMessages);
						return;
					}
				}
				else if (newNoteEditor.RequestedThoughtName != null) {
					if (_xx_x_x_x__x_xxx__x__.NoteEditor.IsRequestOnly) {
						bool requestSent;
						// The request text joins the selection captured when the window opened,
						// not at save time, with the requested name.
						_xx_x_x_x__x_xxx__x__.CreateThoughtRequest(DecodeString("ò", "¥´\u008BÃñ½") + selectedText + DecodeString("\\ ", "") + newNoteEditor.RequestedThoughtName + DecodeString("\u0090", "¸7,\u009D\r¾LZoÍNP¼<>F\u009F"), out requestSent, false);
						return;
					}
					_xx_x_x_x__x_xxx__x__.CreateNewThought(newNoteEditor.RequestedThoughtName, false);
				}
			};
			
			newNoteEditor.OptionsClicked += (sender, args) => {
				_xx_x_x_x__x_xxx__x__.ShowOrganizerTabNotesOptions(noteEditorInfo, true);
			};
			
			// Both handlers are attached before the window is shown, so the first click already
			// reaches them.
			newNoteEditor.Show();
		}

		internal static Dictionary<string, string> GetNoteHTMLTags(HomePage homePage, bool useRelativeLinks, IxlerioContext ixlerioContext, List<NoteExport.SourceFile> activitySourceFiles, string localSiteRootFolder)
		{
			var renamedLinks = new Dictionary<string, string>();
			// The text of all pages is read once and searched for each image attachment's link
			// below.
			string allPagesText = ixlerioContext.GetPagesText(0, ixlerioContext.PageCount - 1, null);
			foreach (var activitySourceFile in activitySourceFiles) {
				var attachmentsResult = ((ThoughtDocumentManager)homePage).GetThoughtAttachments(activitySourceFile.ThoughtId, activitySourceFile.BrainId, true);
				// A source file whose attachment lookup fails adds no entries and raises no error.
				if (attachmentsResult.IsSuccess()) {
					List<Attachment> attachments = homePage.ToAttachmentList(attachmentsResult.Item);
					var filesFolder = Path.Combine(localSiteRootFolder, _xxx_xxx_x_xxx______xxxx);
					// An image file is exported only if its id appears in the page text after the
					// link prefix. Unreferenced images are not copied.
					foreach (var imageAttachment in attachments.Where(attachment => attachment.Kind == AttachmentKind.ImageFile).ToList()) {
						string attachmentId = imageAttachment.Id.ToString();
						if (allPagesText.IndexOf(DecodeString("Z", "") + AttachmentLinks.LinkPrefix + DecodeString("#", "") + attachmentId) != -1) {
							var srcImagePath = imageAttachment.FullPath;
							var srcExtension = Path.GetExtension(srcImagePath);
							bool useOriginalFile = true;
							// Images with one specific lowercased extension are converted with
							// ExportToAKMFile into a file named by the attachment id plus a fixed
							// suffix. Any other extension is copied unchanged.
							if (srcExtension.ToLowerInvariant() == DecodeString("Á\u0081\u0098g|", "8·³L\u0001\u0098BÔß=0")) {
								var exportedFileName = attachmentId + DecodeString("\u0003DU%", "");
								Directory.CreateDirectory(filesFolder);
								var pathToTheExportedFile = Path.Combine(filesFolder, exportedFileName);
								try {
									ImageFileUtilities.ExportToAKMFile(srcImagePath, pathToTheExportedFile);
									// With relative links the key is scheme, prefix and file name.
									// Otherwise the key also carries the attachment folder for the
									// location, with backslashes turned into forward slashes. In
									// both cases the value is the folder name followed by the new
									// file name.
									if (useRelativeLinks) {
										renamedLinks[AttachmentLinks.LinkScheme + DecodeString("\u0093", "") + AttachmentLinks.LinkPrefix + DecodeString("¬", "Ç\u0088<ö.û") + imageAttachment.FileName] = _xxx_xxx_x_xxx______xxxx + DecodeString("[", "àý\u0086\u000Fúï") + exportedFileName;
									}
									else {
										string keyImageName = DecodeString("CE__{g`", "Eüöë¹\u0087«\u009Bª\rí") + homePage.GetAttachmentsFolder(imageAttachment.Location).Replace('\\', '/') + DecodeString("1", "Åzêò<Ó\u0089~\u0012²úæ") + AttachmentLinks.LinkScheme + DecodeString("Ø", "«\u0081$¦\u008BìLË") + AttachmentLinks.LinkPrefix + DecodeString("\u0012", "³n\u0092\u0088\u001Bofø³åØ") + imageAttachment.FileName;
										renamedLinks[keyImageName] = _xxx_xxx_x_xxx______xxxx + DecodeString("ü", "") + exportedFileName;
									}
									// Cleared only after the export succeeds. When it throws, the
									// error is logged and the original file is copied below
									// instead.
									useOriginalFile = false;
								}
								catch (Exception ex) {
									_x__x_x_x__xx__x_x.LogError(LogMessage.Format(string.Concat(DecodeString("", ""), srcImagePath, DecodeString("\u001E$?s\n//O\u001F\u0010åì÷¹ÔÈ\u008E", ""), pathToTheExportedFile, DecodeString("÷óÈÌ\u0096\u0082al`cwJB\t\u001A", "\u00A0cmfïK«\u0002"), $"{ex}"), Array.Empty<object>()), 2536);
								}
							}
							
							if (useOriginalFile) {
								// The copy is named by the attachment id plus the original
								// extension, so an id with ".jpg" gives "<id>.jpg". An existing
								// file is overwritten.
								string imageKeyText = attachmentId + srcExtension;
								Directory.CreateDirectory(filesFolder);
								var destinationPath = Path.Combine(filesFolder, imageKeyText);
								File.Copy(srcImagePath, destinationPath, true);
								if (useRelativeLinks) {
									renamedLinks[AttachmentLinks.LinkScheme + DecodeString("\u00A0", "{¹©°è|ª\u009B\u0013È,g") + AttachmentLinks.LinkPrefix + DecodeString("]", ".\u0091íÄUó¯r") + imageAttachment.FileName] = _xxx_xxx_x_xxx______xxxx + DecodeString("ß", "\u00A0`.Á÷\"@Üúò¦") + imageKeyText;
								}
								else {
									string keyImageName = DecodeString("", "") + homePage.GetAttachmentsFolder(imageAttachment.Location).Replace('\\', '/') + DecodeString("s", "ãG\u009E\u0092³") + AttachmentLinks.LinkScheme + DecodeString("°", "") + AttachmentLinks.LinkPrefix + DecodeString("W", "") + imageAttachment.FileName;
									renamedLinks[keyImageName] = _xxx_xxx_x_xxx______xxxx + DecodeString("ã", "T\u001440¹") + imageKeyText;
								}
							}
						}
					}
					
					// Content images are always copied, with no page-text check. Their value is a
					// scheme-and-prefix link to the new name rather than a folder path. A later
					// entry with an equal key replaces the earlier one.
					foreach (var contentAttachment in attachments.Where(attachment => attachment.Kind == AttachmentKind.ContentImage).ToList()) {
						string imageKeyText = contentAttachment.Id.ToString() + DecodeString("\u0003DU%", "%å¿bòk¬æ²#");
						string sourcePath = contentAttachment.FullPath;
						Directory.CreateDirectory(filesFolder);
						string destinationPath = Path.Combine(filesFolder, imageKeyText);
						File.Copy(sourcePath, destinationPath, true);
						renamedLinks[DecodeString("7ïóëæ³", "óôAOö\u00933sºÏaÎÌ") + contentAttachment.FileName] = AttachmentLinks.LinkScheme + DecodeString("\u0014", "") + AttachmentLinks.LinkPrefix + DecodeString("\r", "") + imageKeyText;
					}
				}
			}
			return renamedLinks;
		}
		
		internal static Dictionary<string, string> ExportImagesToLocalSite(SKColor fileImageLinkColoring, ThoughtDocumentManager thoughts, IxlerioContext ixlerioContext, string localSiteRootFolder)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			for (int i = 0; i < ixlerioContext.PageCount; i++)
			{
				string localTextView = ixlerioContext.GetPageText(i);
				// Group 1 of each image match is the map key, and group 2 names the resource to
				// render with the given color and a scale of 1.
				foreach (Match match in IxlerioUtilities.ImageRegex.Matches(localTextView))
				{
					string text = match.Groups[1].Value;
					// A key found again, on the same page or a later one, is skipped, so the first
					// match's file is reused for every repeat.
					if (!dictionary.ContainsKey(text))
					{
						// Each distinct key gets a fresh GUID, so every export writes new file
						// names.
						Guid guid = Guid.NewGuid();
						using (Stream imagesStream = ResourcesService.GetImagesStream(match.Groups[2].Value, fileImageLinkColoring, fileImageLinkColoring, 1f))
						{
							Directory.CreateDirectory(localSiteRootFolder + DecodeString("\0", "À\u0007nø·&") + _xxx_xxx_x_xxx______xxxx);
							using (FileStream fileStream = File.Create(string.Concat(new string[]
							{
								localSiteRootFolder,
								DecodeString("ã", "~86ß\"&ç\u0002\u009B\"É,t"),
								_xxx_xxx_x_xxx______xxxx,
								DecodeString("\u009EÕÞ²¥ù", ""),
								$"{guid}",
								DecodeString("&\u007Fxz", "\u0095O·k\u0087BJ÷")
							})))
							{
								// Rewinds the stream so the copy starts from its first byte,
								// wherever the stream was left.
								imagesStream.Seek(0L, SeekOrigin.Begin);
								imagesStream.CopyTo(fileStream);
							}
						}
						// The value is built from the folder name and GUID, like the file path
						// written above but without the site root.
						string str = string.Concat(new string[]
						{
							DecodeString("%PO1", "l¶äûA¡\u0008r"),
							_xxx_xxx_x_xxx______xxxx,
							DecodeString("\u0095¬©»¾ð", ""),
							$"{guid}",
							DecodeString("\u008AÛÜÞé", "Û\u009C'\u0005w")
						});
						dictionary.Add(text, str);
					}
				}
			}
			return dictionary;
		}

		private IxlerioContext CreateTabsSearchContext()
		{
			// Builds a context on the brain path and sets its scope to a tab list joined by
			// separators.
			IxlerioContext searchContext = new IxlerioContext(_x__x___xxx_x__x____x_.BrainPath, false);
			StringBuilder tabsText = new StringBuilder();
			// Tabs are added in this order: test, organizer and prompts, each only if its setting
			// is on, then the always-included tab, then the four testing tabs when that setting is
			// on.
			if (IxlerioDesktop.Settings.IncludeTestTab) {
				tabsText.Append(_x__x___xxx_x__x____x_.GetTabPath(_x___x___xxx____xx__x) + DecodeString("4", "\rÒbû³Å|Mj\t\u0012WN"));
			}
			if (IxlerioDesktop.Settings.IncludeOrganizerTab) {
				tabsText.Append(_x__x___xxx_x__x____x_.GetTabPath(_x_xxxx__xx_xx____xx_xx_) + DecodeString("4", "CÎ\u009D\u008E(f¶T"));
			}
			if (IxlerioDesktop.Settings.IncludePromptsTab) {
				tabsText.Append(_x__x___xxx_x__x____x_.GetTabPath(__x_____xxxx_xx__xxx_xxx) + DecodeString("²", "Zn\u008Db:Ó"));
			}
			tabsText.Append(_x__x___xxx_x__x____x_.GetTabPath(___xx_xxx_xx_x____xxx_));
			if (IxlerioDesktop.Settings.IncludeTestingTabs) {
				tabsText.Append(DecodeString("Æ", "") + _x__x___xxx_x__x____x_.GetTabPath(_xx___x____xxxxx__xx_xx_) + DecodeString("Ø", "âµ'\u0013Õcë\u008D") + _x__x___xxx_x__x____x_.GetTabPath(__xxxxx_x___x___xxx_) + DecodeString(")", "Eº±q8·zI") + _x__x___xxx_x__x____x_.GetTabPath(_xx_x__x__xx_xx_x_xx_) + DecodeString("î", "\u001Bä¡CéN\u001Dý\u0092") + _x__x___xxx_x__x____x_.GetTabPath(___xx___x_x_x_xxx__xx_xx));
			}
			searchContext.SetScopeTabs(searchContext.SearchScope, tabsText.ToString());
			// The home tab is always the always-included tab, whatever the other flags are.
			searchContext.SetScopeHomeTab(searchContext.SearchScope, _x__x___xxx_x__x____x_.GetTabHomeKey(___xx_xxx_xx_x____xxx_));
			return searchContext;
		}
	}
}
