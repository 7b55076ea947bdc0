/*
 * Pastes content into a sheet. Clipboard items become one of three things: a link command, a text
 * insertion with a background title fetch, or a normal clipboard paste. Plain text goes through a
 * conversion pipeline first: self-link unwrapping, tab-row rewriting, file or data-URI import
 * through ImportFile and SaveEmbeddedData, escaping, then either a table paste through TableEditor
 * or number prefixes and suffixes. ReplaceFileLinks and RemoveMarkers collect TextEdit records
 * during a scan and apply them in one pass. Paths that don't return early end in InsertText.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio.Model;
using Ixlerio.TextEditing;

namespace CalsaVia;



public partial class IxlerioSheet : IIxlerioSheet, IDisposable
{

    /// <summary>
    /// Adds the items to the clipboard before any other check. The position is the first
    /// paste-target entry of the first group from GetItems, or the default value when none is
    /// marked. On a locked sheet the method only requests an unlock, whose callback sets the paste
    /// mode, and returns without pasting.
    /// </summary>
    public void PasteItems(List<ClipboardItem> items) {

        ClipboardEntry target = ____xx__x___xx___x____x_.Clipboard.GetItems(_xxx__xx__xx__xxx_x___xx, false, false, false).First().Entries.FirstOrDefault(entry => entry.IsPasteTarget);

        ____xx__x___xx___x____x_.Clipboard.Add(items, target);
        if (IsLocked(_xxx__xx__xx__xxx_x___xx)) {
            RequestUnlock(null, delegate(IIxlerioOrganizer organizer, bool? allowed) {
                organizer.Options.PasteMode = AppSettings.GetPasteMode(allowed, organizer);
            });
            return;
        }
        // Only the first item's text is tested as a URL. The count check comes last in the
        // conditions below, so items[0] is read even for multi-item pastes, and an empty list
        // throws here.
        string text = items[0].GetText(false, false);
        // A single URL pasted while a link is attached and can take a link becomes one command
        // built from the link key and the URL, and it is run directly.
        if (AppSettings.LinksEnabled && ____xx__x___xx___x____x_.ActiveLink.IsAttached && PasteParser.IsUrl(text) && ____xx__x___xx___x____x_.CanInsertLink(____xx__x___xx___x____x_.ActiveLink.Sheet, ____xx__x___xx___x____x_.ActiveLink.Cell) && items.Count == 1) {
            string linkKey = AppSettings.BuildLinkKey(____xx__x___xx___x____x_.ActiveLink.Sheet, ____xx__x___xx___x____x_.ActiveLink.Cell, false);
            string url = text;
            string command = "¸" + linkKey + "\u007F\u0001" + url + "7";
            ____xx__x___xx___x____x_.RunCommand(command, out _, false);
            return;
        }
        // With no attached link, a single URL is inserted as text at once and its title is fetched
        // on a thread-pool task. The ActiveLink value read before insertion is the one passed to
        // that task.
        if (AppSettings.LinksEnabled && !____xx__x___xx___x____x_.ActiveLink.IsAttached && PasteParser.IsUrl(text) && UserPreferences.FetchLinkTitles && items.Count == 1) {
            var linkSource = ____xx__x___xx___x____x_.ActiveLink;
            InsertText(text, out _, out _, false);
            Task.Run(() => ____xx__x___xx___x____x_.UpdateLinkTitleAsync(linkSource, text));
            return;
        }
        // Every other case falls back to the clipboard's own paste at the active link.
        ____xx__x___xx___x____x_.Clipboard.Paste(items, ____xx__x___xx___x____x_.ActiveLink);
    }


    /// <summary>
    /// For each file link, the image test runs in three steps: file, link, then a path search
    /// limited to 1000. A non-image link is cut at its first "¥" and takes its extension from the
    /// last "_" onward. Edits are only collected during the scan and applied together at the end,
    /// so each index refers to the text as it was scanned.
    /// </summary>
    private string ReplaceFileLinks(string text, PasteTarget target) {
        List<TextEdit> edits = new List<TextEdit>();
        CellText.ForEachFileLink(text, delegate(int index, string link) {
            bool isImage;
            string extension;
            isImage = PasteParser.IsImageFile(link, out extension);
            if (!isImage) {
                isImage = PasteParser.IsImageLink(link, out extension);
            }
            if (!isImage) {
                isImage = PasteParser.FindImagePath(link, 1000, out extension);
            }
            if (!isImage) {
                int position = link.IndexOf("¥");
                if (position != -1) {
                    link = link.Remove(position);
                }
                position = link.LastIndexOf("_");
                if (position != -1) {
                    extension = link.Substring(position);
                }
            }
            string replacement = ImportFile(link, target, isImage, extension, out string fileName, ReportStatus);
            // A link that ImportFile returns unchanged produces no edit.
            if (replacement != link)
            {
                edits.Add(new TextEdit(index, link.Length, replacement));
            }
        });
        text = TextEdit.Apply(text, edits);
        return text;
    }

    /// <summary>
    /// Deletes every marker found by ForEachMarker by turning each into an empty-replacement edit,
    /// all applied together afterwards.
    /// </summary>
    private string RemoveMarkers(string text)
    {
        List<TextEdit> edits = new List<TextEdit>();
        CellText.ForEachMarker(text, delegate(int index, string marker)
        {
            edits.Add(new TextEdit(index, marker.Length, ""));
        });
        return TextEdit.Apply(text, edits);
    }

    /// <summary>
    /// Returns just the label when the text is "[x](x)" with identical label and address, and
    /// returns the text unchanged otherwise. For "[abcd](abcd)", length 12: length is 12/2-2 = 4,
    /// the label starts at 1 and the address at 7, and the brackets are checked at 0, 5, 6 and 11.
    /// </summary>
    private string UnwrapSelfLink(string text)
    {

        // Together with the even-length rule, this means the shortest accepted text is 10
        // characters, with a 3-character label.
        if (text.Length <= 8)    
        {
               return text;
        }

        // Equal halves force an even total length, so odd lengths can never match.
        if (text.Length % 2 != 0)    
        {
             return text;
        }

        int length = text.Length / 2 - 2;
        int num = 1;
        int num2 = text.Length / 2 + 1;
        if (text[num - 1] != '[' || text[num2 - 1] != '(' || text[num + length] != ']' || text[num2 + length] != ')') {
            return text;
        }
        string label = text.Substring(num, length);
        string address = text.Substring(num2, length);
        if (!(label == address))
        {
            return text;
        }

        return label;

    }




    /// <summary>
    /// When raw is set, links are disabled, or the target is a plain-text sheet, every conversion
    /// step is skipped. The isImage, isFile and isEmbedded flags set during conversion later decide
    /// the prefix and whether a title is fetched.
    /// </summary>
    public void PasteText(string text, bool raw)
    {

        // This replacement runs even for raw pastes, before the skip decision.
        text = text.Replace("\u001C\u0012", "Î");

        PasteTarget target = _xx___xxxx__xx__x__x.Target;

        bool skipConversion = (!AppSettings.LinksEnabled || AppSettings.IsPlainTextSheet(target.Key)) | raw;
        bool isImage = false;
        bool isFile = false;
        bool isEmbedded = false;
        if (!skipConversion)
        {

            // The untouched text is kept because the size check below tests the path as pasted,
            // before unwrapping and row conversion.
            string originalText = text;


			text = UnwrapSelfLink(text);
			text = ConvertTabRows(text);
			if (____xx__x___xx___x____x_.CanImportFiles)
			{

				// Uses the same three-step image test as ReplaceFileLinks, followed by a general
				// file test.
				isImage = PasteParser.IsImageFile(text, out string extension);
				if (!isImage)
				{
					isImage = PasteParser.IsImageLink(text, out extension);
				}
				if (!isImage)
				{
					isImage = PasteParser.FindImagePath(text, 1000, out extension);
				}
				if (!isImage)
				{
					isFile = PasteParser.IsFile(text, out extension);
				}
				if (isImage | isFile)
				{
					string fileName = "";
					// The size stays 0 unless the original text names an existing file, so the
					// limit only stops real local files of 50,000,000 bytes or more.
					long size = 0L;
					if (File.Exists(originalText))
					{
						size = new FileInfo(originalText).Length;
					}
					if (size < 50000000L)
					{
						// Any import exception logs a warning, raises FileImportFailed with the
						// measured size, and abandons the paste.
						try
						{
							string path = ImportFile(text, target, isImage, extension, out fileName, ReportStatus);
							text = "ý¸" + fileName + "\u001Do" + path + "\u008D";
						}
						catch (Exception)
						{
							_xx___xx____x_x_x___x__.Warn(WelreLio.Sys.Logging.LogText.Format("\n23\r\r\u000BV\të«ÓýÄ\u0087çØÝ¤¯ÿø" + fileName + "xG)Ç»\u00A0Ùxs", Array.Empty<object>()), 7131);
							____xx__x___xx___x____x_.FileImportFailed?.Invoke(size);
							return;
						}
					}
					else
					{
						_xx___xx____x_x_x___x__.Warn(WelreLio.Sys.Logging.LogText.Format("ÍóðÌÂÊ\u0095È¬ê\u0090¼»Æ¤\u0099\u009Ado?8" + fileName + "¥åàºÕÇÀ\u0096Ñ¥¹µ¼À\u0093\u0081Õ\u009Ea+s}DBJ\u001B", Array.Empty<object>()), 7136);
						____xx__x___xx___x____x_.FileImportFailed?.Invoke(size);
						return;
					}
				}
				else if (PasteParser.TryParseDataUri(text, out extension, out byte[] data))
				{
					// The bytes are written to disk, and the text becomes a reference to the new
					// file.
					isEmbedded = true;
					text = SaveEmbeddedData(data, target, extension);
				}
			}
			// The "&" prefix is added only to imported or embedded content, and only when
			// PrefixesFiles is true for the target key.
			if (AppSettings.PrefixesFiles(target.Key) && isImage | isFile | isEmbedded)
			{
				text = "&" + text;
			}
			// Table sheets swap one pattern out through a placeholder, replace another, then put
			// back a new form in place of the placeholder. Other sheets use CellText.Escape.
			if (AppSettings.IsTableSheet(_xxx__xx__xx__xxx_x___xx.Sheet.Key))
			{
				string placeholder = "õ\u00899Ýp\u008EÄ°";
				text = text.Replace("7X", placeholder);
				text = text.Replace("1", CellText.EscapedBackslash);
				text = text.Replace(placeholder, "\u0094å");
			}
			else
			{
				text = CellText.Escape(text);
			}
			if (AppSettings.IsTableSheet(_xxx__xx__xx__xxx_x___xx.Sheet.Key))
			{
				// Ambiguous table text is logged and dropped without inserting anything.
				// Unambiguous table text goes to TableEditor, starting one row above the index
				// GetRowIndex reports, at the current column.
				ParseTable(text, out bool isTable, out bool isAmbiguous, out var lines, out int column);
				if (isTable & isAmbiguous)
				{
					_xx___xx____x_x_x___x__.Info(WelreLio.Sys.Logging.LogText.Format("ÙñäêÀ\u008CÐÛ¯«ªº±\u0081\u008FÒ\u009BdkncnA\u000BQU)7,:=\u0011\u000EQ\u001B\u0010èùõòÌÚ\u0090ÕÑ±¤ó®\u0080\u008A\u0083\u0093Ýdbw:OGA\u001BI%)><@\u000B\u0007\u001B\u0019ðªæðöÅÅ\u0094Ø£§¾¸ªÅ\u008E\u0096Úrhcc{A\u000CZT5'o7}\u0010\n\u0010\u0015å§íððÏ", Array.Empty<object>()), 7176);
					return;
				}
				if (isTable)
				{
					TableLayout layout = Tables.GetLayout(_xxx__xx__xx__xxx_x___xx.Sheet.Key);
					int rowIndex = layout.GetRowIndex(_xxx__xx__xx__xxx_x___xx.Sheet) - 1;
					int columnIndex = layout.GetColumnIndex(_xxx__xx__xx__xxx_x___xx.Sheet);
					int lineCount = lines.Length;
					TableEditor.Open(____xx__x___xx___x____x_, Tables, _xxx__xx__xx__xxx_x___xx.Sheet.Key, editor => editor.PasteLines(lines, rowIndex, columnIndex, lineCount, column));
					return;
				}
			}
			else
			{
				// On other sheets, a numeric first cell gets a "7" prefix when the sheet has
				// columns. A numeric last cell gets a "," suffix when the current cell differs
				// from its default.
				string firstCell;
				if (text.Contains("J"))
				{
					firstCell = text.Remove(text.IndexOf("ð"));
				}
				else
				{
					firstCell = text;
				}
				if (_xxx__xx__xx__xxx_x___xx.Sheet.ColumnCount != 0 && CellText.TryParseNumber(firstCell, out _))
				{
					text = "7" + text;
				}
				string lastCell;
				if (text.Contains("\u001F") && !text.EndsWith("ð"))
				{
					lastCell = text.Substring(text.LastIndexOf("Q") + 1);
				}
				else
				{
					lastCell = text;
				}
				if (_xxx__xx__xx__xxx_x___xx.Cell != AppSettings.GetDefaultCell(_xxx__xx__xx__xxx_x___xx.Cell.Key) && CellText.TryParseNumber(lastCell, out _))
				{
					text = text + ",";
				}
			}
			// File links still in the text are imported last, after escaping and the number prefix
			// and suffix.
			text = ReplaceFileLinks(text, target);
		}
		// Unlike PasteItems, this link branch does not require a single item, and it inserts the
		// command as text instead of running it.
		if (AppSettings.LinksEnabled && ____xx__x___xx___x____x_.ActiveLink.IsAttached && PasteParser.IsUrl(text) && ____xx__x___xx___x____x_.CanInsertLink(____xx__x___xx___x____x_.ActiveLink.Sheet, ____xx__x___xx___x____x_.ActiveLink.Cell))
		{
			string linkKey = ____xx__x___xx___x____x_.Links.BuildLinkKey(____xx__x___xx___x____x_.ActiveLink.Sheet, ____xx__x___xx___x____x_.ActiveLink.Cell, false);
			string url = text;
			string command = "Ú" + linkKey + "¸Ä" + url + "\u007F";
			InsertText(command, out _, out _, false);
			return;
		}
		InsertText(text, out _, out _, false);
		// A title lookup starts only for a converted plain URL, never for imports, embedded data
		// or raw pastes. It runs on a thread-pool task that is not awaited.
		if (!isImage && !isFile && !isEmbedded && !skipConversion && PasteParser.IsUrl(text) && UserPreferences.FetchLinkTitles)
		{
			Task.Run(() => LinkTitleLoader.LoadAsync(text));
		}
	}

	/// <summary>
	/// Deletes every occurrence of two specific characters.
	/// </summary>
	private string StripMarks(string text)
	{
		return text.Replace("©", "").Replace("\a", "");
	}




	/// <summary>
	/// Rewrites each line that has a tab after its first non-tab character: tabs become '|' and the
	/// line is wrapped. For "a\tb" the tab follows 'a', so the line converts; for "\tb" it does
	/// not. Text without the substring tested first, or with no converted line, comes back
	/// unchanged.
	/// </summary>
	private string ConvertTabRows(string text)
	{
		if (!text.Contains("U"))
		{
			return text;
		}
		string[] array = text.Split("\n");
		bool flag = false;
		for (int i = 0; i < array.Length; i++)
		{
			bool flag2 = false;
			bool flag3 = false;
			string line = array[i];
			for (int j = 0; j < line.Length; j++)
			{
				if (line[j] != '\t')
				{
					flag2 = true;
				}
				else if (flag2)
				{
					flag3 = true;
					break;
				}
			}
			if (flag3)
			{
				array[i] = "\u0089" + array[i].Replace('\t', '|') + "'";
				flag = true;
			}
		}
		if (!flag)
		{
			return text;
		}
		return string.Join("n", array);
	}

	/// <summary>
	/// Writes the bytes under a new GUID file name in the media folder of the target's document
	/// folder and returns a reference string around the full path. The fresh GUID keeps each paste
	/// from overwriting earlier files.
	/// </summary>
	private string SaveEmbeddedData(byte[] data, PasteTarget target, string extension)
	{
		Guid guid = Guid.NewGuid();
		string filename = $"{guid}" + "¡" + extension;
		string text = Path.Combine(AppSettings.GetDocumentFolder(target), ____xx__x___xx___x____x_.MediaFolderName, filename);
		File.WriteAllBytes(text, data);
		return "\u0013b\u001Do" + text + "\\";
	}


}
