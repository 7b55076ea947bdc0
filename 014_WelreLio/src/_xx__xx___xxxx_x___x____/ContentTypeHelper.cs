using System;
using System.Collections.Generic;
using System.IO;
namespace WelreLio._xx__xx___xxxx_x___x____
{
  public class ContentTypeHelper
      {
         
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
    private static readonly Dictionary<string, string> ExtensionContentTypes = new Dictionary<string, string>();

    private static readonly Dictionary<string, string> MappedValues = new Dictionary<string, string>();

    /// <summary>
    /// Guesses the content type based on the filename.
    /// </summary>
    public static string GuessContentType(string fileName)
    {
        if (fileName == null)
            throw new ArgumentNullException(DecryptString("k}wGgQZ[", "å©°ÌV"));

        string extension = Path.GetExtension(fileName);
        if (!string.IsNullOrEmpty(extension) && ContentTypeHelper.ExtensionContentTypes.TryGetValue(extension, out string contentType))
        {
            return contentType;
        }

        return DecryptString("G]DW+*1#7\n\u0002\\\u0015âüêâ°×ßÀÜ¡ª", "z\u0016ÔÀOU\u0095");
    }

    /// <summary>
    /// Looks up the mapped value for the given key; empty when the key is unknown.
    /// </summary>
    public static string LookUpMappedValue(string value)
    {
        if (value == null)
            throw new ArgumentNullException(DecryptString("\\QR#\u0019-+\u0007", "Â®ãÛ²\u00A0I"));

        if (ContentTypeHelper.MappedValues.TryGetValue(value, out string mappedValue))
        {
            return mappedValue;
        }

        return string.Empty;
    }
  }
    }
