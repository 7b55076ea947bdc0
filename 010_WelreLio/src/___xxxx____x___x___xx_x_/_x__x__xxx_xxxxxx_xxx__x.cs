/*
 * Turns queued jobs into downloaded site images kept in a blob store, and can also create a record
 * for a thought named after the job's URL. The constructor passes OnFetchIconJob to the queue as a
 * callback. Each job resolves a brain, may poll the thought service and create a link or other
 * record, and then runs the download path if neither cached file exists for the URL. That path
 * scrapes the site's page for an image URL and falls back to fixed URL patterns, resizing some
 * responses to 128x128 PNG before storing them. All literal text, including the markers used to
 * scan pages, is kept encoded and recovered by Decode at run time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio.__xxx___xx_x_x____xx_;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___;
using WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx;
namespace WelreLio.___xxxx____x___x___xx_x_
{
    /// <summary>
    /// Ties together the brain resolver, the thought service, the blob store and the queue. The
    /// only mutable state is in the collaborators; all fields are set once in the constructor.
    /// </summary>
    public class _x__x__xxx_xxxxxx_xxx__x
    {
        private readonly IDependencyResolver _resolver;
        private readonly ICoreBlobStore _blobStore;
        private readonly ___xx_____xxx_x_xxxxx___ _thoughtService;
        private readonly ICoreQueue _queue;
        private readonly _xxxxx_x__xx___xxxx_ _paths;
        private readonly IBrainAccessEntryProvider _accessEntryProvider;
        /// <summary>
        /// Read only through IsDisabled, which can switch off the download part of a job and all of
        /// _x__x_xxxxxxx_xx_x_xx__.
        /// </summary>
        private readonly AppDescription _settings;
        public _x__x__xxx_xxxxxx_xxx__x(IDependencyResolver resolver,
            ICoreBlobStore blobStore,
            ___xx_____xxx_x_xxxxx___ thoughtService,
            ICoreQueue queue,
            _xxxxx_x__xx___xxxx_ paths,
            __xxx___xxxx___xxxxxxx.IClientDataConnectionManager connectionManager,
            IBrainAccessEntryProvider accessEntryProvider, AppDescription settings)
        {
            _resolver = resolver;
            _blobStore = blobStore;
            _thoughtService = thoughtService;
            _queue = queue;
            _paths = paths;
            _accessEntryProvider = accessEntryProvider;
            _settings = settings;
            // Registers the handler during construction, so jobs reach this instance as soon as it
            // exists.
            queue.__xx_x_x_______x__xx_xxx(OnFetchIconJob);
        }
        private bool IsDisabled { get { return _settings.____xx___x__x_x_xx_x_xx; } }
        /// <summary>
        /// Runs one queued job in two stages. The thought stage runs only when the job's mode is
        /// not None. The download stage runs only when downloads are enabled and neither cached
        /// path for the URL exists. If the URL helper returns an empty string, neither stage runs.
        /// </summary>
        private void OnFetchIconJob(_xx_x_______x_x__x_x_ job)
        {
            var brain = _resolver.Resolve<_xxx_x_________x_x____xx>();
            // Prepares the brain with the job entry's id list and settings before any handle is
            // opened below. The name callback ignores its argument and returns one fixed value
            // from the entry.
            brain._xxxx_x_x__xx__xxx_x__xx(new List<Guid>(job._x____x__x_xx_xxxxxx_xx_.__x_x____xxxxxx__x___x),
                job._x____x__x_xx_xxxxxx_xx_._x_x__x__x_______x__x__x, ___x___xxxx__x___xx__x_x.Background, job._x____x__x_xx_xxxxxx_xx_._x_x___xxx__xxxx____x_x_,
                _ => job._x____x__x_xx_xxxxxx_xx_.____x__x__x___x__x_x_x__,
                _accessEntryProvider.__xx__x_______xxx_xxx_x);

            var url = WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x._x_xxxxxxx_x_x_x_____xxx(job._x_xx__x_____xx____x____);

            if (url == "")
                return;

            string datafile;
            if (job._xxxx_x_xxx__xx__x__xx !=
                CreationMode.None)
            {
                using (var set = brain.______x__x___x_x_xx__(job._x____x__x_xx_xxxxxx_xx_.___x__xxx_xxx_x_x_xxxxxx))
                {
                    var _dfn = _x_x_xxxxxx__x_x_xx_x__(job._x_xx__x_____xx____x____, job._x____x__x_xx_xxxxxx_xx_);
                    if (_dfn == null) _dfn = WelreLio._x_xxxx___xx_xx_xx_x_.__x___xx_x_xxxx_x__xxx_._x_xx_xxxxx_xxx_x__xxxxx(job._x_xx__x_____xx____x____, 2000).Result;
                    // Picks the name in order of preference: a name looked up from a brain-scheme
                    // URL, then the helper's result with a 2000 ms timeout, then the plain URL.
                    // Because url is not null here, _dfn is never null after this line.
                    if (_dfn == null) _dfn = url;
                    if (_dfn != null)
                    {
                        ClientThoughtResult thought, link;
                        int i = 0;
                        // Polls for a thought whose first attachment is set. There are at most 5
                        // attempts with a 50 ms pause before each retry, so the loop waits about
                        // 200 ms in sleeps before giving up.
                        do
                        {
                            if (i > 0) Thread.Sleep(50);
                            thought = _thoughtService._xx___x_xx____xx_x_x_xxx(set._________xxx_x__x_xx__xx, job._xxxx___xxxxxxxxx__xxx);
                            i++;
                            if (thought.__x_xxxx_xx_xx_x___xx__x() && thought.Data.Attachments[0] != null) break;
                        } while (i < 5);
                        // Checks again after the loop, because the loop can also end by running
                        // out of attempts, with the last result still failing.
                        if (thought.__x_xxxx_xx_xx_x___xx__x() && thought.Data.Attachments[0] != null)
                        {
                            if (job._xxxx_x_xxx__xx__x__xx ==
                                CreationMode.Link)
                            {
                                // Link mode uses a synchronous call with false as its last
                                // argument. Every other mode that is not None blocks on an async
                                // call through .Result.
                                link = _thoughtService._x__xx____x_x_xx_xx_xxxx(set, job._xxxx___xxxxxxxxx__xxx, _dfn, false);
                            }
                            else
                            {
                                link = _thoughtService._xxx___xx__xxxx__x_(set, job._xxxx___xxxxxxxxx__xxx, _dfn).Result;
                            }
                            if (link != null && link.__x_xxxx_xx_xx_x___xx__x())
                            {
                                // Runs only when the link or record result passes its
                                // __x_xxxx_xx_xx_x___xx__x check. A failed creation leaves the set
                                // handle without this call.
                                set._xx_xxxxxxx__x__xx__xxx();
                            }
                        }
                        else
                        {
                            // Logs the job's thought id when no attachment appeared within the
                            // polling window. The job then goes on to the download stage.
                            Log.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
                                string.Concat(Decode("\u00148\t\u000B\u000B\u0011\\ðïå¸þÒÙÕØª¤µ¹ªÅ\u0082\u0092\u0097g)vxl\u0005", "ö\u0015\u009E§©w6"), $"{job._xxxx___xxxxxxxxx__xxx}", Decode("\u0008MS^%>!<@\u0013\u0006\u0010\\âþåùüÎÀÑÕ¶é´¸»\u0096Ì\u009D\u0095v)uowVX", "")), System.Array.Empty<object>()),
                                97);
                        }
                    }
                }

            }
            // Checked only after the thought stage, so disabling downloads does not skip link
            // creation.
            if (IsDisabled) return;
            var sindex = _paths._xx_xxxxx_x____x_x_xx_x(url);
            datafile = _paths._x_xx____xx__xxx__xxx_(url);
            // Both the index path and the data path must be absent. If either exists, the site
            // counts as already fetched and no request is sent.
            if (!File.Exists(sindex) && !File.Exists(datafile))
            {
                using (var thought = brain.______x__x___x_x_xx__(job._x____x__x_xx_xxxxxx_xx_.___x__xxx_xxx_x_x_xxxxxx))
                {
                    // Downloads synchronously on the queue's thread. A null blob name makes the
                    // blob key equal to url.
                    _x__x_xxxxxxx_xx_x_xx__(url, null);
                    // Opens a fresh brain handle after the download and passes the job's thought
                    // id to it, followed by the same final call used in the thought stage.
                    thought._xxx__x_x_x_x_xx__x_x__x._____x__x_xxxx_xxx____x_(new Guid[] { job._xxxx___xxxxxxxxx__xxx });
                    thought._xx_xxxxxxx__x__xx__xxx();
                }
            }
        }
        /// <summary>
        /// Queues a download-only job for a URL whose data file is missing. Mode None makes
        /// OnFetchIconJob skip the thought stage. Unlike the handler, this checks only the data
        /// path, not the index path.
        /// </summary>
        public void _xx__x_x___x__xxx___x(_x_xxx_xxx_x_xx__xx____ entry, Guid thoughtId, string url)
        {
            var path = _paths._x_xx____xx__xxx__xxx_(url);
            if (!File.Exists(path))
            {
                // The job URL is the given url with a decoded prefix in front of it. The handler
                // converts it back through its URL helper.
                var job = new _xx_x_______x_x__x_x_(entry, Decode("ÆÁÈ³ðþ÷", "¶<\u00856") + url, thoughtId, CreationMode.None);
                _queue._xxxxxx__x____xxxx___x_(job, false);
            }

        }
        /// <summary>
        /// Used as the brain's name callback when resolving brain-scheme URLs. It gives each id its
        /// default string form.
        /// </summary>
        private string GuidToName(Guid id)
        {
            return id.ToString();
        }
        /// <summary>
        /// Resolves a display name for a brain-scheme URL. It returns null for any other URL, and
        /// also when fewer than 3 parts follow the first 8 characters. Otherwise it starts from the
        /// last path part. For example, "a/b/c" after the first 8 characters gives "c". That value
        /// is replaced by the thought's or link's name when the parsed URL is of kind Instance and
        /// its target can be found.
        /// </summary>
        public string _x_x_xxxxxx__x_x_xx_x__(string url, _x_xxx_xxx_x_xx__xx____ entry)
        {
            if (url.StartsWith(WelreLio._xxxxxx__x_xxxxx__xxx__.__xxxx_xx______xx___x_x.BrainUrlScheme))
            {
                var _dfn_parts = url.Substring(8).Split(new char[] { '/' });
                string _dfn_query = null;
                if (_dfn_parts.Length >= 3)
                {
                    _dfn_query = _dfn_parts[_dfn_parts.Length - 1];
                    Guid _dfn_quid = Guid.Empty;
                    Guid _dfn_nstance = Guid.Empty;
                    var _dfn_kind = WelreLio._xxxxxx__x_xxxxx__xxx__.__xxxx_xx______xx___x_x.__xxxxxx_x_x___x_xxxx_(url, ref _dfn_quid, ref _dfn_nstance);
                    // Only Instance URLs are looked up. Other kinds keep the last path part as the
                    // name.
                    if (_dfn_kind == _xxxxx____xx_x________.Instance)
                    {
                        var brain = _resolver.Resolve<_xxx_x_________x_x____xx>();
                        brain._xxxx_x_x__xx__xxx_x__xx(new List<Guid>(entry.__x_x____xxxxxx__x___x),
                            entry._x_x__x__x_______x__x__x, ___x___xxxx__x___xx__x_x.Background, entry._x_x___xxx__xxxx____x_x_,
                                                        GuidToName,
                                                        _accessEntryProvider.__xx__x_______xxx_xxx_x);
                        var __dfo_thought = brain.___xx_xxx___x_x_x_x_x___(_dfn_quid);
                        if (__dfo_thought.__x__x__x_xxx___xx___ !=
                            ____x_x__x___xxx_x_xx_.None)
                        {
                            // Tries a thought with the parsed instance id first and falls back to
                            // a link with that id. If neither is found, the last path part is
                            // kept.
                            var thought = _thoughtService.___xxx__x______xx_xx_xxx(__dfo_thought, _dfn_nstance).Thought;
                            if (thought != null)
                            {
                                _dfn_query = thought.___xx_x__xxxxxx_xxxxxxx;
                            }
                            else
                            {
                                var link = _thoughtService._x_x_xxx_xxx__x__x_x(__dfo_thought, _dfn_nstance).Link;
                                if (link != null)
                                {
                                    _dfn_query = link.___xx_x__xxxxxx_xxxxxxx;
                                }
                            }
                        }
                    }
                }
                return _dfn_query;
            }
            return null;
        }
        /// <summary>
        /// Returns the attribute text from the first HTML line that contains IconMarker. The value
        /// runs from either HrefPrefix or the first quote up to EndMarker. If EndMarker does not
        /// appear on that line, later lines are joined with a separator until one contains it. The
        /// method returns null when no line matches, or when the only quote comes before the
        /// marker.
        /// </summary>
        private string ExtractIconLine(string html)
        {
            var lines = html.Split(Decode("\u001E", "JÎ\u0090jP\u00A0b").ToCharArray());
            string line = null;
            for (int ix = 0; ix < lines.Length; ix++)
            {
                var match = lines[ix];
                if (match.ToLower().IndexOf(IconMarker) != -1)
                {
                    int end;
                    if (match.ToLower().IndexOf(HrefPrefix) == -1)
                    {
                        int start = match.ToLower().IndexOf(IconMarker);
                        int quot = match.ToLower().IndexOf(Decode("\"", "\n>Ëú÷Ûª"));
                        // Also catches a line with no quote at all, since IndexOf then returns -1,
                        // which is below the marker position.
                        if (quot < start)
                        {
                            return null;
                        }
                        line = match.Substring(quot + 1);
                    }
                    else
                    {
                        var from = match.IndexOf(HrefPrefix);
                        line = match.Substring(from + HrefPrefix.Length);
                        line = line.Trim();
                    }
                    end = line.ToLower().IndexOf(EndMarker);
                    if (end != -1)
                    {
                        line = line.Substring(0, end);
                        line = line.Trim();
                        return line;
                    }
                    for (int iy = ix + 1; iy < lines.Length; iy++)
                    {
                        match = lines[iy];
                        end = match.ToLower().IndexOf(EndMarker);
                        if (end != -1)
                        {
                            match = match.Substring(0, end);
                            line = line + Decode("\u008C", "£Áåa@w") + match.Trim();
                            break;
                        }
                        else
                        {
                            line = line + Decode("¦", "\u0086Á (·¹µ") + match.Trim();
                        }
                    }

                    // Only the first line containing the marker is used, even if the value found
                    // there is unusable.
                    break;
                }
            }
            return line;
        }
        /// <summary>
        /// Tries to store an image for site under blobName, which defaults to site. The order of
        /// attempts is: an image URL found on one page form; on a second page form, but only when
        /// site is already its own resolved location; a fixed path; and a second fixed path under
        /// the same condition. If all of these fail and the resolved location differs from site,
        /// the whole search repeats for that location.
        /// </summary>
        public void _x__x_xxxxxxx_xx_x_xx__(string site, string blobName = null)
        {
            if (IsDisabled) return;
            Log.___x_x_x___xx_x_xxx___x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
                        Decode("ìÈÁÞÕ\u00AD\u00ADñ¾°\u0094Í\u0095Ûekgq|IC\u0014]-;p,n\u0018", "À`§×R\"k\u0095u"), site), 223);
            string actuallocation = WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x._____x_x___x_x___x___xx_(site);
            if (blobName == null) blobName = site;
            bool success = false;
            var _dfn_kin = FindIconUrl(Decode("hsze&\u000C\u0005", ")\r>\u008B\u0001ñk\rÆ") + site);
            if (_dfn_kin == null && site == actuallocation)
            {
                _dfn_kin = FindIconUrl(Decode("ë", "Æ4Àu\u0019êw") + site);
            }
            if (_dfn_kin != null)
            {
                success = TryStoreIcon(_dfn_kin, blobName);
            }
            if (!success)
            {
                success = TryStoreIcon(Decode("¡¤£®ßÃÜ", "\u0082e½$") + site + Decode("ÌãÎÓÃ¬¥·Ó«¶¾ÌÀ", "Yõ>Ë\u000B"), blobName);
            }
            if ( !success && site == actuallocation )
            {
                success = TryStoreIcon(Decode("ä·Õ¼Ù³ëå", "ëÁÔÚÜG<\u009Azª-") + site + Decode("¥ò­î©â¨á¸¯Æ»ÆºÅ½", "ßñåàÅ·"), blobName);
            }
            if (success)
            {
                Log.___x_x_x___xx_x_xxx___x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
                        Decode("XJY]^a.. 4\u0007\u0004\u001CYæèüµç\u0093×", ".#óØD\u00A0\u001F=ãQ\u0094JA"), site), 254);
                return;
            }
            if (actuallocation != site)
            {
                // Repeats the search for the resolved location and passes the current site as the
                // blob name. Any blobName the caller gave is replaced here.
                _x__x_xxxxxxx_xx_x_xx__(actuallocation, site);
                return;
            }
            Log.___x_x_x___xx_x_xxx___x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
                        Decode("Gcuv8R\rRR,-p1?\u0013\u0005\u0010\u0015ï¨éùï\u0084Ð\u0082Ä", "ÙLùâUç#¬ì|"), site), 261);
            // Reached only after every attempt for an already-resolved site has failed. It hands
            // blobName to the blob store.
            _blobStore._xxxx__xx__xxxx_xxxx__xx(blobName);
        }
        /// <summary>
        /// Downloads with a 2000 ms timeout, blocking on the task. Responses that are not 200 OK,
        /// and content types matching the decoded exclusion prefix, are rejected. The method
        /// returns true only if the store returns a blob that passes its check and has a size above
        /// zero.
        /// </summary>
        private bool TryStoreIcon(string iconUrl, string blobName)
        {
            HttpWebResponse webResponse =
                 WelreLio._x_xxxx___xx_xx_xx_x_.__x___xx_x_xxxx_x__xxx_._xx____x__xx___xxx_x__xx(iconUrl, 2000).Result;
            if (webResponse != null &&
               webResponse.StatusCode == System.Net.HttpStatusCode.OK &&
               !webResponse.ContentType.StartsWith(Decode("\u000Fçñä", "Y-Å/\u001FI=¢%"), StringComparison.InvariantCultureIgnoreCase) )
            {
                __x___x_x_x_xxxxx_x__x_ datablob = null;
                if (webResponse.ContentType.StartsWith(
                    Decode("_P%,7v\u0013\u0011\t", "º\u0095\u0011Ô·_¯v"), StringComparison.OrdinalIgnoreCase))
                {
                    // Responses whose type matches the second prefix are decoded and resized to
                    // 128x128, then re-encoded as PNG at quality 100. If decoding or encoding
                    // fails, datablob stays null and the attempt counts as failed.
                    using (var resized = WelreLio.__xxx___xx_x_x____xx_._xx___x__xx____xxxxxxx_.____xx__xx__xxx______xxx(webResponse.GetResponseStream(), 128, 128, out _))
                    using (var msnew = new MemoryStream())
                    {
                        if (resized != null && resized.Encode(msnew, SkiaSharp.SKEncodedImageFormat.Png, 100))
                        {
                            // Rewinds the stream after encoding. Without this, the store would
                            // start reading at the end and get no bytes.
                            msnew.Position = 0;
                            datablob = _blobStore._x_____x____xx__x__x____(msnew, blobName);
                        }
                    }
                }
                else
                {
                    // Other accepted types are stored as the raw response stream, unchanged.
                    datablob = _blobStore._x_____x____xx__x__x____(webResponse.GetResponseStream(), blobName);
                }

                if (datablob != null && datablob.__x_xxxx_xx_xx_x___xx__x() && datablob.__x_xx__xx____xx__x___ > 0) return true;
            }
            return false;
        }
        /// <summary>
        /// Fetches pageUrl, reads it as UTF-8, and takes its first marker line through
        /// ExtractIconLine. It returns null if the fetch fails or no line is found. The first pass
        /// may replace link, which starts as pageUrl, with a base taken from the data. The second
        /// pass walks tag-like chunks until one contains any of eight decoded keywords, and builds
        /// the result from that chunk.
        /// </summary>
        private string FindIconUrl(string pageUrl)
        {
            HttpWebResponse webResponse =
                WelreLio._x_xxxx___xx_xx_xx_x_.__x___xx_x_xxxx_x__xxx_._xx____x__xx___xxx_x__xx(pageUrl, 2000).Result;
            if (webResponse == null ||
              webResponse.StatusCode != System.Net.HttpStatusCode.OK) return null;
            System.IO.StreamReader sr1 =
                new System.IO.StreamReader(webResponse.GetResponseStream(), Encoding.UTF8);
            string data = ExtractIconLine(sr1.ReadToEnd());
            sr1.Close();
            webResponse.Close();

            if (data == null) return null;

            string link = pageUrl;

            // Finds a token in the data, cuts the span up to the next terminator, and then looks
            // for a quoted value inside it. If the second delimiter is not found, it falls back to
            // another delimiter searched from the earlier position. Adding 1 skips the opening
            // delimiter.
            int start = data.ToLower().IndexOf(Decode("?hpkz", "WCä\u0083\u001CÁ"));
            if (start != -1)
            {
                int end = data.IndexOf(Decode("ö", "2S\u00112æÜ½0í"), start);
                if (end != -1)
                {
                    
                    var url = data.Substring(start, end - start);
                    var urllower = url.ToLower();
                    start = urllower.IndexOf(Decode("õ", "\u0089´ÌX"));
                    if (start != -1)
                    {
                        start = urllower.IndexOf(Decode("È", "Ö\u00A0ü\u0081\u0084r©\"ÇÉÌ-I\u0081"), start);
                        var old_start = start;
                        if (start != -1)
                            start = urllower.IndexOf(Decode("1", "¥?Fç\u0001\u0098gl"), start);
                        if (start == -1)
                            start = urllower.IndexOf(Decode("Ð", "§Û\u0084ï±£d\u0086í1H"), old_start);
                        if (start != -1)
                        {
                            start = start + 1;
                            // The closing position falls back to a second character when the first
                            // one is missing. If both are missing, link stays pageUrl.
                            end = urllower.IndexOf(Decode("\u00A0", "Ç\u009b·\u001cw®­öN"), start);

                            if (end == -1)
                                end = urllower.IndexOf(Decode("o", "R\n¦Eçä"), start);

                            if (end != -1)
                            {
                                link = url.Substring(start, end - start);
                                Log.___x_x_x___xx_x_xxx___x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decode(":ìÿÿü¿ÄÌÇÞâ¼¢»äÅ\u0097Ã\u0087", "jEn^Úd^"), link), 334);
                            }
                        }
                    }
                }
            }
            int pstart = data.ToLower().IndexOf(Decode("«æï½òÜÉ", "\u0019¸æ\u009ABEÎçwÜ"));
            // The loop requires pstart > 0, so a token at index 0 does not start it. Each pass
            // skips 5 characters past the token, and p is the text up to the next token, or the
            // rest of the data if there is none.
            while (pstart > 0)
            {
                data = data.Substring(pstart + 5);
                pstart = data.ToLower().IndexOf(Decode("u<>0\u000E", " |ëÀ"));
                string p;
                if (pstart > 0) p = data.Substring(0, pstart);
                else p = data;
                var pl = p.ToLower();
                if (pl.IndexOf(Decode("_QW\u007Fk941\u000BN", "\u0017¤Ó\u009D(è")) != -1 ||
                    pl.IndexOf(Decode("ZJZ\0c\"16\u000E@", "}l\u0018&æ")) != -1 ||
                    pl.IndexOf(Decode("¿±¾ÝÊÒû×²", ">ñk\u0013.\u0019l`ûE2Ûg")) != -1 ||
                    pl.IndexOf(Decode("«\u0085\u008BÎÈÜ#bqvN\0", "ì\u00933&¶øøkßâ\\")) != -1 ||
                    pl.IndexOf(Decode("\u0086\u009Eo73kwI_@X7=p>=\n\u0002Q", "\u0015ùË\u001Al(¢* ")) != -1 ||
                    pl.IndexOf(Decode("\u0006\u001Eî´·äöÊÞÇÙ´¼ï¿¾\u008B\u0085Õ", "\u00919\u009F\nY!")) != -1 ||
                    pl.IndexOf(Decode(") = ûøü Ê¿°Ã", "¸S\u001Câòö|\u000E")) != -1 ||
                    pl.IndexOf(Decode("ðéíâÉÍÜ×á", "Ô\u001Eä\u0097lJ.o\"Õ~Ñ")) != -1)
                {
                    var startline = pl.IndexOf(Decode("çäøÂ", "í»çýØ\u0092\"Ð¿"));
                    // If a matching chunk lacks the value token, the whole search ends with null
                    // rather than moving on to the next chunk.
                    if (startline == -1) return null;
                    var line = p.Substring(startline + 4);
                    var lines = line.Split(Decode("9", "àVmvTË\u0085").ToCharArray());
                    for (int i = 0; i < lines.Length; i++)
                    {
                        // Takes the first piece longer than 7 characters after splitting on one
                        // separator. That piece is split again, and again the first piece longer
                        // than 7 characters is kept. If no piece qualifies, line stays as the raw
                        // text after the token.
                        if (lines[i].Length > 7)
                        {
                            lines = lines[i].Split(Decode("¥", "-°\u001B\u0089í\u0086È=Ï").ToCharArray());
                            for (int j = 0; j < lines.Length; j++)
                            {
                                if (lines[j].Length > 7)
                                {
                                    line = lines[j];
                                    // Normalizes the candidate by how it starts. It either gets a
                                    // fixed prefix, gets a prefix plus the helper's form of link,
                                    // or, if it lacks a third prefix, is appended to link.
                                    if (line.StartsWith(Decode("g`", "è\u0095\u0087B")))
                                    {
                                        line = Decode("", "¨ÏËã¢×ù") + line;
                                    }
                                    else if (line.StartsWith(Decode("ù", "\u0005h´´hç\u0014òtä")))
                                    {
                                        line = Decode("DGN1r`y", "é8þ\u000B\u0093¡´Rz\u008Eë¹p¸") + WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x._x_xxxxxxx_x_x_x_____xxx(link) + line;
                                    }
                                    else if (!line.StartsWith(Decode("ylkV", "D\u009BÀp¢õö")))
                                    {
                                        line = link + line;
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    Log._x__xxx___xx_xxx_x__xx_x(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
                                                Decode("'\t\u0019\u001F\u001Eëå²õÏÄÏÁÙ§ê§±¾Æ¥\u00A0¶O*}qqM\rUOxi", "\u0015\u009Fó¸¸ü") + line, System.Array.Empty<object>()), 393);
                    return line;
                }
            }

            return null;
        }

        private static readonly ILogger Log =
            ______xx_x__x___xxxx_xxx.GetLogger(Decode("Pcw[RFG[\u0012\0&8=1\u0012C2\u0012îìÔøéËÀÜÛ¥\u00AD½", "¿tZuÑ¶x"));
        /// <summary>
        /// Reverses the XOR masking of text. The seed is the sum of the first four key characters,
        /// so the key must have at least four characters. Character i is XORed with (seed + 7*i) %
        /// 255, which is at most 254, so only the low 8 bits change. For example, a seed of 10
        /// masks indexes 0, 1 and 2 with 10, 17 and 24. Running Decode twice with the same key
        /// gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] charArray = text.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
                charArray[i] = (char)(charArray[i] ^ ((seed + i * 7) % 255));
            return new string(charArray);
        }
        /// <summary>
        /// IconMarker and EndMarker are compared against lowercased text in ExtractIconLine, while
        /// HrefPrefix is also searched case-sensitively on the original line.
        /// </summary>
        private static readonly string IconMarker = Decode("¶\"IÎÒÓë£", "£¿\"M");
        private static readonly string HrefPrefix = Decode(":eqzF\u0017", "DS;3F\u008B`¤;");
        private static readonly string EndMarker = Decode("A«ã÷øÄ\u0099", "·2ÒÑÊÊÌÝñ");
    }
}
