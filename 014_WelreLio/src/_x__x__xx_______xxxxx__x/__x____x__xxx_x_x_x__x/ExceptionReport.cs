/*
 * Bundles an exception for reporting. Create converts the exception and each nested InnerException
 * into a linked chain of ExceptionInfo records. It stores that chain together with the original
 * Exception object, an origin string and a terminal flag. Tag is a fixed string produced by Decode
 * when the type is initialized.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio._x__x__xx_______xxxxx__x.__x____x__xxx_x_x_x__x
{
  public sealed class ExceptionReport
  {
    [DataMember(Name = "ExceptionInfo")]
    public ExceptionInfo ExceptionInfo { get; set; }

    /// <summary>
    /// Same transform as CallStackInfo.Decode, kept as a private copy in this class.
    /// </summary>
    private static string Decode(
      string text,
      string key)
    {
      char ch = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) (charArray[index] ^ (ch + index * 7) % byte.MaxValue);
      return new string(charArray);
    }

    [DataMember(Name = "Exception")]
    public Exception Exception { get; set; }

    [DataMember(Name = "IsTerminal")]
    public bool IsTerminal { get; set; }

    [DataMember(Name = "Origin")]
    public string Origin { get; set; }

    public static ExceptionReport Create(
      Exception exception,
      string origin,
      bool isTerminal)
    {
      ExceptionInfo info = ExceptionInfo.FromException(exception);
      ExceptionInfo current = info;
      // Follows only InnerException links, one level per pass. With A wrapping B wrapping C, info
      // holds A, A's InnerException holds B, and B's holds C, while C's stays null.
      for (Exception e = exception.InnerException; e != null; e = e.InnerException)
      {
        current.InnerException = ExceptionInfo.FromException(e);
        current = current.InnerException;
      }
      return new ExceptionReport()
      {
        ExceptionInfo = info,
        Exception = exception,
        Origin = origin,
        IsTerminal = isTerminal
      };
    }

    public static readonly string Tag = Decode("", "\u001F\\$\u000FÊÜ?v");
  }
}
