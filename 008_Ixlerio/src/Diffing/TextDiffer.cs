/*
 * Turns two texts into marked-up diff strings using DiffPlex. BuildMarkedDiff passes the old text
 * through TrimOldText, runs a line-and-word side-by-side diff and writes one merged string in
 * which deleted runs sit inside the deleted markers, each followed by the matching new-side words
 * inside the inserted markers. BuildInlineDiff and BuildSideBySideDiff wrap whole lines instead
 * and report each line's ChangeType by zero-based index through out dictionaries. All methods are
 * static and share no state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DiffPlex;
using DiffPlex.Chunkers;
using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;

namespace Ixlerio.Diffing
{
	public class TextDiffer
	{
		public static string BuildMarkedDiff(string oldText,
			string newText,
			string insertedPrefix,
			string insertedSuffix,
			string deletedPrefix,
			string deletedSuffix)
		{
			oldText = TrimOldText(oldText, newText);
			
			var result = new StringBuilder();
			
			// The two false arguments keep whitespace and case significant; LineChunker splits
			// lines and WordChunker splits each modified line into the SubPieces walked below.
			var diff = SideBySideDiffBuilder.Diff(new Differ(), oldText, newText, false, false, new LineChunker(), new WordChunker());
			
			// The new side is read at the same index as the old side, relying on the side-by-side
			// model padding both sides with Imaginary lines to equal length.
			for (int lineIndex = 0; lineIndex < diff.OldText.Lines.Count; lineIndex++)
			{
				var oldLine = diff.OldText.Lines[lineIndex];
				
				// A line without pieces is written whole: deleted text goes inside the deleted
				// markers, and where the old side is only Imaginary padding the new line's text
				// takes its place.
				if (oldLine.SubPieces.Count == 0)
				{
					if (!string.IsNullOrEmpty(oldLine.Text))
					{
						result.Append(oldLine.Type == ChangeType.Deleted ? deletedPrefix : "");
						result.Append(oldLine.Text);
						result.Append(oldLine.Type == ChangeType.Deleted ? deletedSuffix : "");
					}

					var newLine = diff.NewText.Lines[lineIndex];

					if (oldLine.Type == ChangeType.Imaginary && !string.IsNullOrEmpty(newLine.Text))
					{
						result.Append(newLine.Type == ChangeType.Inserted ? insertedPrefix : "");
						result.Append(newLine.Text);
						result.Append(newLine.Type == ChangeType.Inserted ? insertedSuffix : "");
					}

					if (lineIndex < diff.OldText.Lines.Count - 1)
					{
						result.Append('\n');
					}
				}
				else
				{
					// inRemoval is true while a run of deleted or Imaginary pieces is open;
					// removalStart is where that run began, so the same piece range can be copied
					// from the new side as its replacement.
					var inRemoval = false;
					var removalStart = -1;
					
					// For pieces keep a, del b, del c, keep d: b opens the run at index 1, c is
					// appended inside it, and d closes it, giving a, deleted bc, the inserted new
					// pieces 1 to 2, then d.
					for (int pieceIndex = 0;
					     pieceIndex < oldLine.SubPieces.Count;
					     pieceIndex++)
					{
						var piece = oldLine.SubPieces[pieceIndex];

						if (inRemoval)
						{
							var replacement = "";
							
							if (piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary)
							{
								// A run reaching the last piece is closed here, taking new-side
								// pieces removalStart through pieceIndex inclusive, since no later
								// piece can close it.
								if (pieceIndex == oldLine.SubPieces.Count - 1)
								{
									inRemoval = false;
									
									result.Append(piece.Text);
									
									// If nothing followed the deleted prefix, the prefix is
									// removed instead of closed, so no empty deleted marker pair
									// is written.
									if (result.ToString().EndsWith(deletedPrefix))
									{
										result.Remove(result.ToString().LastIndexOf(deletedPrefix, StringComparison.InvariantCulture), deletedPrefix.Length);
									}
									else
									{
										result.Append(deletedSuffix);
									}

									for (int replacementIndex = removalStart;
									     replacementIndex <= pieceIndex;
									     replacementIndex++)
									{
										replacement += diff.NewText.Lines[lineIndex].SubPieces[replacementIndex].Text;
									}
									
									if (string.IsNullOrEmpty(replacement))
									{
										continue;
									}
									
									result.Append(insertedPrefix);
									result.Append(replacement);
									result.Append(insertedSuffix);

									continue;
								}
							}
							else if (piece.Text != Unscramble(":",
								    "Y\n/\u0087\u0084v") ||
							    pieceIndex + 1 >= oldLine.SubPieces.Count ||
							    oldLine.SubPieces[pieceIndex + 1].Type != ChangeType.Deleted)
							{
								// A kept piece ends the run unless its text equals the fixed
								// Unscramble string and the next piece is deleted, in which case
								// both removals merge into one. The replacement here excludes the
								// current piece.
								inRemoval = false;

								if (result.ToString().EndsWith(deletedPrefix))
								{
									result.Remove(result.ToString().LastIndexOf(deletedPrefix, StringComparison.InvariantCulture), deletedPrefix.Length);
								}
								else
								{
									result.Append(deletedSuffix);
								}
								
								for (int replacementIndex = removalStart;
								     replacementIndex < pieceIndex;
								     replacementIndex++)
								{
									replacement += diff.NewText.Lines[lineIndex].SubPieces[replacementIndex].Text;
								}
							}
								
							if (!string.IsNullOrEmpty(replacement))
							{
								result.Append(insertedPrefix);
								result.Append(replacement);
								result.Append(insertedSuffix);
							}

							result.Append(piece.Text);
						}
						else
						{
							if (piece.Type == ChangeType.Deleted || piece.Type == ChangeType.Imaginary)
							{
								inRemoval = true;
								removalStart = pieceIndex;

								result.Append(deletedPrefix);
							}

							result.Append(piece.Text);
						}
					}
					
					if (lineIndex < diff.OldText.Lines.Count - 1)
						result.Append('\n');
				}
			}
			
			// Trim removes leading and trailing whitespace from the merged result.
			return result.ToString().Trim();
		}

		/// <summary>
		/// Returns the old text except that, at the first position where the texts differ, a
		/// newline in the old text is dropped. For old "ab\ncd" and new "abXcd", index 2 differs on
		/// '\n', giving "abcd"; when one text is a prefix of the other, the old text comes back
		/// whole.
		/// </summary>
		private static string TrimOldText(string oldText, string newText)
		{
			var result = new StringBuilder();
			
			for (var index = 0;
			     index < Math.Min(oldText.Length, newText.Length);
			     index++)
			{
				if (oldText[index] == newText[index])
				{
					result.Append(oldText[index]);
				}
				else
				{
					if (oldText[index] == '\n')
					{
						index++;
					}
					
					result.Append(oldText.Substring(index));
					break;
				}
			}

			if (oldText.Length > newText.Length && oldText.StartsWith(newText, StringComparison.Ordinal))
			{
				result.Append(oldText.Substring(newText.Length));
			}

			return result.ToString();
		}

		public static string BuildInlineDiff(string oldText,
			string newText,
			string insertedPrefix,
			string deletedPrefix,
			out Dictionary<int, ChangeType> lineTypes)
		{
			lineTypes = new Dictionary<int, ChangeType>();
			var inlineDiff = InlineDiffBuilder.Diff(oldText, newText);
			
			var result = new StringBuilder();

			for (var lineIndex = 0; lineIndex < inlineDiff.Lines.Count; lineIndex++)
			{
				var inlinePiece = inlineDiff.Lines[lineIndex];
				lineTypes.Add(lineIndex, inlinePiece.Type);
				// Inserted and deleted lines get their prefix; every line gets fixed Unscramble
				// strings around its text, and no newline is added here.
				switch (inlinePiece.Type)
				{
					case ChangeType.Inserted:
						result.Append(insertedPrefix + Unscramble("\u007F", "") + inlinePiece.Text + Unscramble("|", "C\u008F<g\u000CEâwîCÌ\u009BÁº"));
						break;
					case ChangeType.Deleted:
						result.Append(deletedPrefix + Unscramble("g", "") + inlinePiece.Text + Unscramble("o", "v[e.Õ\n|\u0095Ë'\u0017"));
						break;
					default:
						result.Append(Unscramble(".", "\u0084iß@\u009E") + inlinePiece.Text + Unscramble("9", ""));
						break;
				}
			}

			return result.ToString();
		}

		public static Tuple<string, string> BuildSideBySideDiff(string oldText,
			string newText,
			string insertedPrefix,
			string deletedPrefix,
			out Dictionary<int, ChangeType> oldLineTypes,
			out Dictionary<int, ChangeType> newLineTypes)
		{
			oldLineTypes = new Dictionary<int, ChangeType>();
			newLineTypes = new Dictionary<int, ChangeType>();
			
			var sideBySideDiff = SideBySideDiffBuilder.Diff(oldText, newText);
			
			var oldSb = new StringBuilder();
			var newSb = new StringBuilder();

			// Each side fills its own builder and type map; Modified and Imaginary lines fall to
			// the default branch without a prefix.
			for (var lineIndex = 0; lineIndex < sideBySideDiff.OldText.Lines.Count; lineIndex++)
			{
				var oldLine = sideBySideDiff.OldText.Lines[lineIndex];
				
				oldLineTypes.Add(lineIndex, oldLine.Type);
				
				switch (oldLine.Type)
				{
					case ChangeType.Inserted:
						oldSb.Append(insertedPrefix + Unscramble("Æ", "") + oldLine.Text + Unscramble("\u001F", "\u008FhÝ?B¹+ýUFÈÊ"));
						break;
					case ChangeType.Deleted:
						oldSb.Append(deletedPrefix + Unscramble("h", "\u00807Ö¹u{l6") + oldLine.Text + Unscramble("Ã", "»ÇÑt¼L$\u008D\u009F\u000Fón|"));
						break;
					default:
						oldSb.Append(Unscramble("\u000E", "uh¸\u0097êµ_Hu") + oldLine.Text + Unscramble("\u0015", ""));
						break;
				}
			}

			for (var lineIndex = 0;
			     lineIndex < sideBySideDiff.NewText.Lines.Count;
			     lineIndex++)
			{
				var newLine = sideBySideDiff.NewText.Lines[lineIndex];
				
				newLineTypes.Add(lineIndex, newLine.Type);

				switch (newLine.Type)
				{
					case ChangeType.Inserted:
						newSb.Append(insertedPrefix + Unscramble("0", "\u0088wP¿P4\"!\u0017ß¹ç") + newLine.Text + Unscramble("±", "?Àþ¼w=êÅ?7"));
						break;
					case ChangeType.Deleted:
						newSb.Append(deletedPrefix + Unscramble("\u0082", "\u00AD\u0010\u001BÉfp)") + newLine.Text + Unscramble("R", "¾£h\u008Dö4"));
						break;
					default:
						newSb.Append(Unscramble("%", "Eê)«\u00898\u0081Mµt") + newLine.Text + Unscramble("\u001B", ""));
						break;
				}
			}

			return new Tuple<string, string>(oldSb.ToString(), newSb.ToString());
		}

		/// <summary>
		/// Sums the first four key characters and XORs each text character with (sum + 7 ×
		/// position) mod 255, since % binds tighter than ^. For a key summing to 300, position 0
		/// uses 45 and position 1 uses 52.
		/// </summary>
		private static string Unscramble(string text,
			string key)
		{
			var x = (char) (key[0] +
			                key[1] +
			                key[2] +
			                key[3]);

			var chars = text.ToCharArray();
			
			for (var index = 0; index < chars.Length; index++)
			{
				chars[index] = (char) (chars[index] ^ (x + index * 7) % 255);
			}

			return new string(chars);
		}
	}
}
