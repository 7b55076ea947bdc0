/*
 * Part of an editor class that opens a selection dialog for the text at the caret and exports
 * linked files and images for a query. UpdateChanges checks the caret position and may select the
 * item under the caret. It then reads the selection's path and text and opens a dialog. The
 * dialog's accept handler either resolves the picked item, creates one from typed text, or inserts
 * text. Its other handler restores the selection saved before the dialog opened.
 * SaveFilesandImages and SaveBackgroundImage copy or render files into a folder and return a map
 * from placeholder keys to relative paths, and BuildTypeFilterQuery assembles a query from
 * flag-dependent text pieces.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ixlerio._x_xx___x_xxx_x_x___xxx_;
using SkiaSharp;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
	public partial class IxlerioCalendarEditor : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Runs the whole edit flow; the dialog is shown non-modally, so everything after the
		/// user's choice happens in the two handlers registered below.
		/// </summary>
		internal void UpdateChanges()
		{
			// Nothing happens unless the value derived from the selection start equals this field;
			// any other value returns before any state is touched.
			if(__xxx__xxxx_x_x_xx_x_x__._____xx__x__x__x__xxx__x(_xx_x_x_xx____xxx_x____.Selection.Start._x_x__xxx___xx____xxx_x) != __x_____x___xx__xxx_x_x)
			{
				return;
			}
			string text;
			string message;
			Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ thing;
			Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ otherThing;
			bool refresh;
			// Of the values returned here, only message is consulted below; a non-null message
			// means the position cannot be edited.
			_xx_x_x_xx____xxx_x____._x__x_xxx_x__xxx__xxx_x(_xx_x_x_xx____xxx_x____.Selection.Start, out text, out message, out thing, out otherThing, out refresh);
			if(message != null)
			{
				// Shows the message for the caret position instead of opening the dialog.
				ShowMessage(_xx_x_x_xx____xxx_x____.Selection.Start);
				return;
			}
			_xx__xxx__x___xxx_x__ selectedThought = null;
			bool isNewThought = _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._______x___xxx__x__x_x_x;
			// Only a bare caret with the flag set looks for an item under the caret; an existing
			// selection is used as it stands.
			if(!_xx_x_x_xx____xxx_x____.Selection.HasSelection && isNewThought)
			{
				selectedThought = _xx_x_x_xx____xxx_x____._xxxxx_xx__xx_xxx____x__(_xx_x_x_xx____xxx_x____.Selection.Start);
				if(selectedThought != null)
				{
					// An item whose Guid no longer resolves to a Thought is dropped, so the dialog
					// is not prefilled from a stale reference.
					if(((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xxx__xxxx___x___x_x__)._x_x_xxx_xxxx__xxxxxx__((Guid)selectedThought.__xxxxxxx_xxx__x____xxxx).Thought == null)
					{
						selectedThought = null;
					}
					else
					{
						// Selects the item's full range so that the path and text read further
						// down cover the whole item, not just the caret.
						_xx_x_x_xx____xxx_x____.SetSelection(selectedThought.__x__xx__x_xx_xx_____xx_, selectedThought._xxx__x__xxxxxx_xxxx_x_x, false);
					}
				}
			}
			string EditorPath = "";
			string MdPath = "";
			// Saved before any selection change so the second dialog handler can put the caret
			// back where the user left it.
			Ixlerio.___xxx________xx_xxx___.SavedSelectionState org = _xx_x_x_xx____xxx_x____.Selection;
			// Taken before the call below may change the selection, so edit reflects whether the
			// user had selected text themselves.
			bool edit = _xx_x_x_xx____xxx_x____.Selection.HasSelection;
			int result = 0;
			if(!edit && isNewThought)
			{
				// Runs only for a bare caret with the flag set, before the path and text are read
				// from the selection.
				_xx_x_x_xx____xxx_x____.___xx_x_x_x____x_x_xxx_(true, true);
			}
			_xx_x_x_xx____xxx_x____._xx__xxxx_x_____x_x_x___();
			// EditorPath and MdPath are both read from the current selection, so they depend on
			// the selection steps above having run first.
			EditorPath = _xx_x_x_xx____xxx_x____._xxxx__x_x__xxxx_xx_xx_x.__x_x__xx_x_xxx_xx__xxx(_xx_x_x_xx____xxx_x____.Selection, false);
			MdPath = __xxx__xxxx_x_x_xx_x_x__.GetText(_xx_x_x_xx____xxx_x____.Selection.Start, _xx_x_x_xx____xxx_x____.Selection.End, false);
			// result is still 0 here, so the outcome depends only on the range check; a failed
			// check shows a localized error and returns without opening the dialog.
			if(result != 0 || !_xx_x_x_xx____xxx_x____._x_xx___xx_xxxx____xx_xx(_xx_x_x_xx____xxx_x____.Selection.Start, _xx_x_x_xx____xxx_x____.Selection.End))
			{
				string title = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "5©b\u000E"), 0, false);
				string errorText = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("&\0\u0002\u0018÷ÎöðÔÈÜ\u009Bõ\u00AD¼°´¶\u0082¾\u0091\u0097fieqpHk[I\u000E ><", ""), 1, false);
				_x__x_x__x_xxxx________x.__x___xx__xx_________x_._x_xx_xxx__x__x_xxxxxxxx(title, errorText);
				return;
			}
			// The dialog receives the work file for the caret position before it is prefilled.
			____x___x__x_xxxxxx_ dlg = new ____x___x__x_xxxxxx_(_xxxx__x__x___xx_xxx____.___x________x____xxx__x_, true, true, true);
			dlg.__xxxxxx_xx__x_xx_x__xx_(GetWorkFiletoDisplayandEdit(_xx_x_x_xx____xxx_x____.Selection.Start, false));
			// CanRename decides both whether EditorPath is used to prefill the dialog and, inside
			// the accept handler, whether a new entry is created.
			bool CanRename = Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.___xxxx_x_____xxx_xxx_x(MdPath);
			// Prefill priority: a resolved item wins; otherwise EditorPath is used only when it is
			// non-empty and CanRename is false.
			if(selectedThought != null)
			{
				WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ thought = ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xxx__xxxx___x___x_x__)._x_x_xxx_xxxx__xxxxxx__((Guid)selectedThought.__xxxxxxx_xxx__x____xxxx).Thought;
				dlg._xx_xx__xxxxx_x_x______._xxxx_x_xxxxxxx__x_xx__x = thought.__xxx_xxxx_x_xxx___x__x_;
				dlg._xx_xx__xxxxx_x_x______._xx__x_xxx_x__x______x_();
			}
			else if(EditorPath != "" && !CanRename)
			{
				dlg._xx_xx__xxxxx_x_x______._xxxx_x_xxxxxxx__x_xx__x = EditorPath;
				// With a user selection the prefilled text gets the same treatment as for a
				// resolved item; otherwise only the caret is moved inside the dialog's text field.
				if(edit)
				{
					dlg._xx_xx__xxxxx_x_x______._xx__x_xxx_x__x______x_();
				}
				else
				{
					dlg._xx_xx__xxxxx_x_x______.___x_xx__x__x__x_xx__.MoveCaret((Ixlerio.CaretNavigation)10, false, true);
				}
			}
			// Accept handler; its three branches are checked in order, so a single picked item
			// takes precedence over typed text.
			dlg._____xx__xxx___x_x__xx_x += delegate
			{
				// For example, edit false and CanRename false give createnew true; any user
				// selection makes it false.
				bool createnew = !edit && !CanRename;
				// Exactly one picked item is resolved through its Guid and passed on; zero or
				// several picked items fall through to the text branches.
				if(dlg.________x_______x_x___x_.Count == 1)
				{
					WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ selected = ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xxx__xxxx___x___x_x__)._x_x_xxx_xxxx__xxxxxx__(dlg.________x_______x_x___x_[0].____xxxx___x_x_x_x__x_).Thought;
					UpdateCalendarManually(selected, createnew);
					return;
				}
				// Typed text is handed to the brain together with the current item's Id and
				// several flag values, and only the first returned Thought is used; an empty
				// result leaves the handler without any change.
				if(dlg.___xxxx____x_x__x___xxxx != null)
				{
					WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_ brain = (WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)_xxx__xxxx___x___x_x__;
					WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___x__xxxx_xx______x____ results = brain.__xxxx_x__x_xx_______xx_(((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xxx__xxx_xx___xxxx_)brain._____xxx__xxx______xx).Id, _xxx_xxxx_xxxxx_x__x___.___x__x____xxxxx_x__.__x___xxx___x__xx____(), dlg.___xxxx____x_x__x___xxxx, (WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__x_x_____xxx_xxx__xx__x)1, null, _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x_x_____x___xx_xx_x, false, _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx___x_x_x___xxxxx_xx);
					if(results.Thoughts.Count > 0)
					{
						UpdateCalendarManually(results.Thoughts[0], createnew);
						return;
					}
				}
				else if(dlg._____xxx_x_xxx_x___xxxx_ != null)
				{
					// With a selection, the text built from MdPath and the dialog value replaces
					// the selected text; without one, the value goes to the other editor call
					// instead.
					if(_xx_x_x_xx____xxx_x____.Selection.HasSelection)
					{
						bool IsFolder;
						_xx_x_x_xx____xxx_x____.InsertText(DecodeString("\\", "\u009FDï3Wä\u00044ÖËÓ5") + MdPath + DecodeString("\u0004H", "") + dlg._____xxx_x_xxx_x___xxxx_ + DecodeString("d", ""), out IsFolder, false);
						return;
					}
					_xx_x_x_xx____xxx_x____._x____x___x_xxx_x_x___(dlg._____xxx_x_xxx_x___xxxx_, false);
				}
			};
			// Second handler: restores the selection saved in org, undoing the selection changes
			// made before the dialog opened.
			dlg._x___xxx_x__xxx__x_____ += delegate
			{
				_xx_x_x_xx____xxx_x____.___x___xx__x_xxx____x_(org, true);
			};
			((WindowFrame)dlg).Show();
		}

		/// <summary>
		/// Builds the returned map from each attachment result's link items, copying their files
		/// under newDBpath. Keys are written through the indexer, so a repeated key keeps the last
		/// value instead of throwing.
		/// </summary>
		internal static Dictionary<string, string> SaveFilesandImages(WelreLio.__xxx_x_xxxx_____x_xxx_.__xxx_xx___x_xxxx brain, bool showImg, Ixlerio.___xxx________xx_xxx___._xxx_xx__x_x_xx__x_ query, List<WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__._x_x__xxxxxx___x_x___x> AttachmentResults, string newDBpath)
		{
			Dictionary<string, string> notesNotRelatedImages = new Dictionary<string, string>();
			// The text of the query from index 0 through its last index, searched below to decide
			// which files are referenced.
			string queryText = query.____xx_x_x_______x_x_(0, query.___x____xxxx__xx_xx_ - 1, (Dictionary<string, string>)null);
			foreach(WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__._x_x__xxxxxx___x_x___x item in AttachmentResults)
			{
				WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<List<WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x>> LinkItemsResult = ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)brain).__x___xx_x_xxx_______x_x(item.____xxxx___x_x_x_x__x_, item.___xx____x____xxxxx__xx, true);
				// Results whose link lookup does not report success are skipped entirely.
				if(((WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___xxx_____xxxx___x_x_x<WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<List<WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x>>>)LinkItemsResult)._x_x_xxxxx______xxxx____())
				{
					List<WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____> links = brain.__xxxx_x__x____x__x_x_xx(LinkItemsResult.Item);
					// The destination folder is created per file just before each write, so
					// nothing is created when no link qualifies.
					string destinationPath = Path.Combine(newDBpath, __xxxxxx_x_x_xx_xxx);
					// First pass: links of kind 12 are exported only when the query text contains
					// a reference to their id.
					foreach(WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____ dfa in links.Where(link => link._x_x_____xx___x___xxx___ == (WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx)12).ToList())
					{
						string dt = dfa._xxx__x_x_x__xx_x_xxx__.ToString();
						if(queryText.IndexOf(DecodeString("ÿ", "p\u0093´\u0018Hqþ") + WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__._xx_xx_x____xx_xx + DecodeString("\u008B", "\u0014FqØ\u007F") + dt) != -1)
						{
							string fileName = dfa._x____xx__xxxx;
							string fileExtension = Path.GetExtension(fileName);
							bool createFile = true;
							// Files whose lowercase extension equals this literal are first passed
							// to a helper that writes them under the id plus a fixed suffix;
							// success clears createFile so no plain copy follows.
							if(fileExtension.ToLowerInvariant() == DecodeString("Pòéñê", "æ¤R\u00A0L#£wgK"))
							{
								string newFileName = dt + DecodeString("*{|~", "ä§<;\u008B8MJ\u0013z");
								Directory.CreateDirectory(destinationPath);
								string destfullPath = Path.Combine(destinationPath, newFileName);
								try
								{
									Ixlerio.__x_x_xxxxx___xx__x_x__x.__x_x__xxx_xx__x____x__(fileName, destfullPath);
									// The key form depends on showImg: one form combines two
									// fields with the link's name, the other also includes a path
									// from the brain with backslashes turned into forward slashes.
									if(showImg)
									{
										notesNotRelatedImages[WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__.___xxx_x__x_x_xxx_x__ + DecodeString("¿", "tvbCåû/\u0080¥\u001F") + WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__._xx_xx_x____xx_xx + DecodeString("ð", "") + dfa._xxxx_____xxxxxx____xxx] = __xxxxxx_x_x_xx_xxx + DecodeString("Ø", "") + newFileName;
									}
									else
									{
										string key = DecodeString("ñ÷ÉÉ\u0089\u0095î", "") + brain.__x__xxx_xxxx_xx____xx_x(dfa.__xxx_xxxx_x_x_xxxx_).Replace('\\', '/') + DecodeString("B", "\u0089Ç3è\u001FÞJP0\u008E-;GàõXÎ") + WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__.___xxx_x__x_x_xxx_x__ + DecodeString("I", "b\u0099\u0098Ñû%") + WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__._xx_xx_x____xx_xx + DecodeString("\u0094", "") + dfa._xxxx_____xxxxxx____xxx;
										notesNotRelatedImages[key] = __xxxxxx_x_x_xx_xxx + DecodeString("×", "8ç\tÏ\u00AD¡") + newFileName;
									}
									createFile = false;
								}
								catch(Exception ex)
								{
									// A failed helper call is logged with source, destination and
									// exception, and createFile stays true, so the same file is
									// still copied with its original extension.
									_____x_xxxx_____x_x_____.__xx_xxx_x_xxxxx__xxxx(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(DecodeString(" \u000C\u001D\u0017çí°ãñ\u0085ÛÁÓµ\u00ADï¹¨\u0090Ë", ""), fileName, DecodeString("", "÷ÙUsIM\u0004"), destfullPath, DecodeString("Y\u00ADª®ðäÀÏÁÌÖ©£îû", ""), ex.ToString()), Array.Empty<object>()), 2553);
								}
							}
							// Reached for other extensions and for a failed helper call; the copy
							// keeps the original extension behind the id.
							if(createFile)
							{
								string newFileName2 = dt + fileExtension;
								Directory.CreateDirectory(destinationPath);
								string destfullPath2 = Path.Combine(destinationPath, newFileName2);
								// overwrite is true, so running the export again replaces earlier
								// files of the same name.
								File.Copy(fileName, destfullPath2, overwrite: true);
								if(showImg)
								{
									notesNotRelatedImages[WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__.___xxx_x__x_x_xxx_x__ + DecodeString("\u008A", "") + WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__._xx_xx_x____xx_xx + DecodeString("¿", "Ä\u008BÆyz") + dfa._xxxx_____xxxxxx____xxx] = __xxxxxx_x_x_xx_xxx + DecodeString("\u008E", "BG\u0008\u0010vêÊD¬à") + newFileName2;
								}
								else
								{
									string key2 = DecodeString("çáãó§\u008B\u0084", "") + brain.__x__xxx_xxxx_xx____xx_x(dfa.__xxx_xxxx_x_x_xxxx_).Replace('\\', '/') + DecodeString("¸", "") + WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__.___xxx_x__x_x_xxx_x__ + DecodeString("T", "") + WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__._xx_xx_x____xx_xx + DecodeString("~", "\u001Eòá^~¼©8\u008B") + dfa._xxxx_____xxxxxx____xxx;
									notesNotRelatedImages[key2] = __xxxxxx_x_x_xx_xxx + DecodeString("\u009A", "<\u001A\u0085Ùügéa") + newFileName2;
								}
							}
						}
					}
					// Second pass: links of kind 6 are copied unconditionally, without checking
					// the query text, and always saved under the id plus a fixed suffix.
					foreach(WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____ imageLink in links.Where(link => link._x_x_____xx___x___xxx___ == (WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx)6).ToList())
					{
						string imageFileName = imageLink._xxx__x_x_x__xx_x_xxx__.ToString() + DecodeString("3TEU", "ocyÐ)+§ß\u0007hG");
						string sourcePath = imageLink._x____xx__xxxx;
						Directory.CreateDirectory(destinationPath);
						string imageDestPath = Path.Combine(destinationPath, imageFileName);
						File.Copy(sourcePath, imageDestPath, overwrite: true);
						notesNotRelatedImages[DecodeString("ÃûïÇÚ\u009F", "#®èÒ\u0086:_Ç]") + imageLink._xxxx_____xxxxxx____xxx] = WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__.___xxx_x__x_x_xxx_x__ + DecodeString("u", "¡H+E§Ñå\u000E«\u0007\u0090¾¼") + WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__._xx_xx_x____xx_xx + DecodeString("W", "") + imageFileName;
					}
				}
			}
			return notesNotRelatedImages;
		}

		/// <summary>
		/// Renders each distinct image reference found in the query's rows with the given
		/// background color into tempFolderPath, mapping the group-1 value to the relative path of
		/// the written file.
		/// </summary>
		internal static Dictionary<string, string> SaveBackgroundImage(SKColor backgroundColor, WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_ brain, Ixlerio.___xxx________xx_xxx___._xxx_xx__x_x_xx__x_ query, string tempFolderPath)
		{
			Dictionary<string, string> notesImagePathPlaheHolders = new Dictionary<string, string>();
			for(int i = 0; i < query.___x____xxxx__xx_xx_; i++)
			{
				string pathUrls = query._xxx_xx_x_xx_x_xx____x_x(i);
				// Group 1 of each match is the map key and group 2 is the source passed to the
				// render call.
				foreach(Match match in Ixlerio.___xxx________xx_xxx___._xx__x____x__xxx____xxx_.___xx_xxx_____x__xxx_.Matches(pathUrls))
				{
					string valueGuid = match.Groups[1].Value;
					// A key seen on an earlier row or match is not rendered again, so each
					// distinct value gets exactly one file.
					if(!notesImagePathPlaheHolders.ContainsKey(valueGuid))
					{
						// A fresh Guid names each output file, so files from repeated calls never
						// collide with each other.
						Guid guid = Guid.NewGuid();
						using(Stream imgResized = Ixlerio.___xxx________xx_xxx___.___xxx_x_x___xx_x___x_x._xx____xx_xxx___xx_x_(match.Groups[2].Value, backgroundColor, backgroundColor, 1f))
						{
							Directory.CreateDirectory(tempFolderPath + DecodeString("Y", "\u0014ÐDM\u0003t¹-.Ë") + __xxxxxx_x_x_xx_xxx);
							using(FileStream fs = File.Create(string.Concat(tempFolderPath, DecodeString("@", "·5Çº"), __xxxxxx_x_x_xx_xxx, DecodeString("\u009DÔ¡³¦ø", ""), guid.ToString(), DecodeString("\u0099Î««", " à^Xì,*"))))
							{
								// Rewinds the returned stream so the copy starts at its first
								// byte, whatever position the render call left it at.
								imgResized.Seek(0L, SeekOrigin.Begin);
								imgResized.CopyTo(fs);
							}
						}
						// The stored path is built from the same folder field and Guid as the file
						// just written, so the two stay in step.
						string pathItem = string.Concat(DecodeString("ø»ºÆ", "N?æe)Ë\rÏ"), __xxxxxx_x_x_xx_xxx, DecodeString("?z\u007FQD\u001E", " äÇCÅF"), guid.ToString(), DecodeString("\u008BÜÝÝè", "ôÂé\u0004\u0093zñý]"));
						notesImagePathPlaheHolders.Add(valueGuid, pathItem);
					}
				}
			}
			return notesImagePathPlaheHolders;
		}

		/// <summary>
		/// Builds a query whose text lists type names from the editor, adding some names only when
		/// the matching option flag is set.
		/// </summary>
		private Ixlerio.___xxx________xx_xxx___._xxx_xx__x_x_xx__x_ BuildTypeFilterQuery()
		{
			Ixlerio.___xxx________xx_xxx___._xxx_xx__x_x_xx__x_ subscription = new Ixlerio.___xxx________xx_xxx___._xxx_xx__x_x_xx__x_(__xxx__xxxx_x_x_xx_x_x__._xxxx_xxxx__x__x__x___xx, false);
			StringBuilder NoteBookAttachementTypeText = new StringBuilder();
			if(_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x__xxxx___x__xx_x_x_xxx)
			{
				NoteBookAttachementTypeText.Append(__xxx__xxxx_x_x_xx_x_x__.__x___xx___x_______xx__x(___xxx_xx__x_____x____) + DecodeString("Z", ""));
			}
			if(_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xxx_x_xxxx_xx_x___xx_x)
			{
				NoteBookAttachementTypeText.Append(__xxx__xxxx_x_x_xx_x_x__.__x___xx___x_______xx__x(_x__x_xxx_xx__xxx_x__x_x) + DecodeString("\u0013", "paÈ~.<Ü"));
			}
			if(_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.___x___xx_____x_xx__x_)
			{
				NoteBookAttachementTypeText.Append(__xxx__xxxx_x_x_xx_x_x__.__x___xx___x_______xx__x(___xx_xxxxx_xx_x__x__xx_) + DecodeString("\u000E", "\u009C\"KùÏ{ã\u0001j"));
			}
			// This name is appended on every call, so the text is never empty even when every flag
			// is off.
			NoteBookAttachementTypeText.Append(__xxx__xxxx_x_x_xx_x_x__.__x___xx___x_______xx__x(__x_____x___xx__xxx_x_x));
			if(_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xx___xx__x___x__x__x_)
			{
				NoteBookAttachementTypeText.Append(DecodeString("ë", "z\u00ADµ\u0004\u0099T\u001D>¨Å¹$ô¤") + __xxx__xxxx_x_x_xx_x_x__.__x___xx___x_______xx__x(_xx__x_x_xxxxxxxx_xx__xx) + DecodeString("Ñ", "\u000E3$v¢}½") + __xxx__xxxx_x_x_xx_x_x__.__x___xx___x_______xx__x(_x_x_xxx_x_____xxx__xx__) + DecodeString("\u0092", "¡ØAÜ\u00A0g") + __xxx__xxxx_x_x_xx_x_x__.__x___xx___x_______xx__x(_xxx___x__x_x__x_x_x_x__) + DecodeString("½", "©mÄÛÓ(±\"Àáµk¸") + __xxx__xxxx_x_x_xx_x_x__.__x___xx___x_______xx__x(_xxxxxx__x_xxxxx_x_x___x));
			}
			// Both settings address the same member of the new query, and the text is applied
			// first, before the second call.
			subscription.__xxx____xx_____x_______(subscription.__x__xxx_x_x__x____x__, NoteBookAttachementTypeText.ToString());
			subscription._xx__xxx_xx__x___x___x_(subscription.__x__xxx_x_x__x____x__, __xxx__xxxx_x_x_xx_x_x__._x_x__x__x__x_xxxx__x_(__x_____x___xx__xxx_x_x));
			return subscription;
		}
	}
}
