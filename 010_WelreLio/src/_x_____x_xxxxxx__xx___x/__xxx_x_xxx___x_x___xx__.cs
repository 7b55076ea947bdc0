/*
 * Maps brains to folder paths and builds resolvers that turn an id into a path. Folders are cached
 * per brain id in a concurrent dictionary. Entries come from explicit registration, or are
 * recomputed each time for brains whose flag is set. Other brains get a folder name from the
 * attachment path helper, and that result is not cached. The attachment helper and the settings
 * are resolved lazily, at first use rather than in the constructor.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;
namespace WelreLio._x_____x_xxxxxx__xx___x
{
	public sealed class __xxx_x_xxx___x_x___xx__ : IBrainFilePathResolverFactory
	{
		public static readonly string ___x__x_xx____x__xx_x_xx = Decode("òÅß¬¢\u0091µ\u0099", "Û\u0094ïP\u0095Ò_R");
		public static readonly string __x__x___x_x___x_xx_x__ = Decode("ð®¥¡\u00AD", "£Z´\u0007bö");
		private readonly Lazy<___x_x_x_x__xxxx_x_x_x__> _attachmentPaths;
		private readonly Lazy<_xxx_xxxxx_x___x_x_xx> _settings;
		private readonly IDependencyResolver _dependencyResolver;
		private readonly _x__xxxxxx___x_xxxxxxxxx _environment;
		private readonly ConcurrentDictionary<Guid, string> _brainFolders = new ConcurrentDictionary<Guid, string>();
		public __xxx_x_xxx___x_x___xx__(WelreLio.Core.IDependencyResolver dependencyResolver, _x__xxxxxx___x_xxxxxxxxx environment)
		{
			_dependencyResolver = dependencyResolver;
			_environment = environment;
			_attachmentPaths = new Lazy<___x_x_x_x__xxxx_x_x_x__>(() => dependencyResolver.___xxxx_xxxx__x__x_xx<___x_x_x_x__xxxx_x_x_x__>());
			_settings = new Lazy<_xxx_xxxxx_x___x_x_xx>(() => dependencyResolver.___xxxx_xxxx__x__x_xx<_xxx_xxxxx_x___x_x_xx>());
		}
		public void ___________x__x___x__xx_(Guid brainId, string folder)
		{
			// This overwrites any folder already stored for the id.
			_brainFolders[brainId] = folder;
		}
		public string _xxx_x___x_xx___xx___x(___xx_xxxxx__xx_x__xx_x_ brain)
		{
			// The settings value wins whenever it is non-null, even if it is empty. Otherwise the
			// environment value is used.
			string root = _settings.Value.__x____x__x_xxxxxxxxxx ?? _environment._xx__xx___x_xx_xxxxx____;
			// For flagged brains this entry is rewritten on every call, which replaces any folder
			// registered earlier with root joined to the brain's name.
			if (brain._xx____xxxxxxx____x_x__x)
			{
				_brainFolders[brain.__x___x_xx_xxxxxxx______] = Path.Combine(root, brain.____x__xx_x__xxxxxx___x);
			}
			if (_brainFolders.ContainsKey(brain.__x___x_xx_xxxxxxx______))
			{
				return _brainFolders[brain.__x___x_xx_xxxxxxx______];
			}
			string folderName;
			// For an uncached brain the result is root/name/folderName. It is not stored, so the
			// helper is asked again on each call. If the helper fails, an exception is thrown that
			// includes the brain id and the value passed to the helper.
			if (_attachmentPaths.Value.__xx_xx_xx_xxxx_xx_x_x_(brain._x____xx__xxx_xx__xxxx_, brain.__x___x_xx_xxxxxxx______, out folderName))
			{
				return Path.Combine(root, brain.____x__xx_x__xxxxxx___x, folderName);
			}
			throw new Exception(Decode("", "épõs\u001C¬\nÖ\\\u009E") + string.Format("{0}", (object)brain.__x___x_xx_xxxxxxx______) + Decode("/ws@\u000BgJ%5n", "¤Xî#Q") + string.Format("{0}", brain._x____xx__xxx_xx__xxxx_));
		}
		public _x_xx_x___xxxxx__x_____x ____x__x___xx_____x_x_x(___xx_xxxxx__xx_x__xx_x_ brain)
		{
			// The brain folder is resolved each time the resolver runs, not once when it is built.
			// A flagged brain accepts only the one id derived from its value and maps it to a
			// fixed subfolder. Any other id throws.
			return new _x_xx_x___xxxxx__x_____x(id =>
			{
				string root = _xxx_x___x_xx___xx___x(brain);
				if (brain._xx____xxxxxxx____x_x__x)
				{
					if (id == _x_xxxx__x_x_x___xx_xx__.__x__xxx__x_x____xxxx_xx(brain._x____xx__xxx_xx__xxxx_))
					{
						return Path.Combine(root, ___x__x_xx____x__xx_x_xx);
					}
					throw new Exception(Decode("JHHLK'*$2:E?\u001C\u000Fóëêßù", ".¼%\u000FÆ[þ\u008F"));
				}
				return Path.Combine(root, id.ToString());
			});
		}
		public _x_xx_x___xxxxx__x_____x _xxxxx__xx___xx__x_x____(string folder)
		{
			// Joins the folder and the id without checking that either exists.
			return new _x_xx_x___xxxxx__x_____x(id => Path.Combine(folder, id.ToString()));
		}
		/// <summary>
		/// Same XOR scheme as the search class: the key needs at least four characters, and
		/// applying the same key twice gives back the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
