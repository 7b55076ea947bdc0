/*
 * Builds BrainFilePathResolver instances that turn a file id into a path, either inside a brain's
 * folder or inside a given directory. A brain's folder is the app's brains directory joined with
 * the brain's id.
 */
using System;
using System.IO;

namespace WelreLio.Core.Files
{
  public sealed class BrainFilePathResolverFactory : IBrainFilePathResolverFactory
  {
    readonly AppDirectories appDirectories;

    public BrainFilePathResolverFactory(AppDirectories directories)
    {
      appDirectories = directories;
    }

    public void SetBrainDirectory(Guid brainId, String directory)
    {
    }

    public String GetBrainDirectory(Brain brain)
    {
      return Path.Combine(appDirectories.BrainsDirectory, brain.Id.ToString());
    }

    public BrainFilePathResolver CreateResolver(Brain brain)
    {
      // The lambda calls GetBrainDirectory on every lookup rather than capturing one fixed
      // directory string.
      return new BrainFilePathResolver(fileId => Path.Combine(GetBrainDirectory(brain), fileId.ToString()));
    }

    public BrainFilePathResolver CreateResolverForDirectory(String directory)
    {
      return new BrainFilePathResolver(fileId => Path.Combine(directory, fileId.ToString()));
    }
  }
}
