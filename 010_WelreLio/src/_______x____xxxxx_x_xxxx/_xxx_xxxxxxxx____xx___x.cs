/*
 * Processes note text for entries identified by a Guid, using a shared string helper and
 * base-class storage calls. One path rewrites folder prefixes in the text and runs pattern passes
 * over it. Another imports files that the notes reference into storage, deletes the originals and
 * rewrites each reference to point at the stored copy. Reading picks the newest matching entry and
 * converts its notes by note type, and cleanup passes each stored file that the notes no longer
 * mention to a storage call. Static prefix fields are shared, so the reference matching in both
 * directions depends on their values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_x_x_x_x_xx_xx___x__x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace WelreLio._______x____xxxxx_x_xxxx
{
	public abstract partial class _xxx_xxxxxxxx____xx___x
	{
	    /// <summary>
	    /// Every literal in the class passes through here as a text and key pair, and the returned
	    /// string is what the replacements, splits and patterns use.
	    /// </summary>
	    private static string _xxxx____xx___xxx_xxx___(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		private static string ApplyPatternReplacement(string text)
		{
			return ___x___xxx____x_x_x_x___._x____xx______x___x_x_(__xx_______x_x____xx____, text, _xxxx____xx___xxx_xxx___(

				"\u0003BQI1s",

				"\t6zkÒrÇÐ"

			), _xxxx____xx___xxx_xxx___(

				"²",

				"¢R¥÷\u008C÷Õª"

			));
		}

		private static string GetFolderPrefix(string folder, bool useAlternatePrefix)
		{
			// Picks one of two static prefix fields, then appends the folder after one character
			// replacement.
			if (useAlternatePrefix)
			{
				return __x__xx_xx_xx___x_x_x_x_ + folder.Replace(_xxxx____xx___xxx_xxx___(

					"®",

					""

				), _xxxx____xx___xxx_xxx___(

					"p",

					""

				));
			}

			return ___x_xxxx_x__xxxx__x_ + folder.Replace(_xxxx____xx___xxx_xxx___(

				"A",

				"\u0080\u0095Ù-§äN·^\u0088*;Lx}#"

			), _xxxx____xx___xxx_xxx___(

				"+",

				"íD\tÈWiã"

			));
		}

		/// <summary>
		/// The steps run in a fixed order, each working on the previous output: the folder prefix
		/// becomes a placeholder first, so the later pattern and helper passes see placeholder
		/// text, not the concrete folder.
		/// </summary>
		protected static string _x______xx__x_x_xx____x_(string notes, string folder, bool useAlternatePrefix)
		{
			notes = notes.Replace(GetFolderPrefix(folder, useAlternatePrefix), _x_x_xxx_xxx___x____xxxx.__x_x_xx_xx_x_x_xxx__xx);

			notes = ApplyPatternReplacement(notes);

			notes = ___x___xxx____x_x_x_x___.___xx______xxx______xxx_(notes);

			return notes;
		}

		protected string _xxx_x__x___xxxxx____x(string text)
		{
			// StringSplitOptions.None keeps empty lines, so blank lines are preserved in the
			// rebuilt text.
			string[] lines = text.Split(new string[2]
			{
				_xxxx____xx___xxx_xxx___(

					"hf",

					"KXÙç\u000ERöMlÄ\u001ByÊWæ"

				),

				_xxxx____xx___xxx_xxx___(

					"\\",

					"-Lßü0BX"

				)
			}, StringSplitOptions.None);

			StringBuilder builder = new StringBuilder();

			// Counts marker lines seen so far; an odd count means a marker is still unpaired.
			int markerCount = 0;

			for (int index = 0; index < lines.Length; index++)
			{
				string line = lines[index];

				if (line == _xxxx____xx___xxx_xxx___(

					"gnu",

					"ìÄxÜ\u008D\u008Cýë\u0093âu¿|¸\u000B¶"

				))
				{
					markerCount++;

					// An opening marker directly followed by the second line is dropped together
					// with that line, and the count is undone. For example, lines [M, X, a] skip M
					// and X, append "a", and end with a count of 0.
					if (markerCount % 2 == 1 && index + 1 < lines.Length && lines[index + 1] == _xxxx____xx___xxx_xxx___(

						"?\u0006\r",

						"¥Dù{\u0081ÌðZ¯"

					))
					{
						index++;

						markerCount--;

						// The continue also skips the trailing check below, so a pair that ends
						// the text triggers no removal.
						continue;
					}
				}

				// AppendLine adds a newline after every kept line, including the last, so the
				// output always ends with one.
				builder.AppendLine(line);

				// If the last line is reached with an odd count, for example [a, M, b] where M is
				// not followed by the second line, the last marker occurrence is removed from the
				// built text.
				if (index == lines.Length - 1 && markerCount % 2 == 1)
				{
					builder = RemoveLastMarker(builder);
				}
			}

			return builder.ToString();
		}

		private StringBuilder RemoveLastMarker(StringBuilder builder)
		{
			int position = builder.ToString().LastIndexOf(_xxxx____xx___xxx_xxx___(

				"",

				"4_{Òf\u0002>¢®\u0011"

			));

			if (position >= 0)
			{
				// The removal length is fixed at 5 characters, whatever the search string is; if
				// the string is not found, the builder is returned unchanged.
				builder = builder.Remove(position, 5);
			}

			return builder;
		}

		protected string __xxx___x_x_xxxx____x_x(Guid thoughtGuid, __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_ entryKind, string notes, string folder)
		{
			// Each distinct referenced name is processed once, because the finder returns a set.
			foreach (string fileName in FindReferencedFiles(notes, folder))
			{
				string extension = Path.GetExtension(fileName);

				___xxxxxxx_xxx_x_xxx_x_x(thoughtGuid, fileName, out var sourceFolder, out var reference);

				string sourcePath = Path.Combine(sourceFolder, fileName);

				// A new Guid plus the original extension becomes the stored name; cleanup later
				// recognises stored files by parsing this Guid from the name without its
				// extension.
				string storedName = Guid.NewGuid().ToString() + extension;

				// Names with no file at the resolved path are skipped, and their references stay
				// in the notes untouched.
				if (File.Exists(sourcePath))
				{
					FileInfo fileInfo = new FileInfo(sourcePath);

					// The using block closes the stream before File.Delete, which would otherwise
					// hit an open handle on the source.
					using (FileStream stream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read))
					{
						_x_x__xx__x_xx_xxx___x_(stream, fileInfo.LastWriteTimeUtc, storedName, thoughtGuid, entryKind, _xx_x___x_xx_x_x__xx_x.NotesAsset);
					}

					File.Delete(sourcePath);

					// Replace rewrites every occurrence of the reference, not only the first.
					notes = notes.Replace(reference, _xxxx____xx___xxx_xxx___(

						"\u0080",

						"X0\u0003\u001Dv.ám]"

					) + _xxx___xxx___xx_____.__xxx_xx__xx___x__x_x__ + _xxxx____xx___xxx_xxx___(

						"\u0086",

						"áÙïý¨v\u0097"

					) + _xxx___xxx___xx_____.____x_x_xx_xx_x_x_xx__ + _xxxx____xx___xxx_xxx___(

						"þ",

						"·C\u009F7ðÆ"

					) + storedName);
				}
			}

			return notes;
		}

		private HashSet<string> FindReferencedFiles(string notes, string folder)
		{
			HashSet<string> names = new HashSet<string>();

			// The escaped folder sits between a decoded prefix and suffix, so regex metacharacters
			// in the folder are matched literally; group 1 carries the file name.
			Regex pattern = new Regex(_xxxx____xx___xxx_xxx___(

				"ê\u0095",

				"\u0004v×d"

			) + Regex.Escape(folder) + _xxxx____xx___xxx_xxx___(

				"3YUß»¿\u00A0á\u008AèÔ\u0091¥\u0097ªà¢Ë¶ÄÖ:K<^~\u000BKi@v4}\u000CnHU2WÇé¢ðÀß\u009FÏ\u0094\u009B÷ãì\u009DÎ¬\u0090ÕfZu!a\u000Eq\u0001\u0015\u0006\u0007`\u0012:O\u000F-\u000CO·ñÏ´\u0089ØÁÑÁ³®°©\u009C\u008D\u009E\u0092\u0080w}ueGNH\u001C\u0015m`\rq",

				"WÜ\u001B \u008C\u008B&"
			));

			foreach (Match match in pattern.Matches(notes))
			{
				string name = match.Groups[1].Value;

				// HashSet compares case-sensitively, so names that differ only in case stay
				// separate entries.
				names.Add(name);
			}

			return names;
		}

		public _x_x_xxx_xxx___x____xxxx _xxx__x__xx__xxxx___x__x(Guid thoughtGuid, __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_ entryKind)
		{
			// Only entries with the boolean property set are kept, sorted newest first by
			// ModificationDateTime; null means the query failed or nothing matched.
			_xx_xx_x_x_x_xx_x__x____<List<_x_x_xxx_xxx___x____xxxx>> result = __xxxxxxx__xxx__x_x_x_x(thoughtGuid, entryKind, true);

			if (result._xxx__xx__x____x_x_())
			{
				List<_x_x_xxx_xxx___x____xxxx> entries = result.Item.FindAll((_x_x_xxx_xxx___x____xxxx entry) => entry._xx___x______xx_xxx__x__).OrderByDescending((_x_x_xxx_xxx___x____xxxx entry) => entry.ModificationDateTime).ToList();

				if (entries.Count > 0)
				{
					return entries[index: 0];
				}
			}

			return null;
		}

		public string _xx_x_xxx_x_xxx__xxxx(Guid thoughtGuid, _x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_ entryKind, out string location, out DateTime fileModified, bool forceAccess)
		{
			_x_x_xxx_xxx___x____xxxx entry = _xxx__x__xx__xxxx___x__x(thoughtGuid, entryKind);

			// Text stays empty when there is no entry, the read fails or the notes are empty.
			string text = "";

			// MinValue stands for "no file date" whenever the entry or its
			// FileModificationDateTime is missing.
			fileModified = DateTime.MinValue;

			if (entry is not null)
			{
				if (entry.FileModificationDateTime.HasValue)
				{
					fileModified = entry.FileModificationDateTime.Value;
				}

				_x_x__x__xxxxx__x__xxxx data = _xxxxxxx__x___x__x_xx_(thoughtGuid, entryKind, false, false, forceAccess, _xxxx____xx___xxx_xxx___(

					"E}mET",

					"T¢\u0085\u008EÊÄÐb©Y"

				));

				if (data._xxx__xx__x____x_x_() && data.Notes != "")
				{
					_xx__x__xxxxx___xx__x_ noteType = data.NoteType;

					// Entries with no recorded type are handled as Xaml.
					if (noteType == _xx__x__xxxxx___xx__x_.None)
					{
						noteType = _xx__x__xxxxx___xx__x_.Xaml;
					}

					switch (noteType)
					{
					case _xx__x__xxxxx___xx__x_.Html:
					case _xx__x__xxxxx___xx__x_.Xaml:
						// Html and Xaml share one converter, and the second argument tells them
						// apart; Wiki text is returned raw, while Rtf and any other type throw.
						text = Ixlerio.___x_xx_x_xxx_xx_xxxxxx_._x_x_xx_x____x_x__x____x._xxx_x___xx_xxx__xxx_x(data.Notes, noteType == _xx__x__xxxxx___xx__x_.Html, true, false);

						break;
					case _xx__x__xxxxx___xx__x_.Wiki:
						text = data.Notes;

						break;
					case _xx__x__xxxxx___xx__x_.Rtf:
						throw new Exception(_xxxx____xx___xxx_xxx___(

							"wBTU->4 +F\u0003\u001B\u000Fçú°öìÀ\u008CÝÕµè¼£\u00AD\u0094\u0084\u0080\u008Ddl",

							""

						));
					default:
						throw new Exception(_xxxx____xx___xxx_xxx___(

							"",

							"ú\u0082B÷&0"

						) + $"{noteType}");
					}
				}
			}

			// Without an entry, location falls back to the value derived from the Wiki type.
			location = ((entry is not null) ? entry.Location : _xxx___xxx___xx_____.___x__xx__xx_xxxx__xx_x_(_xx__x__xxxxx___xx__x_.Wiki));

			return text;
		}

		public void __xxxx_____xxx_xx_xxxxxx(Guid thoughtGuid, __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___xxx_____x___x_xx changeKind)
		{
			// Only Deleted changes act; every other change kind is ignored.
			if (changeKind == __xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx___xxx_____x___x_xx.Deleted)
			{
				___x_x_x_x__xx_xx___x___._xxx_x_x______xxx____x(_xxxx____x__x_xxx_x_x__._x_x_xx______xxxx_xxx_x, thoughtGuid, false);
			}
		}

		public void _xxxx____x__xxxxx_x__xx_(Guid thoughtGuid, int value)
		{
			___x_x_x_x__xx_xx___x___.__x_xxx__x_xxxxx_xxxx_x_(_xxxx____x__x_xxx_x_x__._x_x_xx______xxxx_xxx_x, thoughtGuid, value);
		}

		public _x_x_x___xxxx_x_x_x__xx_ _____xx__x_xxxxx__x__x(Guid attachmentGuid)
		{
			_xx_xx_x_x_x_xx_x__x____<_x_x_x___xxxx_x_x_x__xx_> result = ___x_x_x_x__xx_xx___x___.___x_____x_x___xx_xxx_x(___x___xxxx___xx_xx____, attachmentGuid);

			// A failed lookup yields null instead of the result item.
			if (!result._xxx__xx__x____x_x_())
			{
				return null;
			}

			return result.Item;
		}

		protected void ____xxx_xxx_xxxx_x_xx(_x_x_x___xxxx_x_x_x__xx_ attachment)
		{
			___x_x_x_x__xx_xx___x___._x___x___x____x_x_xxx__x(attachment);
		}

		private static bool ContainsSkipMarker(string notes)
		{
			// True when either decoded string occurs; cleanup then leaves every stored file in
			// place.
			if (notes.IndexOf(_xxxx____xx___xxx_xxx___(

				"\u009Blf}f!\u0004HCYV(`$)\r\n\u0015\u0004\rìâô½",

				"Âï\u00124Îx\u001A"

			)) <= -1)

			{
				return notes.IndexOf(_xxxx____xx___xxx_xxx___(

					"",

					"¥\u0005sï§"

				)) > -1;
			}

			return true;
		}

		private static HashSet<string> CollectReferencedPaths(string notes, string folder)
		{
			HashSet<string> paths = new HashSet<string>();

			// Folds the first prefix into the second, so a single pattern and the later strip of
			// the second prefix cover both forms.
			notes = notes.Replace(___x_xxxx_x__xxxx__x_, __x__xx_xx_xx___x_x_x_x_);

			Regex pattern = new Regex(_xxxx____xx___xxx_xxx___(

				"",

				"Óx2paÌÙ\u001Du"

			), RegexOptions.IgnoreCase);

			foreach (Match match in pattern.Matches(notes))
			{
				foreach (Group group in match.Groups)
				{
					// Every group is considered, including group 0 (the whole match), so both the
					// whole match and its captures of at least 4 characters can each add a path.
					if (group.Length >= 4)
					{
						string path = group.Value;

						path = path.Replace(_xxxx____xx___xxx_xxx___(

							"£¥½ØÎ",

							"Êt\u0094üh"

						), "");

						path = path.Replace(_xxxx____xx___xxx_xxx___(

							"ÁË£úé",

							"s6R¶Ä"

						), "");

						path = path.Replace(_xxxx____xx___xxx_xxx___(

							"k",

							""

						), "");

						path = path.Replace(_xxxx____xx___xxx_xxx___(

							"\u000B",

							""

						), "");

						path = path.Replace(__x__xx_xx_xx___x_x_x_x_, "");

						// The placeholder is swapped back to the concrete folder before
						// normalisation, which is the reverse of the rewrite done in the prefix
						// method.
						path = path.Replace(_x_x_xxx_xxx___x____xxxx.__x_x_xx_xx_x_x_xxx__xx, folder);

						paths.Add(_____xx__xxx_x_xxx_xx_x(path));
					}
				}
			}

			return paths;
		}

		protected void _x_xx__xx_x_x_xx_xxx_xx_(Guid thoughtGuid, string notes)
		{
			if (ContainsSkipMarker(notes))
			{
				return;
			}

			HashSet<string> storedFiles = _______x___x_xx_x_x_x_x_(thoughtGuid);

			// ExceptWith uses exact string equality, so a stored file counts as referenced only if
			// it is spelled identically after normalisation.
			HashSet<string> referencedFiles = CollectReferencedPaths(notes, __xxxx_____xxxxx____x___(thoughtGuid));

			storedFiles.ExceptWith(referencedFiles);

			foreach (string file in storedFiles)
			{
				// Only files named by a Guid are handed to the storage call; any other leftover
				// name is logged with code 816.
				if (Guid.TryParse(Path.GetFileNameWithoutExtension(file), out var attachmentGuid))
				{
					___x_x_x_x__xx_xx___x___._x_xxxx_xxxx_x_____x___(___x___xxxx___xx_xx____, attachmentGuid);

					continue;
				}

				_xxxx__x_xxxx__x_xxx_x._xxx_xx_x_xx_xxx_xxxx_x_(_xx_xxxx__x_xxx__x______.FormatMessage(_xxxx____xx___xxx_xxx___(

					"tFJNM!(&<\u0004G\u0008\u001C\u0010æªôöüÉØÚÏ§»µ³þ\u008C\u0082Ó¾geuc{pBFI$,\u00019)\u0001\u00183\nóâúÔè×ËÒÐÒ££\u00A0¨Â\u009E\u0099\u009B\u0092&oq;KN^XL (iz",

					"ç¥ð¢,ñ"

				) + file, Array.Empty<object>()), 816);
			}
		}

		/// <summary>
		/// For example, "Dir\Img.PNG" becomes "dir/img.png", so comparisons ignore separator style
		/// and case.
		/// </summary>
		protected static string _____xx__xxx_x_xxx_xx_x(string path)
		{
			path = path.Replace('\\', '/');

			return path.ToLowerInvariant();
		}
	}
}
