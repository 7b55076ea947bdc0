/*
 * Pulls web content into the blob store for the attachment tasks handled in OnAttachmentTask.
 * FetchContent builds several candidate addresses from a URL. It first asks FindResourceUrl to
 * read a page, cut out a marked text section with ExtractText and pick a resource address from it.
 * It then hands each candidate to TryStoreWebSource, which downloads it and stores it, shrinking
 * images first. If nothing is stored, it retries once with the canonical form of the URL and
 * finally marks the source missing. ResolveMindUrl separately turns a mind URL into a thought or
 * link label, or into its last path segment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using WelreLio.Core;
using WelreLio.Core.Models;
using WelreLio.Core.Results;
using WelreLio.SkiaCommon;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    /// <summary>
    /// Handles queued attachment tasks: attaches web resources to thoughts and fetches their content.
    /// </summary>
    public partial class LocalHostInfo
    {
        /// <summary>
        /// Fetches the content of a URL and puts it into the blob store.
        /// </summary>
        /// <param name="url">
        /// The URL to fetch.
        /// </param>
        /// <param name="sourceUrl">
        /// The source URL the content is stored for.
        /// </param>
        public void FetchContent(string url, string sourceUrl = null)
        {
            // Called from OnAttachmentTask with sourceUrl left null, and only when neither local
            // file path exists for the URL.
            Log.Debug(LogFormatter.Format(Decode("KazwJDV\u0018Y)?t:B\u000F\u0011\u0001\u0017æãýºÇÇÝ\u0096Æô¶", ""), url), 253);

            // The canonical form decides two things: whether the canonical-only candidates below
            // are tried, and whether the method recurses.
            string canonicalUrl = UrlUtils.GetCanonicalUrl(url);

            // Blobs are always stored under sourceUrl, so a recursive call on the canonical URL
            // still files content under the URL the caller first asked for.
            if (sourceUrl == null)
            {
                sourceUrl = url;
            }

            // Each candidate below is tried only while this is still false, so the first success
            // wins and no later request is made.
            bool stored = false;

            // First candidate: a page built from a decoded prefix plus the URL, scanned for a
            // resource address rather than stored directly.
            string resourceUrl = this.FindResourceUrl(Decode("÷ÒÙÄ\u0081íæ", "C\u0015õQ» ") + url);

            // The second page lookup runs only when the URL is already canonical.
            if (resourceUrl == null && url == canonicalUrl)
            {
                resourceUrl = this.FindResourceUrl(Decode("", "") + url);
            }

            // A resource address that is found is downloaded directly; if that fails, the
            // wrapped-URL candidates below are still tried.
            if (resourceUrl != null)
            {
                stored = this.TryStoreWebSource(resourceUrl, sourceUrl);
            }

            if (!stored)
            {
                // The URL wrapped in a decoded prefix and suffix is fetched and stored as-is,
                // without any page scan.
                stored = this.TryStoreWebSource(Decode("", "¤\u0005\nÞ\u0015") + url + Decode("", "Ý\u0013qvuµ#"), sourceUrl);
            }

            if (!stored && url == canonicalUrl)
            {
                stored = this.TryStoreWebSource(Decode("", "") + url + Decode("", ""), sourceUrl);
            }

            // A stored result ends the call before any recursion, so the canonical URL is never
            // fetched once the original form succeeded.
            if (stored)
            {
                Log.Debug(LogFormatter.Format(Decode("", "»¯6:Ù\u001C´·S\u001E"), url), 284);
                return;
            }

            // Recursion happens at most once per distinct form: the nested call passes the
            // canonical URL, and it stops recursing once GetCanonicalUrl returns its input
            // unchanged.
            if (canonicalUrl != url)
            {
                this.FetchContent(canonicalUrl, url);
                return;
            }

            Log.Debug(LogFormatter.Format(Decode("íÙÓÐâ¸ó¼\u0088\u0086\u008BÖ\u009BdzzyNF\u000FPR6k)i\u001D", "õr\u0088¸V"), url), 291);
            // Only the innermost call of a recursion reaches this line, and it marks the original
            // URL, because sourceUrl was passed down unchanged.
            this.coreBlobStore.MarkMissing(sourceUrl);
        }

        /// <summary>
        /// Downloads a web source and puts it into the blob store, scaling images down.
        /// </summary>
        /// <param name="url">
        /// The url.
        /// </param>
        /// <param name="sourceUrl">
        /// The source URL the content is stored for.
        /// </param>
        /// <returns>
        /// True if non-empty content was stored.
        /// </returns>
        private bool TryStoreWebSource(string url, string sourceUrl)
        {
            // The request uses a 2000 ms timeout, the same as the other web calls here; a null
            // response counts as failure.
            HttpWebResponse response = WebHelper.GetResponse(url, 2000);
            if (response != null)
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Responses whose content type starts with the first decoded prefix are
                    // rejected outright; the comparison ignores case.
                    if (response.ContentType.StartsWith(Decode("4\"6!", "õÄ\u00A0äÔ\u0089'GØ"), System.StringComparison.InvariantCultureIgnoreCase) == false)
                    {
                        BlobResult blobResult = null;

                        // Content types matching the second prefix go through Skia: they are
                        // decoded, scaled to fit 128 by 128 and re-encoded as PNG at quality 100.
                        if (response.ContentType.StartsWith(Decode("", "R±OùÉéPò"), System.StringComparison.OrdinalIgnoreCase))
                        {
                            SkiaSharp.SKBitmap image = BitmapHelper.LoadScaled(
                                response.GetResponseStream(),
                                128,
                                128,
                                out Exception exception);

                            // The bitmap is disposed in finally, so it is released even if
                            // encoding or storing throws.
                            try
                            {
                                using (var outputStream = new MemoryStream())
                                {
                                    // A null bitmap from LoadScaled or a failed encode leaves
                                    // blobResult null, and the method then returns false.
                                    if (image != null
                                        && image.Encode(
                                            outputStream,
                                            SkiaSharp.SKEncodedImageFormat.Png,
                                            100))
                                    {
                                        // The stream is rewound after encoding, so Store reads the
                                        // PNG bytes from the start.
                                        outputStream.Position = 0;

                                        blobResult = this.coreBlobStore.Store(outputStream, sourceUrl);
                                    }
                                }
                            }
                            finally
                            {
                                if (image != null)
                                {
                                    image.Dispose();
                                }
                            }
                        }
                        else
                        {
                            // Any other content type is streamed into the store as received.
                            blobResult = this.coreBlobStore.Store(response.GetResponseStream(), sourceUrl);
                        }

                        // A successful store still counts as failure when it wrote zero bytes, so
                        // an empty body lets FetchContent go on to its next candidate.
                        if (blobResult != null)
                        {
                            if (blobResult.IsSuccess())
                            {
                                if (blobResult.Length > 0)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Extracts the marked text section from a document.
        /// </summary>
        /// <param name="content">
        /// The document content.
        /// </param>
        /// <returns>
        /// The extracted text, or null.
        /// </returns>
        private string ExtractText(string content)
        {
            // The content is split on the characters of a decoded separator string, one piece per
            // line.
            string[] lines = content.Split(Decode("@", "%Ë¡·3").ToCharArray());
            string text = null;
            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                string line = lines[lineIndex];
                // Only the first line containing the section marker is processed; the loop always
                // ends there, either by a return or by the break below.
                if (line.ToLower().IndexOf(SectionMarker) != -1)
                {
                    // Without the value marker, the text after a separator character is taken. If
                    // the separator comes before the marker, or is absent (-1), the method returns
                    // null.
                    if (line.ToLower().IndexOf(ValueMarker) == -1)
                    {
                        int sectionIndex = line.ToLower().IndexOf(SectionMarker);
                        int separatorIndex = line.ToLower().IndexOf(Decode("K", "\u0092TR<§Ã0"));
                        if (separatorIndex < sectionIndex)
                        {
                            return null;
                        }

                        text = line.Substring(separatorIndex + 1);
                    }
                    else
                    {
                        // With the value marker, the text after the marker is taken and trimmed.
                        int valueIndex = line.IndexOf(ValueMarker);
                        text = line.Substring(valueIndex + ValueMarker.Length);
                        text = text.Trim();
                    }

                    // If the end marker occurs on the same line, the text is cut there and
                    // returned at once.
                    int endIndex = text.ToLower().IndexOf(EndMarker);
                    if (endIndex != -1)
                    {
                        text = text.Substring(0, endIndex);
                        text = text.Trim();
                        return text;
                    }

                    // Otherwise the following lines are appended, each trimmed and joined by a
                    // decoded separator, up to the first line that holds the end marker.
                    for (int nextIndex = lineIndex + 1; nextIndex < lines.Length; nextIndex++)
                    {
                        line = lines[nextIndex];
                        int lineEndIndex = line.ToLower().IndexOf(EndMarker);
                        if (lineEndIndex != -1)
                        {
                            line = line.Substring(0, lineEndIndex);
                            text = text + Decode("\u0017", "*\u0084¢åk\"}D") + line.Trim();
                            return text;
                        }

                        text = text + Decode("B", "") + line.Trim();
                    }

                    // If no end marker follows, the text gathered to the end of the content is
                    // returned.
                    break;
                }
            }

            // Null here means no line contained the section marker.
            return text;
        }

        /// <summary>
        /// Resolves a mind URL to the name of the resource of its thought or link.
        /// </summary>
        /// <param name="url">
        /// The URL.
        /// </param>
        /// <param name="brain">
        /// Welrelio the request is made from.
        /// </param>
        /// <returns>
        /// The resource name, or null if the URL is not a mind URL.
        /// </returns>
        public string ResolveMindUrl(string url, BrainInfo brain)
        {
            // Both IDs start empty and are filled by MindUrl.Parse through ref.
            Guid brainId = default(Guid);
            Guid thoughtId = default(Guid);

            // Besides this case, null is also returned when the URL has fewer than three segments.
            // OnAttachmentTask falls back to the final-URL lookup on null.
            if (!url.StartsWith(MindUrl.Prefix))
            {
                return null;
            }

            // The first 8 characters are skipped before the remaining text is split on '/'.
            string[] parts = url.Substring(8).Split('/');

            string resourceName = null;

            if (parts.Length >= 3)
            {
                // The last segment is the default name, kept when the URL does not parse as a
                // thought, when access is None, or when no thought or link matches.
                resourceName = parts[parts.Length - 1];

                if (MindUrl.Parse(url, ref brainId, ref thoughtId) == MindUrlKind.Thought)
                {
                    BrainProvider brainProvider = this.dependencyResolver.Resolve<BrainProvider>();
                    // The provider is built from the requesting brain's IDs, user and service URL.
                    // Here the key callback is GetBrainKey, not the task key that OnAttachmentTask
                    // supplies.
                    brainProvider.Initialize(new List<Guid>(brain.BrainIds), brain.UserId, ClientPlatform.Desktop, brain.ServiceUrl, this.GetBrainKey, this.FindConnection);

                    BrainInfo targetBrain = brainProvider.GetBrain(brainId);
                    if (targetBrain.Permission != AccessLevel.None)
                    {
                        // The parsed ID is tried first as a thought and then as a link, so a
                        // thought label takes precedence.
                        Thought thought = this.dataAccess.FindThought(targetBrain, thoughtId).Thought;
                        if (thought != null)
                        {
                            resourceName = thought.Label;
                        }
                        else
                        {
                            Link link = this.dataAccess.FindLink(targetBrain, thoughtId).Link;
                            if (link != null)
                            {
                                resourceName = link.Label;
                            }
                        }
                    }
                }
            }

            return resourceName;
        }

        /// <summary>
        /// Finds the URL of the resource referenced by a web page.
        /// </summary>
        /// <param name="url">
        /// The url.
        /// </param>
        /// <returns>
        /// The resource URL, or null.
        /// </returns>
        private string FindResourceUrl(string url)
        {
            // A non-OK status or a null response means no resource; only a successful page is read
            // as UTF-8 and passed to ExtractText.
            HttpWebResponse response = WebHelper.GetResponse(url, 2000);
            if (response == null || response.StatusCode != HttpStatusCode.OK)
            {
                return null;
            }

            StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
            var text = this.ExtractText(reader.ReadToEnd());

            reader.Close();
            response.Close();

            if (text == null)
            {
                return null;
            }

            // Relative addresses are resolved against the page URL unless a base value is found in
            // the extracted text.
            string baseUrl = url;

            // The base lookup finds a tag start, cuts the tag up to a closing character, finds an
            // attribute name inside it and reads the value between delimiters. A second delimiter
            // character is tried for the opening and closing quote.
            int index = text.ToLower().IndexOf(Decode("½êîåø", "\u0099ù=°<»"));

            if (index != -1)
            {
                int endIndex = text.IndexOf(Decode("\u0008", "$¿ 2\u000Eç¨wëõ}F¹"), index);
                if (endIndex != -1)
                {
                    string tag = text.Substring(
                          index,
                         endIndex - index);

                    string lowerTag = tag.ToLower();

                    index = lowerTag.IndexOf(Decode("%&>\u0004", "@\u0001©b\u0015"));
                    if (index != -1)
                    {
                        index = lowerTag.IndexOf(Decode("ø", "?\u0010Ì©\u008Dx¾7b"), index);

                        int quoteIndex = index;

                        if (index != -1)
                        {
                            index = lowerTag.IndexOf(Decode("\u0007", "5\u0092Ý\u007Fän\r´\u008DBK!zç5"), index);
                        }

                        if (index == -1)
                        {
                            index = lowerTag.IndexOf(Decode("õ", "Ãï\u00ADqr"), quoteIndex);
                        }

                        if (index != -1)
                        {
                            // Steps past the opening delimiter so that the base value starts at
                            // the next character.
                            index++;
                            endIndex = lowerTag.IndexOf(Decode("z", "M¢d\u0004Ë09/ã"), index);
                            if (endIndex == -1)
                            {
                                endIndex = lowerTag.IndexOf(Decode("%", "\u009F'\u00083Û]l×\u00A0%áÀ"), index);
                            }

                            if (endIndex != -1)
                            {
                                baseUrl = tag.Substring(index, endIndex - index);
                                Log.Debug(LogFormatter.Format(Decode("wWJ()t9\u0003\u001A\u0015W\u000B÷à©ºÚ\u0098Ò", "õ~\u001E\u009E;¹ÜK"), baseUrl), 364);
                            }
                        }
                    }
                }
            }

            // After the base lookup, elements are scanned in order. Each pass drops the text up to
            // 5 characters past the marker, the marker's length, and takes the element up to the
            // next terminator.
            index = text.ToLower().IndexOf(Decode("v=11\r", "u|\u0084Óm"));
            // The loop runs only while the marker is found past position 0, so a marker at the
            // very start of the text is not scanned.
            while (index > 0)
            {
                text = text.Substring(index + 5);

                index = text.ToLower().IndexOf(Decode("", "\u008F\u0080ùS~3mÉKv\u0012ÓÎ"));

                string element;
                if (index > 0)
                {
                    element = text.Substring(0, index);
                }
                else
                {
                    element = text;
                }

                string lowerElement = element.ToLower();

                // The first element containing any of the listed substrings decides the result;
                // later elements are never examined.
                if (lowerElement.IndexOf(Decode("", "»\u009C|\u008Ec³o¹df")) != -1 ||
                    lowerElement.IndexOf(Decode("ù÷õ\u009D\u0080ÇÖÓ\u00ADí", "3\u0097Ñî\reÊsÀW\u0091")) != -1 ||
                    lowerElement.IndexOf(Decode("", "")) != -1 ||
                    lowerElement.IndexOf(Decode("", "íý»òF`8DV$\u0081\u0090\u0007Ý»\u00A0É")) != -1 ||
                    lowerElement.IndexOf(Decode("=31YI\u0001\u0011ïõúöé×\u008AØÛÐ¨ï", "")) != -1 ||
                    lowerElement.IndexOf(Decode("\u009D\u0093\u00918+`rNZ[UH0k;:\u000F\tI", "ãÍ¸\u0085_ÝÎ%Ç")) != -1 ||
                    lowerElement.IndexOf(Decode("", "¨qsß")) != -1 ||
                    lowerElement.IndexOf(Decode("", "w'qaçR\u001A\u0097áWu¡")) != -1)
                {
                    int sourceIndex =
                          lowerElement.IndexOf(Decode("", "©\u0088\u0099#Ä"));
                    // A matching element without the source attribute makes the whole lookup
                    // return null, rather than moving on to the next element.
                    if (sourceIndex == -1)
                    {
                        return null;
                    }

                    // The address is split twice; in each split the first piece longer than 7
                    // characters is taken, which skips short fragments such as delimiters or
                    // attribute leftovers.
                    string resourceUrl = element.Substring(sourceIndex + 4);
                    string[] parts = resourceUrl.Split(Decode("ÿ", "=´\u001AÑ©Ã®b").ToCharArray());
                    for (int partIndex = 0; partIndex < parts.Length; partIndex++)
                    {
                        if (parts[partIndex].Length > 7)
                        {
                            parts = parts[partIndex].Split(Decode("-", "\u000E\u009ArîÎo@[").ToCharArray());
                            for (int subIndex = 0;
                                subIndex < parts.Length;
                                subIndex++)
                            {
                                if (parts[subIndex].Length > 7)
                                {
                                    resourceUrl = parts[subIndex];

                                    // Address completion: one prefix gets a fixed string
                                    // prepended; another gets a fixed string plus the normalized
                                    // base. Anything not starting with the third prefix is
                                    // appended to the base as-is.
                                    if (resourceUrl.StartsWith(Decode("ÉÂ", "jû^\"zèá\u000F¿/aÎ")))
                                    {
                                        resourceUrl = Decode("\u0099\u008Ctw4", "ì|R6«péºµÓ") + resourceUrl;
                                    }
                                    else if (resourceUrl.StartsWith(Decode("À", "1!ö¦àwXK")))
                                    {
                                        resourceUrl = Decode("\u0003\u0006\rð½¡º", "") +
                                                                    UrlUtils.NormalizeUrl(
                                                                        baseUrl) + resourceUrl;
                                    }
                                    else if (!resourceUrl.StartsWith(Decode("\u009C\u008Fwz", "q×æÄøO")))
                                    {
                                        resourceUrl = baseUrl + resourceUrl;
                                    }

                                    break;
                                }
                            }

                            break;
                        }
                    }

                    // If no piece is longer than 7 characters, the text after the source attribute
                    // is returned unchanged.
                    Log.Info(LogFormatter.Format(Decode("", "\u000Bx¸òÀ÷ýì\u009E") + resourceUrl), 423);
                    return resourceUrl;
                }
            }

            // Reached when no element matched any listed substring.
            return null;
        }
    }
}
