/*
 * Static helpers that render Ixlerio text to HTML, pull selections and spans out of marked text,
 * run regex-based splitting and URL checks, encode images with SkiaSharp, and copy or download
 * files. Most string constants are built by Unscramble, either when the type initializes or at
 * each call, by XOR-ing characters with a key taken from a second string. The rendering helpers
 * load text into an IxlerioDocument, work on it through the organizer that owns it, and then read
 * the result back. Downloads share two static HttpClient instances; the static constructor gives
 * the second one a no-cache header. The data-URL and remote content-type lookups both read one
 * table of mime/extension pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ixlerio.Model;
using Ixlerio.Views;
using SkiaSharp;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace Ixlerio
{
    public static class ExtensionMethods1
    {
        /// <summary>
        /// One logger shared by every helper below; the warnings from failed writes, downloads and
        /// copies go through it.
        /// </summary>
        private static readonly WelreLio.Sys.Logging.ILogger _logger = LogManager.GetLoggerFor("");
        /// <summary>
        /// Shared client for ordinary downloads. Keeping one instance for the whole process avoids
        /// building a new client for each request.
        /// </summary>
        public static HttpClient _httpClient = new();
        /// <summary>
        /// Second shared client; the static constructor makes it send Cache-Control: no-cache on
        /// every request.
        /// </summary>
        public static HttpClient _httpClientNoCache = new();

        /// <summary>
        /// Created on the first ToBrainHtml call and reused by every later call, so those calls all
        /// share one document.
        /// </summary>
        private static IIxlerioWrapperView? _ixlerioViewerView;

        /// <summary>
        /// Holds only the plain space, so TrimSpaces and TrimSpacesEnd leave tabs and line breaks
        /// in place.
        /// </summary>
        private static char[] _trimCharacters = { ' ' };

        /// <summary>
        /// Static initializers run in textual order, and _uriHttps and _urlRegex below read this
        /// field, so it must stay above them.
        /// </summary>
        public static readonly string _uri = Unscramble("\u0014+>%(,Y\u0011\u0012\u000Fò\u00A0ÌË¡\u009Fð\u009Cæîàç\u008D¼É\u0091ÂÔ8,PJ3x\0\u0013ej\u001Bi\tt?C]C#¹«©Ç\u008F×íË\u009B\u009Eüþã\u0080Å\u0089«\u00867q:1\tts\t\u0007l\u00103t\u001AWCLXÜÖ¿Ä´\u0087ñ\u009Eçå\u0095ø\u008B÷É×¯Å$4L:`xP\u0016aqev7p\u00026\tKý®¥¼£ã\u0083\u008E\u0090\u0097î\u0096µö\u0098ÙÝÎ£ZQ+G\u000CUkV\u0013?|~c<3\u000E[\u0007´¦«´ý\u008DõÔ\u0091¹úüá\u0082º±Ë§-#;C~\u000BWi`#d*gs\\A.PÚé¢ì\u00AD\u0089\u0092ïÅèï\u0092±\u00A0¸ÛÜÁ][ji-\u007FNJ\nB:\u007F\u000FkO]-,N¨µÎæ\u0093\u009Dô\u0086\u0090ñ\u0096û\u0085¼Ø²ÛÕ\u007F8o1\u0012\u0012u\u0005\u0011v\u0017-j\u0004V@@&Ù¹½®ÃÙ\u009DïÞºú²ª\u0081\u0080\u0097©È,1RJy\r\u0002\u001Ae\u001Cxt\t8HCNQW®¥È´\u0089\u0081ëÖ\u0093¿üþãÅ·³Ø¡.P<;}\u0002s\u0011al\u0017{u[].SAß§ïÅã\u0083ö\u0084\u0096û¨ý±\u0083\u009EÞ\u008EÓ( :?B\u001A\u0004h[l2\u007F{d@4.WÜ¬Òº½ÿ\u0080í\u009Fãî\u0091ý÷ÙÓ°ÑÃZ jF^\u000Ck\u0007\u0013|-~<<\u0013]\u000BT®¢\u00AD°\u009F\u008E\u0091\u009Dà\u009Fõòð\u0084\u0087À\u008EË.35GC\u0008q\u001Fgmh\u000C}\u0002B0[&¨¤´¬Ý\u0082\u0096î\u0094¾\u009A²ð\u0087ÓÇÈ\u0099-aSn.^\u0003\u001B\u0011\0", "");
        /// <summary>
        /// The full URL pattern is this prefix followed by _uri. IsUrl matches against it through
        /// _urlRegex.
        /// </summary>
        public static readonly string _uriHttps = Unscramble("AOM ùÐà³", ":]àð\u001F=X}") + _uri;

        /// <summary>
        /// Compiled once at type load and used by IsUrl. Because of IgnoreCase, differences in
        /// letter case never affect whether a URL is accepted.
        /// </summary>
        public static readonly Regex _urlRegex = new(_uriHttps, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly string s_webLinkPatternWithProtocol = Unscramble("ÝÃ>UnES\u000E\u0006n`4kr|z@J^PÞ¦\u00AD¨ÀúÌÈÆ¼¶â\u008BöÌÔÈ¥/SSa<\u0007\u000F\u0017\u001Fgme\ts^U/'\u001Fýñéå\u008Fô\u009B\u009E\u0094\u0085äìàº´\u0098«Õ:6HFV\u0005r\u001Cf\u0018<\u000Fp_;2J \u00AD£ºÃÃÑð\u009C\u0084ø\u0092\u008C\u00A0ó¸Æ¨¦uT9(7\r\u0013\t\u001E=\u0014<\u007F", "ù8ë×\u008Eµ\u0007\u008B%`lÅ©");
        public static readonly Regex _webLinkRegexWithProtocol = new(s_webLinkPatternWithProtocol, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string s_webLinkPatternWithoutProtocol =
            Unscramble("ÿÚç³â½´\u0081ê¶Ý¿£Øÿ¿®\u0098\u008A¾÷ôã³®ðµúÖ°¾¡¹º·ðíðò¡¿ÿê\u00AD¬ðØÉ®¬±³íó§ê±ûõóò«±å\u0085¥®¹¤ðÒÚ\u0093ñÐÅðÀúËÖÀÃÀÚ¼ÛÛóððêµÛôÙÇÌåÿà¾¼ðâÙ¿à¶Í¯Ö½ä®ðØÊÍÎðâñöÈß\u0094¯¹¯è¢Ì\u0096ýßÆ¹äÿ¬ÔÜÄÓÎøýöñÔ¡ÿöòòö\u0088µïÍã°ÛÜÒïôÑß¤°ÿÞííî©ÏÏðáïäõ«ÌåîÜÊÀó®´ðµùÉÜÿÏÝ¿ðàÍÀÀÛðÑ½ÑÞÐáÄ°ñÖÖðÔÀÇâìý×°¬ö¹©ðÑÔ®¼¿¾Äÿð½ÜÓÔòøÈÌûøðÀÒû¨ðÕð\u0097¿ÀÞÖÊã¨ÿù¡¹ëÞÿ³Ô¾±úà¦¦{¡·\u008Eÿý¥ð²ë²ÕÏâ¸\u00ADíáÝá¹ö¾ò·ÿï÷ýó¿ë*\u0098Ýà¬ÜÕËý¬úçÎ\u00ADÖÑøó¾«ì¾ñÞ±¼²¾´ðöÄßä¼æµúÛÈÃó¸Ø\u009F¿¨³äÜü©¬æä×ýöÚ×){}{{É£òåß½¶úÞíæ£ÇîÀâÖÂöô¸\u00AD³Ú\u00AD·¯ÅÈ\u0086Ì·ñØÞÌÔð°\u0083Ï¤ìüöú¥·Î¼\u0083sÿõÃ\u0087Ï³þÜÏú×éÙ\u00ADòæÚÿÛ¿çÆ¹½â½Ûãîí×\u00814ÿÕùÖû»ÇöÝÅÌÙ·Ùá°òÖ¶áËØÌÿè¯Ôßþô×â¯ÙÕÞÇ\u0097ÝÃîÕÞï°ñÚÛüÀ»áÄøÆóÙÞò×ìれÌ×ÐØÎù\u00960¼\u008D¸ó¸Ý÷¦î°¾ç¾¬áî¨ÑëôÍ´þô²Ý·Îü\u00ADê·Õ¾¯ÐÿµÍ¯Ëßô±ðÚ¾Ö½ºó¼ÜúÆæ", "([½\u0008qÃaF\"©¯J\r\u007F");

        public static readonly Regex _webLinkRegexWithoutProtocol = new(s_webLinkPatternWithoutProtocol, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Suffixes that IsImageUrl and IsImageFile test in array order; the first entry that
        /// matches is returned as the extension.
        /// </summary>
        private static readonly string[] _imageFormats = new string[] { Unscramble("Å\u0082\u0097f", "öWFWü4¼í\u0099"), Unscramble("\u009FÒÏ¡", ""), Unscramble("á¼\u00AD\u0081\u008C", "åSá´ë\u0093²ïà"), Unscramble("", ""), Unscramble("ÕàÙÜ", "å§Â\u0092PpZé"), Unscramble("\u00151?7", "fù«Ê#h,/") };
        /// <summary>
        /// Flat table of pairs: each even index holds a mime type and the next index holds its
        /// extension. The lookup loops step by two and read i + 1, so the length must stay even; it
        /// is currently 10 entries, or five pairs.
        /// </summary>
        private static readonly string[] _mimeTypeExtensions = { Unscramble("I\u0006JXCEV?", "KQ\u008C²Úµ1\t"), Unscramble("i>;;", "¤ÚÔòU\u0006Ò7\u0096"), Unscramble("ÅÞÛ¦\u00ADà¼\u00AD\u0081\u008C", "¸Çï¡àäx»8Æï"), Unscramble("ü³\u0090\u0080", "æÃ\u008BøÍgûÎí+îÓ"), Unscramble("r\u0010\u0013&;\u0001\u001A\u0019\u0013", "\u0010HU*?Rî"), Unscramble("\u0011!$2", "#\u0096,Y\u0007"), Unscramble("íæóþÅ\u0088ÙÐÞ³", ""), Unscramble("²ÔÏÓÈ", "x\u001E\\©à7ü"), Unscramble("\u009D\u0096bmt7lPJ\u001FC/%", ""), Unscramble("\u00115;3", "çýO\n\\øASeM\u0017") };

        /// <summary>
        /// Runs after all the static field initializers above, so both clients already exist when
        /// the header is set.
        /// </summary>
        static ExtensionMethods1()
        {
            _httpClientNoCache.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue
            {
                NoCache = true,
            };
        }

        /// <summary>
        /// Runs markdown through the shared wrapper view: it loads the text, applies the hash-tag
        /// option, reads the generated fragment back and then empties the document so the next call
        /// starts clean. With wrapXhtml, lines that IxlerioHtml reports as entity lines are
        /// unpacked into their inner pieces, and all other lines are copied through with a
        /// separator.
        /// </summary>
        public static string ToBrainHtml(string markdown, bool wrapXhtml, bool verbatimHashTagLinks = false)
        {
            _ixlerioViewerView ??= new IxlerioWrapperView();

            var viewer = _ixlerioViewerView.Organizer.Document;

            // The text must be loaded before Get reads the fragment; the verbatim flag is set
            // between the two so that it applies to this read.
            viewer.Set(viewer.Context, markdown);

            _ixlerioViewerView.Organizer.SetVerbatimHashTagLinks(verbatimHashTagLinks);

            var fragment = viewer.Get(viewer.Context);

            // Clears the shared document so this call's markdown does not stay in the cached view
            // until the next call.
            viewer.Set(viewer.Context, "");

            // The marker is swapped for its final text before the wrapXhtml pass, so the pass
            // never sees the marker.
            fragment = fragment.Replace(IxlerioHtml.AmpMarker,
                Unscramble("ÿ", "¼î¨¡\u0014"));

            if (wrapXhtml)
            {
                var lines = fragment.Split('\n');

                var result = new StringBuilder();

                // Tracks whether the previous line was an entity line, so that two such lines in a
                // row get a separator between them.
                var lastWasEntityRef = false;

                for (var i = 0; i < lines.Length; i++)
                {
                    var line = lines[i];

                    if (IxlerioHtml.IsEntityLine(line, out _))
                    {
                        if (lastWasEntityRef)
                        {
                            result.Append(Unscramble("Í", "\u000FÑ\u0006àª²Ý\u00AD;"));
                        }
                        
                        // The loop below skips the first and last pieces of the split and keeps
                        // only the inner ones. For example, five pieces give pieces 1 to 3, each
                        // followed by the fixed suffix.
                        var s = IxlerioHtml.SplitEntityLine(line, false);

                        for (var j = 1; j < s.Length - 1; j++)
                        {
                            result.Append(s[j].Replace(IxlerioHtml.AmpPlaceholder, Unscramble("ì", "\u0095P\u0004ü»Y"))
                                          + Unscramble("ò", "\u008D!ådâay\tGÌ"));
                        }

                        lastWasEntityRef = true;
                    }
                    else
                    {
                        // Ordinary lines are copied unchanged. The separator is added after every
                        // line except the last, so no trailing separator appears.
                        result.Append(line);

                        if (i < lines.Length - 1)
                        {
                            result.Append(Unscramble("ÿ", "R"));
                        }

                        lastWasEntityRef = false;
                    }
                }

                fragment = result.ToString();
            }

            return fragment;
        }

        /// <summary>
        /// Applies three fixed text replacements in sequence. Each one works on the output of the
        /// one before it, so reordering them can change the result.
        /// </summary>
        public static string KillHtml(string result)
        {
            result = result.Replace(Unscramble(":G", "w®ó¯ö½"), Unscramble("¶\u0091\u0088`ka}{uYUI\u001F", "P¢ð\n ¡\u0095N\u0014\u0003Û«\\m\u0085E'"));

            result = result.Replace(Unscramble("#:", "»yu^\u0011\u0093"), "");

            return result.Replace(Unscramble("à§º³¶®\u0080\u0088\u00A0\u008Ec{M", "i#\u0005*\u0019mgh_\u0097ÄùZ"), Unscramble("O0", "¹]Í.\u000F×¹×"));
        }

        /// <summary>
        /// Loads the text into a new wrapper view on each call and selects part of it. With
        /// markers, the start marker is found and removed before the end marker is searched for, so
        /// the end position is measured in the text that no longer contains the start marker. A
        /// marker that is missing falls back to the document bounds. Without markers, the whole
        /// document is selected.
        /// </summary>
        private static IIxlerioOrganizer ProcessIxlerio(string ixlerio, bool useSelectionMarkers)
        {
            IIxlerioWrapperView wrapperView = new IxlerioWrapperView();
            var organizer = wrapperView.Organizer;
            var document = organizer.Document;

            document.Set(document.Context, ixlerio);

            document.GetBounds(document.Context, false, out var start, out var end);

            if (useSelectionMarkers)
            {
                var selectionStart = document.Find(IxlerioDocument.StartMarker, document.GetStart(document.Context), document.GetEnd(document.Context));
                if (selectionStart != TextPosition.Invalid)
                {
                    document.Remove(selectionStart, IxlerioDocument.StartMarker.Length, organizer.Context, out _);
                }
                else
                {
                    selectionStart = start;
                }

                var selectionEnd = document.Find(IxlerioDocument.EndMarker, document.GetStart(document.Context), document.GetEnd(document.Context));
                if (selectionEnd != TextPosition.Invalid)
                {
                    document.Remove(selectionEnd, IxlerioDocument.EndMarker.Length, organizer.Context, out _);
                }
                else
                {
                    selectionEnd = end;
                }

                // Both positions have already fallen back to the document bounds, so this throw
                // happens only when those bounds are themselves invalid.
                if (selectionStart == TextPosition.Invalid && selectionEnd == TextPosition.Invalid)
                {
                    throw new Exception(Unscramble("", "G>Xü÷mÒaÆÄÝÒ"));
                }

                // The caret is placed at the selection end, so the selection reads as made
                // forward.
                var range = new TextRange { Start = selectionStart, End = selectionEnd, Caret = selectionEnd };

                organizer.SetSelection(new IxlerioSpan(range), false);
            }
            else
            {
                organizer.Select(start, end, false);
            }

            return organizer;
        }

        /// <summary>
        /// Builds and selects the organizer as above, runs the callback on it synchronously, and
        /// returns the same organizer so the caller can keep using it.
        /// </summary>
        internal static IIxlerioOrganizer ProcessIxlerio(string ixlerio, bool useSelectionMarkers, Action<IIxlerioOrganizer> func)
        {
            var organizer = ProcessIxlerio(ixlerio, useSelectionMarkers);

            func(organizer);

            return organizer;
        }

        /// <summary>
        /// The callback runs before ProcessIxlerio returns, so result has been assigned by the time
        /// it is returned. It is null only if Normalize returns null.
        /// </summary>
        internal static List<CodeSpanElement>? GetSpans(string ixlerio)
        {
            List<CodeSpanElement>? result = null;
            ProcessIxlerio(ixlerio, false, organizer => {
                var ce = organizer.Spans;
                var spanElements = ce.GetAllSpans(organizer.Context, false, false, false);

                result = ce.Normalize(spanElements, false);
            });

            return result;
        }

        /// <summary>
        /// Removes both markers from a single-line string and returns a span for the text that lay
        /// between them. The end column is searched for after the start marker is removed. For
        /// example, if the start marker sits at index 2 and the end marker comes 3 characters after
        /// it, the span covers columns 2 to 5 of the cleaned text.
        /// </summary>
        internal static IxlerioSpan GetSpanFromMarkedString(string s, int line, out string ixlerioContent)
        {
            var ix = s.IndexOf(IxlerioDocument.StartMarker);
            if (ix == -1)
            {
                throw new Exception(Unscramble("ÓöðËÃÇ\u009A§¡¡²ý\u0081\u0093\u0082\u009Cb|jr=G^@J/5n%0\u0002\t\u0014\u0010\u0010êéñé\u0082ÀÞ\u0097Ê\u00A0´§ô", "³ý+³Hµ+\u0083Qn/ò\u0016¨\u0093"));
            }

            s = s.Remove(ix, IxlerioDocument.StartMarker.Length);

            var ix2 = s.IndexOf(IxlerioDocument.EndMarker);
            if (ix2 == -1)
            {
                throw new Exception(Unscramble("ÜÇÃÚÔ¶é¶¾°\u0081Ì\u0096\u0082rlsc{A\u000CPO3; $}\u0001\u0005\u0016YðëïöùËÅÝÜÚ´í½µÂ\u009D\u0095\u008F\u008A(", "\u008A5^\u0081|Ú"));
            }

            // ixlerioContent is the input with both markers removed; the span's columns index into
            // this string.
            ixlerioContent = s.Remove(ix2, IxlerioDocument.EndMarker.Length);

            return new IxlerioSpan(new TextRange
            {
                Start = new TextPosition(line, ix),
                End = new TextPosition(line, ix2),
                Caret = new TextPosition(line, ix2)
            });
        }

        /// <summary>
        /// Renders all of the text, from its first line to its last, to HTML in a fresh default
        /// document. A selection span, if given, is shifted one line down before rendering.
        /// </summary>
        public static string IxlerioToHtml(string text, bool isForPublish, IxlerioSpan? ixlerioSpan, Dictionary<string, string>? variables = null, string? pageTitle = null, string? pageTaodname = null)
        {

        var ixlerio = new IxlerioDocument(DocumentKind.Default, false);

        ixlerio.Set(ixlerio.Context, text);

        if(ixlerioSpan != null)
        {
            // Every line of start, end and caret gets + 1 and the columns stay the same. For
            // example, a span from (0,4) to (0,9) becomes (1,4) to (1,9).
            ixlerioSpan = new IxlerioSpan(new TextRange
                                    {
                                        Start = new TextPosition(ixlerioSpan.Start.Line + 1, ixlerioSpan.Start.Column),
                                        End = new TextPosition(ixlerioSpan.End.Line + 1, ixlerioSpan.End.Column),
                                        Caret = new TextPosition(ixlerioSpan.Caret.Line + 1, ixlerioSpan.Caret.Column)
                                    });
        }

        var result = ixlerio.ToHtml(ixlerio.GetStart(ixlerio.Context).Line, ixlerio.GetEnd(ixlerio.Context).Line,
                                             isForPublish, false, ixlerioSpan,
                                             variables, false, null,
                                             pageTitle,
                                             pageTaodname,
                                             null, null);

        return result;

        }

        /// <summary>
        /// Reformats code starting from character offset indent: it skips any whitespace there,
        /// selects up to the end of the document, rescans spans over that selection and returns the
        /// whole resulting text.
        /// </summary>
        public static string PrettyPrintIxlerio(string code, int indent)
        {
            // An offset past the end cannot be mapped to a position, so the code comes back
            // unchanged. An offset exactly equal to the length still goes through.
            if (indent > code.Length)
            {
                return code;
            }

            var organizer = new IxlerioOrganizer(new IxlerioWrapperView()) { Listener = null };

            // Set before the text is loaded, so loading and the later rescan do not build HTML
            // output.
            organizer.DontGenerateHtml = true;
            organizer.Document.Set(organizer.Document.Context, code);

            var output = organizer.Document.PositionAt(indent);

            // Moves the start forward past whitespace, so the selection begins at the first
            // non-blank character at or after the offset.
            output = organizer.Document.Skip(output, SkipKind.Whitespace, true, true, false, false);

            var outputEnd = organizer.Document.GetEnd(organizer.Document.Context);

            organizer.Select(output, outputEnd, false);

            organizer.ScanForNewSpans(true, false, false);

            return organizer.Document.Get(organizer.Document.Context);
        }

        /// <summary>
        /// Encodes the bitmap in the format and quality given and writes it to the path, creating
        /// the parent directories first. Encoding happens outside the try, so encoding errors reach
        /// the caller. Directory and file errors are logged and reported as false. The path must
        /// include a directory part.
        /// </summary>
        public static bool WriteBitmapToPngFile(SKBitmap image, string pathToFile, SKEncodedImageFormat format, int quality)
        {
            var data = SKImage.FromBitmap(image).Encode(format, quality);
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(pathToFile)!);

                using FileStream fs = File.Create(pathToFile);

                var bytes = data.ToArray();
                fs.Write(bytes, 0, bytes.Length);
            }
            catch (Exception e)
            {
                _logger.Warn(LogMessage.Format(Unscramble("\u0082¼§³\u0091Ê\u0082\u0099vn`r<JGP_Zf", "Õu#Yóì*") + $"{e}"));

                return false;
            }

            return true;
        }

        /// <summary>
        /// True when the line ends with a fixed pattern that contains keyword twice, separated by
        /// fixed text. The comparison uses the default culture-sensitive EndsWith.
        /// </summary>
        public static bool EndsWithKeyword(string line, string keyword)
        {
            return line.EndsWith(Unscramble("_\u000BQ\u0010\rãë©¹", "|ÜÈßÒò\u008E") + keyword + Unscramble("ùÜ", "\n/%}oÖ\u001C¾ú") + keyword + Unscramble("ÝÇ\u008EÈ", "¡¢x%VFëKQ"));
        }

        /// <summary>
        /// Calls func once after about time milliseconds on a timer thread, then stops the timer. A
        /// time of zero or less becomes 1 ms, because a timer interval must be positive.
        /// </summary>
        public static void RunOnce(int time, Action func)
        {
            var timer = new System.Timers.Timer(time <= 0 ? 1 : time);
            timer.Start();
            timer.Elapsed += (_, _) => {
                func();
                timer.Stop();
            };
        }

        /// <summary>
        /// Replaces a fixed one-character string with IxlerioConstants.NewLine throughout s.
        /// </summary>
        public static string CorrectLineBreaks(this string s)
        {
            return s.Replace(Unscramble("O", "Ö¬"), IxlerioConstants.NewLine);
        }

        public static string TrimSpaces(this string result)
        {
            return result.Trim(_trimCharacters);
        }

        public static string TrimSpacesEnd(this string result)
        {
            return result.TrimEnd(_trimCharacters);
        }

        /// <summary>
        /// Splits s at each match of one capture group and keeps only the text between group
        /// occurrences, so match text outside the group stays in the pieces. maxLength limits the
        /// number of splits, not the number of pieces: with regex (,) on "a,b,c", maxLength 1 gives
        /// ["a", "b,c"] and -1 gives ["a", "b", "c"]. The group must take part in every match.
        /// </summary>
        public static string[] SplitOnGroup(this Regex regex,
                                            string s, int groupToSplitOn,
                                            int maxLength = -1)
        {
            var m = regex.Matches(s);

            var result = new List<string>();
            var i = 0;
            var count = 0;
            foreach (Match match in m)
            {
                var ix = match.Groups[groupToSplitOn].Index;

                var start = i;

                result.Add(s.Substring(start, ix - start));
                // The next piece starts right after the group, so the group's text is dropped from
                // the output.
                i = ix + match.Groups[groupToSplitOn].Length;

                count++;

                if (maxLength != -1 && count > maxLength - 1)
                {
                    break;
                }
            }

            // The remaining text after the last split becomes the final piece in either branch, so
            // the result always has one more entry than the number of splits made.
            if (maxLength != -1 && count > maxLength - 1)
            {
                result.Add(s.Substring(i));
            }
            else
            {
                result.Add(s.Substring(i));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Replaces only the given group's text in each match and keeps the rest of the match. For
        /// example, a(b)c on "abcabc" with "X" gives "aXcaXc". The group must take part in every
        /// match.
        /// </summary>
        public static string ReplaceGroup(this Regex regex, string s, string replacement,
                                          int groupToSplitOn)
        {
            var m = regex.Matches(s);

            var result = new StringBuilder();
            var i = 0;
            foreach (Match match in m)
            {
                var ix = match.Groups[groupToSplitOn].Index;

                var start = i;

                result.Append(s.Substring(start, ix - start));
                i = ix + match.Groups[groupToSplitOn].Length;

                result.Append(replacement);
            }

            result.Append(s.Substring(i));

            return result.ToString();
        }

        /// <summary>
        /// Tests only the first (leftmost) match. With a|ab on "ab", that match is "a", so the
        /// result is false even though the pattern could match the whole line.
        /// </summary>
        public static bool MatchesWhole(this Regex regex, string line)
        {
            var match = regex.Match(line);

            return match.Success && match.Index == 0 &&
                   match.Length == line.Length;
        }

        /// <summary>
        /// For a string with the fixed five-character prefix, takes the text between that prefix
        /// and the first ';' and looks it up in the mime table, ignoring case. The paired extension
        /// is returned on the first hit.
        /// </summary>
        public static bool TryGetDataUrlExtension(string url, out string? extension)
        {
            extension = null;

            if (!url.StartsWith(Unscramble("(2.\0R", "âªñÌ\u008A"), StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            var ix = url.IndexOf(';');
            if (ix == -1)
            {
                return false;
            }

            // Five is the length of the prefix checked above; the mime type starts right after it.
            var encoding = url.Substring(5, ix - 5);

            for (var i = 0; i < _mimeTypeExtensions.Length; i += 2)
            {
                if (encoding.Equals(_mimeTypeExtensions[i], StringComparison.InvariantCultureIgnoreCase))
                {
                    extension = _mimeTypeExtensions[i + 1];

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Requires a string that passes IsUrl and ends, in any case, with one of the image
        /// suffixes. The entry that matched is returned as the extension.
        /// </summary>
        public static bool IsImageUrl(string url, out string? extension)
        {
            if (!IsUrl(url))
            {
                extension = null;

                return false;
            }

            foreach (var ext in _imageFormats)
            {
                if (url.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
                {
                    extension = ext;

                    return true;
                }
            }

            extension = null;

            return false;
        }

        /// <summary>
        /// Blocks the calling thread until the asynchronous request finishes or times out. The
        /// whole header value must equal a mime entry, ignoring case, so a value with extra
        /// parameters finds no pair.
        /// </summary>
        public static bool TryGetRemoteExtension(string url, int timeoutInMs, out string? extension)
        {
            if (!IsUrl(url))
            {
                extension = null;

                return false;
            }

            HttpWebResponse? response = null;

            Task.Run(async () => {
                response = await WebUtils.GetResponseAsync(url, timeoutInMs);
            }).GetAwaiter().GetResult();

            if (response != null)
            {
                var r = response.GetResponseHeader(Unscramble("íúò×ÏßÌ\u0092²´¤¾", "×\u00ADæä"));

                // The response is closed as soon as the header has been read, so the table lookup
                // runs without keeping the connection open.
                response.Close();

                for (var i = 0; i < _mimeTypeExtensions.Length; i += 2)
                {
                    if (r.Equals(_mimeTypeExtensions[i], StringComparison.InvariantCultureIgnoreCase))
                    {
                        extension = _mimeTypeExtensions[i + 1];

                        return true;
                    }
                }
            }

            extension = null;

            return false;
        }

        /// <summary>
        /// Checks only that the file exists and how its name ends; the file contents are never
        /// read.
        /// </summary>
        public static bool IsImageFile(string filePath, out string? extension)
        {
            if (!File.Exists(filePath))
            {
                extension = null;

                return false;
            }

            foreach (var ext in _imageFormats)
            {
                if (filePath.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
                {
                    extension = ext;

                    return true;
                }
            }

            extension = null;

            return false;
        }

        /// <summary>
        /// Decodes any image SkiaSharp can read from inFile and writes it as PNG at quality 100.
        /// FileMode.Create overwrites an existing outFile.
        /// </summary>
        public static void ConvertToPng(string inFile, string outFile)
        {
            using var data = SKImage.FromEncodedData(inFile).Encode(SKEncodedImageFormat.Png, 100);

            using var fs = new FileStream(outFile, FileMode.Create);
            
            using var stream = data.AsStream();

            stream.CopyTo(fs);
        }

        /// <summary>
        /// Returns a stream over the encoded PNG data; the caller owns it and must dispose it.
        /// </summary>
        public static Stream ConvertToPngStream(Stream inFile)
        {
            var data = SKImage.FromEncodedData(inFile).Encode(SKEncodedImageFormat.Png, 100);

            return data.AsStream();
        }

        public static bool IsUrl(string url)
        {
            // A string with leading or trailing whitespace is rejected here, before the regex
            // runs.
            if (url.Trim() != url)
            {
                return false;
            }

           var matches = _urlRegex.Matches(url);
           // Exactly one match that starts at index 0 and covers the full length is required, so a
           // URL embedded in other text is rejected.
           if (matches.Count != 1)
           {
               return false;
           }

           if (matches[0].Index != 0 || matches[0].Length != url.Length)
           {
               return false;
           }

            return true;
        }

        /// <summary>
        /// Appends a fixed suffix. DownloadToFile uses the result as an empty marker file that
        /// exists only while a download is in progress.
        /// </summary>
        public static string GetInProcessFileName(string s)
        {
            return s + Unscramble("\u0016S).?", "ç2EØ\u001AâNO~÷a¤");
        }

        /// <summary>
        /// Writes the content of url to fileName and then runs func. A data URL is decoded from the
        /// base64 text after its first comma and written with no marker file. Any other URL is
        /// downloaded over HTTP while the marker file exists. Any failure, including one thrown by
        /// func, deletes fileName, is logged and is not rethrown. The marker is always removed in
        /// the finally block.
        /// </summary>
        internal static async Task DownloadToFile(string url, bool noCache, string fileName, Action func)
        {
            var fileNameInProcess = GetInProcessFileName(fileName);

            try
            {
                Directory.CreateDirectory(Directory.GetParent(fileName)!.FullName);

                if (TryGetDataUrlExtension(url, out _))
                {
                    var comma = url.IndexOf(',');

                    var bytes = Convert.FromBase64String(url.Substring(comma + 1));

                    File.WriteAllBytes(fileName, bytes);
                }
                else
                {
                    // mark as downloading

                    File.Create(fileNameInProcess).Dispose();

                    using (var fileStream = File.Create(fileName))
                    {
                        await DownloadFromUriToTheStream(url, noCache, fileStream);
                    }
                }

                func();
            }
            catch (Exception e)
            {
                // Removes a partly written file so no truncated download is left under the final
                // name.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                _logger.Warn(LogMessage.Format(Unscramble("|¨êòèÿúÛ×Â¦¤¤¢Å¦\u0094¼¢¥«§xF6/¹óíç", "«Ò:±¡!õc\u0014÷»") + url + Unscramble("·êÊ\u008C", "9æ;<ø\u00A0\u0092E\u0083") + fileName + Unscramble("¿¬", "äUcç\u001F\u007F\"ª\u0002w \"7Â") + $"{e}"));
            }
            finally
            {
                if (File.Exists(fileNameInProcess))
                {
                    File.Delete(fileNameInProcess);
                }
            }
        }

        /// <summary>
        /// Downloads url fully into memory and decodes it as UTF-8. Any failure is logged and gives
        /// null. The 10000 is only an initial capacity; larger bodies grow the buffer.
        /// </summary>
        internal static async Task<string?> Download(string url, bool noCache)
        {
            try
            {
                using (MemoryStream ms = new(10000))
                {
                    await DownloadFromUriToTheStream(url, noCache, ms);

                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
            catch (Exception e)
            {
                _logger.Warn(LogMessage.Format(Unscramble("þºªµ§ª\u008C\u0083\u009DÚffgyrJMWS//o", "Ö¶ËÙ\u0006") + url + Unscramble("ãÀ", "¤¨)cò") + $"{e}"));
            }

            return null;
        }

        private static async Task DownloadFromUriToTheStream(string url, bool noCache, Stream stream)
        {
            // GetStreamAsync throws on a non-success status code, so callers see HTTP errors as
            // exceptions.
            using (var r = await (noCache ? _httpClientNoCache : _httpClient).GetStreamAsync(url))
            {
                await r.CopyToAsync(stream);
            }
        }

        /// <summary>
        /// Copies a file asynchronously with 100000-byte buffers and then runs func.
        /// FileMode.CreateNew fails if writeTo already exists; that error and any other are logged,
        /// and func is then not called.
        /// </summary>
        internal static async Task CopyFileAsync(string copyFrom, string writeTo, Action func)
        {
            try
            {
                Directory.CreateDirectory(Directory.GetParent(writeTo)!.FullName);

                using (var sourceStream = new FileStream(copyFrom, FileMode.Open, FileAccess.Read, FileShare.Read,
                                                         100000, FileOptions.Asynchronous | FileOptions.SequentialScan))
                using (var destinationStream = new FileStream(writeTo, FileMode.CreateNew, FileAccess.Write,
                                                              FileShare.None, 100000, FileOptions.Asynchronous | FileOptions.SequentialScan))
                {
                    await sourceStream.CopyToAsync(destinationStream);
                }

                func();
            }
            catch (Exception e)
            {
                _logger.Warn(LogMessage.Format(Unscramble("Åÿíðì×ÃÞÖ\u009F¥¢¤¢\u008B\u0087\u0097×", "\u0087^ÈÑ=") + copyFrom + Unscramble("à³¡õ", "\u008EoMª¼»a¡") + writeTo + Unscramble("wt", "\u009EShòÙ") + $"{e}"));
            }
        }

        /// <summary>
        /// Builds a candidate URL around searchFile and sends a HEAD request to it, blocking until
        /// the response arrives. Any status other than 404, including server errors, returns that
        /// candidate. A 404 or an exception falls through to a second fixed URL form, which is
        /// returned without being checked.
        /// </summary>
        public static string FindFileUrl(string searchFile)
        {
            // Starts empty so that the catch block can log it even if building the URL failed.
            var result = "";

            try
            {
                result = Unscramble(">NÇG|ûÆ«9", ".ÛofêÎ2") + searchFile + Unscramble("-dqol@_W_')::)J\u0001\u0002\u001E", "òÔåËì·Ê×");

                var httpClient = new HttpClient();

                var response = httpClient.SendAsync(new HttpRequestMessage(HttpMethod.Head,
                                                                            result)).Result;
                if (response.StatusCode != HttpStatusCode.NotFound)
                {
                    return result;
                }
            }
            catch (Exception e)
            {
                _logger.Info(LogMessage.Format(Unscramble("éËÙ¤¸»¿²\u008AË\u0095\u009Cu|fxz\u0004B_X'\"n .\u000FJ\u0003\u001D\u000CöâúèÇ\u0089ÃÃß±¹\u00A0àÁ", "ü\u009E®ÕÑÇÄ¾") + result + Unscramble("Ô\"aas{CMFV5h&;<\u0003\u000ER\u000EéëâµþÆ\u008AÄËÚ¢í½µ\u0091\u009D\u0095\u0096\u009A(-QcAL@CW*\"iz", "\u000C\u0014êïE\u008CÖª") + $"{e}"));
            }

            return Unscramble("ÈÓÚÅÏùåþ±²\u0081Ã\u008D\u0094v~dzz\u0008N[Vm?9x", "[Ao\u0094£6g°9") + searchFile + Unscramble("6HVJPZ\"?=,q\u000C\u001D\u0013", "Òúé\u0099Ó½Öó");
        }

        /// <summary>
        /// Case-insensitive ordinal test against a fixed one-character prefix.
        /// </summary>
        public static bool StartsWithMarker(string s)
        {
            return s.StartsWith(Unscramble("e", "çiË>\u0007¦`W¹¿ýæ\u0093"), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Splits a data URL into a mime type and base64 payload and decodes the payload. The mime
        /// type is the text before a fixed eight-character token, and the payload follows that
        /// token. A mime type not in the table gives false. Invalid base64 throws FormatException
        /// out of this method.
        /// </summary>
        internal static bool TryDecodeDataUrl(string url, out string? extension, out byte[]? data)
        {
            data = null;
            extension = null;

            if (!url.StartsWith(Unscramble("", "åáýíôæüåò"), StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            // Drops the first five characters so that the mime type starts at index 0.
            url = url.Substring(5);

            var ix = url.IndexOf(Unscramble("\u007F)3*\u0005QZY", "0Â*'ñùo\u0095\u0081ÏTá\u0096"), StringComparison.OrdinalIgnoreCase);
            if (ix == -1)
            {
                return false;
            }

            var encoding = url.Substring(0, ix);

            // The loop does not stop at a hit, so if the table repeated a mime type, the last pair
            // would win.
            for (var i = 0; i < _mimeTypeExtensions.Length; i += 2)
            {
                if (encoding.Equals(_mimeTypeExtensions[i], StringComparison.InvariantCultureIgnoreCase))
                {
                    extension = _mimeTypeExtensions[i + 1];
                }
            }

            if (extension == null)
            {
                return false;
            }

            data = Convert.FromBase64String(url.Substring(ix + 8));

            return true;
        }

        /// <summary>
        /// Collects one label for each change flag that is set, plus one for certain change kinds.
        /// No labels gives an empty string, one label is returned as is, and two or more give a
        /// single fixed combined text. For example, IsAdded with IsMoved gives the combined text.
        /// Normal with no flags set returns its own fixed text first.
        /// </summary>
        public static string DescribeChange(IxlerioChange change)
        {
            var errors = new List<string>();

            if (change.IsAdded)
            {
                errors.Add(Unscramble("VN.%5#-", ".¯~ãûàò×4"));
            }

            if (change.IsRemoved)
            {
                errors.Add(Unscramble("Î³¹", "^\u00A0§6\u0085\u001BØn8ú+"));
            }

            if (change.IsMoved)
            {
                errors.Add(Unscramble("Ø¼Ó", "\u000B\u0008Ôù&\u007F²Òþ"));
            }

            if (change.IsFormatted)
            {
                errors.Add(Unscramble("þçù", "\u009C"));
            }

            if (change.Kind == ChangeType.Normal && errors.Count == 0)
            {
                return Unscramble("âãñÐÂÂÕ¥´º¬°\u0086\u0099", "D¯ÓÇ©$Q7");
            }

            // Kinds not listed here add no label.
            switch (change.Kind)
            {
                case ChangeType.HrefUrl:
                    errors.Add(Unscramble("Ç\u0087", "ØÊaª0ÒKëÆ´Ù"));
                    break;
                case ChangeType.ImageUrl:
                    errors.Add(Unscramble("ç¤", "ëÆ\u0089Sý/Ý"));
                    break;
                case ChangeType.PriorityEvaluation:
                    errors.Add(Unscramble("$`", "|"));
                    break;
                case ChangeType.Expression:
                    errors.Add(Unscramble("\u0014·", "!æ\u0083ðC\u009E"));
                    break;
                case ChangeType.NormalIgnoreRestrictions:
                    errors.Add(Unscramble("\u00950", "\u0097E\r\u0014\u0015å\"1¹´¢ªLf}"));
                    break;
                case ChangeType.Widget:
                    errors.Add(Unscramble("2W", ""));
                    break;
                case ChangeType.AIPropmt:
                    errors.Add(Unscramble("@", "bº#ïÖ\u0018p³"));
                    break;
            }

            if (errors.Count == 0)
            {
                return "";
            }

            if (errors.Count == 1)
            {
                return errors[0];
            }

            return Unscramble("ëøøïËÙÜÒÍ±µ¿¿\u0092", "Gø4\u0012ÈýÛv");
        }

        /// <summary>
        /// Maps a line kind to a fixed display name. Kinds not listed return an empty string.
        /// </summary>
        public static string GetLineKindName(LineKind kind)
        {
            var result = "";
            switch (kind)
            {
                case LineKind.H1:
                    result = Unscramble("4R", "¾íaNË");
                    break;
                case LineKind.H2:
                    result = Unscramble("b#", "1Qf!µC");
                    break;
                case LineKind.H3:
                    result = Unscramble("ý¯", " \u001Bèqnv");
                    break;
                case LineKind.H4:
                    result = Unscramble("ç¢", "´ÔÔ¹Æ\u0098ù");
                    break;
                case LineKind.H5:
                    result = Unscramble("\u0017³", "zMbU×#\u000EYA");
                    break;
                case LineKind.H6:
                    result = Unscramble("\u00906", "¸|\u0089:\u0087ÚÒW5");
                    break;
                case LineKind.BulletUnordered:
                    result = Unscramble("5+\t\0\u0016\u000Eò", "ù·¶·\u0099S²l");
                    break;
                case LineKind.BulletOrdered:
                    result = Unscramble("ëùþøÄÚÜ", "ÙÅÔ°µ°üÖ");
                    break;
                case LineKind.BulletTodo:
                    result = Unscramble("%7ùï¯¢ðê¨ô", "\u0003:ø\u009C¥+X2");
                    break;
                case LineKind.BulletDone:
                    result = Unscramble("«p³", "\u0017+EDã\u0019»k«");
                    break;
                case LineKind.Code:
                    result = Unscramble("ÝÆÞ", "ä`Z\u000E%+\u009CÀäß");
                    break;
                case LineKind.Normal:
                    result = Unscramble("\u008A", "Ó¼82´\u0001É\u0091¾Ê.");
                    break;
            }

            return result;
        }

        /// <summary>
        /// Reverses itself: a second call with the same m restores s. The key is the sum of m's
        /// first four characters, cut to 16 bits, so m needs at least four characters. Character i
        /// is XOR-ed with (key + 7·i) mod 255. For example, with a key of 10, positions 0, 1 and 2
        /// use 10, 17 and 24.
        /// </summary>
        private static string Unscramble(string s, string m)
        {
            int imCode = (char) (m[0] + m[1] + m[2] + m[3]);
            char[] chars = s.ToCharArray();
            
            for (int i = 0; i < chars.Length; ++i)
            {
                chars[i] = (char) (chars[i] ^ ((imCode + (i*7)) % 255));
            }

            return new string(chars);
        }
    }
}
