/*
 * Holds a serializable snapshot of a client environment for a diagnostic report, with each
 * property exported under its own name. The parameterless constructor leaves every field at its
 * default. The constructor that takes an environment sets a fresh identifier, the current schema
 * version, a UTC timestamp and the client's version text, and leaves the remaining fields for
 * callers to set. DecodedMarker is computed once, when the type is initialized.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

namespace WelreLio._____x__x__x__xxx_______.__xxxxx_xxx_x___x__x
{
   public sealed class DiagnosticReport
   {
      /// <summary>
      /// Sums the key's first four characters into a seed, wrapping into a char, and then XORs each
      /// text character with (seed + 7 * index) % 255. Position 0 uses seed % 255 and position 1
      /// uses (seed + 7) % 255. The key needs at least four characters.
      /// </summary>
      private static string Decode(string text, string key)
      {
         // Calculate an initial seed based on characters in the second key
         char seed = (char)(key[0] + key[1] + key[2] + key[3]);
         char[] result = text.ToCharArray();

         for (int i = 0; i < result.Length; i++)
         {
            // XOR each character with the seed and a varying factor of i
            result[i] = (char)(result[i] ^ (seed + (i * 7)) % 255);
         }

         return new string(result);
      }
      public const int CurrentSchemaVersion = 1;

      [DataMember(Name = "Id")]
      public Guid Id { get; set; }

      [DataMember(Name = "UserComment")]
      public string UserComment { get; set; }

      [DataMember(Name = "OperatingSystemDescription")]
      public string OperatingSystemDescription { get; set; }

      [DataMember(Name = "OperatingSystemType")]
      public WelreLio.Logic.OperatingSystemType OperatingSystemType { get; set; }

      [DataMember(Name = "ActiveUserId")]
      public Guid ActiveUserId { get; set; }

      [DataMember(Name = "ReportDateTime")]
      public DateTime ReportDateTime { get; set; }

      [DataMember(Name = "ReportSchemaVersion")]
      public int ReportSchemaVersion { get; set; }

      [DataMember(Name = "ClientVersion")]
      public string ClientVersion { get; set; }

      public DiagnosticReport()
      {
      }

      public DiagnosticReport(WelreLio.Logic.ClientEnvironment application)
      {
         Id = Guid.NewGuid();
         // Stamps the report with CurrentSchemaVersion, which is 1 here.
         ReportSchemaVersion = CurrentSchemaVersion;
         ReportDateTime = DateTime.UtcNow;
         // application is dereferenced here, so it must not be null.
         ClientVersion = application.ClientVersion.ToString();
      }
      public static readonly string DecodedMarker = Decode("o[X')!&(\n\t#\u001D\u000FéÿàµÈÚßÙ", "\u008E¬Â-§");
   }
}
