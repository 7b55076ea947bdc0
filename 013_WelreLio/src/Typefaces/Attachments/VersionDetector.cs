/*
 * Gathers machine and Windows details from the 64-bit local-machine registry and packs them, with
 * the entry assembly's version, into an activation request for the Windows release build.
 * BuildActivationRequest reads a machine identifier, then calls GetOsName and GetOsVersion, which
 * read values under one key path held in a static field. Every registry name is built at run time
 * by Decode.
 */
using System;
using System.Reflection;
using Microsoft.Win32;
using WelreLio.Activation;

namespace WelreLio.Typefaces.Attachments
{
  internal static class VersionDetector
  {
      /// <summary>
      /// Decoded once when the type is initialized and shared by every OS lookup below.
      /// </summary>
      private static readonly string CurrentVersionKeyPath = Decode("", "\u008EI¤ß");

      public static ActivationService BuildActivationRequest()
      {
          string machineId = RegistryHelper.GetValue<string>(RegistryHive.LocalMachine, RegistryView.Registry64, Decode("ÒÇÉÂÊåù÷å\u008D®\u00AD§³\u0090\u0085\u0097\u008C\\D|llWEVJ^6%-", "\\G$¹ç»"), Decode("", ""));
          string osName = GetOsName();
          Version osVersion = GetOsVersion();
          return ActivationService.Create(machineId, Assembly.GetEntryAssembly().GetName().Version, ReleaseChannel.Platform.Windows, ReleaseChannel.Build.Release, osVersion, osName, false);
      }

      private static Version GetOsVersion()
      {
          int build;
          if (!int.TryParse(RegistryHelper.ReadValue<string>(RegistryHive.LocalMachine, CurrentVersionKeyPath, Decode("lCO6.<-\"\u0012\u0007\u0019\u0018ÍÿüúúÔ", "ùõ\u009E\u00A0\t§Uép")), out build))
          {
              return new Version(0, 0, 0, 0);
          }

          int major, minor;
          if (RegistryHelper.TryGetValue<int>(RegistryHive.LocalMachine, CurrentVersionKeyPath, Decode("", "\u0085o¤Dñ"), out major))
          {
              if (RegistryHelper.TryGetValue<int>(RegistryHive.LocalMachine, CurrentVersionKeyPath, Decode("»uu|prWgXVP4\u001B1)\u0011\0\u001F\u00190ðáñÿÓ", ""), out minor))
              {
                  return new Version(major, minor, build);
              }
              return new Version(0, 0, 0, 0);
          }

          // Fallback: a dotted string such as "6.3" with build 9600 gives 6.3.9600; any other
          // count of parts gives 0.0.0.0.
          string[] parts = RegistryHelper.ReadValue<string>(RegistryHive.LocalMachine, CurrentVersionKeyPath, Decode("|3?&>\u000C\u001D&\u0012\u000Cöåüô", "8:öÕ")).Split('.', StringSplitOptions.None);
          int majorPart, minorPart;
          if (parts.Length == 2 && int.TryParse(parts[0], out majorPart) && int.TryParse(parts[1], out minorPart))
          {
              return new Version(majorPart, minorPart, build);
          }
          return new Version(0, 0, 0, 0);
      }

      private static string GetOsName()
      {
          string name = RegistryHelper.GetValue<string>(RegistryHive.LocalMachine, CurrentVersionKeyPath, Decode("", ""));
          string displayVersion;
          if (RegistryHelper.TryGetValue<string>(RegistryHive.LocalMachine, CurrentVersionKeyPath, Decode("", "Sä¯\\Ñ\u001F"), out displayVersion))
          {
              // The separator and display version are appended only when that value exists.
              name = name + Decode("S", "¶Q\u0083ç5_\u0082¥¦ØSÕÕ") + displayVersion;
          }
          return name;
      }

      private static string Decode(string text, string key)
      {
          // Sum of the first four key characters, truncated to a 16-bit char; later key characters
          // are ignored.
          char seed = (char)(key[0] + key[1] + key[2] + key[3]);
          char[] chars = text.ToCharArray();
          for (int i = 0; i < chars.Length; i++)
          {
              // Each char is XORed with (seed + 7i) mod 255, so the mask changes by position; with
              // seed 300 and i = 2 it is 314 % 255 = 59. Decoding twice with one key restores the
              // input.
              chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
          }
          return new string(chars);
      }
  }
}
