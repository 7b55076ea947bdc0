/*
 * Resolves attachment sources, builds display text for thoughts and links, and saves notes for an
 * item through a shared store field that most calls pass together with a context field. Display
 * text for a link without its own text falls back to a localized template filled with both
 * endpoint thoughts' text, or their GUIDs when a thought is not found. In branch mode, saving
 * copies referenced image files into the item's image folder under fresh GUID names. It then
 * appends the contents of matching file attachments, rewrites old GUID references to the new ones,
 * writes the combined text, and finally hands the notes to the store. Folder helpers list an
 * item's files as lower-cased, forward-slash paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace WelreLio._x_____x_xxxxxx__xx___x
{
	public partial class _xx__x_xx__xx_x_____xx
	{
	    /// <summary>
	    /// Every string literal in the class goes through this, passing an encoded text and its key
	    /// to the shared string table.
	    /// </summary>
	    private static string _x__x__xxx__x__x__xxx_xx(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		/// <summary>
		/// Asks the store for a thought with this id first, and only when the returned thought is
		/// null asks for a link with the same id, so a thought wins if both lookups could match.
		/// </summary>
		public WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.IAttachmentSource ____xxxx__xx_x_x_xx__xx_(Guid id)
		{
			WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.IAttachmentSource source = this.__xxx_x___xx___xxxx_xx_x.__x_x__x_x_x_x___x_xx(this._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, id).Thought;
			bool flag = source != null;
			WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.IAttachmentSource result;
			if (flag)
			{
				result = source;
			}
			else
			{
				result = this.__xxx_x___xx___xxxx_xx_x._x_x______x___xxx_x____x(this._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, id).Link;
			}
			return result;
		}

		/// <summary>
		/// Returns an empty string for any kind other than thought or link. For a thought, the text
		/// field is read straight from the thought lookup, with no null check on that path.
		/// </summary>
		public string _x_xx_x____x_xx_xxx__xx_(Guid id, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x itemKind)
		{
			string result = "";
			bool flag = itemKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Thought;
			if (flag)
			{
				result = this._____xxx__xx_____xxx____(id).Thought.___x_xxx_x_xx__x__x_x;
			}
			else
			{
				bool flag2 = itemKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Link;
				if (flag2)
				{
					WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___ link = this._x__xxxxxx___xx__xxxx_(id).Link;
					// The template branch is taken for both a null and an empty link text.
					bool flag3 = string.IsNullOrEmpty(link.___x_xxx_x_xx__x__x_x);
					if (flag3)
					{
						// An endpoint whose thought lookup returns null is shown as its GUID in
						// the default hyphenated lower-case form, and each endpoint may be looked
						// up twice. For example, a missing endpoint A yields its raw GUID string
						// while B yields B's text.
						string str = (this._____xxx__xx_____xxx____(link.ThoughtIdA) == null) ? link.ThoughtIdA.ToString() : this._____xxx__xx_____xxx____(link.ThoughtIdA).Thought.___x_xxx_x_xx__x__x_x;
						string str2 = (this._____xxx__xx_____xxx____(link.ThoughtIdB) == null) ? link.ThoughtIdB.ToString() : this._____xxx__xx_____xxx____(link.ThoughtIdB).Thought.___x_xxx_x_xx__x__x_x;
						result = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("ÓøðÑÉÝÎÍÐùêÒÆÌÁÔâñîÖÕèí©ïÇéÈÞéßÙÃÓÃ·Ä»¯xtNpfpvÂÀÁÈııšĩ§ªãóNISQH²¸¡ª|m}qpqÎÒÓÔæâñàï¤õ¼­°²½ÁáçOÈÉÔÙæËÈü¢ÁúæäýÃÉºÆ¼\"4-+~qu`ll]^æúûú§¢ª¤ªæÐÑÜß°³¬û·¯ÿá·»°²p\r~Ý\u009DºÄë±ë\u009BûÓÛã\u009Aº«§³µÒÒÓÁÀËÓÔÀ1à®©ß°­½ÀáåæÊ»àÓÑÚÚÕ×ÈÍÂÆà®©¤´§ªÜüñ~q~qkëÅÆçýò£¡ªÁÇÊÚÇÎºÆÈË´·»#'«­±¦©§¤§¦", "èè\u00A0îÞ½ïæ\u000Cî\u0008"), new string[]
						{
							str,
							str2
						});
					}
					else
					{
						result = link.___x_xxx_x_xx__x__x_x;
					}
					result = ((link.___x_xxx_x_xx__x__x_x == null) ? "" : link.___x_xxx_x_xx__x__x_x);
				}
			}
			return result;
		}

		/// <summary>
		/// Follows the same steps as the method above, except that a thought yields its Label
		/// rather than its text field, and the link template uses a different localized key.
		/// </summary>
		public string ____xx____xx_x___xxx_(Guid id, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x itemKind)
		{
			string result = "";
			bool flag = itemKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Thought;
			if (flag)
			{
				result = this._____xxx__xx_____xxx____(id).Thought.Label;
			}
			else
			{
				bool flag2 = itemKind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Link;
				if (flag2)
				{
					WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___ link = this._x__xxxxxx___xx__xxxx_(id).Link;
					bool flag3 = string.IsNullOrEmpty(link.___x_xxx_x_xx__x__x_x);
					if (flag3)
					{
						string str = (this._____xxx__xx_____xxx____(link.ThoughtIdA) == null) ? link.ThoughtIdA.ToString() : this._____xxx__xx_____xxx____(link.ThoughtIdA).Thought.___x_xxx_x_xx__x__x_x;
						string str2 = (this._____xxx__xx_____xxx____(link.ThoughtIdB) == null) ? link.ThoughtIdB.ToString() : this._____xxx__xx_____xxx____(link.ThoughtIdB).Thought.___x_xxx_x_xx__x__x_x;
						result = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("ÓøðÑÉÝÎ\u0097¡ª¡ó¨\u0082\u009C\u0092Og{sYAMSL,3\u001A<(\u000F\u000F", "È\u0006 ¡"), new string[]
						{
							str,
							str2
						});
					}
					else
					{
						result = link.___x_xxx_x_xx__x__x_x;
					}
					result = ((link.___x_xxx_x_xx__x__x_x == null) ? "" : link.___x_xxx_x_xx__x__x_x);
				}
			}
			return result;
		}

		/// <summary>
		/// Always builds the two-endpoint localized text, even when the link has text of its own.
		/// Each endpoint falls back to its GUID string when its thought lookup returns null.
		/// </summary>
		public string _xxx_xxx_xx_x___xx(Guid linkId)
		{
			WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___ link = this._x__xxxxxx___xx__xxxx_(linkId).Link;
			string arg = (this._____xxx__xx_____xxx____(link.ThoughtIdA) == null) ? link.ThoughtIdA.ToString() : this._____xxx__xx_____xxx____(link.ThoughtIdA).Thought.___x_xxx_x_xx__x__x_x;
			string arg2 = (this._____xxx__xx_____xxx____(link.ThoughtIdB) == null) ? link.ThoughtIdB.ToString() : this._____xxx__xx_____xxx____(link.ThoughtIdB).Thought.___x_xxx_x_xx__x__x_x;
			return WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x__x__xxx__x__x__xxx_xx("ÜÉÃÀÞ¬½\u0086¾»\u0092Â¿\u0093lb^xj@hV\\ =#\"\t\r\u001F\u001E\u001C", ""), new string[]
			{
				arg,
				arg2
			});
		}

		/// <summary>
		/// Static and free of instance state: passes a static field, the text and two decoded
		/// literals to an external helper and returns that helper's result unchanged.
		/// </summary>
		public static string __x_xx_xx________xxx_xxx(string text)
		{
			return WelreLio._xxx______xxxxx_xx__xxx_._xx____xxx___xxxx_xx_x_._x__x_xx___x_xx_xxxx____(_xxx_xx___x__x_xxx__xx, text, _x__x__xxx__x__x__xxx_xx("6y|V\\\u0008", "\u0012]¼ã\u00AD\u000B"), _x__x__xxx__x__x__xxx_xx("!", ",ÉPºÀ"));
		}

		/// <summary>
		/// Picks one of two static prefix fields by the closing flag and appends the text after a
		/// single-character replacement. The two branches use different replacement pairs, so the
		/// opening and closing forms of the same tag differ in more than the prefix.
		/// </summary>
		public static string __x_xxx____xxx__xx_x_x_x(string text, bool closing)
		{
			bool flag = closing;
			string result;
			if (flag)
			{
				result = _x_x__xx_xxx_xxxxx___x__ + text.Replace(_x__x__xxx__x__x__xxx_xx("Ì", "ðEü]\u001DP\t"), _x__x__xxx__x__x__xxx_xx("ö", "´¼³¦ÏÐÅÓұŤ"));
			}
			else
			{
				result = __x_xx____xx_____x_x__x_ + text.Replace(_x__x__xxx__x__x__xxx_xx("ç", "¾ªò_5~Û"), _x__x__xxx__x__x__xxx_xx("9", ":\u009Df×#°?"));
			}
			return result;
		}

		/// <summary>
		/// The tag markup is replaced first, while the notes still hold the exact string built from
		/// the tag and closing flag. Only after that do the two normalizing passes run, in this
		/// order.
		/// </summary>
		public static string __xxx_xxxxxx__x__xxx_xx(string notes, string tag, bool closing)
		{
			notes = notes.Replace(__x_xxx____xxx__xx_x_x_x(tag, closing), WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xxxx__x_x___xx____x__);
			notes = __x_xx_xx________xxx_xxx(notes);
			notes = WelreLio._xxx______xxxxx_xx__xxx_._xx____xxx___xxxx_xx_x_._x_xx_xxx__xxx_x__xx___x(notes);
			return notes;
		}

		/// <summary>
		/// Save mode normalizes the tag markup and writes the notes at once. Branch mode copies
		/// images and merges note-file attachments instead. Every mode ends with the same store
		/// call, which gets the possibly rewritten notes and the save mode, and its response is
		/// returned.
		/// </summary>
		public WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x__x_____x__x_xx__xxxxx _xxxx_x_xxx______x__x__x(Guid id, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x itemKind, string notes, bool closing, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x_xx_x___xx_xx_x saveMode)
		{
			string tag = this._x____x__xxxxxxxx_____(id);
			// Both sides of this test compare against the same value, so only Save takes this
			// branch.
			bool flag = saveMode == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x_xx_x___xx_xx_x.Save || saveMode == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x_xx_x___xx_xx_x.Save;
			if (flag)
			{
				notes = __xxx_xxxxxx__x__xxx_xx(notes, tag, closing);
				this._xxxx_______x___x___(id, notes);
			}
			bool flag2 = saveMode == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x_xx_x___xx_xx_x.Branch;
			if (flag2)
			{
				// Image references are rewritten to new copies before attachments are read, so the
				// merged text below starts from the rewritten notes.
				notes = this._xx____xxxxx_____xxx___x(id, itemKind, notes);
				// Keeps only file attachments whose name ends with a decoded extension, compared
				// case-insensitively by invariant culture, and whose boolean flag is false. The
				// query is deferred and runs again on the foreach after Any.
				IEnumerable<WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___x__x___xxxxx> noteFiles = from attachment in this.__xxxx_x_xx_x__x___xx(id, itemKind, true, false).Item
				where attachment._x__xx_xx___xx_x_x_xxx_x == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.File && attachment.____x_xxx__x__x_x_xxxxxx.EndsWith(_x__x__xxx__x__x__xxx_xx("\u0011+)", "fZw\u0007PÚ\u0016'b"), StringComparison.InvariantCultureIgnoreCase) && !attachment.__xx_xx__xx_xx_x_x__
				select attachment;
				string text = "";
				bool flag3 = noteFiles.Any<WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___x__x___xxxxx>();
				if (flag3)
				{
					StringBuilder stringBuilder = new StringBuilder();
					stringBuilder.Append(notes);
					foreach (WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___x__x___xxxxx attachment in noteFiles)
					{
						WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._x___x_____xxx_xx__xx_x_ content = this.______xx_xxx_x___xx___xx(attachment.__xx_xx_____xxxx__x_____);
						string text2 = "";
						// Disposing the reader also closes the attachment's content stream, so
						// each stream is read once and released before the next attachment.
						using (StreamReader streamReader = new StreamReader(content.___x________xx___x_x_xx))
						{
							text2 = streamReader.ReadToEnd();
						}
						// Each attachment's text is followed by a decoded separator, so with two
						// matching files the result is notes, file1, separator, file2, separator.
						stringBuilder.Append(text2);
						stringBuilder.Append(_x__x__xxx__x__x__xxx_xx(")", "hÉ\u0010à58#"));
					}
					text = stringBuilder.ToString();
				}
				else
				{
					text = notes;
				}
				// The remap is computed from the combined text so references inside attached note
				// files are found too. Replacements go into both strings so the stored notes and
				// the written text agree. Guid.ToString gives lower-case hyphenated form, so a
				// reference written in upper case is not replaced.
				Dictionary<Guid, Guid> dictionary = this._xx__xxxx_xx_x__x__x_x_(id, itemKind, text);
				foreach (Guid key in dictionary.Keys)
				{
					notes = notes.Replace(key.ToString(), dictionary[key].ToString());
					text = text.Replace(key.ToString(), dictionary[key].ToString());
				}
				this.__xx__x__x_xxxxxxx_xxxx(id, text);
			}
			return this.__xxx_x___xx___xxxx_xx_x.__x_x__xx_xxxx__x_x__x_(this._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, id, itemKind, notes, saveMode);
		}

		/// <summary>
		/// Builds a map from old attachment GUIDs to new ones. A name found in the html qualifies
		/// only when no file with that name exists in the item's image folder, when the name
		/// without extension parses as a GUID, and when the store call for that path reports
		/// failure. Then a lookup by that GUID must return an attachment whose stored path exists
		/// on disk. Names failing any test are skipped and add no entry.
		/// </summary>
		private Dictionary<Guid, Guid> _xx__xxxx_xx_x__x__x_x_(Guid id, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x itemKind, string html)
		{
			Dictionary<Guid, Guid> dictionary = new Dictionary<Guid, Guid>();
			HashSet<string> subFiles = this.__xx__x_xx_xxx____x__x(html);
			string imageFileLocation = this._x____x_xx____xx_____x.__x__x_x_x___xxxxxx_xx_._x_x_xxxxx_xxx__xxx_(id);
			using (HashSet<string>.Enumerator enumerator = subFiles.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string text = enumerator.Current;
					string text2 = Path.Combine(imageFileLocation, text);
					Guid fileId = Guid.Empty;
					// The conditions short-circuit left to right, so the store call is made only
					// for missing files whose names parse as GUIDs, and fileId holds the parsed
					// value when it runs.
					bool flag = !File.Exists(text2) && Guid.TryParse(Path.GetFileNameWithoutExtension(text2), out fileId) && !((WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxx__x_xxxx__x_xxx_xx>)this.__xxx_x___xx___xxxx_xx_x.__x_xx_x_xxxx_x_xx_x_(this.___x_x______x_x__x, id, itemKind, text2, fileId, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Image))._x_xx__x_x__x_xx____x();
					if (flag)
					{
						WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___x__x___xxxxx attachment = this._xx__________x_x__xx__x_(fileId);
						bool flag2 = attachment != null && File.Exists(attachment._xx_xx_x__x___xxx_xx_x_x);
						if (flag2)
						{
							Guid guid = Guid.NewGuid();
							// Dictionary.Add throws if two different names parse to the same GUID,
							// for example the same GUID with two extensions.
							dictionary.Add(fileId, guid);
							// The copy keeps the source attachment's extension under a new GUID
							// name, so File.Copy, which does not overwrite, meets no existing
							// target unless a GUID repeats.
							string path = guid.ToString() + Path.GetExtension(attachment._xx_xx_x__x___xxx_xx_x_x);
							string path2 = Path.Combine(imageFileLocation, path);
							// CreateDirectory does nothing when the folder already exists, so
							// calling it on each copy is harmless.
							Directory.CreateDirectory(imageFileLocation);
							File.Copy(attachment._xx_xx_x__x___xxx_xx_x_x, path2);
							this._x___xx_xxx_x_xx____x_(path2, id, itemKind);
						}
					}
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Collects capture group 1 of every regex match into a set, so a file referenced several
		/// times in the html is handled once.
		/// </summary>
		private HashSet<string> __xx__x_xx_xxx____x__x(string html)
		{
			HashSet<string> hashSet = new HashSet<string>();
			Regex regex = new Regex(_x__x__xxx__x__x__xxx_xx("\u001Fb\u007F<>\u0012\u000C(Tïí½þóÄËÖÉ\u009Dçç\u008DíÉÒ³ÔGi\"p@_\u0013O\u0014\u001Bwcl\u001DN,\u0010U\u0019Ûö\u00A0æ\u008Fò\u0080\u009A\u0087\u0084á\u0095»Ì\u008E²\u008DÉx!H*\u000C\u0011n\u001B{%f4\u0004\u001BS\u0013X'³§¨Ù²àÌ\u0099Ý\u009F²áå£¹ÂÛ\u008Alnl`{G\\OP1/3%+\u0003\u0017\u0015\u0010æ®§»¶ÿ\u0083", "ç"), RegexOptions.None);
			foreach (object obj in regex.Matches(html))
			{
				Match match = (Match)obj;
				string value = match.Groups[1].Value;
				hashSet.Add(value);
			}
			return hashSet;
		}

		/// <summary>
		/// For each distinct name found in the notes, copies the file from the item's source folder
		/// into its image folder under a new GUID name with the same extension, registers the copy
		/// as an Image attachment and rewrites the reference. Names with no file in the source
		/// folder stay unchanged in the notes. Both folder paths are fetched again on every pass of
		/// the loop.
		/// </summary>
		private string _xx____xxxxx_____xxx___x(Guid id, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x itemKind, string notes)
		{
			foreach (string text in this._x____x_x___xxx_x__x_xx(notes))
			{
				string sourceFolder = this._x____x_xx____xx_____x.__x__x_x_x___xxxxxx_xx_.__xx__xxx_x_x_xx__x_x___(id);
				string text2 = this._x____x_xx____xx_____x.__x__x_x_x___xxxxxx_xx_._x_x_xxxxx_xxx__xxx_(id);
				string sourceFileName = Path.Combine(sourceFolder, text);
				string extension = Path.GetExtension(sourceFileName);
				string text3 = Guid.NewGuid().ToString() + extension;
				string text4 = Path.Combine(text2, text3);
				bool flag = File.Exists(sourceFileName);
				if (flag)
				{
					Directory.CreateDirectory(text2);
					File.Copy(sourceFileName, text4);
					this._x_xxx________x_xx___x(text4, id, itemKind, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Image);
					// Only occurrences preceded by the decoded prefix are rewritten. The new
					// reference is assembled from decoded pieces, two constants and the new file
					// name, so a bare mention of the old name elsewhere remains.
					notes = notes.Replace(_x__x__xxx__x__x__xxx_xx("\u0011\u000E(:0/L", "p>\\..\u000EyVðQ¿") + text, _x__x__xxx__x__x__xxx_xx("\u0003", "ый·¸ÇÕÔ¤") + WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x._x__xx_xxxxx___x__x_xx + _x__x__xxx__x__x__xxx_xx("|", "ú£ÍæÆÇu\u009Bx9\u0097\u001BÒJ\u0092") + WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x.__xxx_x______x_____xx_ + _x__x__xxx__x__x__xxx_xx("ç", "¦Å3Z\b\u001D") + text3);
				}
			}
			return notes;
		}

		/// <summary>
		/// Works like the html scanner above but with its own pattern: capture group 1 of each
		/// match is added to a set, which removes duplicates.
		/// </summary>
		private HashSet<string> _x____x_x___xxx_x__x_xx(string notes)
		{
			HashSet<string> hashSet = new HashSet<string>();
			Regex regex = new Regex(_x__x__xxx__x__x__xxx_xx("\u0082Í¢\u009C\u008EgzL86~\u001C\u001E\u0003\0e\t7p\u00026\tAýªÕ¥±\u009Aë\u009CþÞë«\u0089\u00A0Ö\u0094Ý¬Î+4U6dH\u001DQc>x.w:XBO<©Íó´ÆúÕ\u0081Áî\u0091áõæ§À²\u009A.lLc.\u0014Ph\u0015j9>0\"\u0012\t\u0011\nýâÿñá×ÝÕÅ§®¨üõÍÀ\u00ADÑ", "Ë\u00A0±À¢"), RegexOptions.None);
			foreach (object obj in regex.Matches(notes))
			{
				Match match = (Match)obj;
				string value = match.Groups[1].Value;
				hashSet.Add(value);
			}
			return hashSet;
		}

		/// <summary>
		/// Only a Delete change reaches the store, called with false as its last argument; any
		/// other change value is ignored.
		/// </summary>
		public void __xx__xx__x_xxx_xxxx_x__(Guid id, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxx___x___x_x___xx___x change)
		{
			bool flag = change == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xxxx___x___x_x___xx___x.Delete;
			if (flag)
			{
				this.__xxx_x___xx___xxxx_xx_x._xx_____x_xx_x_x___xxxx_(this._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, id, false);
			}
		}

		public void ___xx_x__x______xxx_(Guid id, int value)
		{
			this.__xxx_x___xx___xxxx_xx_x.__xxx__xxxx_x___xxxx_x__(this._x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, id, value);
		}

		/// <summary>
		/// A missing image folder yields an empty set rather than an exception. Files whose names
		/// begin with a decoded prefix, compared case-insensitively, are left out, and the
		/// remaining paths are normalized.
		/// </summary>
		private HashSet<string> _xx_x_x_x_xx_xxxxxx_x__x(Guid id)
		{
			HashSet<string> hashSet = new HashSet<string>();
			string path = this._x____x_xx____xx_____x.__x__x_x_x___xxxxxx_xx_._x_x_xxxxx_xxx__xxx_(id);
			bool flag = !Directory.Exists(path);
			HashSet<string> result;
			if (flag)
			{
				result = hashSet;
			}
			else
			{
				string[] files = Directory.GetFiles(path);
				for (int i = 0; i < files.Length; i++)
				{
					string text = files[i];
					bool flag2 = !Path.GetFileName(text).StartsWith(_x__x__xxx__x__x__xxx_xx("`", "Oý\u001Dã<·;õ"), StringComparison.InvariantCultureIgnoreCase);
					if (flag2)
					{
						hashSet.Add(this._x__xxxxxxx_x___x_xxx__(text));
					}
				}
				result = hashSet;
			}
			return result;
		}

		/// <summary>
		/// Works like the image-folder listing, but on the source folder, and it skips two
		/// prefixes: a decoded one and the one derived from Save mode.
		/// </summary>
		private HashSet<string> __x_xxxx_xxxx____xx__x(Guid id)
		{
			HashSet<string> hashSet = new HashSet<string>();
			string path = this._x____x_xx____xx_____x.__x__x_x_x___xxxxxx_xx_.__xx__xxx_x_x_xx__x_x___(id);
			bool flag = !Directory.Exists(path);
			HashSet<string> result;
			if (flag)
			{
				result = hashSet;
			}
			else
			{
				string[] files = Directory.GetFiles(path);
				for (int i = 0; i < files.Length; i++)
				{
					string text = files[i];
					string fileName = Path.GetFileName(text);
					bool flag2 = !fileName.StartsWith(_x__x__xxx__x__x__xxx_xx("j", ""), StringComparison.InvariantCultureIgnoreCase) && !fileName.StartsWith(WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_._x_xx__xxx____xxx_xx_x._x__xxx___xx____xxxx____(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x_xx_x___xx_xx_x.Save), StringComparison.InvariantCultureIgnoreCase);
					if (flag2)
					{
						hashSet.Add(this._x__xxxxxxx_x___x_xxx__(text));
					}
				}
				result = hashSet;
			}
			return result;
		}

		/// <summary>
		/// Paths are normalized so that set lookups ignore separator style and case. For example,
		/// "C:\Notes\A.PNG" becomes "c:/notes/a.png".
		/// </summary>
		private string _x__xxxxxxx_x___x_xxx__(string path)
		{
			path = path.Replace('\\', '/');
			return path.ToLowerInvariant();
		}

		/// <summary>
		/// An unsuccessful store response yields null; otherwise the response's item is returned.
		/// </summary>
		public WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xx___xx_xxx_x__x_x_x_ ____x__xx___xx_xx_x_xx(Guid id)
		{
			WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xx___xx_xxx_x__x_x_x_> response = this.__xxx_x___xx___xxxx_xx_x._x_x_xxx_x_xx__xxxxxx_x_(this.___x_x______x_x__x, id);
			bool flag = !((WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xx___xx_xxx_x__x_x_x_>>)response)._x_xx__x_x__x_xx____x();
			WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xx___xx_xxx_x__x_x_x_ result;
			if (flag)
			{
				result = null;
			}
			else
			{
				result = response.Item;
			}
			return result;
		}

		public void _____xxx_xx_xxxxx__x_x_x(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___xx___xx_xxx_x__x_x_x_ item)
		{
			this.__xxx_x___xx___xxxx_xx_x.___________xx_x__x_xxxx(item);
		}

		/// <summary>
		/// Returns true when either decoded marker appears anywhere in the text. IndexOf with a
		/// string argument uses culture-sensitive comparison, and a null text throws.
		/// </summary>
		private bool __x_xxxx_x__x_x__xx_xx_(string text)
		{
			return text.IndexOf(_x__x__xxx__x__x__xxx_xx("DBTO0wv:-\u0007\u0004\u001AVòûÿôûÖßÚÔ¦ï", "Êø+8\u0088ÛZðè»")) > -1 || text.IndexOf(_x__x__xxx__x__x__xxx_xx("trD_@\u0007c*=74\nF\u0002\u000BïäëæïÊÄÖ\u009A", "ZñtV\u0095")) > -1;
		}
	}
}
