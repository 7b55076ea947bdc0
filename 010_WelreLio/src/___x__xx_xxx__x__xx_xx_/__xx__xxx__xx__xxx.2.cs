/*
 * Handles files referenced from notes text. It finds file references in the notes, copies each
 * existing file into storage under a new GUID name, and rewrites the references to match. It also
 * removes stored items that the notes no longer reference, picks the newest attachment that passes
 * a filter, and renders that attachment's notes according to their note type. Two static roots are
 * used: path helpers join one of them to a file name, and reference sets taken from notes are
 * reduced to lowercase forward-slash strings before they are compared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
	public abstract partial class __xx__xxx__xx__xxx
	{
		/// <summary>
		/// Chooses the secondary root when the flag is set and the primary root otherwise, then
		/// appends the file name after a character substitution. The result is the exact substring
		/// that callers search for in text.
		/// </summary>
		private static string _xx__x__x_xxx_xx_x__xx(string fileName, bool useSecondaryRoot)
		{
			if (useSecondaryRoot)
			{
				return _xx____x__xxx_xxxx__x__x + fileName.Replace(_xxx___xx_xxxx__xxxx___("\u0083", "O*\u000EXæóPvß\u000BØ)"), _xxx___xx_xxxx__xxxx___("\u000E", "\u00AD«¹\u000E\u0002Ûè"));
			}
			return ___xx___x_x_x_xxx_x_x_x_ + fileName.Replace(_xxx___xx_xxxx__xxxx___("e", ""), _xxx___xx_xxxx__xxxx___("\u0091", "¤ïÈaqB\u008ENª@"));
		}

		protected static string _xx_xxxxxx___x_x_x__x___(string text, string fileName, bool useSecondaryRoot)
		{
			// The rooted path is swapped for the shared placeholder first, so both later
			// transforms see placeholder text instead of a machine-specific path.
			text = text.Replace(_xx__x__x_xxx_xx_x__xx(fileName, useSecondaryRoot), _xxx__x_x_xxx__x__xxx_x.__x_x_xx_x_x_______x__x_);
			text = __x______x_xx_xxxx__x_(text);
			text = ___x_xx_x___xx__x__x.__xx__xx_xxx__x_xx_x_xx_._xx__x____xxxxx_xxx_x(text);
			return text;
		}

		protected string _x___xxx__x_xx_x___xxxx_(Guid brainId, _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_ owner, string notes, string folder)
		{
			// File names come from a set, so a file referenced several times in the notes is
			// handled only once.
			foreach (string fileName in ___xx__x__x__xxxx_x_x__x(notes, folder))
			{
				string extension = Path.GetExtension(fileName);
				string directory;
				string reference;
				// Resolves the directory holding the file and the exact reference text that will
				// be replaced in the notes.
				____xxxxxxxx__x_xxxxx__(brainId, fileName, out directory, out reference);
				string path = Path.Combine(directory, fileName);
				// The new name keeps the original extension, for example "scan.pdf" becomes "<new
				// guid>.pdf".
				string newName = Guid.NewGuid().ToString() + extension;
				if (File.Exists(path))
				{
					FileInfo fileInfo = new FileInfo(path);
					using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
					{
						// The using block closes the stream before File.Delete runs. If this store
						// call throws, the file is not deleted and the notes are left unchanged.
						__xx_x_x_x__x__x___(fileStream, fileInfo.LastWriteTimeUtc, newName, brainId, owner, (_xx__x_x_xx__x_x__xxx___)12);
					}
					File.Delete(path);
					// Only references to files that exist are rewritten. References to missing
					// files stay in the notes as they were.
					notes = notes.Replace(reference, _xxx___xx_xxxx__xxxx___("R", "B§¸×\u009Du³k_1Öpk") + _x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_.__xx__xx___x_xx_xxxx__x_ + _xxx___xx_xxxx__xxxx___("A", "¤\u0092\u007F·\nö¤»") + _x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_._xxx___x_xx_x__x__xxxx_x + _xxx___xx_xxxx__xxxx___("/", "") + newName);
				}
			}
			return notes;
		}

		private HashSet<string> ___xx__x__x__xxxx_x_x__x(string notes, string folder)
		{
			HashSet<string> hashSet = new HashSet<string>();
			// The folder name is regex-escaped so that any metacharacters in it are matched
			// literally. Only capture group 1 is collected.
			Regex regex = new Regex(_xxx___xx_xxxx__xxxx___("\u0080Ë", "ã7{FÕe") + Regex.Escape(folder) + _xxx___xx_xxxx__xxxx___("%¯¯Õ¥±\u009Aë\u009CþÞë«\u0089\u00A0Ú\u0094Ý¬Î+4U6dH\u001DQc>x.w:XBO<©Íó´ÆúÕ\u0081Áî\u0091áõæ§À²\u009A.lLc+[\0o\u000Bop\u0011z\u0018\u0004A\u0015'ú¹½ëÁ\u008A\u0083Â×§»¹°¾\u0093\u0096\u009B\u0088g{}c{_MX^\u0016oc~\u0007K", "$E¤k\u001D·"), RegexOptions.None);
			foreach (Match match in regex.Matches(notes))
			{
				string value = match.Groups[1].Value;
				hashSet.Add(value);
			}
			return hashSet;
		}

		public _xxx__x_x_xxx__x__xxx_x ___xx_xxx_x_x_xx__xx(Guid brainId, _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_ owner)
		{
			____x_____x_x_x__xx___xx<List<_xxx__x_x_xxx__x__xxx_x>> attachments = _x__xxxx_xxx_xx__x_x____(brainId, owner, true);
			if (((__xx_x_xxx_xx__x__xxxx<____x_____x_x_x__xx___xx<List<_xxx__x_x_xxx__x__xxx_x>>>)attachments)._xxx__x_xxxx__xxxxxx_xx())
			{
				// Keeps attachments whose flag property is true and sorts them newest first by
				// ModificationDateTime. An empty list or a failed lookup gives null.
				List<_xxx__x_x_xxx__x__xxx_x> item = attachments.Item.FindAll((_xxx__x_x_xxx__x__xxx_x attachment) => attachment.__x_x___x_x__x_x_x__xxx).OrderByDescending((_xxx__x_x_xxx__x__xxx_x attachment) => ((__x__x___x____xxxx_xxx)attachment).ModificationDateTime).ToList();
				if (item.Count > 0)
				{
					return item[0];
				}
			}
			return null;
		}

		public string ____x_x______x_xxxx_x__x(Guid brainId, _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_ owner, out string location, out DateTime modified, bool option)
		{
			_xxx__x_x_xxx__x__xxx_x attachment = ___xx_xxx_x_x_xx__xx(brainId, owner);
			string result = "";
			// The defaults (empty text and DateTime.MinValue) are what callers get when there is
			// no attachment.
			modified = DateTime.MinValue;
			if (attachment != null)
			{
				if (attachment.FileModificationDateTime.HasValue)
				{
					modified = attachment.FileModificationDateTime.Value;
				}
				____xxx___x_xx_x___x content = _xxx____x__x__xxx___xx_x(brainId, owner, false, false, option, _xxx___xx_xxxx__xxxx___("", "[\u0018H¢ïk\ro"));
				// Empty notes and a failed content fetch both leave the result as "". The
				// modification time may still have been set above.
				if (((__xx_x_xxx_xx__x__xxxx<____xxx___x_xx_x___x>)content)._xxx__x_xxxx__xxxxxx_xx() && content.Notes != "")
				{
					_xxx_x_xxxxxx_x__x__ noteType = content.NoteType;
					// A note type of 0 is treated as type 2.
					if (noteType == (_xxx_x_xxxxxx_x__x__)0)
					{
						noteType = (_xxx_x_xxxxxx_x__x__)2;
					}
					if (noteType == (_xxx_x_xxxxxx_x__x__)1 || noteType == (_xxx_x_xxxxxx_x__x__)2)
					{
						// Types 1 and 2 go through the same converter, and the flag passed to it
						// is true only for type 1.
						result = Ixlerio._x_x__xx_xxxx___xxx_x_x._xxxx__x_____xxx___x__x.__x_x__xx_____x_____xxxx(content.Notes, noteType == (_xxx_x_xxxxxx_x__x__)1, true, false);
					}
					else if (noteType == (_xxx_x_xxxxxx_x__x__)4)
					{
						result = content.Notes;
					}
					else
					{
						// Type 3 has its own message. Any other type throws with the type value
						// appended to the message.
						if (noteType == (_xxx_x_xxxxxx_x__x__)3)
						{
							throw new Exception(_xxx___xx_xxxx__xxxx___("ðËÏÜÒ·¯©¬ÿ\u0088\u0082\u0080\u009Ep*pjz\u0006C[Ob:%'.\n\u001E\u0007\u001Få", "\tÁmhD\u008E·"));
						}
						throw new Exception(_xxx___xx_xxxx__xxxx___("\u000E\u000C\u000C\u0008\u0007\u001Bæøöþ\u0081ÆÀÂØä¿«©\u0085ÝÎ", "v÷\u009CP¥É\u0017?j×") + noteType.ToString());
					}
				}
			}
			// Without an attachment, the location falls back to the default for type 4.
			location = ((attachment != null) ? attachment.Location : _x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__._xxx__xxx_xx__xxx___xx_.____x____xxx__x__x_xxx_x((_xxx_x_xxxxxx_x__x__)4));
			return result;
		}

		public void _xx_x___xxxxxxx__x___(Guid thoughtId, ____xxxx_x__xx_xx__xx___ changeKind)
		{
			// Only change kind 2 is passed on. Every other kind is ignored.
			if (changeKind == (____xxxx_x__xx_xx__xx___)2)
			{
				_xxxx__x________xx___.____x_xx_x__xx_x___x__xx(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, thoughtId, false);
			}
		}

		public void _xxxx___xxxx__x_xx__x_x_(Guid thoughtId, int value)
		{
			_xxxx__x________xx___.___x_xxxxxxxxx__x__xx___(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, thoughtId, value);
		}

		public ___xx___xx_xxx___x__x_ _x__x_xxxxx_____x_xxx_xx(Guid attachmentId)
		{
			____x_____x_x_x__xx___xx<___xx___xx_xxx___x__x_> result = _xxxx__x________xx___._xx__xx_x_x__x_xxxx_xxx(____x____x_xx_xx_x_xxx__, attachmentId);
			// A failed lookup returns null instead of throwing.
			if (!((__xx_x_xxx_xx__x__xxxx<____x_____x_x_x__xx___xx<___xx___xx_xxx___x__x_>>)result)._xxx__x_xxxx__xxxxxx_xx())
			{
				return null;
			}
			return result.Item;
		}

		protected void __x___xxxxxxx___x_xx(___xx___xx_xxx___x__x_ attachment)
		{
			_xxxx__x________xx___._xx__x____x_x_x_x___xxx_(attachment);
		}

		/// <summary>
		/// When this returns true, the cleanup method below skips deletion entirely.
		/// </summary>
		private static bool _x_x__x__xxx_x___x_xx_x(string notes)
		{
			return notes.IndexOf(_xxx___xx_xxxx__xxxx___("", "")) > -1 || notes.IndexOf(_xxx___xx_xxxx__xxxx___("DBTO0ws:-\u0007\u0004\u001AVòûÿôûÖßÚÔ¦ê", "")) > -1;
		}

		private static HashSet<string> __xx_x_x__xx__xxx__xxxxx(string notes, string folder)
		{
			HashSet<string> hashSet = new HashSet<string>();
			// Primary-root paths are rewritten to the secondary root first, so the stripping below
			// removes a single root form.
			notes = notes.Replace(___xx___x_x_x_xxx_x_x_x_, _xx____x__xxx_xxxx__x__x);
			Regex regex = new Regex(_xxx___xx_xxxx__xxxx___("úª\u0092\u0084Ó×Ô*!-0\u0002\u000ER\u001DO1)l\u007FwHGKR¥\u00A0", ""), RegexOptions.IgnoreCase);
			foreach (Match match in regex.Matches(notes))
			{
				// Match.Groups includes group 0, the whole match. Every group with at least four
				// characters is added, so one match can add more than one entry.
				foreach (Group group in match.Groups)
				{
					if (group.Length >= 4)
					{
						string text = group.Value;
						text = text.Replace(_xxx___xx_xxxx__xxxx___("\u008Fvh/;", ""), "");
						text = text.Replace(_xxx___xx_xxxx__xxxx___("')\u0001TW", "\u001A\u0012TÓ"), "");
						text = text.Replace(_xxx___xx_xxxx__xxxx___("ô", ""), "");
						text = text.Replace(_xxx___xx_xxxx__xxxx___("\u0098", "ÔÜÓ5àÐ1\u001Dú\u0089\u000C"), "");
						text = text.Replace(_xx____x__xxx_xxxx__x__x, "");
						// The placeholder is turned back into the folder for this item, so entries
						// take the same shape as stored paths.
						text = text.Replace(_xxx__x_x_xxx__x__xxx_x.__x_x_xx_x_x_______x__x_, folder);
						hashSet.Add(_xx_x__xxx__x__xxxxx___(text));
					}
				}
			}
			return hashSet;
		}

		protected void _x____x_xxxxx___x_xxxx__(Guid thoughtId, string notes)
		{
			if (_x_x__x__xxx_x___x_xx_x(notes))
			{
				return;
			}
			HashSet<string> hashSet = ___x_x_xxx_x_x_x__x____x(thoughtId);
			HashSet<string> hashSet2 = __xx_x_x__xx__xxx__xxxxx(notes, __xxx__xx___x__xx_xx_x__(thoughtId));
			// What remains in the set is stored entries that no reference in the notes accounts
			// for.
			hashSet.ExceptWith(hashSet2);
			foreach (string path in hashSet)
			{
				Guid pointerGuid;
				// Only entries whose bare file name parses as a GUID can be removed by id. Other
				// entries are logged with code 761 and left in place.
				if (Guid.TryParse(Path.GetFileNameWithoutExtension(path), out pointerGuid))
				{
					_xxxx__x________xx___._xx______xx__x___x_xxx_x(____x____x_xx_xx_x_xxx__, pointerGuid);
				}
				else
				{
					_xx_xx___x__x_xx_xxx_xxx.__xxxx_x_xxxxxxx__x_x_x_(___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___("£\u0093`tc\u007FB\\JR\u001D\"\"><@\u0002\0\u0016\u0013öäåýíÃÉ\u0094Ò¬é\u0094²²\u0080\u0098\u0096¯l|crzkCG_2\t<%8\u0010*\u0006\ráäæøùÍÞÂ\u0098È¯¡¸û\u0080\u008CÐ\u009E\u0099hbf~F\u0013\u0010", "") + path, Array.Empty<object>()), 761);
				}
			}
		}

		/// <summary>
		/// Example: "Docs\\Img.PNG" becomes "docs/img.png". Both separators and letter case are
		/// normalized, so different spellings of the same path compare equal.
		/// </summary>
		protected static string _xx_x__xxx__x__xxxxx___(string path)
		{
			path = path.Replace('\\', '/');
			return path.ToLowerInvariant();
		}
	}
}
