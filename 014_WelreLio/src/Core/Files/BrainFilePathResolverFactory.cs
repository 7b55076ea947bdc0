/*
 * Maps each brain to a folder under the configured BrainsFolder, one subfolder named after the
 * brain id. It builds BrainFilePathResolver instances that turn a file Guid into a path inside
 * such a folder.
 */
using System;
using WelreLio.Core.Brains;

namespace WelreLio.Core.Files;

public sealed class BrainFilePathResolverFactory : IBrainFilePathResolverFactory
{
	private readonly StorageSettings _settings;

	public BrainFilePathResolverFactory(StorageSettings settings)
	{
		_settings = settings;
	}

	public void SetBrainFolder(Guid brainId, string folder)
	{
	}

	public string GetBrainFolder(Brain brain)
	{
		return Path.Combine(_settings.BrainsFolder, brain.Id.ToString());
	}

	public BrainFilePathResolver CreateResolver(Brain brain)
	{
		// The lambda captures the brain, so it resolves an id to BrainsFolder/brainId/id and
		// recomputes the folder on every call.
		return new BrainFilePathResolver((Guid id) => Path.Combine(GetBrainFolder(brain), id.ToString()));
	}

	public BrainFilePathResolver CreateResolverForFolder(string folder)
	{
		// Uses the same id-to-file layout, but rooted at the given folder instead of a brain's
		// folder.
		return new BrainFilePathResolver((Guid id) => Path.Combine(folder, id.ToString()));
	}
}
