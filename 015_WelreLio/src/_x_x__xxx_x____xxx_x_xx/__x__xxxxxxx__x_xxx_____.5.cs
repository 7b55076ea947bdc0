/*
 * Exports the current note shown in this Xwt view. ExportAttachments and ExportEmbeddedImages copy
 * or render the files the editor text refers to into a target folder, and each returns a map from
 * an in-text reference to the file's relative path. CreateExportEditor builds a fresh editor whose
 * header text depends on several flags. ExportBackup sends both maps through that editor into a
 * temporary folder. The two Export overloads and ExportToTemporaryFile instead wrap a new export
 * editor in an exporter and report progress through one shared progress item.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ixlerio.belretec;
using Xwt;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	public partial class __x__xxxxxxx__x_xxx_____ : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Walks every node key, fetches that node's attachments and copies the relevant ones into
		/// a subfolder of targetDirectory. Attachments of kind 12 are exported only when the editor
		/// text refers to them; kind 6 images are always copied. The returned map's values are the
		/// subfolder name joined to the written file name. Writing through the indexer means a
		/// later entry with the same key replaces an earlier one. An empty nodeKeys list returns an
		/// empty map and touches no files.
		/// </summary>
		internal static Dictionary<string, string> ExportAttachments(WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx brain, bool forBackup, Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_x_x_x_xxx_____xx_ editor, List<WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__.___xxxx__xx_______xxxx_> nodeKeys, string targetDirectory)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			// Reads the whole editor text once, from index 0 to the last index, so each attachment
			// check below is a substring search on this string rather than a new read.
			string content = editor.___x____xx____xx___xxxx(0, editor._xxxx____xxxxxxx___xx - 1, (Dictionary<string, string>)null);
			foreach (WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__.___xxxx__xx_______xxxx_ nodeKey in nodeKeys)
			{
				WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<List<WelreLio.___xx_xxx_________xx_x__._xx_x___xx____x_x_x_x>> attachments = brain._xxxxx__xxxx_x_x_xx_x_x(nodeKey._xxx___xxxx__x_x____xxx, nodeKey.______xx__xxx_xx___xx_, true, false);
				// Only when this check on the wrapped result returns true are the node's
				// attachments handled; otherwise the node adds nothing to the map, including
				// images.
				if (((WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<List<WelreLio.___xx_xxx_________xx_x__._xx_x___xx____x_x_x_x>>>)attachments).___x_x_x_______x_x_x_x__())
				{
					// The path is only computed here; each branch creates the directory just
					// before writing, so a node with nothing to write leaves no empty folder
					// behind.
					string folder = Path.Combine(targetDirectory, _xx__x__xx_xxx_x_x_xxx);
					// ToList takes a snapshot of the filtered attachments before any file work
					// starts.
					foreach (WelreLio.___xx_xxx_________xx_x__._xx_x___xx____x_x_x_x attachment in attachments.Item.Where((WelreLio.___xx_xxx_________xx_x__._xx_x___xx____x_x_x_x candidate) => candidate.___x_xxx_xx_xxx_xx____xx == (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx)12).ToList())
					{
						string attachmentId = attachment._xx_x_xxxxxx_x___x_x.ToString();
						// The attachment is exported only if its composed reference string, ending
						// in the attachment id, appears in the text. string.IndexOf(string)
						// compares using the current culture.
						if (content.IndexOf(_x_xxx_______xxx_xx___xx("Y", "®%aAÌºë]ä") + WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._xx___xxx__xx______x___ + _x_xxx_______xxx_xx___xx("£", "\r<ùIäÑ\u0099¼*") + attachmentId) != -1)
						{
							string sourcePath = attachment._xx__xx_x____xx_xx__xxxx;
							string extension = Path.GetExtension(sourcePath);
							// Starts true so that any other extension, or a failed conversion
							// below, falls through to the plain copy.
							bool copyAsIs = true;
							// Path.GetExtension keeps the leading dot, and the lower-casing makes
							// the comparison ignore letter case.
							if (extension.ToLowerInvariant() == _x_xxx_______xxx_xx___xx("_\u000F\u001Aäý", "î$wæJè?Ù\u0012Jta"))
							{
								// The converted file keeps the attachment id as its base name but
								// gets a fixed new extension.
								string convertedName = attachmentId + _x_xxx_______xxx_xx___xx("è½º¼", "\u009DDÙ\u000Bf\r");
								Directory.CreateDirectory(folder);
								string convertedPath = Path.Combine(folder, convertedName);
								try
								{
									// If this conversion throws, the catch block logs it and
									// copyAsIs stays true, so the original file is copied
									// unconverted instead.
									Ixlerio.MediaHelper._xxxxxxx_x_x_x_x__xxx_(sourcePath, convertedPath);
									// Backup keys are built only from constants and the
									// attachment's value. Non-backup keys also embed the path that
									// brain resolves, so the same attachment gets a differently
									// shaped key in each mode. Both modes map to the same relative
									// file path.
									if (forBackup)
									{
										dictionary[WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._________x_x_x___xx____ + _x_xxx_______xxx_xx___xx("\u0019", "_\u00AD\u0015\u0014Í") + WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._xx___xxx__xx______x___ + _x_xxx_______xxx_xx___xx("q", "") + attachment._xx___x_x_xx_xx_xx__x_] = _xx__x__xx_xxx_x_x_xxx + _x_xxx_______xxx_xx___xx("¸", "J÷®¦èº\t´wüq§Í") + convertedName;
									}
									else
									{
										// Backslashes in the resolved path become forward slashes,
										// so the key has the same form on every platform.
										string value = _x_xxx_______xxx_xx___xx("´°\u008C\u0082ÔÚÓ", "Å[×Ù\u0011\u0080>") + brain._____x___x__xxxx____xx_(attachment._x___xxxxxxxxxx_xx_xx__).Replace('\\', '/') + _x_xxx_______xxx_xx___xx("©", "©S_*_çÛB\u001E\u007F%") + WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._________x_x_x___xx____ + _x_xxx_______xxx_xx___xx("v", "øté\u0002êñiÍmý$Ò") + WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._xx___xxx__xx______x___ + _x_xxx_______xxx_xx___xx("\u0004", "w\u0002Éç_éu`") + attachment._xx___x_x_xx_xx_xx__x_;
										dictionary[value] = _xx__x__xx_xxx_x_x_xxx + _x_xxx_______xxx_xx___xx("P", "\u0016aBÅ\u00A0") + convertedName;
									}
									// Cleared only after both the conversion and the map entry
									// succeeded, which stops the plain copy from also running.
									copyAsIs = false;
								}
								catch (Exception ex)
								{
									// Logs the source path, the target path and the exception text
									// with code 2477, then keeps going with the next step instead
									// of aborting the export.
									___x_x__xx__x__x_x_xx_xx._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_x_xxx_______xxx_xx___xx("", "ù'\u001B\u0019\u0093") + sourcePath + _x_xxx_______xxx_xx___xx("äª¡ù°©©Õ\u0095iju|\0SA\u0015", "\u008E9\u009D_") + convertedPath + _x_xxx_______xxx_xx___xx("", "åäWw\\Á\u0002!\u0018°") + string.Format("{0}", ex), Array.Empty<object>()), 2477);
								}
							}
							// A plain copy keeps the source's own extension, unlike the converted
							// branch.
							if (copyAsIs)
							{
								string fileName = attachmentId + extension;
								Directory.CreateDirectory(folder);
								string filePath = Path.Combine(folder, fileName);
								// overwrite: true lets a repeated export replace files left from
								// an earlier run. An exception from File.Copy, such as a missing
								// source, is not caught in this method.
								File.Copy(sourcePath, filePath, overwrite: true);
								if (forBackup)
								{
									dictionary[WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._________x_x_x___xx____ + _x_xxx_______xxx_xx___xx("s", "<øÊ\\ªV¤Dê\u001F\u000E") + WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._xx___xxx__xx______x___ + _x_xxx_______xxx_xx___xx("\u0003", "l9»Ê\u0011/¸¥\n³±®\u0091-") + attachment._xx___x_x_xx_xx_xx__x_] = _xx__x__xx_xxx_x_x_xxx + _x_xxx_______xxx_xx___xx("\r", "") + fileName;
								}
								else
								{
									string key = _x_xxx_______xxx_xx___xx("", "\u000B\u0091!1ý") + brain._____x___x__xxxx____xx_(attachment._x___xxxxxxxxxx_xx_xx__).Replace('\\', '/') + _x_xxx_______xxx_xx___xx("Ó", "\u001CeÔ¦s@(ÖZu") + WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._________x_x_x___xx____ + _x_xxx_______xxx_xx___xx("#", "ÓÖ\u000FR,´H") + WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._xx___xxx__xx______x___ + _x_xxx_______xxx_xx___xx("Î", "\u0088Ï}\u000C¡©Ê\u000B") + attachment._xx___x_x_xx_xx_xx__x_;
									dictionary[key] = _xx__x__xx_xxx_x_x_xxx + _x_xxx_______xxx_xx___xx("6", "\u000CÓ{½\u0005Ê+\u0094") + fileName;
								}
							}
						}
					}
					// Kind 6 attachments are copied without checking the text. Each gets a fixed
					// extension whatever its source format and is keyed by a prefix plus the
					// attachment's _xx___x_x_xx_xx_xx__x_ value.
					foreach (WelreLio.___xx_xxx_________xx_x__._xx_x___xx____x_x_x_x image in attachments.Item.Where((WelreLio.___xx_xxx_________xx_x__._xx_x___xx____x_x_x_x candidate) => candidate.___x_xxx_xx_xxx_xx____xx == (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx)6).ToList())
					{
						string imageName = image._xx_x_xxxxxx_x___x_x.ToString() + _x_xxx_______xxx_xx___xx("\u009EÇÐ¢", "¦\u008C`\u001Dõb");
						string imageSource = image._xx__xx_x____xx_xx__xxxx;
						Directory.CreateDirectory(folder);
						string imagePath = Path.Combine(folder, imageName);
						File.Copy(imageSource, imagePath, overwrite: true);
						dictionary[_x_xxx_______xxx_xx___xx("¼\u0096um|9", "*v«¦!\u008DÈÖi") + image._xx___x_x_xx_xx_xx__x_] = WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._________x_x_x___xx____ + _x_xxx_______xxx_xx___xx("\u001B", "ÎÎ\u0093\u0003¸ïó¶") + WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._xx___xxx__xx______x___ + _x_xxx_______xxx_xx___xx("æ", "") + imageName;
					}
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Scans each editor line with a regex. Group 1 of a match is the map key, and group 2 is
		/// rendered to an image stream using the background colour for both colour arguments and a
		/// scale of 1. Each distinct key is rendered and written once, under a new GUID name in the
		/// subfolder of targetDirectory.
		/// </summary>
		internal static Dictionary<string, string> ExportEmbeddedImages(SkiaSharp.SKColor background, WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx brain, Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_x_x_x_xxx_____xx_ editor, string targetDirectory)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			for (int i = 0; i < editor._xxxx____xxxxxxx___xx; i++)
			{
				string input = editor._xxx_xxxxxxxxxx_xxxxxx_x(i);
				MatchCollection matchCollection = Ixlerio._xx_xxx__x_x____x__xx_xx._____x_x__xx_x__xxx_xx__._x___xx_______x_xx____xx.Matches(input);
				foreach (Match item in matchCollection)
				{
					string value = item.Groups[1].Value;
					// Skipping keys already present keeps the Add below from throwing when the
					// same image appears more than once. Only the first occurrence is rendered.
					if (dictionary.ContainsKey(value))
					{
						continue;
					}
					// A fresh GUID for each distinct key keeps file names unique even when two
					// keys render identical images.
					Guid guid = Guid.NewGuid();
					using (Stream stream = Ixlerio._xx_xxx__x_x____x__xx_xx.CachedNoteImage._xx_xx____x_xxxx_xxxxx_x(item.Groups[2].Value, background, background, 1f))
					{
						// The path is joined by string concatenation, not Path.Combine, so the
						// separator comes entirely from the composed string pieces.
						Directory.CreateDirectory(targetDirectory + _x_xxx_______xxx_xx___xx("T", "") + _xx__x__xx_xxx_x_x_xxx);
						using (FileStream fileStream = File.Create(targetDirectory + _x_xxx_______xxx_xx___xx("\u008F", "\u00AD5\u0019¤æý\u0092") + _xx__x__xx_xxx_x_x_xxx + _x_xxx_______xxx_xx___xx("\u0005\\YK.`", "") + string.Format("{0}", guid) + _x_xxx_______xxx_xx___xx("\u0098Íª¬", "ñ\u0086Çv+«")))
						{
							// CopyTo copies from the current position, so rewinding first stops a
							// stream left at its end from producing an empty file.
							stream.Seek(0L, SeekOrigin.Begin);
							stream.CopyTo(fileStream);
						}
					}
					// The mapped target uses the same folder name and GUID as the file just
					// written, so the reference and the file on disk match.
					string target = _x_xxx_______xxx_xx___xx("\"QL0", ")\u00AD\t#w") + _xx__x__xx_xxx_x_x_xxx + _x_xxx_______xxx_xx___xx("=tASF\u0018", "þßFì_Áë\u008D\u001BÍÛ") + string.Format("{0}", guid) + _x_xxx_______xxx_xx___xx(":kLN\u0019", "ë\u0005ÉYVâ¼O?=\u0098");
					dictionary.Add(value, target);
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Creates a new editor for export output and assembles its header text. Three pieces are
		/// added only when their flags on _x___x_x__x_xxxx_xx_ are set. One piece is always added,
		/// and a final group is added under a fourth flag. The text is written at the position the
		/// editor reports, and a second call then applies the value derived from the always-present
		/// piece at that same position.
		/// </summary>
		private Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_x_x_x_xxx_____xx_ CreateExportEditor()
		{
			Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_x_x_x_xxx_____xx_ exportEditor = new Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_x_x_x_xxx_____xx_(___x_xx_xx_xxxx___xx____._x__x_x__x_xxxxxx__xxx_x, false);
			StringBuilder stringBuilder = new StringBuilder();
			if (_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__x_xxxx__x___x_xxxxx___)
			{
				stringBuilder.Append(___x_xx_xx_xxxx___xx____._xx__xx___x_xx_xxx_xx_x(____x___x___x_x_x_xx__xx) + _x_xxx_______xxx_xx___xx("ã", ""));
			}
			if (_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.___xxxxx_xx____x_xx_x_xx)
			{
				stringBuilder.Append(___x_xx_xx_xxxx___xx____._xx__xx___x_xx_xxx_xx_x(__x__x__x_xx__x_xxxx_x_x) + _x_xxx_______xxx_xx___xx("d", "P\u00985P-\u0088"));
			}
			if (_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x__x__x_xx__xx__xx_xx__)
			{
				stringBuilder.Append(___x_xx_xx_xxxx___xx____._xx__xx___x_xx_xxx_xx_x(__x_xxxxxx__x_xx__xxxx) + _x_xxx_______xxx_xx___xx("*", "\u0019j§ô©"));
			}
			// Appended unconditionally, unlike the flagged pieces around it. Its source value is
			// also used in the second call on the new editor below.
			stringBuilder.Append(___x_xx_xx_xxxx___xx____._xx__xx___x_xx_xxx_xx_x(_x_x_xxxxx__xx_xx___xx_));
			if (_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xxx_xx________xxxx_x_x)
			{
				stringBuilder.Append(_x_xxx_______xxx_xx___xx("\u009B", "Ô6\u0010v") + ___x_xx_xx_xxxx___xx____._xx__xx___x_xx_xxx_xx_x(____x_x___xx_xxxxx_xxxx_) + _x_xxx_______xxx_xx___xx("f", "") + ___x_xx_xx_xxxx___xx____._xx__xx___x_xx_xxx_xx_x(_xx_xx_xxx____xx__x_xx_x) + _x_xxx_______xxx_xx___xx("\u0099", "Àò\u0089Vk\rÝé") + ___x_xx_xx_xxxx___xx____._xx__xx___x_xx_xxx_xx_x(____xxxx__x__x__xxx_x_xx) + _x_xxx_______xxx_xx___xx("»", "\u000C¯G®Ów\u0005rôm¢") + ___x_xx_xx_xxxx___xx____._xx__xx___x_xx_xxx_xx_x(_____xxxxxxxxx_xxx_xxx));
			}
			// Writing the header must come before the call on the next line, which acts on the
			// same position.
			exportEditor._______xx_xxx__x_x_x____(exportEditor._xxxxx_xx__xx_x_xx______, stringBuilder.ToString());
			exportEditor._xx_x_xx_xxx_xxxx__x____(exportEditor._xxxxx_xx__xx_x_xx______, ___x_xx_xx_xxxx___xx____.__x_xx___xx_x_xx_x_x_x(_x_x_xxxxx__xx_xx___xx_));
			return exportEditor;
		}

		/// <summary>
		/// Writes a backup into a newly created temporary folder. The file name is a value, a
		/// separator, the title and a suffix. When the flag is false, the title is the item's value
		/// passed through the same helper used to build Export's initial file name. Attachments are
		/// collected in backup mode for one node key, embedded images are rendered, and both maps
		/// go to the export editor. The resulting path is then passed to a final call.
		/// </summary>
		internal void ExportBackup()
		{
			string folder = _xxx_x__x__x__xxxx__xx__.TempFiles.__xx___xx_x_x__xxxx__xx_();
			Directory.CreateDirectory(folder);
			string title = (___x_x_________xxxx_xx__ ? _x_xxx_______xxx_xx___xx("\u00191\u0011\t\0", "\u00AD( a") : __x_xxx__xx__xx__x__x__._xx_xxxxx_xx___x_x_xxx_x(_xxx_xx_x_xxx_xxxx_x_x._xx___x_x_xx_xx_xx__x_, _x_xxx_______xxx_xx___xx("", "§unÉ\u0099:\u0016")));
			string fileName = string.Format("{0}", ____x_____x_x_x__x____xx) + _x_xxx_______xxx_xx___xx("¬", "·È\u001DãQa\u0010\u0098A¢+ÙM") + title + _x_xxx_______xxx_xx___xx("«äç÷Í", "");
			string path = Path.Combine(folder, fileName);
			List<WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__.___xxxx__xx_______xxxx_> nodeKeys = new List<WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__.___xxxx__xx_______xxxx_>();
			// The only node key is built from the current item's Id and another of its values,
			// with -1 in the enum-typed slot.
			nodeKeys.Add(new WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__.___xxxx__xx_______xxxx_(__xx_xx___x____xx_xxxx._x__x__xxxx__xx__xx____x._x_x__x_xxxx_xx_xx_xx_x_.Id, __xx_xx___x____xx_xxxx._x__x__xxxx__xx__xx____x._x_x__x_xxxx_xx_xx_xx_x_.__xx___x______x_xxx___x, unchecked((WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__.__x_x___x_xx_xx_x_xx_x)(-1))));
			Dictionary<string, string> attachments = ExportAttachments(__xx_xx___x____xx_xxxx, true, ___x_xx_xx_xxxx___xx____, nodeKeys, folder);
			Dictionary<string, string> images = ExportEmbeddedImages(_xx__xxx_x_x_x_xx_x__.__xxxxx_x__x_xx_x___x_.___xxxxxxx__x___________, __xx_xx___x____xx_xxxx, ___x_xx_xx_xxxx___xx____, folder);
			string name = (___x_x_________xxxx_xx__ ? _xx__xxx__x_____x____x__.__xx_xxx_x___x_x__xxxx_x(____x_____x_x_x__x____xx, _x_xxx___xx_x_x_______x) : _xxx_xx_x_xxx_xxxx_x_x._xx___x_x_xx_xx_xx__x_);
			CreateExportEditor().____xx__xxx___xx_x__xx_(path, name, _xx__xxx_x_x_x_xx_x__._xx_x_____x_x_xx__x___x_, images, attachments);
			__x_xxx__xx__xx__x__x__._x____xx___xx_x___xx(_x_xxx_______xxx_xx___xx("", "G:Ò?ú") + path, true);
		}

		/// <summary>
		/// Exports everything to a temporary path and, once the export completes, passes that same
		/// path to another call. The lambda keeps the path so the completion call receives it.
		/// </summary>
		internal void ExportToTemporaryFile()
		{
			string temporaryPath = _xxx_x__x__x__xxxx__xx__.TempFiles.__xx________xx___x__x(_x_xxx_______xxx_xx___xx("eec5oTDZOl941", "\u008AÌû¯Ñ\u000C"));
			string title = (___x_x_________xxxx_xx__ ? _xx__xxx__x_____x____x__.__xx_xxx_x___x_x__xxxx_x(____x_____x_x_x__x____xx, _x_xxx___xx_x_x_______x) : _xxx_xx_x_xxx_xxxx_x_x._xx___x_x_xx_xx_xx__x_);
			Export(title, temporaryPath, true, delegate
			{
				___x_x____xx_x__xx_xx__x.__x_x__x_x_____x____x__x(temporaryPath);
			});
		}

		/// <summary>
		/// Asks the user for a target file and then runs the common Export with the chosen title.
		/// The initial name is the adjusted title, a literal and the current time in a fixed
		/// format. The dialog has a single filter, which is also made active. Cancelling the dialog
		/// returns without exporting.
		/// </summary>
		internal void Export(bool fullExport)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_x_xxx_______xxx_xx___xx("Åÿþúî×îØÙÓ©ªú\u0088\u0087\u0085\u0095\u0094\u008A@dx~f@Q[Q\"\u0018:.\r\r", "ñLvË_Ä«J±£\u0003Ìf¡\u0092P"), 0, false));
			string title = (___x_x_________xxxx_xx__ ? _xx__xxx__x_____x____x__.__xx_xxx_x___x_x__xxxx_x(____x_____x_x_x__x____xx, _x_xxx___xx_x_x_______x) : _xxx_xx_x_xxx_xxxx_x_x._xx___x_x_xx_xx_xx__x_);
			saveFileDialog.InitialFileName = __x_xxx__xx__xx__x__x__._xx_xxxxx_xx___x_x_xxx_x(title, "") + _x_xxx_______xxx_xx___xx("*_wkC^\u0014", "\u000F\u0087L'ÍJ#") + DateTime.Now.ToString(_x_xxx_______xxx_xx___xx("", "\u0012¥Ú\u000BÖ¸%\u00A0\u001C\u008B}¯V£Í")) + _x_xxx_______xxx_xx___xx("Ðvir", "");
			FileDialogFilter item = new FileDialogFilter(_x_xxx_______xxx_xx___xx("¡¼F'H|pF", "³8£bÚ¸H}pÉu"), _x_xxx_______xxx_xx___xx("^Uòíö", "q5uX7µ"));
			saveFileDialog.Filters.Add(item);
			saveFileDialog.ActiveFilter = item;
			if (!saveFileDialog.Run((WindowFrame)__x___x_x__xxxx_xx_x___x.Current))
			{
				return;
			}
			string value = _x_xxx_______xxx_xx___xx("û¬\u0087\u008C", "\u008Cêçv-sFÐ3\u000C\u009E51´BË!");
			string fileName = saveFileDialog.FileName;
			// The case-insensitive check leaves a name that already ends with the suffix in
			// another letter case unchanged, so the suffix is not added twice.
			if (!fileName.EndsWith(value, StringComparison.InvariantCultureIgnoreCase))
			{
				fileName += value;
			}
			Export(title, fileName, fullExport, null);
		}

		/// <summary>
		/// Wraps a new export editor in an exporter, copies one setting onto it and applies the
		/// organizer settings for a full or partial export. It then registers a progress item and
		/// starts the export with fixed numeric arguments. The first callback updates the item's
		/// percentage. The second marks the item with state 1 and runs onCompleted, which may be
		/// null.
		/// </summary>
		internal void Export(string title, string fileName, bool fullExport, Action onCompleted)
		{
			Ixlerio.belretec.______x_xxxxxxxx__xxx___ exporter = Ixlerio.belretec.______x_xxxxxxxx__xxx___.__xx____x_x_x_____xxxxx_(CreateExportEditor());
			((Ixlerio.belretec.__x__x____xxx_x__x__xxx)exporter)._x_xx_xxxx___xx_x__xxx_x = _xx__xxx_x_x_x_xx_x__._x_xx_xxxx___xx_x__xxx_x;
			((Ixlerio.belretec.__x__x____xxx_x__x__xxx)exporter)._xx_____xxxxxxxxxx_xxxxx(GetOrganizerSettings(), fullExport);
			WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x progressItem = WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x.___xxx_x_x__xx___x__x__x(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(_x_xxx_______xxx_xx___xx("", ""), 0, false), __xx_xx___x____xx_xxxx.____xx_____xxxx_x_x_____, (WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x.____xxxxxx_x_x___x__xxx)0, (WelreLio.___xx_xxx_________xx_x__._____xxxx_x_x_xx__xxx)1);
			// The progress item is passed to this same call again on every update and on
			// completion, so each change is reported through the one object.
			_xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(progressItem);
			exporter._xx__xx__xx___x_xx____(fileName, title, _x___x____xx_x__x_._xxx__xx___xxx___x___xxx, 612, 792, 75, false, delegate(int downloadedBytes, float progress)
			{
				// Turns the fraction into a whole percentage: 0.425 gives 42.5 and truncates to
				// 42, and 0.999 gives 99, not 100.
				progressItem.__xxxxx_xxxxx__x_xxxxxxx = (int)(progress * 100f);
				_xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(progressItem);
				Console.WriteLine(_x_xxx_______xxx_xx___xx("", "") + string.Format("{0}", downloadedBytes) + _x_xxx_______xxx_xx___xx("\u0081ØÎÑØ·ëú", "") + (progress * 100f).ToString(_x_xxx_______xxx_xx___xx("M;", "")) + _x_xxx_______xxx_xx___xx("ÍÆ", ""));
			}, delegate
			{
				// Only this completion callback sets state 1. The item starts in state 0 when it
				// is created.
				progressItem._xxx__xxxxx____xxxxx_xx_ = (WelreLio.___xx_xxx_________xx_x__._xxx_x___________x__x__x.____xxxxxx_x_x___x__xxx)1;
				_xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__.____xx_x__xx__x_xxxxx___(progressItem);
				onCompleted?.Invoke();
			});
		}

		/// <summary>
		/// Returns the same field that ExportBackup passes to the export editor, so both export
		/// paths use one settings object.
		/// </summary>
		internal Ixlerio.belretec._x__xxx___xxxx__x_xx__x_ GetOrganizerSettings()
		{
			return _xx__xxx_x_x_x_xx_x__._xx_x_____x_x_xx__x___x_;
		}
	}
}
