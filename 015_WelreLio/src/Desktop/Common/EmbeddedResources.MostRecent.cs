/*
 * Gives access to text and binary resources embedded in this assembly and resolves URIs into
 * readable streams. Every resource name, prefix, host and log text is produced at run time by
 * Decode. GetCombinedText and ReadResourceText read embedded text under a fixed prefix, and
 * ExtractAll copies all resources under another prefix into a directory. TryOpenUri guards
 * TryOpenUriCore, which picks the source from the URI host: an embedded resource, a local file, or
 * a ResourceRegistry entry. One shared static logger records lookups that fail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using WelreLio.Content;
using WelreLio.Diagnostics.Logging;
using Xwt;

namespace WelreLio.Desktop.Common
{
    public static class EmbeddedResources
    {

        /// <summary>
        /// Joins the text of one fixed resource with the text of a resource whose name is built
        /// from name between a decoded prefix and suffix; a missing resource adds an empty string.
        /// </summary>
        public static string GetCombinedText(string name)
        {
            string sMethodName = ReadResourceText(Decode("vzQL\u001ETM6", ""))
                + ReadResourceText(Decode("", "\u0012Çrê0") + name + Decode("í©¢«", "t³¥õËÍ¹ú¤'Kê"));

            return sMethodName;
        }

        public static void ExtractAll(string targetDirectory)
        {
            var sPrefix = Decode("ÙüþàÛÑÞÐë\u0088¶©\u008A\u009C\u0080\u0086ÓKcg\u007FRmK_I+9\0<\u0013\u0008\u001B\u0007\u001Fæù¿ñòÇÊÑÈì", "");

            foreach (string? resourceName in typeof(EmbeddedResources).Assembly.GetManifestResourceNames())
            {
                // Only resources under the prefix are copied, and the rest of the name becomes the
                // file name: prefix + "x.dat" is written to targetDirectory/x.dat.
                if (resourceName.StartsWith(sPrefix))
                {
                    string fileName = resourceName.Substring(sPrefix.Length);

                    using (Stream? stream = typeof(EmbeddedResources).Assembly.GetManifestResourceStream(resourceName))
                    using (FileStream outputFile = new FileStream(Path.Combine(targetDirectory, fileName), FileMode.Create))
                    {
                        stream.CopyTo(outputFile);
                    }
                }
            }
        }

        private static string ReadResourceText(string resourceName)
        {
            // The full manifest name is a decoded prefix followed by resourceName.
            string sFilePath = Decode("Ðã÷ÛÒÆÇÛ\u0092\u0087¯¢³«\u0089\u009DÚµl~tkZBD@T0\u001B5$1\u0010\u001E\u0010\u001Fò¦", "\u009A¿^Ë8") + resourceName;

            using (Stream? pStream = typeof(EmbeddedResources).Assembly.GetManifestResourceStream(sFilePath))
            {
                // A missing resource is logged and turned into an empty string, so callers get ""
                // instead of an exception.
                if (pStream is null)
                {
                    Log.Error(
                        LogText.Format(
                        Decode("²\u009Ajft|?RB\u0014W-(4w,\0\u001F\u001C\u000Fóëê¶", "ÀU\u008ATiUH\u0098¾") + sFilePath),
                        45);

                    return string.Empty;
                }

                using (StreamReader pReader = new StreamReader(pStream))
                {
                    return pReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Any exception thrown during the lookup is logged and turned into a false result with
        /// both outputs null.
        /// </summary>
        public static bool TryOpenUri(Uri uri, out Stream? stream, out string? mimeType)
        {
            try
            {
                bool bResult = TryOpenUriCore(uri, out stream, out mimeType);
                // A failed lookup is logged as a warning for every URI except one, which is
                // compared by its string form.
                if (bResult == false
                    && uri.ToString() != Decode("lbg\u007FSFNZ\u0007kd\"=\u0006H\u0019\u0010\u001E¬æþûþÊÈ\u009B×\u00ADª±»»Ë\u009C\u0081\u0095rlbcw@_", "?èÞý\u0003£\u000Bµh±\u0011\u0088·*"))
                {
                    Log.Warning(
                        LogText.Format(
                        Decode("aFE[Ze\"<.A\u000E\u0006\u0018\u0019¤âüíÅÕÀÔÐã½´ºÿ\u0094\u0088\u0087\u0094vxr}?UYF^#$p11\u0017L\u0006\u0008è¨", "")
                        + $"{uri}"), 63);
                }

                return bResult;
            }
            catch (Exception e)
            {
                Log.Warning(
                    LogText.Format(
                    Decode("ÒæÆÉÃÎ¨§¡ö©\u0096\u0092\u009B\u0097f({y=CNF\u00197\",u.\u0006\u0019\u001E\r\råè´èÖÛÕÖÓå\u0097", "ßYý`Û\u0091I÷\u0096ö")
                    + $"{uri}"
                    + Decode("µÕÖ", "\u0095©`Ií\n\u009C")
                    + $"{e}"),
                    70);
                // Out parameters must be assigned on this path too, and they are set to null to
                // match the false result.
                stream = null;
                mimeType = null;
                return false;
            }
        }

        private static bool TryOpenUriCore(Uri uri, out Stream stream, out string mimeType)
        {
            // Both outputs start as null, so every false return leaves them null.
            stream = null;
            mimeType = null;

            if (uri.Scheme != Decode("çûèÆØßÙÓ", ""))
            {
                return false;
            }

            string sPrefix = Decode(".éíÍäüÍÅ\u009Cý¥´¥¡³\u0093", "Sá\u0081Ã³c\u0091iÔ\u009Fä»©");

            string sSuffix;
            if (uri.Host == Decode("È£¡·´\u008F\u008C", "\u0005Ók{Ö"))
            {
                sPrefix += Decode("9I@@PU,-\u001D3.\u000B\u001E\0\u001Aåô", "");
            }
            else if (uri.Host == Decode("7*3", ")>êô\u0095b\r}\u0095\u0080ðp½"))
            {
                sPrefix += Decode("", "");
            }
            else if (uri.Host == Decode("IAAY0", "ÓcÐ\u001F\u0005ÙR"))
            {
                sPrefix += Decode("\u0005|V4\"=\u00108\n\u001E\u001E\n-ãþûîÐÊÕÄ", "<\u0081±»¢\"ã\u001F<k\u001CÜM");
            }
            else if (uri.Host == Decode("\u009Bl`v", ""))
            {
                // The path without its leading slash is URL-decoded, so "/my%20file.txt" becomes
                // "my file.txt".
                string sLocalFile = uri.AbsolutePath.Substring(1);
                sLocalFile = WebUtility.UrlDecode(sLocalFile);

                if (System.IO.File.Exists(sLocalFile))
                {
                    mimeType = MimeTypes.GetMimeType(sLocalFile);
                    // The caller owns this FileStream and must dispose it.
                    stream = new FileStream(sLocalFile, FileMode.Open, FileAccess.Read);
                    return true;
                }

                return false;
            }
            else if (uri.Host == Decode("GS_YR/.", "k\u001FÅÒËO/"))
            {
                // The id is the first path segment: for "/42/name" the second slash is at index 3,
                // so Substring(1, 2) gives "42". A path without a second slash, or a segment that
                // is not a number, throws, and TryOpenUri turns that into false.
                int iSlashIdx = uri.AbsolutePath.IndexOf('/', 1);
                int iResId = int.Parse(uri.AbsolutePath.Substring(1, iSlashIdx - 1));
                stream = ResourceRegistry.OpenStream(iResId);
                mimeType = ResourceRegistry.GetMimeType(iResId);
                return true;
            }
            else
            {
                return false;
            }

            // Slashes become dots to follow manifest naming: "/img/a.png" is appended as
            // ".img.a.png".
            sSuffix = sPrefix + uri.AbsolutePath.Replace('/', '.');

            stream = typeof(EmbeddedResources).Assembly.GetManifestResourceStream(sSuffix);
            if (stream != null)
            {
                mimeType = MimeTypes.GetMimeType(sSuffix);
                return true;
            }

            return false;
        }

        /// <summary>
        /// XORs each character with a mask of (seed + 7i) mod 255, where seed is the sum of the
        /// first four key characters; a seed of 10 gives masks 10, 17 and 24 for the first three
        /// characters. Applying it twice gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private static readonly ILogger Log =
            LogManager.GetLogger(Decode("", ""));
    }
}
