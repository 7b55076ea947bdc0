/*
 * Derives a salted SHA-256 code from a date, a count and a transaction type, and checks a supplied
 * code against it. The constructor builds a suffix once per instance. HashSalted places every
 * input between the caller's prefix and that suffix before hashing, so instances with different
 * prefixes give different codes for the same input. Literal strings pass through Decode before
 * use.
 */
#pragma warning disable CS1587

using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_
{
   public sealed class _x___xxxxxxxx___xxxx_xx
   {
      private readonly string _suffix;
      private readonly string _prefix;
      private static readonly string SuffixSeed =
        Decode(
          "",
          "èâo×öÒ¢"
        );

      public _x___xxxxxxxx___xxxx_xx(
        string prefix
      ) {
         _prefix =
           prefix;
         System.Text.StringBuilder builder =
           new System.Text.StringBuilder(SuffixSeed);
         int charIndex = 0;
         string chars = Decode(
           "\u0081\u008FõÿâêèÐØÀÈ53#-+",
           ""
         );
         // Runs five times (5425, 5096, 4767, 4438, 4109; 3780 fails the test). Each pass appends
         // the number and then the next decoded character, so only the first five characters are
         // used.
         for (int number = 5425; number > 4000; number -= 329) {
            builder.Append(number.ToString());
            builder.Append(chars[charIndex]);
            charIndex++;
         }
         _suffix = builder.ToString();
      }

      public bool _x_xx___xxxxx___x__xx_(
        DateTime date,
        int count,
        WelreLio.Core.Models.TransactionType
          kind,
        string code
      ) {
         // A code is accepted if it matches either the full date, count and type hash or a hash of
         // the date alone.
         if (_xx_xx__xxx_xx_x___xx_(
                date,
                count,
                kind
              ) ==
             code) {
            return true;
         }
         if (HashSalted(
                date.ToBinary().ToString()
              ) ==
             code) {
            return true;
         }
         return false;
      }

      public string _xx_xx__xxx_xx_x___xx_(
        DateTime date,
        int count,
        WelreLio.Core.Models.TransactionType
          kind
      ) {
         // The values are joined with no separator: a binary date of 123, a count of 4 and a type
         // of 2 give "12342".
         return HashSalted(
           string.Format(
             "{0}{1}{2}",
             date.ToBinary(),
             count,
             (int)kind
           )
         );
      }

      private string HashSalted(
        string value
      ) {
         return Sha256Hex(
           _prefix +
           value +
           _suffix
         );
      }

      private static string Sha256Hex(
        string text
      ) {
         var sha = new System.Security.Cryptography.SHA256Managed();
         System.Text.StringBuilder builder = new StringBuilder();
         // Each digest byte is appended in order, formatted with a decoded format string.
         foreach (var value in sha.ComputeHash(
                    Encoding.UTF8.GetBytes(text),
                    0,
                    Encoding.UTF8.GetByteCount(text)
                  )) {
            builder.Append(
              value.ToString(
                Decode(
                  "6g",
                  "r] ^â\u0092LÍ"
                )
              )
            );
         }
         return builder.ToString();
      }

      private static string Decode(
        string encoded,
        string key
      ) {

         // The seed is the sum of the key's first four characters, cut to a char. Each character
         // is XORed with (seed + 7·index) mod 255, so a sum of 300 XORs the first two characters
         // with 45 and 52.
         var seed =
            (char)(
               key[0] +
               key[1] +
               key[2] +
               key[3]
             );

         var chars =
            encoded.ToCharArray();

         for (var index =
                  0;
              index <
              chars.Length;
              index++) {
            chars[index] = (char)(
              chars[index] ^
              ((seed + index * 7) % 255)
              );
         }
         return new string(chars);
      }
   }
}
