/*
 * Builds a list of entries from input paths, using a path-to-kind map to decide how each one is
 * handled. Construction first looks for one Bookmark path that exists as a file or directory and
 * whose check is not Denied. It reports two texts through the supplied object, rewrites that map
 * entry to Link and logs it. It then creates one entry per input, each with a fresh destination.
 * Qualifying folders are expanded breadth-first into entries for every file and subfolder whose
 * name does not start with '.', and these share the folder's destination. Properties expose the
 * entries read-only and aggregate their flags and child collections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using DataTypes = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using Logging = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;

namespace WelreLio.__xx__x___x_xxxx____x_x.___x_x_x__xxx___x____x_
{
	public sealed class __x__xx_xx_x___x_
	{
		private readonly List<__xx_______xx_xx____x_x> _xxx__x_x__xx_x_x_xx__x;

		/// <summary>
		/// Obtained once per type, with a name produced by the string helper below.
		/// </summary>
		private static readonly Logging.ILogger ___xx_xx__x_x__xxxxx__x = Logging.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(
			_xxx__xx__xx____xx_x_xxx("\u0010#7\u001B\u0012\u0006\u0007\u001BRÀåãý±çÙÀÚ¡¡½²°\u0091¯\u0081\u009Fc}yxpj\\VH <&93#\u0019\u001D\u000Cð", ""));

		/// <summary>
		/// AsReadOnly wraps the list without copying it, so the view also shows entries added
		/// later.
		/// </summary>
		public IReadOnlyCollection<__xx_______xx_xx____x_x> _xxx_x_x_x_x_x_x__x_x_x_ => _xxx__x_x__xx_x_x_xx__x.AsReadOnly();

		public Dictionary<string, DataTypes._xxx_xxxxxxx___x____xxxx> _x_x_x_xxx_x__x___x___x { get; private set; }

		public __xx_x__x__xxx____x_xx ___xx_x_xxxxx__x__xx__ { get; private set; }

		public bool ___xxx_xxxx__xx__xxx_x_x { get; private set; }

		/// <summary>
		/// True when no entry has the flag false, which includes the empty list.
		/// </summary>
		public bool _x__x_xx__x_xxxx_x_x_xx_
			=> _xxx__x_x__xx_x_x_xx__x.Count(___x_xxxx____xxx_xxx_x => !___x_xxxx____xxx_xxx_x._xx_xx___xxx__xxx____x_) == 0;

		/// <summary>
		/// Concatenates each entry's collection in list order, re-evaluated on every enumeration.
		/// </summary>
		public IEnumerable<_xx__xxx__x_x__x___x__x_> __x__x_xxx__x_xxx_xx____
			=> _xxx__x_x__xx_x_x_xx__x.SelectMany(___x_xxxx____xxx_xxx_x => ___x_xxxx____xxx_xxx_x.__xxxx_xx___x_x_xxxxxx_);


		/// <summary>
		/// XORs each character with a rolling key. The key starts as the sum of the first four
		/// characters of the second argument, and character i is XORed with (key + 7·i) mod 255.
		/// For a key sum of 300, character 2 uses (300 + 14) % 255 = 59. Running the result through
		/// again with the same second argument restores the input.
		/// </summary>
		private static string _xxx__xx__xx____xx_x_xxx(string _xxx_xxxx_x_x_x_x_xx_x_x, 
			string _x__x_xx_xxxx__xxxx_x_)
		{
			char num = (char)(_x__x_xx_xxxx__xxxx_x_[0] + _x__x_xx_xxxx__xxxx_x_[1] + _x__x_xx_xxxx__xxxx_x_[2] +
			                  _x__x_xx_xxxx__xxxx_x_[3]);

			char[] chars = _xxx_xxxx_x_x_x_x_xx_x_x.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((num + i * 7) % 255));
			}

			return new string(chars);
		}


		/// <summary>
		/// Defaults to StringList when the constructor argument is omitted; every entry created
		/// below receives the same value.
		/// </summary>
		public DataTypes._xxxx___xxxxxxxx_xxxx_._xx__xx____x_xx_xxx_____ _xx____x___xx_xxxx_x__xx { get; private set; }

		public __x__xx_xx_x___x_(IEnumerable<string> __xxxxxxx__xx____x___, 
			Dictionary<string, DataTypes._xxx_xxxxxxx___x____xxxx> _x________x_x______x_x,
			__xx_x__x__xxx____x_xx _xx_x__x_x_xx_xx___x____, ____x___xxxxx_x_xx_xxxx._xxxx_x__xxx_xx_x___xx_._xx_xx_xx__xx_x_xxx___x _xx_xxx____xx_x___x_xxx_, 
			_xxx_x_xxxxx_xx_xx__x__ ____x__x_x______xxxxxxx_,
			Func<IAttachmentDestination> ___xx_xxxx_x_x_x_x_xx_x_, DataTypes._xxxx___xxxxxxxx_xxxx_._xx__xx____x_xx_xxx_____ __x__xxx__xxx____x_x__ = DataTypes._xxxx___xxxxxxxx_xxxx_._xx__xx____x_xx_xxx_____.StringList, string _xx____xxx_x____x__xxxx_ = null, bool _xxx_xx__xxx_x_x_xx_x__ = false)
		{
			_xxx__x_x__xx_x_x_xx__x = new List<__xx_______xx_xx____x_x>();
			// Stores the caller's dictionary itself, so the Link rewrite below is visible to the
			// caller.
			_x_x_x_xxx_x__x___x___x = _x________x_x______x_x;
			___xx_x_xxxxx__x__xx__ = _xx_x__x_x_xx_xx___x____;
			_xx____x___xx_xxxx_x__xx = __x__xxx__xxx____x_x__;
			___xxx_xxxx__xx__xxx_x_x = _xxx_xx__xxx_x_x_xx_x__;

			// Filled by the directory check and used only in the directory log message.
			string linkTarget = null;
			// ToList takes a snapshot of the matching keys, so the dictionary can be assigned to
			// inside the loop without disturbing the enumeration. The break statements mean at
			// most one Bookmark path is converted.
			foreach (var path in _x_x_x_xxx_x__x___x___x.Where(_xx_x__xx_x_xx_xx_xx_x => _xx_x__xx_x_xx_xx_xx_x.Value == DataTypes._xxx_xxxxxxx___x____xxxx.Bookmark).Select(_xx_x__xx_x_xx_xx_xx_x => _xx_x__xx_x_xx_xx_xx_x.Key).ToList())
			{
				if (File.Exists(path))
				{
					// A Denied file is skipped and the next Bookmark candidate is tried.
					if (___x___x____xxx____xx_xx._x___x___x___xx___xx_x_(path) == DataTypes._xx_x__x_xxxx_x_x___x_xx.Denied)
					{
						continue;
					}

					____x__x_x______xxxxxxx_._xx_xx_x_xxx_x__x_xx__x(_x_xxxx____xxx_x__x_x__x.GetText(
							_xxx__xx__xx____xx_x_xxx("?\b&\u0007\u000E\u0010\u0013.\a%%\f", "ý÷êÔK+ã"), 0, false),
						_x_xxxx____xxx_x__x_x__x.GetText(
							_xxx__xx__xx____xx_x_xxx("\u008D½¤²\u0096Å±\u0096qajrTJXF\\!#\u00013\u0011\u000C\u001C\u0014\u001C9ïáñÖÃÐÒÒòª¯¸¿\u0085", "Ú¼\u00A0\u0090¯¿z("), 0, false));
					_x_x_x_xxx_x__x___x___x[path] = DataTypes._xxx_xxxxxxx___x____xxxx.Link;
					___xx_xx__x_x__xxxxx__x.____x____x__xx___xx_x_x_(Logging.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(string.Concat(
						_xxx__xx__xx____xx_x_xxx("R`pdSORLZ\"m1#\u0001\u000C\0\u0003\u0017êâ³íÉÁÃÓ\u009D\u00A0®¾¼\u0094\u008E\u0080\u0092Ü", "\u001Eì\u0093hü\u0092\n\n<]\u00ADô¦"), path,
						_xxx__xx__xx____xx_x_xxx("\u001F\u0018y/!1{\u000F\u0008\tW\u001Cà¬áÿÀÌ\u0082ÙÓ¨²ò¶\u0092Ç\u0087\u009BÜqxw9B^\u000ETR,>9=-F\u000C\u0004\u000BîàóöêÌÃÝ", "Î^P³Åï\u0013ß")), Array.Empty<object>()), 71);
					break;
				}

				// A directory is converted only when its check is not Denied. A path that is
				// neither a file nor a directory is passed over.
				if (Directory.Exists(path) && ___x___x____xxx____xx_xx._x_x_x_xxx______xxx____(path, ref linkTarget) !=
				    DataTypes._xx_x__x_xxxx_x_x___x_xx.Denied)
				{
					____x__x_x______xxxxxxx_._xx_xx_x_xxx_x__x_xx__x(_x_xxxx____xxx_x__x_x__x.GetText(
							_xxx__xx__xx____xx_x_xxx("\u0007;\"8,K;\u0012\u0008ïááñÉÍßÞÜ", "Ù¥\u0017«`\u0008æBM"), 0, false),
						_x_xxxx____xxx_x__x_x__x.GetText(
							_xxx__xx__xx____xx_x_xxx("ÜÿÔsryq\u007F\u007Ftÿ\u007Fbù~\\yhdnr\\ö", "\"Í\u000CK\u009F"), 0, false));
					_x_x_x_xxx_x__x___x___x[path] = DataTypes._xxx_xxxxxxx___x____xxxx.Link;
					___xx_xx__x_x__xxxxx__x.____x____x__xx___xx_x_x_(Logging.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(string.Concat(
						_xxx__xx__xx____xx_x_xxx("\u0016$4 /\u0003\u000E\0\u001Eæ©õïýÀÜÇÓ®¦ï¡µ\u008D\u0087\u0097ÙemcsiMEU\u0019", ""), linkTarget,
						_xxx__xx__xx____xx_x_xxx("â¯Â¨Éxxi³r", "\u0093÷×Õu[wÝ>")), Array.Empty<object>()), 81);
					break;
				}
			}

			// Every input must be a key in the map, because the lookups below use the unmodified
			// input; a missing key throws KeyNotFoundException.
			foreach (string input in __xxxxxxx__xx____x___)
			{
				string text = input;
				// A matching prefix removes the first seven characters. On Windows, one more
				// leading character is removed when it matches a second pattern.
				if (text.StartsWith(_xxx__xx__xx____xx_x_xxx("", ""), StringComparison.InvariantCultureIgnoreCase))
				{
					text = text.Substring(7);
					if (ApplicationInfo.
					            IsWindows && text.StartsWith(
						            _xxx__xx__xx____xx_x_xxx("2", ""),
						            StringComparison
							            .InvariantCultureIgnoreCase))
					{
						text = text.Substring(1);
					}
				}

				// One destination is created per input and shared by every entry expanded from it.
				IAttachmentDestination attachmentDestination = ___xx_xxxx_x_x_x_x_xx_x_();
				__xx_______xx_xx____x_x info = new __xx_______xx_xx____x_x(text, _x_x_x_xxx_x__x___x___x[input] != DataTypes._xxx_xxxxxxx___x____xxxx.Copy,
					__x__xxx__xxx____x_x__, _xx____xxx_x____x__xxxx_);
				info.______xxxx__xx_x___x_x__ = attachmentDestination;
				_xxx__x_x__xx_x_x_xx__x.Add(info);
				// Expansion requires the entry's own flag, a map kind other than Copy, and a
				// Folder kind.
				if (info._xx_xx___xxx__xxx____x_ &&
				    _x_x_x_xxx_x__x___x___x[input] != DataTypes._xxx_xxxxxxx___x____xxxx.Copy && info.______x_x_x_xx_____xx_ ==
				    DataTypes._x_x_xxxxx_x_x___xx__xxx.Folder)
				{
					// Relative paths are measured from the folder's parent, so each one begins
					// with the folder's own name.
					string parent = new DirectoryInfo(text).Parent.FullName;
					// Breadth-first walk; a subfolder is enqueued only after its own entry has
					// been added.
					var queue = new Queue<string>();
					queue.Enqueue(text);
					while (queue.Count > 0)
					{
						string current = queue.Dequeue();
						// A directory missing at processing time is logged and its contents are
						// skipped.
						if (!Directory.Exists(current))
						{
							___xx_xx__x_x__xxxxx__x.___xxxxx_xxxxxxxx___x_x_(Logging.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(string.Concat(
									_xxx__xx__xx____xx_x_xxx("õ\u00ADéc¸£¯ý7ö\U00016f23\U0001ed26", "|¡£h¶£"),
									current),
								Array.Empty<object>()), 117);
						}
						else
						{
							foreach (string text2 in Directory.EnumerateFiles(current))
							{
								// Files whose name starts with '.' get no entry.
								if (Path.GetFileName(text2)[0] == '.')
								{
									continue;
								}

								string text3;
								// Example: parent /home/u and file /home/u/docs/a.txt give
								// docs/a.txt. When the parent already ends with a separator, as a
								// root does, no extra character is removed.
								text3 = text2.Substring(parent.EndsWith(Path.DirectorySeparatorChar.ToString())
									? parent.Length
									: (parent.Length + 1));
								// Relative paths always use '/' as the separator, whatever the
								// platform.
								if (Path.DirectorySeparatorChar == '\\')
								{
									text3 = text3.Replace('\\', '/');
								}

								__xx_______xx_xx____x_x info2 = new __xx_______xx_xx____x_x(text2, true,
									__x__xxx__xxx____x_x__,
									_xx____xxx_x____x__xxxx_);
								info2.__x_x__xx__xx_xxxxxx_x_ = text3;
								info2._x_xx___xx_xxxxxx_x__x__ = true;
								info2.______xxxx__xx_x___x_x__ = attachmentDestination;
								// A relative path longer than 150 characters triggers an extra
								// call on the entry.
								if (text3.Length > 150)
								{
									info2.__xxxxxx_xxx_____xxxxx_();
								}

								_xxx__x_x__xx_x_x_xx__x.Add(info2);
							}

							foreach (string text5 in Directory.EnumerateDirectories(current))
							{
								// Subfolders whose name starts with '.' get no entry and are never
								// descended into.
								if (Path.GetFileName(text5)[0] == '.')
								{
									continue;
								}

								string text3;
								text3 = text5.Substring(parent.EndsWith(Path.DirectorySeparatorChar.ToString())
									? parent.Length
									: (parent.Length + 1));
								if (Path.DirectorySeparatorChar == '\\')
								{
									text3 = text3.Replace('\\', '/');
								}

								__xx_______xx_xx____x_x info3 = new __xx_______xx_xx____x_x(text5, true,
									__x__xxx__xxx____x_x__,
									_xx____xxx_x____x__xxxx_);
								info3.__x_x__xx__xx_xxxxxx_x_ = text3;
								info3._x_xx___xx_xxxxxx_x__x__ = true;
								info3.______xxxx__xx_x___x_x__ = attachmentDestination;
								if (text3.Length > 150)
								{
									info3.__xxxxxx_xxx_____xxxxx_();
								}

								_xxx__x_x__xx_x_x_xx__x.Add(info3);
								// Because a folder is added before it is walked, each folder
								// precedes its contents in the list.
								queue.Enqueue(text5);
							}
						}
					}
				}
			}
		}
	}
}
