/*
 * Routes text commands: HandleCommandy compares the part before the first '/' with "Present",
 * which brings the main window forward or creates and shows it. Any other command is logged as a
 * warning and reported as unhandled by returning false.
 */
using CalsaVia;
using System;
using WelreLio.Xwt_Sdk;
using TB.ApiModels.PluginApi;
using WelreLioCommonInterface;
using SysUI;

namespace WelreLio.Client
{
    public class App
    {
        static readonly ILogger _Log = LogFactory.CreateStaticLogger("");        

        #region ScriptPopup
        public const string _pPresent = "Present";
        internal static bool HandleCommandy(string Command)
        {
            // Split always yields at least one element, so a command with no slash is compared
            // whole and any later segments are ignored.
            string[] coms = Command.Split('/');

            var com = coms[0];

            // The comparison is case-sensitive, so "present" falls to the warning branch.
            if (com == _pPresent)
            {
                App._mw_Present();
                return true;
            }
            else
            {
                _Log.WriteLine(StringFormatter.Format(dcrd("HJ@\\V7)n63\u000E\u0007\u0010\u0016" + "\u001B¦ÿñøÇÀÆÒÚÿì", "") + com), LogLevel.Warning);
                return false;
            }
        }


        /// <summary>
        /// An existing window is presented again; only when MainWindow.Current is null is an
        /// instance fetched and shown.
        /// </summary>
        internal static void _mw_Present()
        {
            if (MainWindow.Current != null)
            {
                MainWindow.Current.Present();
            }
            else
            {
                MainWindow.GetInstance(null).Show();
            }
            
        }
        #endregion
        /// <summary>
        /// Each char is XORed with (seed + i*7) % 255, where the seed is the sum of the key's first
        /// four chars; a seed of 400 gives masks 145, 152 and 159 for positions 0 to 2.
        /// </summary>
        private static string dcrd(string s, string k)
        {
            char ks = (char)(k[0] + k[1] + k[2] + k[3]);
            char[] cs = s.ToCharArray();
            for (int i = 0; i < cs.Length; i++)
            {
                cs[i] = (char)(cs[i] ^ (ks + i * 7) % 255);
            }
            return new string(cs);
        }
    }
}
