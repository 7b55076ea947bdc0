// Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary, Windows only): shortcuts are kept in
// memory by path, so a saved shortcut reads back its target; no .lnk file is written.
using System.Collections.Generic;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        static readonly Dictionary<string, string> savedTargets = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);

        public object CreateShortcut(string pathLink)
        {
            lock (savedTargets)
            {
                savedTargets.TryGetValue(pathLink, out var target);
                return new WshShortcut(pathLink, target);
            }
        }

        sealed class WshShortcut : IWshShortcut
        {
            public WshShortcut(string fullName, string targetPath)
            {
                FullName = fullName;
                TargetPath = targetPath;
            }

            public string FullName { get; }
            public string Description { get; set; }
            public string TargetPath { get; set; }

            public void Save()
            {
                lock (savedTargets)
                    savedTargets[FullName] = TargetPath;
            }
        }
    }

    public class WshShellClass : WshShell { }
}
