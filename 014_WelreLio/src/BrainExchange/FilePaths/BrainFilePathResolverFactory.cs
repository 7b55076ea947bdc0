/*
 * Maps brains and their files to paths on disk. A brain's folder is the environment's
 * BrainsFolderPath joined with the brain's Id. Each resolver turns a file id into its folder
 * joined with the id's string form.
 */
using System;
using System.IO;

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
			// The lambda calls GetBrainFolderPath on every resolution, so it reads
			// BrainsFolderPath at that moment, not when the resolver is created.
			return new BrainFilePathResolver((fileId) => Path.Combine(GetBrainFolderPath(brain), fileId.ToString()));
		}

		public BrainFilePathResolver CreateResolverForFolder(string folderPath)
		{
			// The folderPath is captured exactly as given and is not checked or normalized here.
			return new BrainFilePathResolver((fileId) => Path.Combine(folderPath, fileId.ToString()));
		}
	}
}
