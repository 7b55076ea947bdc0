using System;
using System.Collections.Concurrent;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.IO;

namespace WelreLio.Client
{
	/// <summary>
	///		A concrete implementation of <see cref="IBrainFilePathResolverFactory"/>.
	/// </summary>
	public sealed class BrainFilePathResolverFactory : IBrainFilePathResolverFactory
	{
		public static readonly string LocalBrainFolderName = DecryptString("áØÐÑÑ\u0084¢¬", "H`º@j\u0082?6\u0099ké\u0082[;");
		public static readonly string AlternateFolderName = DecryptString("÷«®¼¢", "DêY6rf¶(L");
		private readonly Lazy<BrainPathParser> _brainPathParser;
		private readonly Lazy<IFileDatabaseManager> _fileDatabaseManager;
		private readonly IDependencyResolver _dependencyResolver;
		private readonly IClientApplicationIdentifier _applicationIdentifier;
		private readonly ConcurrentDictionary<Guid, string> _customLocations =
			new ConcurrentDictionary<Guid, string>();
		/// <summary>
		///		Initializes a new instance of the <see cref="BrainFilePathResolverFactory"/> class.
		/// </summary>
		/// <param name="dependencyResolver">
		///		The dependency resolver.
		///	</param>
		/// <param name="applicationIdentifier">The application identifier instance.</param>
		public BrainFilePathResolverFactory(IDependencyResolver dependencyResolver,
			IClientApplicationIdentifier applicationIdentifier)
		{
			_dependencyResolver = dependencyResolver;
			_applicationIdentifier = applicationIdentifier;
			_brainPathParser = new Lazy<BrainPathParser>(
				() => dependencyResolver.Resolve<BrainPathParser>());
			_fileDatabaseManager =
				new Lazy<IFileDatabaseManager>(() => dependencyResolver.Resolve<IFileDatabaseManager>
					());
		}
		/// <summary>
		///		Adds a custom location for the specified brain.
		/// </summary>
		/// <param name="guid">
		///		Guid of welrelio to set a path for.
		///	</param>
		/// <param name="path">
		///		The path of the sets folder.
		///	</param>
		public void AddCustomLocation(Guid guid, string path)
		{
			_customLocations[guid] = path;
		}
		/// <summary>
		///		Gets the proper path for welrelio with the specified guid,
		///		taking into account special overrides and ones.
		/// </summary>
		/// <param name="brain">
		///		The specified brain.
		///	</param>
		/// <returns>
		///		The full path the DATA folder for welrelio.
		///	</returns>
		/// <exception cref="T:System.Exception">
		///		Exception thrown if welrelio could not be found.
		/// </exception>
		public string GetDataFolder(Brain brain)
		{
			var rootPath = _fileDatabaseManager.Value.CustomDataFolder ?? _applicationIdentifier.DefaultDataFolder;
			if (brain.IsLocal)
			{
				_customLocations[brain.Id] =
					Path.Combine(rootPath, brain.FolderName);
			}
			if (_customLocations.ContainsKey(brain.Id))
			{
				return _customLocations[brain.Id];
			}
			string relativePath;
			if (_brainPathParser.Value.TryGetRelativePath(brain.Identifier,
				brain.Id, out relativePath))
			{
				return Path.Combine(rootPath, brain.FolderName, relativePath);
			}
			throw new Exception(DecryptString("\t74\u0008\u000E\u0016Yôè®çùÐÅÝÎÚæ\u008F¦º\u008B\u0087Ð\u0093\u0097thwoM[I\u0017\u0013e*23\r\r\u000BV\të«ôðÎÃ\u008EÞÙºê··\u00ADÆ¯\u0086\u009Ajd1", "\u001E0#ÝÞ")
				+ string.Format("{0}", brain.Id)
				+ DecryptString("XYS@G\x0010_'-,&+%>N?^(\'1Jg??p\x000fPS+Fl{3GpKUg#8~q{8a\x0004`", 
				"¬Õ\r¢Ë§ÆÎ&8>Ïo") 
				+ string.Format("{0}", brain.Identifier));
		}
		/// <summary>
		///		Gets the specified path.
		/// </summary>
		/// <returns>
		///		The path resolver for welrelio.
		///	</returns>
		/// <param name="brain">Brain to retreive the path of.</param>
		public BrainFilePathResolver CreateFromBrain(Brain brain)
		{
			return guid => {
				var dataFolder = GetDataFolder(brain);
				if (brain.IsLocal)
				{
					if (guid == GuidHelper.Parse(brain.Identifier))
					{
						return Path.Combine(dataFolder, LocalBrainFolderName);
					}
					throw new Exception(DecryptString("fT$0?3>\u0010\u000E\u0016YÓèûçÿÆãÕ", "\u009Df5ù¦²\"É\u000F®)"));
				}
				return Path.Combine(dataFolder, guid.ToString());
			};
		}
		/// <summary>
		///		Creates a factory that takes a path to resolve a brain from.
		/// </summary>
		/// <returns>
		///		The factory instance.
		/// </returns>
		/// <param name="sourceDirectory">
		///		Path to the exocom source directory.
		///	</param>
		public BrainFilePathResolver CreateFromSourceDirectory(string sourceDirectory)
		{
			return guid => {
				return Path.Combine(sourceDirectory, guid.ToString());
			};
		}
        private static string DecryptString(string value, string key)
        {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
        }
	}
}
