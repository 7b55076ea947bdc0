/*
 * Selection action that turns the selected part of a rich-text note into a child thought. For an
 * inline selection, it is displayed only if the selected text contains
 * TextUtilities.URLFOREDITTHOUGHT, and the range is widened to whole pieces between those markers.
 * Otherwise the selection must span paragraphs, and the range is widened to whole paragraphs. The
 * final range and its text go to editorContext.ExtractChildThought.
 */
using Ixlerio;
using Ixlerio.RichText;
using System;
using System.Linq;
using System.Text;
using WelreLio.Core.Search;
using Xwt;

namespace WelreLio.Desktop.Notes
{
	[RegisterControl("Notes.ExtractChildThought")]
	public class ExtractChildThought : SelectionActionBase
	{
		public override bool CanExecute(DesktopPageContext pageContext)
		{
			// Word Online editors are excluded on top of the base checks.
			return base.CanExecute(pageContext) && !EditorHelper.ActiveEditor.IsMicrosoftWordOnline;
		}

		public override bool ShouldDisplay(DesktopPageContext pageContext)
		{
			bool canExtract;
			if (EditorHelper.ActiveEditor.Document.HasInlineSelection(EditorHelper.ActiveEditor.Selection.Start, EditorHelper.ActiveEditor.Selection.End))
			{
				canExtract = EditorHelper.ActiveEditor.Document.GetText(EditorHelper.ActiveEditor.Selection.Start, EditorHelper.ActiveEditor.Selection.End, false).Contains(TextUtilities.URLFOREDITTHOUGHT);
			}
			else
			{
				canExtract = Page.Editor.Selection.Start.Paragraph != Page.Editor.Selection.End.Paragraph;
			}
			// Both branches also require rich-text mode and permission to create a thought.
			return canExtract && Page.EditorMode == WelreLio.Core.Editing.EditorModes.Mode.RichText && Page.CanCreateThought();
		}

		public override void OnSelectionChanged(NoteEditorContext editorContext)
		{
			TextPosition start;
			TextPosition end;
			string selectedText;

			if (EditorHelper.ActiveEditor.Document.HasInlineSelection(EditorHelper.ActiveEditor.Selection.Start, EditorHelper.ActiveEditor.Selection.End))
			{
				start = EditorHelper.ActiveEditor.Selection.Start;
				end = EditorHelper.ActiveEditor.Selection.End;
				string text = EditorHelper.ActiveEditor.Document.GetParagraphText(start.Paragraph);

				// The offsets start at the selection and only grow outward, through Math.Min and
				// Math.Max.
				int startOffset = start.Offset;
				int endOffset = end.Offset;

				foreach (string line in TextUtilities.SplitLines(text, false).ToList())
				{
					// IndexOf returns the first occurrence, so a line or piece repeated in the
					// paragraph is always measured at its first copy.
					if (text.IndexOf(line) + line.Length >= start.Offset && text.IndexOf(line) <= end.Offset)
					{
						// Splitting on the marker gives the pieces between markers. Each piece
						// that touches or overlaps the selection widens the range to cover it:
						// with a selection of 5..7 and a piece at 3..10, the range becomes 3..10.
						foreach (string word in line.Split(new string[] { TextUtilities.URLFOREDITTHOUGHT }, StringSplitOptions.None).ToList())
						{
							if (text.IndexOf(word) + word.Length >= start.Offset && text.IndexOf(word) <= end.Offset)
							{
								startOffset = Math.Min(startOffset, text.IndexOf(word));
								endOffset = Math.Max(endOffset, text.IndexOf(word) + word.Length);
							}
						}
						// Only the first line that touches the selection is processed.
						break;
					}
				}

				// Both positions keep their original paragraphs and take the widened offsets.
				start = new TextPosition(start.Paragraph, startOffset);
				end = new TextPosition(end.Paragraph, endOffset);
				selectedText = EditorHelper.ActiveEditor.Document.GetText(start, end, true);
				// Markers are replaced in the extracted text before it is handed on.
				selectedText = selectedText.Replace(TextUtilities.URLFOREDITTHOUGHT, Decoder("\u001B", "ÔJÚ\u0017\u001B"));
			}
			else
			{
				int endParagraph = EditorHelper.ActiveEditor.Selection.End.Paragraph;
				// From offset 0 of the first paragraph to the last character of the final one.
				start = new TextPosition(EditorHelper.ActiveEditor.Selection.Start.Paragraph, 0);
				end = new TextPosition(endParagraph, EditorHelper.ActiveEditor.Document.GetParagraphText(endParagraph).Length);
				selectedText = EditorHelper.ActiveEditor.Document.GetText(start, end, true);
			}

			editorContext.ExtractChildThought(start, end, selectedText);
		}

		private static string Decoder(string src, string key)
		{
			// XORs character i with (k + i * 7) % 255, where k is the sum of the first four key
			// characters.
			char k = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] data = src.ToCharArray();
			for (int i = 0; i < data.Length; i++) data[i] = (char)(data[i] ^ ((k + i * 7) % 255));
			return new string(data);
		}
	}
}
