/*
 * Registers a folder path per brain Guid and supplies that folder, or a file path resolver, from a
 * brain descriptor or a folder path.
 */
using System;
using BrainDescriptor = WelreLio.Data.Sqlite.BrainDescriptor;
namespace WelreLio.Core.Files {
  public interface IBrainFilePathResolverFactory {
    void RegisterBrainFolder(Guid brainId, string folderPath);
    string GetBrainFolder(BrainDescriptor brain);
    IBrainFilePathResolver GetResolver(BrainDescriptor brain);
    IBrainFilePathResolver GetResolverForFolder(string folderPath);
  }
}
