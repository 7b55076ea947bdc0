/*
 * Describes one dropped source, classified in the constructor as a local directory, a local file
 * or text content, with validity and errors recorded along the way. A file URI becomes a local
 * path whose name, size and timestamp are read from disk, and any other absolute URI becomes text.
 * Only MarkPathTooLong changes validity after construction, and CheckDestination needs Destination
 * assigned first.
 */
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.____xx_x_xxxxx__x__x__;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

namespace WelreLio.__x__x_xx____x______x_x_.__xx__x__xxx_x__x_x_
{
	public sealed class DroppedItem
	{
		private readonly List<__xxxxx__________x__xx__> _errors = new List<__xxxxx__________x__xx__>();

		/// <summary>
		/// Name given to the destination check: a directory's name, a file's name without
		/// extension, or the text item's name.
		/// </summary>
		private string _baseName;

		public IAttachmentDestination Destination { get; set; }

		public WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx__xx_xxxx_xx___x_x ItemType { get; private set; }

		public string Source { get; private set; }

		public string Name { get; set; }

		public string CleanName => _x__xxxxxx__xxxxxx__x_x.___x_xxxxx___x_x_xxxx__(Name, false, true);

		public string RelativePath { get; set; }

		public DateTime LastWriteTimeUtc { get; set; }

		public long Length { get; set; }

		public bool IsInsideFolder { get; set; }

		public bool IsHandled { get; set; }

		public IEnumerable<__xxxxx__________x__xx__> Errors => _errors;

		public bool IsValid { get; private set; }

		public WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._x___x_xxxxx_xxx_xxxx Mode { get; private set; }

		public DroppedItem(string source, bool allowTruncate, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x_xx_x___xx_______x_._x___x_xxxxx_xxx_xxxx mode, string? preferredName = null)
		{
			IsValid = true;
			Source = source;
			Mode = mode;
			// A source that is not an absolute URI returns invalid, with no error recorded and
			// ItemType left at its default.
			if (!Uri.TryCreate(source, UriKind.Absolute, out var result))
			{
				IsValid = false;
				return;
			}
			if (result.IsFile)
			{
				bool isFile = true;
				Source = (source = result.LocalPath);
				if (!Directory.Exists(source) && !File.Exists(source))
				{
					// For a missing path, a decoded suffix is tried first and URL-decoding second;
					// the first variant that exists replaces Source, otherwise the original path
					// fails below.
					string text = source + Decode("ý", "6\n·åÜ\u008F\u0015¹Ü¢");
					if (Directory.Exists(text) || File.Exists(text))
					{
						Source = (source = text);
					}
					else
					{
						string text2 = System.Net.WebUtility.UrlDecode(source);
						if (Directory.Exists(text2) || File.Exists(text2))
						{
							Source = (source = text2);
						}
					}
				}
				if (Directory.Exists(source))
				{
					ItemType = __xx__xx_xxxx_xx___x_x.Directory;
					Name = new DirectoryInfo(source).Name;
					RelativePath = Name;
					_baseName = Name;
					isFile = false;
				}
				else if (File.Exists(source))
				{
					FileInfo fileInfo = new FileInfo(source);
					ItemType = __xx__xx_xxxx_xx___x_x.File;
					Name = Path.GetFileName(source);
					RelativePath = Name;
					Length = fileInfo.Length;
					LastWriteTimeUtc = fileInfo.LastWriteTimeUtc;
					_baseName = Path.GetFileNameWithoutExtension(source);
					isFile = true;
				}
				else
				{
					_errors.Add(__xxxxx__________x__xx__.__xxx_xxxx_____x__xxxx_x);
					IsValid = false;
				}
				if (source.Length > 1024)
				{
					_errors.Add(__xxxxx__________x__xx__._xx_xx_x_xx__xx__x_xxxx);
					IsValid = false;
				}
				// IsValid guards Name, which is still null when nothing exists at the path.
				if (IsValid && Name.Length > 150 && allowTruncate)
				{
					Name = __x_xx__x_x_xx__x_x_xxx.__x__xxx__x__________(Name, 150, isFile);
					RelativePath = Name;
				}
			}
			else
			{
				ItemType = __xx__xx_xxxx_xx___x_x.TextContent;
				// Text over 1024 characters keeps its first 1024 and records an error but stays
				// valid; RelativePath is set only in this case.
				if (source.Length > 1024)
				{
					_errors.Add(__xxxxx__________x__xx__._xx_xx_x_xx__xx__x_xxxx);
					Source = source.Substring(0, 1024);
					RelativePath = Source;
				}
				string name = (Name = preferredName ?? _x__xxxxxx__xxxxxx__x_x.______xxxx__xxxx_xxx____(Source));
				// Falls back to Source when the chosen name is null, empty or whitespace.
				if (string.IsNullOrWhiteSpace(name))
				{
					Name = Source;
				}
				_baseName = Name;
			}
		}

		internal void MarkPathTooLong()
		{
			IsValid = false;
			_errors.Add(__xxxxx__________x__xx__.__xx___xxx__xxx___xxx__);
		}

		/// <summary>
		/// Passes _baseName rather than the possibly truncated Name.
		/// </summary>
		public bool CheckDestination(_xxx_x_xx_xxxx_x_xxxxxx context, bool flag)
		{
			return Destination._x__x__xxxx____x____xxxx(context, _baseName, flag);
		}

		/// <summary>
		/// Sums the first four key characters into c, so key needs at least four characters, then
		/// XORs character i with (c + 7*i) % 255; for example, if c is 100, characters 0 and 1 are
		/// XORed with 100 and 107.
		/// </summary>
		private static string Decode(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
