/*
 * Maps a brain file path to the path of its companion thought file, and uses that mapping to test
 * whether the thought file exists or to delete it. Paths that don't end with the brain file
 * extension pass through unchanged.
 */
using System;
using System.IO;
using WelreLio.Core.Core.DataExchange.Extensions;
using WelreLio.Core.Core.Logic.Helpers;
using WelreLio.Core.Core.Models.Entities;
using WelreLio.Core.Core.Models.Entities.Files;
using WelreLio.Core.Core.ValueTypes;
using WelreLio.Core.Core.Models.Entities.Mac;
using WelreLio.DependencyInjection;

namespace WelreLio.UnitTests {
	public static class BasicTasks {
		public static bool IsBrainFile(string Name) {
			return Name.EndsWith(WelreLioFile.FileExtension);
		}
		public static bool IsThoughtFileExistForWelreLio(string ItsPath) {
			return File.Exists(GetThoughtFilePathForWelreLio(ItsPath));
		}

		/// <summary>
		/// For a brain file, the parent folder name cut to its first 8 characters is joined with
		/// the file name before its extension, and IFileStorageService turns that into a full path.
		/// For example, folder "ProjectsArchive" and file "Notes" plus the extension give
		/// "Projects" combined with "Notes".
		/// </summary>
		public static string GetThoughtFilePathForWelreLio(string WelreLioPath) {
			if (!IsBrainFile(WelreLioPath)) {
				return WelreLioPath;
			}
			string FileName = Path.GetFileName(WelreLioPath);
			string Directory = System.IO.Directory.GetParent(WelreLioPath).Name;
			if (Directory.Length > 8) {
				Directory = Directory.Remove(8);
			}
			int Index = FileName.IndexOf(WelreLioFile.FileExtension);
			if (Index == -1) {
				return null;
			}
			FileName = Path.Combine(Directory, FileName.Remove(Index));
			return (Keyz.Api.TryGet<IFileStorageService>()).GetThoughtFileFullPath(FileName);
		}

		/// <summary>
		/// Returns false if the path is not a brain file or has no thought file. Otherwise it
		/// deletes the file and returns true only if the file is gone afterwards.
		/// </summary>
		public static bool DeleteThoughtFileForWelreLio(string WelreLioPath) {
			if (!IsBrainFile(WelreLioPath) || !File.Exists(GetThoughtFilePathForWelreLio(WelreLioPath))) {
				return false;
			}
			File.Delete(GetThoughtFilePathForWelreLio(WelreLioPath));
			return !File.Exists(GetThoughtFilePathForWelreLio(WelreLioPath));
		}
	}
}
