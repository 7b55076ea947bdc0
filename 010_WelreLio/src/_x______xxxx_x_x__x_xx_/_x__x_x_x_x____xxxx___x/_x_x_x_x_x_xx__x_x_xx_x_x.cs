/*
 * Turns a set of user-chosen paths into a flat list of items, one per path, and for qualifying
 * folders also one per non-hidden file and subfolder found by a breadth-first walk, each tagged
 * with a slash-separated path relative to the folder's parent. Before building items, the
 * constructor scans paths of one kind, and the first file or folder that the WebLinks check flags
 * gets two localized texts sent to the brain service, its kind rewritten and a log entry. Every
 * root path gets one destination from the factory, shared by all items derived from it. Two
 * destination types follow: one fixed at construction, one that creates its target through the
 * brain on first use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using WelreLio._x______xxxx_x_x__x_xx_;
using WelreLio._xx___xxx__x_xx_x__x_____xx;
using WelreLio._xxx_x____x_x_xx__x_x___xx__;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio.___xx_x_x_x_x__xx____x__;

namespace WelreLio._x______xxxx_x_x__x_xx_._x__x_x_x_x____xxxx___x
{
	public sealed class _x___x__x____x_x_xxx___x
	{
		/// <summary>
		/// Holds root items and all their walked descendants in the order they were added; it is
		/// filled only by the constructor.
		/// </summary>
		private readonly List<_xx__x__xxx_xx_xx_x__x> _items;

		private static readonly _xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger Log = _xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(DecodeString("Z}yaXPQQh\u000E;)\u0007G1\u0003\näïû÷ÄÆÛõÏ¡ª¦°\u008F\u0089¡\u0085\u0099vjfpOIiGS6:", "«ZAÆfæ\"W"));

		/// <summary>
		/// Read-only wrapper over the live list, not a snapshot.
		/// </summary>
		public IReadOnlyCollection<_xx__x__xxx_xx_xx_x__x> __xx__xxxxx_x____x__x__ => _items.AsReadOnly();


		public Dictionary<string, ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x_______xxx__x__xx_x> __xxx_xxx_xx_xx__xxxxx
		{
			get;
			private set;
		}

		public _x_xxx_x_xx_x____xx___xx ____xxx_x_xxx__x___x_x_
		{
			get;
			private set;
		}

		public bool __xxxx_xxxxx_xxx_x____x_
		{
			get;
			private set;
		}

		/// <summary>
		/// True when no item has the flag set, including when the list is empty.
		/// </summary>
		public bool _____x___xxx__xx_x___xx => _items.Count(item => !item.__xx_xxx___x__xx_____xx_) == 0;

		public IEnumerable<_x_xxxxxx___x_______xx__> __x_x__x_xx___x__xx___ => _items.SelectMany(item => item.____xxxx_x_xxxxxx__x__x_);

		public ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._x___xxxxx_xx_x_xx_xxx_ _x__xx__x_x_xx_x__xxx_x_
		{
			get;
			private set;
		}

		/// <summary>
		/// Every entry in paths must be a key in pathKinds, or the indexer throws
		/// KeyNotFoundException. The same dictionary object is stored, so the kind rewrites below
		/// are visible to the caller.
		/// </summary>
		public _x___x__x____x_x_xxx___x(IEnumerable<string> paths, Dictionary<string, ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x_______xxx__x__xx_x> pathKinds, _x_xxx_x_xx_x____xx___xx mode, ___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_._x_x__x__x_xxx__xx_x____ context, ___xx_x_x_x_x__xx____x__.UserMessageService brain, Func<IAttachmentDestination> destinationFactory, ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._x___xxxxx_xx_x_xx_xxx_ option = ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._x___xxxxx_xx_x_xx_xxx_._x_xx_x____xx_____xx_, string label = null, bool flag = false)
		{
			_items = new List<_xx__x__xxx_xx_xx_x__x>();
			__xxx_xxx_xx_xx__xxxxx = pathKinds;
			____xxx_x_xxx__x___x_x_ = mode;
			_x__xx__x_x_xx_x__xxx_x_ = option;
			__xxxx_xxxxx_xxx_x____x_ = flag;
			string detectedName = null;
			// ToList snapshots the matching keys, so the writes inside the loop do not happen
			// while the dictionary itself is being enumerated.
			List<string> list = (from entry in __xxx_xxx_xx_xx__xxxxx
				where entry.Value == ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x_______xxx__x__xx_x.____xxxxx___x_xx__x_x_
				select entry.Key).ToList();
			foreach (string item in list)
			{
				if (File.Exists(item))
				{
					// Files for which the WebLinks check returns that particular value are
					// skipped. Any other file is handled and ends the scan, so at most one path is
					// changed.
					if (___xx_x_x_x_x__xx____x__.WebLinks._xxxx___xxx___x___x___x_(item) == ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.___xx_x_x_____x_x_x_x_xx._x__xx_x_xxx_x_xx____x)
					{
						continue;
					}
					brain._xx__xxxxxxxxx_x_xxx_x__(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "U\u0015é\u0086×¹"), 0, false), ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0091©\u0090\u0086\u0082Ù½i}}~F`^DJ -7\u0015\u0007%\0\0\u0018àÍûõÅêÏÌÞ¦\u0086¾»´\u0083\u0089", "ñÂ¿`"), 0, false));
					__xxx_xxx_xx_xx__xxxxx[item] = ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x_______xxx__x__xx_x.___xxxxxx_x____xx_xx_x__;
					Log._xxxxxx_xxx____________x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(string.Concat(DecodeString("", ""), item, DecodeString("P¥ÊúöÄ\u0088Â×Ää©·ù\u0092\u0082\u008F\u0091Ñke~`\0H\\\u0015U-j$+:F\u000F\r[ãçÿãöÀÞ\u0093Û±¸£¿¾\u0085\u009F\u009B\u0096o", "~øá%\u009EÉë\u00188")), Array.Empty<object>()), 61);
					break;
				}
				// For folders, the check also fills detectedName by ref, and that name, not the
				// path, goes into the log line.
				if (Directory.Exists(item) && ___xx_x_x_x_x__xx____x__.WebLinks._x____x_xx_x_xx______x_x(item, ref detectedName) != ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.___xx_x_x_____x_x_x_x_xx._x__xx_x_xxx_x_xx____x)
				{
					brain._xx__xxxxxxxxx_x_xxx_x__(___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÏãêðÔ\u0083ãÚ°§¹¹¹±\u0085\u0087\u0096g", ""), 0, false), ___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ïB*\u008C"), 0, false));
					__xxx_xxx_xx_xx__xxxxx[item] = ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x_______xxx__x__xx_x.___xxxxxx_x____xx_xx_x__;
					Log._xxxxxx_xxx____________x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(string.Concat(DecodeString("\n\u0008\u0008\u000C\u000Bçêäòú\u0085ÉËÙ¤¸»¿²\u008AË\u0085\u0091hdj6yAGWM)))u", "ßØô±au"), detectedName, DecodeString("", "")), Array.Empty<object>()), 71);
					break;
				}
			}
			foreach (string rootPath in paths)
			{
				string text5 = rootPath;
				// A matching prefix removes exactly seven characters. When the static flag is set,
				// one further leading character is removed if it matches the second decoded
				// string.
				if (text5.StartsWith(DecodeString("{|{z~9", "JOqÒîp\u009CL5"), StringComparison.InvariantCultureIgnoreCase))
				{
					text5 = text5.Substring(7);
					if (___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x && text5.StartsWith(DecodeString("\u009B", ""), StringComparison.InvariantCultureIgnoreCase))
					{
						text5 = text5.Substring(1);
					}
				}
				// One destination per root. Items from the walk reuse it instead of calling the
				// factory again.
				IAttachmentDestination attachmentDestination = destinationFactory();
				// The kind is looked up with the unmodified rootPath, because that is the
				// dictionary key, while the item receives the trimmed text5.
				_xx__x__xxx_xx_xx_x__x val = new _xx__x__xxx_xx_xx_x__x(text5, __xxx_xxx_xx_xx__xxxxx[rootPath] != ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x_______xxx__x__xx_x.__x_xxxx_xxxxx_x___xxxxx_, option, label)
				{
					_xx_xx__x_____x___x_x_ = attachmentDestination
				};
				_items.Add(val);
				// The walk runs only when the new item's flag is set, the root's kind differs from
				// that value and the item reports the specific state.
				if (val.__xx_xxx___x__xx_____xx_ && __xxx_xxx_xx_xx__xxxxx[rootPath] != ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x_______xxx__x__xx_x.__x_xxxx_xxxxx_x___xxxxx_ && val.__xxxx__xxxxxx__x_x_x_x == ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx___x__x_xxx__xxxxx._x__xx_xx_____x_x_x_xx__)
				{
					// Relative paths are cut against the root's parent, so they begin with the
					// root folder's own name: root /home/a/docs gives parent /home/a, and file
					// /home/a/docs/x.txt becomes docs/x.txt.
					string parent = new DirectoryInfo(text5).Parent.FullName;
					Queue<string> queue = new Queue<string>();
					queue.Enqueue(text5);
					while (queue.Count > 0)
					{
						string path = queue.Dequeue();
						// A queued folder that no longer exists is logged as a warning and skipped
						// rather than throwing.
						if (!Directory.Exists(path))
						{
							Log._x___x_x_xxx_xxx_xxx_x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(string.Concat(DecodeString("\u0087¸«¬\u008F\u0083\u0093Ûgcc}|RBFBb>9;2E\u000E\u0016ZòãææíÁÏ\u0088\u0099", "Ïö\u001Cç÷\u0083"), path), Array.Empty<object>()), 107);
							continue;
						}
						// Each folder's files are added before its subfolders, and subfolders are
						// visited later in queue order.
						string[] files = Directory.EnumerateFiles(path).ToArray();
						foreach (string obj in files)
						{
							// Names starting with '.' are skipped, which also leaves their
							// contents unwalked.
							if (Path.GetFileName(obj)[0] != '.')
							{
								string text2 = obj;
								string text3 = parent;
								char directorySeparatorChar = Path.DirectorySeparatorChar;
								// When the parent already ends in a separator, only its length is
								// cut. Otherwise one more character is removed. Example: parent
								// C:\ with file C:\docs\a.txt cuts 3 characters and leaves
								// docs\a.txt.
								string text4 = text2.Substring(text3.EndsWith(directorySeparatorChar.ToString()) ? parent.Length : (parent.Length + 1));
								// On Windows, backslashes become '/' so relative paths look the
								// same on every platform.
								if (Path.DirectorySeparatorChar == '\\')
								{
									text4 = text4.Replace('\\', '/');
								}
								_xx__x__xxx_xx_xx_x__x val2 = new _xx__x__xxx_xx_xx_x__x(obj, true, option, label);
								val2.__x_x______xxxx_xxx___xx = text4;
								val2.__x_xxx_x___xx_xxx__xx__ = true;
								val2._xx_xx__x_____x___x_x_ = attachmentDestination;
								// A relative path longer than 150 characters triggers that call on
								// the item before it is added.
								if (text4.Length > 150)
								{
									val2._x___x_xxxxx_xxxx_x__xx_();
								}
								_items.Add(val2);
							}
						}
						// Subfolders get items built the same way as files, and they are also
						// enqueued so their contents are walked.
						string[] array = Directory.EnumerateDirectories(path).ToArray();
						foreach (string text6 in array)
						{
							if (Path.GetFileName(text6)[0] != '.')
							{
								string text2 = text6;
								string text3 = parent;
								char directorySeparatorChar = Path.DirectorySeparatorChar;
								string text7 = text2.Substring(text3.EndsWith(directorySeparatorChar.ToString()) ? parent.Length : (parent.Length + 1));
								if (Path.DirectorySeparatorChar == '\\')
								{
									text7 = text7.Replace('\\', '/');
								}
								_xx__x__xxx_xx_xx_x__x val3 = new _xx__x__xxx_xx_xx_x__x(text6, true, option, label);
								val3.__x_x______xxxx_xxx___xx = text7;
								val3.__x_xxx_x___xx_xxx__xx__ = true;
								val3._xx_xx__x_____x___x_x_ = attachmentDestination;
								if (text7.Length > 150)
								{
									val3._x___x_xxxxx_xxxx_x__xx_();
								}
								_items.Add(val3);
								queue.Enqueue(text6);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds a seed from the sum of the first four key characters, wrapped to 16 bits. It then
		/// XORs each character with (seed + index*7) % 255, so for seed 100, index 2 uses 114.
		/// Applying it again with the same key restores the input.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	/// <summary>
	/// A destination with an id and kind fixed at construction, no parent, and a create step that
	/// always reports success without doing anything.
	/// </summary>
	public sealed class __xxxxxxx_____xx__x__xx_ : IAttachmentDestination
	{
		public Guid _xxx_xx__x_x___xx___xxx_
		{
			get;
			private set;
		}

		public ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____ ____x_xxxxxxx_x___x___x_
		{
			get;
			private set;
		}

		public bool _xx_xx__xxx____xxxx_x_xx => false;

		public Guid __xxx_x_x_xxxxxxxx__xx => Guid.Empty;

		public __xxxxxxx_____xx__x__xx_(Guid id, ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____ kind)
		{
			_xxx_xx__x_x___xx___xxx_ = id;
			____x_xxxxxxx_x___x___x_ = kind;
		}

		public bool ___x_x_xxx__x__x_x___x_(_x___xx_x__xx__x_xx_xx brain, string name, bool flag)
		{
			return true;
		}
	}

	/// <summary>
	/// A destination whose target is created on demand under _parentId, and whose id is filled from
	/// the result.
	/// </summary>
	public sealed class __x_x_x_xx__xx_x_xxxxxxx : IAttachmentDestination
	{
		private readonly Guid _parentId;

		/// <summary>
		/// Set before the brain call, so only the first invocation reaches the brain. Later calls
		/// return true whatever the first result was.
		/// </summary>
		private bool _created;

		/// <summary>
		/// Stays Guid.Empty (the default) until a creation succeeds.
		/// </summary>
		public Guid _xxx_xx__x_x___xx___xxx_
		{
			get;
			private set;
		}

		public ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____ ____x_xxxxxxx_x___x___x_ => (___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____)2;

		public bool _xx_xx__xxx____xxxx_x_xx => true;

		public Guid __xxx_x_x_xxxxxxxx__xx => _parentId;

		public __x_x_x_xx__xx_x_xxxxxxx(Guid parentId)
		{
			_parentId = parentId;
		}

		public bool ___x_x_xxx__x__x_x___x_(_x___xx_x__xx__x_xx_xx brain, string name, bool flag)
		{
			if (_created)
			{
				return true;
			}
			_created = true;
			// Passes mode 1 when a parent id is present and 0 when _parentId is Guid.Empty, with
			// the other arguments fixed.
			___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.___xxxxxx__x__x__xxxx___ result = brain.___x____xx_______xx__(_parentId, _parentId != Guid.Empty ? (___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x)1 : (___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xxxx_x__xx__x_x_x___x_x)0, name, (___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx___xxx___xxx____)1, null, false, false, flag);
			if (result._x_x__xx_____x__x__x_x__())
			{
				// The new id comes from the first returned thought, cast to that type.
				_xxx_xx__x_x___xx___xxx_ = ((___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)result.Thoughts.First()).Id;
				return true;
			}
			return false;
		}
	}
}

namespace WelreLio._x______xxxx_x_x__x_xx_
{
	public enum __x_____xxxxx_x__xxxxx_x
	{
		___xxxxx__xx_xx__x__x,
		_xx_x_______xxxxx______x
	}
}

namespace WelreLio._x______xxxx_x_x__x_xx_
{
	public enum ____x_xx_x__x__x_x_xx
	{
		_x_x_x__xxxx_xxxx__xx_,
		_x___xx____x__x__xxx__xx,
		_x__xxx__x_xx___xxxxxx__
	}
	/// <summary>
	/// Explicit values 0 to 3 keep the numbers stable if members are reordered.
	/// </summary>
	public enum ____xxxx_x__xx_x_____xx : int
	{
		_xx__x_x_____x___x__x_x = 0,
		___xx_xxxx_x_xx___x__x_x = 1,
		___xx_xx__x____xxx_x____ = 2,
		_xx_xx_xxxxxx_xxxxx__xx = 3
	}
	/// <summary>
	/// Supplies HttpClient instances through a single method.
	/// </summary>
	public interface IHttpClientFactory
	{
		HttpClient _xx___x__x___x_____xx__x();
	}
	public interface INativeClientUtilities
	{
		List<string> ______xxxxx_xx__x___(string path, string pattern, bool firstOption, bool secondOption);

		string __x___xxx______xxxxxxx();

		string _xx_xx_xx_xx_x_x_x_x___x(long value);

		void _xx_xxx_xx_xx_x_xxx__(string path);

		bool _x__x__xx__xx_xx_xx_xx__(string path);
	}
	public enum __xxx_x_x__x_x_xx___x_x_ : int
	{
		_x__xxxx__x_xx__x_x_x_x,
		__xx___xx_x__xxx_x_xx_xx,
		_xx___x_xxx__x_x__x__x,
		_xxxxx____xx_x_xxx___x__
	}
	/// <summary>
	/// The -1 member lies below the zero member, which is the enum's default value.
	/// </summary>
	public enum __xxxx___x_x_x__xx____x : int
	{
		_xxxx_xxx__xxxx__x___xx = -1,
		_x__x___xxxxxx__x_x__xxx = 0,
		__xx_xxx___x_xx___x_____ = 1,
		_xx___xxxx__x_x___xx__x_ = 2,
		_x_xx__x_xx__xx_xxx_____ = 3
	}
	public enum _x_xxx___xx_x_xxx_x__x_ : int
	{
		___xxx__x_xxxx___xxxx_xx,
		_xxx_x__xxx___x__xxxxx_,
		__x_______x__x_xx__x_x
	}
	public enum _x_xxx_x_xx_x____xx___xx : int
	{
		__xx_xxxx_xx_x_xxx_xx__ = 0,
		__xx__x_________x__x__x_ = 1,
		__x_xxx_x_x__x__x_xxxxx = 2,
		___xx__x_x_x___x___x_xx_ = 3
	}
	public enum _x_xxxxxx___x_______xx__ : int
	{
		__x___x__x_____xxxxx__xx = 0,
		_x__x___xxxx_x_x_xx__xx_ = 1,
		_x____xxxx__x_xx_x__ = 2
	}
	public enum __x__xx_x_xx_xxxxxx_x_ : int
	{
		__x_xxx_xxx__xxx_xx_x_x_ = 0,
		_____xx_x___x_x_x__x___x = 1,
		__xxxx__xx__x__xxx_x_xx_ = 2,
		__xx____xxx_x_x__xx_xxx = 3
	}
	public enum _xx__x__x____x__x_x___x_ : int
	{
		___x___x___x_x___xxx_x__ = 0,
		_xx__xx__xx____x____x = 1,
		____xxx_____x___xxxx__x_ = 2,
		_____x_x______x_x__x___x = 3
	}
	public enum _xx_xx___x__x___x__x_x : int
	{
		__xxxxxx__x___x_xx_x_x__ = 0,
		____xx_x_xx__xx__xxx_x_x = 1,
		__x__xxxx___xxx___xxx_xx = 2
	}
	public enum _xx_xxx_x_____xx__x__x__ : int
	{
		_____xx__x_x_x_x__x_x__ = 0,
		_x__x_x_x_xx____xx__xxx_ = 1,
		_x___x___x_xxx_xx_xx_x__ = 2
	}
	public enum _xx_xxxx__xxx____x_xx___ : int
	{
		__x_xx_xxxxx__xx___x_x_ = 0,
		___x_x_____xx______x_xxx = 1,
		_____x_xx____xx___xxxx_ = 2
	}
}

namespace Ixlerio.__xxx__x_x___xxx___x__x_
{
	/// <summary>
	/// Read-only view over an editor: its id, organizer, a set of flags, a mode, a count, and two
	/// formatting methods.
	/// </summary>
	public interface IIxlerioNotesEditor
	{
		Guid ___xx_x_____x_xxx_xxx { get; }

		IIxlerioOrganizer _x_xxxxxxxx_xxx_xx_ { get; }

		bool _xx_xxxxx___x__x_xx___ { get; }

		bool _x_____xxxxxxx_xx______x { get; }

		bool _xx_x_xxxx___xx_x__x___ { get; }

		bool _x_xxx_x_xxxx_x_x_x_xx { get; }

		bool __x_xxxx__xxxxxx______ { get; }

		bool _x__x_xx_x_x_x_______x__ { get; }

		bool _xxxx_xxx__x___x_____ { get; }

		bool _xx_x_xxxx_x__xxxxx___ { get; }

		bool ___x_x___x_xx___x____x_ { get; }

		bool ______xxx__xx_xx___x_x_x { get; }

		bool _x___xxx__x____xxxxx__ { get; }

		__x__xx_x_xx_xxxxxx_x_ __x__x__xxx_xx_xx___x_x_ { get; }

		int _x_x__x_x____x_xx_x_xx_x { get; }

		WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.___x_xx__xxxxx___x_xxx__ __xxxx__x__x______x_x__x { get; }

		string __xxx_xxx__xx____xxx_xx_(long value);

		bool _xx_x_xxxx____x_xxxxx_ { get; }

		string __xxxx_x_xxx_xx_x__x_xx_(___xxxxxxxxxxx_xxxxx item);
	}
}
