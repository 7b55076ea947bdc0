/*
 * Holds two names, the root folder name and a marker file name, produced at type initialization by
 * the same per-character XOR routine that DataExchangeConstants uses.
 */
namespace WelreLio.Synchronization.DataExchange
{
   public static class DataExchangeNames
   {
      public static readonly string RootFolderName = DecodeString("", "õ¨\u0011Áv|«lñ");

      public static readonly string MarkerFileName = DecodeString("¸\u0095ph|a[VCUu^6\u0001=5\t\u001A^\u0003\u0006ñ", "_û¶ßíÂ(");

      private static string DecodeString(string encoded, string key)
      {
         char e = (char)(key[0] + key[1] + key[2] + key[3]);
         char[] s = encoded.ToCharArray();
         for (int t = 0; t < s.Length; t++)
         {
            s[t] = (char)(s[t] ^ (e + t * 7) % 255);
         }

         return new string(s);
      }
   }
}
