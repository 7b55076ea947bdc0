/*
 * Maps URIs of one scheme to streams and MIME types, and builds HTML text from embedded resources.
 * TryGetResource wraps TryGetResourceCore, which picks a resource-name prefix from the URI host,
 * or serves a local file or an id-based stream for two other hosts. LoadResource and
 * ExtractResources read the assembly's manifest resources by prefixed name, and every literal
 * name, scheme, host and log text is stored encoded and passed through Decrypt at run time. All
 * members are static and hold no state beyond the logger.
 */
using System;
using System.IO;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public static class WebResources
    {
        /// <summary>
        /// Created once at type initialization; every log call below goes through it.
        /// </summary>
        private static readonly _____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Logger = _____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(Decrypt("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\tkX^&.5=;1\u0008\u0016)çúÿâìÆÉûß\u00AD¸ª¤", "Î\u0099Ê\u0083\u00AD/DÌ"));

        /// <summary>
        /// Returns a valid active HTML document
        /// </summary>
        public static string GetHtmlDocument(string page)
        {
            // The page text sits in the middle of the second resource name, so the result is a
            // fixed first resource followed by a page-specific one; an unknown page adds only a
            // logged error, since LoadResource then returns an empty string.
            return
                LoadResource(Decrypt("\uE008\uE018\uE009\uE005\uE009\uE013\uE005\uE00B\uE009\uE00E\uE005\uE00A\uE01E\uE006\uE019\uE01B\uE01E\uE019\uE00B\uE002\uE008\uE001\uE00E\uE006\uE009\uE010\uE014\uE016a\uE00C\uE013\uE008", "Ð¸[å£"))
                +
                LoadResource(Decrypt("d\uE00A\uE017\uE016c\uE001\uE00E\uE006\uE008\uE009\uE010\uE014\uE016a\uE00D\uE01C\uE008\uE018\uE009\uE005\uE009\uE013\uE005\uE00B\uE018\uE012\uE013\uE008\uE004\uE016\uE019\uE01F\uE013\uE008\uE010\uE01C\uE00D\uE00C\uE01F-1%\uE00B\uE018\uE00D\uE015\uE008\uE008\uE00B\uE009\uE00E\uE005\uE00A\uE01E\uE005\uE016\uE013u~YsMhwx(\uE00B\uE016\uE00E\uE003\uE008\uE008\uE018\uE009\uE005\uE009\uE013\uE005\uE00B\uE009\uE00E\uE005\uE00A\uE01E\uE005\uE016\uE013uIsMNwxt\uE00D\uE01C\uE00D\uE00A\uE006\uE019\uE012;\uE016\uE01Co@iBib.~-\uE018\uE01F\uE019\uE015\uE01Eio4s43\uE006\uE01D\uE01A\uE010\uE012\uE00F\uE010\uE01E\uE00C\uE01F\uE00A\uE004\uE003\uE00A\uE004\uE00E\uE004\uE016\uE01C\uE004\uE008y\uE002\uE019\uE00E\uE017\uE005\uE000\uE003\uE01E\uE019/\uE016\uE01D\uE010\uE012\uE00D\uE01F\uE01B\uE00A\uE00E\uE01A\uE010.._\uE01E\uE00E\uE010\uE01B\uE00E\uE00B\uE009.\uE003\uE01E\uE010\uE01B\uE00D\uE00E\uE01A\uE01FA/\uE018\uE014\uE010\uE01A\uE013f\uE017\uE01F\uE01F\uE018\uE01F\uE019\uE019\uE008-\uE01E\uE019\uE019\uE001\uE01E\uE009\uE016\uE003\uE016a\uE017\uE003\uE005\uE009\uE011\uE008_\uE008\uE012\uE004\uE00B\uE000\uE01B\uE016\uE01D\uE010\uE012\uE00D\uE01F\uE01B\uE00A\uE00A\uE013\uE01F\uE01E\uE004\uE011\uE008\"\uE005\uE004\uE000\uE016\uE012\uE01F\uE01F\uE016\uE01F\uE017\uE010u\uE011\uE01C\uE014\uE017\uE00D\uE009\uE005\uE009\uE00A\uE016\uE008&\uE010\uE00E\uE01E\uE002\uE015\uE017\uE00A\uE005\uE01C&\uE016\uE019\uE01E\uE01B\uE00A\uE011\uE01C\uE014\uE017\uE00D\uE009\uE005\uE009\uE00A\uE016\uE004\uE012\uE01C\uE016\uE010\uE01A\uE005\uE016ZwEIoFFI\uE010\uE003\uE00C\uE000\uE010\uE00E\uE015\uE008\"\uE01A\uE00B\uE00B\uE011\uE015\uE009\uE005\uE016\uE011\uE008_\uE008\uE012\uE004\uE00B\uE000\uE01B\uE016\uE01D\uE010\uE012\uE00D\uE01F\uE01B\uE00A\uE000\uE00D\uE010\uE019\uE004\uE011\uE008%\uE005\uE004\uE010\uE004\uE010\uE012\uE01F\uE01F\uE019\uE01D\uE01F\uE004\uE011\uE008\"\uE005\uE004\uE000\uE016\uE012\uE01F\uE01F\uE016\uE01F\uE017\uE010u\uE00F\uE01C\uE01A\uE008\uE012\uE004\uE00B\uE000\uE01B\uE016\uE01D\uE010\uE012\uE00D\uE01F\uE01B\uE00A\uE014\uE013\uE01F\uE01E\uE004\uE011\uE008\"\uE005\uE004\uE000\uE016\uE012\uE01F\uE01F\uE016\uE01F\uE017\uE010u\uE00F\uE01C\uE01A\uE008\uE012\uE004\uE00B\uE000\uE01B\uE016\uE01D\uE010\uE012\uE00D\uE01F\uE01B\uE00A\uE017\uE003\uE00C\uE008\uE016\uE019\uE019\uE001\uE01E\uE009\uE016\uE003\uE016_\uE012\uE017\uE013\uE016\uE014\uE016\uE003\uE01E\uE015\uE011\uE016_\uE015\uE006\uE00D\uE019\uE000\uE003\uE01E\uE010\uE01B\uE019]ixNS7y\uE008\uE018\uE004\uE010\uE015\uE017\uE008\uE01F\uE01D\uE008\uE01A\uE01E\uE005\uE012\uE005\uE01E\uE009\uE000\uE01E\uE01A_\uE00A\uE01A\uE010\uE00B\uE000\uE00E\uE004\uE013\uE008])\uE008sku{\uE009\uE01E\uE00C\uE016G\uE017\uE009\uE013\uE01B\uE013\uE015\uE016\uE01F]*.ti~\uE008!\uE01A\uE010\uE00B\uE000\uE00E\uE004\uE013\uE008_\uE008%\uE01B\uE01E\uE00B\uE009\uE016_\uE008uKPxiJ{{vM}}z", "¡\u008A¯c¼\u008FîÐ3") + page + Decrypt("Y\u001Döÿ", "é(\u001DHx4Þ"));
        }

        /// <summary>
        /// XOR with a position-based mask, so applying it again with the same key restores the
        /// input.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            // The sum of the first four key characters, kept to 16 bits by the char cast; the rest
            // of the key is ignored.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each mask is (seed + 7i) mod 255, in 0 to 254; for a
                // seed of 300, index 1 gets 307 mod 255 = 52.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public static void ExtractResources(string targetFolder)
        {
            string prefix = Decrypt("âÕ¡\u0089\u00A0¸\u0089\u0089À±\u0099w`fvP\t`ZH&9\u0014<6\u0012\u0002\u0006)çúÿâìÆÉÀ\u0094¨¥®±¸\u0097Å", "");
            foreach (string resourceName in typeof(WebResources).Assembly.GetManifestResourceNames())
            {
                if (resourceName.StartsWith(prefix))
                {
                    // Any dots left after the prefix stay in the file name, so every file lands
                    // flat in targetFolder.
                    string fileName = resourceName.Substring(prefix.Length);
                    // FileMode.Create replaces an existing file of the same name; the using blocks
                    // close both streams even if copying throws.
                    using (Stream source = typeof(WebResources).Assembly.GetManifestResourceStream(resourceName))
                    using (FileStream target = new FileStream(Path.Combine(targetFolder, fileName), FileMode.Create))
                    {
                        source.CopyTo(target);
                    }
                }
            }
        }
        
        /// <summary>
        /// Reads a named embedded resource as text, returning an empty string instead of throwing
        /// when it is absent.
        /// </summary>
        private static string LoadResource(string name)
        {
            // The caller's name is appended to a fixed encoded prefix, so callers pass only the
            // tail of the manifest name.
            string resourceName = Decrypt("õÀÊôÏ¥¢¼÷¤\u0082\u009D\u009E\u0088k{<WOSKFy'#%7-4\u0008\u0007\u0014÷ûóòí\u008B", ">jp\u0088F(µ\u0006") + name;

            using (Stream stream = typeof(WebResources).Assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    // The full manifest name is logged so a misspelled tail can be traced.
                    Logger.__x__x__xx__x_xx_x_xx_x_(_____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decrypt("gdhbWz\\UKK;A@=DFE\"%\"\u008F\u0098\u0091jY_OBB8 `k%&\uE001\uE019a\\\\jpx+*~(*0i\\RJO\\\uE00Be\uE014\uE01A#,-/+\u000F$171263\uE001\uE008\uE012\uE009 !+&\u0095\u009D\u0090SCBH;>07.5<AB\\X^@<*jwe#*24%-$\u0019\u001E\u0015 \"\u0019\u0018\u001E]KLp^P^\uE008\uE016\uE009\uE014!%=$\uE019\u0005E\uE013v2&7\"\uE003>37-\uE01F\uE00D\"c\uE013XX95\uE012 #/6\uE019\u001D%?89*\uE003\uE01A/(\uE010\u0016.:$\uE002<;?x7\uE014V?<5- 2+$;+a\uE015xc\uE01A%,,#.%\uE000C0&2#3!lf\uE014SAU\u009A\u008D\u0080jXZp\\Zl\u0091\u008C\u0085b\\u008HI7\uE01Ft8AV\u0093\u0086{}\u007Fy\\\uE019a\\\\jpx+*~(*0iKKuxdxiV\uE016/{NN~\u0085ggqJ1ia/^\\^\uE018^-,3;)a\u0085XXj%%m|in&ILKuxdxiV\uE002/{NN~\u0085ggqJ1ia6/^MNS\uE019a\\\\jpx+*~(*0iKKuxdxiV\uE016/{NN~\u0085ggqJ1ia5/^IJO\uE019a\\\\jpx+*~(*0iKKuxdxiV\uE016/{NN~\u0085ggqJ1ia3/^\uE00B\uE01B\uE01C\uE019a\\\\jpx+*~(*0iKKuxdxiV\uE016/{NN~\u0085ggqJ1ia3/^WXS\uE019a\\\\jpx+*~(*0iKKuxdxiV\uE016/{NN~\u0085ggqJ1ia0/^01-j~v\u0094:i<2c", "¨tN\u0007_Îoît\u0012·") + resourceName, Array.Empty<object>()));
                    return "";
                }

                using (StreamReader reader = new StreamReader(stream))
                {
                    // StreamReader uses UTF-8 unless a byte-order mark says otherwise, and the
                    // whole resource is read into memory.
                    return reader.ReadToEnd();
                }
            }
        }


        /// <summary>
        /// No exception escapes: a failure in the core lookup is logged with the URI and the
        /// exception, and both out values become null.
        /// </summary>
        public static bool TryGetResource(Uri uri, out Stream stream, out string mimeType)
        {
            try
            {
                bool result = TryGetResourceCore(uri, out stream, out mimeType);
                // A miss is logged unless the URI string equals one fixed encoded value, which
                // fails quietly.
                if (!result && uri.ToString() != Decrypt("\uE000\uE009\uE019a", "\u00ADÝ:\u0097î\u0004"))
                    Logger.__xx_xx_xx_x__xxxx__x(_____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decrypt("MziON\u0011VP2m22\u000C\rP\u001E\u0010ñéáôÀÄ\u008FÁØ¦ë\u00A0¼\u0093\u0088\u009B\u0087\u009Fa+amRBOX\u001C%%#x*\u0014\u0004T", "ÎAM°ºµ") + $"{uri}", Array.Empty<object>()));
                return result;
            }
            catch (Exception e)
            {
                Logger.__xx_xx_xx_x__xxxx__x(_____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decrypt("rF&)#.\u0008\u0007\u0001V\töòû÷Ç\u0087ÚÚ\u009C¤¯¥ø¨\u0083\u008FÔ\u0089fy~mmEH\u0014H6;563E7", "") + $"{uri}" + Decrypt("\u008BçÄ", "") + $"{e}", Array.Empty<object>()));
                stream = null;
                mimeType = null;
                return false;
            }
        }

        /// <summary>
        /// Both outs start null, so a false return leaves them null. After the scheme check the
        /// host decides: three hosts extend the embedded-resource prefix and fall through to the
        /// lookup at the end, one opens a local file, one fetches by numeric id, and any other host
        /// fails.
        /// </summary>
        private static bool TryGetResourceCore(Uri uri, out Stream stream, out string mimeType)
        {
            stream = null;
            mimeType = null;
            // ReSharper disable once PossibleNullReferenceException
            if (uri.Scheme != Decrypt("oc`~PGQ[", "\u0004}£à"))
                return false;

            string prefix = Decrypt(";\u001E\u0018ÆùóðÎ\u0089êÐÏ¨¾¾¨", "");

            if (uri.Host == Decrypt("", ""))
            {
                prefix += Decrypt("N\uE01E\uE00F\uE010\uE006\uE004\uE003\uE01E\uE01B\uE006l\uE018\uE013.\uE01E\uE01B\uE006\uE010\uE015\uE005\uE000\uE00E\uE01B\uE00A\uE019/", "ÙN\u0011\u009B");
            }
            else if (uri.Host == Decrypt("\u0005\u0018å", "NIöæ×YÃ!P#Â"))
            {
                prefix += Decrypt("X\uE000\uE016\uE005\uE001\uE010\uE012\uE016\uE003\uE017\uE01F\uE01A\uE014\uE000\uE009\uE011", "ÅPä°");
            }
            else if (uri.Host == Decrypt("?7+\u0003\u001E", "@Ù)\u000E\u000F\\ð¶"))
            {
                prefix += Decrypt("µìÆÄÒÍ\u0080¨º®\u008E\u009A½\u0093\u008EjyayD[", "\u0095ÃGúv(\u0007\nÉ\"");
            }
                
            else if (uri.Host == Decrypt("i\u007FqA", "\u0002Í%\u001Aï1\u0088¼Øìrto"))
            {
                // The leading slash is dropped and the rest URL-decoded, so /C:/a%20b.txt becomes
                // C:/a b.txt; a plus sign also decodes to a space.
                var path = uri.AbsolutePath.Substring(1);
                path = System.Net.WebUtility.UrlDecode(path);
                if (File.Exists(path))
                {
                    mimeType = _____x__x__x__xxx_______.___xxxx____x__x__x_xxxx.__xxxxx_x_x____xx__xxx_(path);
                    stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                    return true;
                }
                return false;
            }
            else if (uri.Host == Decrypt("2$\n\n\u001F\u0010ã", "Êúo!"))
            {
                // The id is the first path segment: for /42/x, idx is 3 and Substring(1, 2) gives
                // 42; a path with no second slash or a non-numeric segment throws, which
                // TryGetResource catches.
                var idx = uri.AbsolutePath.IndexOf('/', 1);
                var incidentId = int.Parse(uri.AbsolutePath.Substring(1, idx - 1));
                stream = ____xx__x__xxx__x_x_xxx.__xxxx_______x_xx_x__x__(incidentId);
                mimeType = ____xx__x__xxx__x_x_xxx.__x__x___xxxxxxx__x__x(incidentId);
                return true;
            }
            else
            {
                return false;
            }

            // Slashes become dots, as in manifest resource names: /css/site.css becomes prefix +
            // .css.site.css, the leading slash turning into the dot after the prefix.
            var name = prefix + uri.AbsolutePath.Replace('/', '.');
            // A null stream means no such resource and yields false; the MIME type is taken from
            // the full resource name.
            stream = typeof(WebResources).Assembly.GetManifestResourceStream(name);
            if (stream != null)
            {
                mimeType = _____x__x__x__xxx_______.___xxxx____x__x__x_xxxx.__xxxxx_x_x____xx__xxx_(name);
                return true;
            }

            return false;
        }

    }
}
