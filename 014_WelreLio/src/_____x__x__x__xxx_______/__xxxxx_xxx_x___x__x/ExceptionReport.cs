/*
 * Wraps an exception together with a caller-supplied origin string, a terminal flag and a
 * serializable copy of its whole inner-exception chain. Create builds the details for the top
 * exception first and then appends one node per inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio._____x__x__x__xxx_______.__xxxxx_xxx_x___x__x
{
   public sealed class ExceptionReport
   {
      public static ExceptionReport Create(Exception exception, string origin, bool isTerminal)
      {
         ExceptionDetails topExceptionInfo = ExceptionDetails.FromException(exception);
         Exception innerException = exception.InnerException;
         ExceptionDetails currentExceptionInfo = topExceptionInfo;

         // Walks one level per pass and attaches each inner exception's details to the previous
         // node. For example, A with inner B with inner C yields details A, then B, then C, in the
         // same order.
         while(innerException != null)
         {
            currentExceptionInfo.InnerException = ExceptionDetails.FromException(innerException);
            innerException = innerException.InnerException;
            currentExceptionInfo = currentExceptionInfo.InnerException;
         }

         return new ExceptionReport
         {
            ExceptionInfo = topExceptionInfo,
            Exception = exception,
            Origin = origin,
            IsTerminal = isTerminal
         };
      }

      /// <summary>
      /// Uses the same seed-and-XOR scheme as the other report types, so it needs a key of at least
      /// four characters.
      /// </summary>
      private static string Decode(string text, string key)
      {
         char seed = (char)(key[0] + key[1] + key[2] + key[3]);
         char[] result = text.ToCharArray();

         for (int i = 0; i < result.Length; i++)
         {
            result[i] = (char)(result[i] ^ (seed + i * 7) % 255);
         }

         return new string(result);
      }

      [DataMember(Name = "ExceptionInfo")]
      public ExceptionDetails ExceptionInfo { get; set; }

      /// <summary>
      /// Keeps the live exception object next to the copied details.
      /// </summary>
      [DataMember(Name = "Exception")]
      public Exception Exception { get; set; }

      [DataMember(Name = "IsTerminal")]
      public bool IsTerminal { get; set; }

      [DataMember(Name = "Origin")]
      public string Origin { get; set; }

      public static readonly string DecodedMarker = Decode("", "Íýñ£;áÞJ");
   }
}
