using System;
using System.IO;
using BrainDescriptor = WelreLio.Data.Sqlite.BrainDescriptor; // join: the brain descriptor and the folder settings of the built factory of WelreLio.Core.IO
using BrainExchangeEnvironment = WelreLio.Core.IO.BrainStorageSettings;
using BrainFilePathResolver = WelreLio.Core.IO.BrainFilePathResolver;

namespace WelreLio.BrainExchange.FilePaths
{
	public sealed class BrainFilePathResolverFactory : IBrainFilePathResolverFactory
	{
		private readonly BrainExchangeEnvironment _environment;

		public BrainFilePathResolverFactory(BrainExchangeEnvironment environment)
		{
			_environment = environment;
		}

		public void RegisterBrainFolder(Guid brainId, String folderPath)
		{
		}

		public String GetBrainFolderPath(BrainDescriptor brain)
		{
			return Path.Combine(_environment.BrainsFolderPath, brain.Id.ToString());
		}

		public BrainFilePathResolver CreateResolver(BrainDescriptor brain)
		{		
			return new BrainFilePathResolver((fileId) => Path.Combine(GetBrainFolderPath(brain), fileId.ToString()));
		}

		public BrainFilePathResolver CreateResolverForFolder(string folderPath)
		{
			return new BrainFilePathResolver((fileId) => Path.Combine(folderPath, fileId.ToString()));
		}
	}
}
