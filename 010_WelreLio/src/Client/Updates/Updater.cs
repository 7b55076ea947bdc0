using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;

namespace Ixlerio
{
    /// <summary>
    /// The update check of the client start (ClientStartup.Start, standalone mode only). The feed
    /// at ClientSettings.UpdateFeedUrl holds the latest version on its first line and the address
    /// of its zip package on the second. A newer package is downloaded beside the install folder
    /// and handed to the host's restart, which unpacks it into the install folder.
    /// </summary>
    public class Updater
    {
        public void CheckForUpdates(string feedUrl, Version currentVersion, string installFolder, Action<Action> restartAction)
        {
            if (string.IsNullOrEmpty(feedUrl) || currentVersion == null)
            {
                return;
            }

            using (var client = new HttpClient())
            {
                string[] feed = client.GetStringAsync(feedUrl).GetAwaiter().GetResult().Split('\n');
                if (feed.Length < 2 || !Version.TryParse(feed[0].Trim(), out Version latestVersion) || latestVersion <= currentVersion)
                {
                    return;
                }

                string packagePath = Path.Combine(Path.GetTempPath(), "WelreLio-" + latestVersion + ".zip");
                File.WriteAllBytes(packagePath, client.GetByteArrayAsync(feed[1].Trim()).GetAwaiter().GetResult());
                restartAction(() => ZipFile.ExtractToDirectory(packagePath, installFolder, true));
            }
        }
    }
}
