/*
 * Routes a slash-separated request string to window actions: HandleRequest reads only the first
 * segment and, for "Present", calls PresentTeamWindow, which brings forward an open WorkTeamWindow
 * or creates one. Log text is kept encoded and turned back into text by DecodeText when used.
 */
using System;
using WelreLio.Ganz;
using WelreLio.Sys.Log; // the logger facade (ILogger, LogFactory.GetLogger) the file's logging names; WelreLio.Ganz declares none
using WelreLio.UI;
using Xwt;


namespace WelreLio.UI.Teams;

public class TeamWindowOps
{
    private static readonly ILogger logger = LogFactory.GetLogger(DecodeText("gR$\n=74\nE6\u001Cóìúúì\u008DèÃÙÖ¨\u008E»¶\u008F\u0088\u009E\u0093", "Üé LÏÇ"));

    public const string IDLE = "Present";

    internal static bool HandleRequest(string pathStr)
    {
        bool status = false;
        // Only paths[0] is used, and an empty string gives one empty segment, which falls to
        // default. A null pathStr throws.
        String[] paths = pathStr.Split("/");
        
        string op = paths[0];
        switch (op)
        {
            case IDLE:
            {
                PresentTeamWindow();
                status = true;
                break;
            }
            default:
            {
                // Unknown ops are logged with their name and return false.
                logger.Error(DecodeText("XzpLFGY\u001E&#>7\0\u0006\u000BV\u000Fáè÷ðÖÂÊ\u008F\u009C", "CFQZSk") + op);
                status = false;
                break;
            }
        }

        return status;
    }

    internal static void PresentTeamWindow()
    {
        if (WorkTeamWindow.Instance != null)
        {
            WorkTeamWindow.Instance.Present();
        }
        else
        {
            // No team id is passed when the window is created.
            WorkTeamWindow.ShowForTeam(default(Guid?)).Show();
        }
    }

    private static string DecodeText(string text, string key)
    {
        // The key needs at least four chars, and their sum forms the seed.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
        {
            // Because % binds before ^, each char is XORed with (seed + 7·index) mod 255, so a
            // seed of 10 at index 3 gives mask 31. XOR undoes itself, so running the same key over
            // the result restores the input.
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        }

        return new string(chars);
    }
}
