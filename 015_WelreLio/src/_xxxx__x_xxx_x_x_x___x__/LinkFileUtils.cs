/*
 * Resolves link files, recognised by a fixed name suffix, to their target files, and checks or
 * deletes those targets. GetTargetPath builds a lookup name from the link's parent folder and file
 * name and hands it to a service. TargetExists and DeleteTarget both go through it, and non-link
 * paths resolve to themselves.
 */
using System;
using System.IO;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public static class LinkFileUtils
	{
		public static bool IsLinkFile(string path)
		{
			return path.EndsWith(WelreLio._____x__x__x__xxx_______.____xxx_____x_x___x_____.__x___xx_xxxx____xxx__x_);
		}

		public static bool TargetExists(string path)
		{
			return File.Exists(GetTargetPath(path));
		}

		public static string GetTargetPath(string path)
		{
			if (!IsLinkFile(path))
			{
				return path;
			}
			string fileName = Path.GetFileName(path);
			string folderName = Directory.GetParent(path).Name;
			// Only the first eight folder characters are kept, so a folder named ProjectsArchive
			// holding a.png plus the suffix resolves from Projects combined with a.png.
			if (folderName.Length > 8)
			{
				folderName = folderName.Remove(8);
			}
			int extensionIndex = fileName.IndexOf(WelreLio._____x__x__x__xxx_______.____xxx_____x_x___x_____.__x___xx_xxxx____xxx__x_);
			if (extensionIndex == -1)
			{
				return null;
			}
			fileName = Path.Combine(folderName, fileName.Remove(extensionIndex));
			return _x_xx__xx__x_xxx___x_xx_.Services._x_x_xxxx__xxx____x_xxxx<WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._x_____x_xx___xxx__x____>()._xxx__xxxx_xxx_xx_x_(fileName);
		}

		public static bool DeleteTarget(string path)
		{
			if (!IsLinkFile(path) || !File.Exists(GetTargetPath(path)))
			{
				return false;
			}
			File.Delete(GetTargetPath(path));
			return !File.Exists(GetTargetPath(path));
		}
	}
}
