/*
 * Maps placeholder files to the local copies they represent, and checks for or deletes those
 * copies.
 */
using System;
using System.IO;
using WelreLio.Core;

namespace WelreLio.Desktop
{
	public static class PlaceholderFiles
	{
		public static bool IsPlaceholder(string path)
		{
			return path.EndsWith(FileConstants.PlaceholderExtension);
		}

		public static bool HasLocalCopy(string path)
		{
			return File.Exists(GetLocalPath(path));
		}

		/// <summary>
		/// Example: for …/abcdefghijk/report.pdf plus the placeholder extension, the folder name is
		/// cut to abcdefgh, and abcdefgh\report.pdf goes to the path resolver. Paths that are not
		/// placeholders return unchanged.
		/// </summary>
		public static string GetLocalPath(string path)
		{
			if (!IsPlaceholder(path))
			{
				return path;
			}
			string fileName = Path.GetFileName(path);
			string folder = Directory.GetParent(path).Name;
			if (folder.Length > 8)
			{
				folder = folder.Remove(8);
			}
			int index = fileName.IndexOf(FileConstants.PlaceholderExtension);
			if (index == -1)
			{
				return null;
			}
			fileName = Path.Combine(folder, fileName.Remove(index));
			return App.Services.GetService<CloudStorage.PathResolver>().Resolve(fileName);
		}

		public static bool DeleteLocalCopy(string path)
		{
			if (!IsPlaceholder(path) || !File.Exists(GetLocalPath(path)))
			{
				return false;
			}
			File.Delete(GetLocalPath(path));
			// True only when the file is gone after the delete.
			return !File.Exists(GetLocalPath(path));
		}
	}
}
