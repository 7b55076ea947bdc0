/*
 * Cleans up text for titles and names, and title-cases all-lowercase text. ToTitleCase loads a
 * stop-word list from an embedded resource on its first call into a static list that later calls
 * reuse. CleanTitle flattens line breaks and tabs and caps the length, and TruncateName cuts a
 * name to a length while optionally keeping the extension.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection; // Used for Get Manifest Resource Names
namespace WelreLio._xx__xx___xxxx_x___x____
{
  public class TextHelper
  {
    private static readonly _x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Logger = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(DecryptString("", ""));

    /// <summary>
    /// Example: "a\tb\n" becomes "a b". A title still over 1024 characters after trimming is logged
    /// and cut to its first 1024 characters.
    /// </summary>
    public static string CleanTitle(string title)
    {
      title = title.Replace('\n', ' ');
      title = title.Replace('\t', ' ');
      title = title.Trim();
      if (title.Length > 1024)
      {
        Logger._xxxx_xx_x_x__x_x(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecryptString("GlJ\\\\I$,o8<\t\u000ER\u001CøäëðøÆÎ\u0091ÕÞ¾í¸¾\u008C\u008E\u0084\u009FÐ&KftL]UYZe?;5\u0014\u0004\u000BV\u0015åý÷¹ÃÆÛÒÔ·ê¥°¶\u0095Ã", "")), 26);
        title = title.Substring(0, 1024); // Trim it to 1024 characters
      }
      return title;
    }

    /// <summary>
    /// maxLength must not exceed the length of name, or Substring throws. Example: "report.txt"
    /// with maxLength 8 gives "repo.txt" when keepExtension is true and "report.t" when it is
    /// false.
    /// </summary>
    public static string TruncateName(string name, int maxLength, bool keepExtension)
    {
        string newDocName;
   
        if (keepExtension)
        {
            string extension = Path.GetExtension(name);
            newDocName = name.Substring(0, maxLength - extension.Length) + extension;
        }
        else
        {
            
            newDocName = name.Substring(0, maxLength);
        }
     
        return newDocName;
    }

    public static string ToTitleCase(string text)
    {
      // Text with any uppercase letter is returned unchanged.
      if (!text.ToLower().Equals(text)) // ignore text that is not all lower case
        return text;

      string[] splitStr = text.Split(' ');
      if (_stopWords == null)
      {
        _stopWords = new List<string>();
        
        string stopWordsString = "";
        Assembly assembly = Assembly.GetExecutingAssembly();
        // Read embedded resource to get stop words
        foreach (var resourceName in assembly.GetManifestResourceNames())
        {
          // The first resource whose name ends with the decoded suffix and yields non-empty text
          // supplies the list; the loop stops there.
          if (resourceName.EndsWith(DecryptString("", "Û\u000B#*\u009FÉK")))
          {
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
              if (stream != null)
              {
                using (StreamReader reader = new StreamReader(stream))
                {
                  stopWordsString = reader.ReadToEnd();
                }
              }
            }
          }
          if (stopWordsString != "")
          {
            break;
          }
        }
   
        // Lines are split on '\n' and trimmed, which also drops a trailing '\r'. Lines starting
        // with the decoded prefix are skipped, and a line may hold several space-separated words.
        var words = stopWordsString.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < words.Length; i++)
        {
            words[i] = words[i].Trim();
        }
        foreach (var line in words)
        {
          if (!string.IsNullOrWhiteSpace(line) && !line.StartsWith(DecryptString("íö", "OK&\u000Eï1åðà")))
            _stopWords.AddRange(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }
      }
      string res = "";
      for (int i = 0; i < splitStr.Length; i++)
      {
        string curWord = splitStr[i];
        bool isStopWord = false;
        // Matching is exact and case-sensitive. Example: "war of the worlds" becomes "War of the
        // Worlds" if "of" and "the" are in the list.
        if (i != 0 && i < splitStr.Length - 1) // The first and final word are never treated as stop words
        {
          for (int ii = 0; ii < _stopWords.Count; ii++)
          {
            if (_stopWords[ii].Equals(curWord))
            {
              isStopWord = true;
              break;
            }
          }
        }
        // Empty words from repeated spaces are dropped, and the joined result is trimmed at the
        // end.
        if (curWord.Length > 0)
        {
          if (!isStopWord)
            curWord = char.ToUpper(curWord[0]) + curWord.Substring(1);
          
          res += curWord + DecryptString("t", "êb<Ê+ºÓO");
        }
      }
      return res.Trim();
    }

        private static string DecryptString(string data, string keyData)
        {
            // Extract data to a key to decrypt the string
            char key = (char)(keyData[0] + keyData[1] + keyData[2] + keyData[3]);
            // "Crypt" the string
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
            }
        
            return new string(chars);
        }

        /// <summary>
        /// Stays null until the first ToTitleCase call and is then kept for the process lifetime,
        /// even when no resource matched and it is empty.
        /// </summary>
        private static List<string> _stopWords = null;
  }
}
