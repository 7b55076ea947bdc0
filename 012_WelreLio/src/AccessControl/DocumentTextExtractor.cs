using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Claunia.PropertyList;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using HtmlAgilityPack;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.DocumentLayoutAnalysis;
using UglyToad.PdfPig.DocumentLayoutAnalysis.PageSegmenter;
using Cell = DocumentFormat.OpenXml.Spreadsheet.Cell;
using CellValues = DocumentFormat.OpenXml.Spreadsheet.CellValues;
using DrawingParagraph = DocumentFormat.OpenXml.Drawing.Paragraph;
using DrawingText = DocumentFormat.OpenXml.Drawing.Text;
using Page = UglyToad.PdfPig.Content.Page;
using SlideId = DocumentFormat.OpenXml.Presentation.SlideId;

namespace WelreLio.AccessControl
{
    public class DocumentTextExtractor
    {
        private const long DefaultMaxTextLength = 1000 * 1000L; // 1Mb
        private const long DefaultMaxFileSize = 50 * 1000 * 1000L; // 50Mb
        private const int PdfOpenTimeoutMs = 30000;
        private readonly string tempDirectory;

        private Timer cleanupTimer;

        public int FailureCount { get; private set; }
        public int SuccessCount { get; private set; }
        public int PendingTaskCount => pendingTasks.Count;
        private readonly HashSet<string> supportedExtensions = new HashSet<string>
        {
            Decode("Þ\u009F\u008Aka", ""),
            Decode(")~qz", "7Q\u008DðìóF"),
            Decode("\t\\AZ", ""),
            Decode("ï¬\u00A0µ", "²üS¾\u0005Wå"),
            Decode("{8\u000C\t\t", "\u000E@Lº¤Ýc=E¿\u0005"),
            Decode("Y\u000Eõø", "B±j\u0019þ\u00A0yOØ²o"),
            Decode("", "JõÖH:\u001E2Æ7\u0092.ò"),
            Decode("g(;-", ""),
            Decode("\u0082ËÖ²°", ">D^Ë\u0019S>Úû"),
            Decode("£þëÅ", "È§\u007F\u009DâaÖ"),
            Decode("\u0007ZG[\"", "\u000B¡ø\u0083"),
            Decode("k<==", ""),
            Decode("³ÐÂÔß", ""),
            Decode("\u0094µ°»", "¨«Ô\u0091Då9"),
            Decode("Ã\u0098\u0094d", "-Ì®EØ\u0018l\u000E"),
            Decode("t\u000C\u000C", ""),
            Decode("*d`~", "e\u00A0\u0012ëÓ"),
            Decode(":vOH@", ""),
            Decode("Ôkdh", "\u0085QSÐÓsg\\"),
            Decode("»äÎÃßÜ", "\u0081;¡7\r"),
            Decode("þº³", ""),
            Decode("", ""),
            Decode("`85\r\u000E", "¤qÎi\u001Bð±\u009A\u001C}p"),
            Decode("v,\u000B\0\u000C", "×\u0098\u0094S]\t6*\r"),
            Decode("£ùüÏÑ", "\u00A0XÞµ\u0004"),
            Decode(")c|rGD^\\Z", "")
        };

        private List<ExtractionRecord> activeRecords = new List<ExtractionRecord>();
        private readonly long maxFileSize = 50 * 1000 * 1000L; // 50Mb
        private readonly long maxTextLength = 1000 * 1000L; // 1Mb
        private ConcurrentDictionary<Task, byte> pendingTasks = new ConcurrentDictionary<Task, byte>();

        static readonly WelreLio.Common.Logging.ILogger Log =
            WelreLio.Common.Logging.LoggerFactory.CreateLogger(Decode("#\u0016àÎáûÈÆ\u0081åØ¥¹±±Î³\u008B\u008D\u0088AsfkADZZN", ""));

        public DocumentTextExtractor(WelreLio.Sys.IndexingSettings settings,
            WelreLio.Sys.DirectoryHelper.TempFolderProvider tempFolderProvider)
        {
            maxFileSize = settings.MaxFileSize;
            maxTextLength = settings.MaxTextLength;
            tempDirectory = tempFolderProvider.GetTempDirectory();
            cleanupTimer = new Timer(_ => { CleanupPendingTasks(); }, null, TimeSpan.FromSeconds(10),
                TimeSpan.FromSeconds(10));
        }

        private class ExtractionRecord : IComparable
        {
            private string label;
            public string FilePath { get; private set; }
            public long SizeBytes { get; private set; }

            public string Label
            {
                get => label;
                set
                {
                    label = value;
                    LastModified = DateTime.Now;
                }
            }

            public Guid Id { get; private set; } = Guid.NewGuid();
            public DateTime Created { get; private set; } = DateTime.Now;
            public DateTime LastModified { get; private set; } = DateTime.Now;

            public ExtractionRecord(string filePath, long sizeBytes)
            {
                FilePath = filePath;
                SizeBytes = sizeBytes;
            }

            public int CompareTo(object obj)
            {
                if (obj is not ExtractionRecord other)
                    return 1;
                return Created.CompareTo(other.Created);
            }

            public override string ToString() => $"{FilePath}{Decode("ÐÑ", "|Ã&\u0084[ÅMý³")}{SizeBytes / 1000d:N0}{Decode("V6ª«", "")}{Created}{Decode("õñÃ", "=PÈ\u007F_B")}{LastModified}{Decode("\u001D\u001A", "")}{Label}";

            private static string Decode(string value, string key)
            {
                char seed = (char)(key[0] + key[1] +
                                   key[2] + key[3]);
                char[] @char = value.ToCharArray();

                for (int i = 0; i < @char.Length; ++i)
                    @char[i] = (char)(@char[i] ^ (seed + i * 7) % 255);

                return new string(@char);
            }
        }

        public List<string> GetRecordDescriptions()
        {
            List<ExtractionRecord> records = new List<ExtractionRecord>();
            lock (activeRecords)
            {
                records = activeRecords.ToList();
            }

            records.Sort();

            return records.Select(item => item.ToString())
                .ToList();
        }

        public bool IsSupportedFile(string filePath)
        {
            string extension = Path.GetExtension(filePath).ToLower();
            return supportedExtensions.Contains(extension);
        }

        private static string Decode(string value, string key)
        {
            if (key.Length < 4) return value;
            char seed = (char)(key[0] + key[1] + key[2] +
                               key[3]);
            char[] @char = value.ToCharArray();

            for (int i = 0; i < @char.Length; ++i)
                @char[i] = (char)(@char[i] ^ (seed + i * 7) % 255);

            return new string(@char);
        }

        public string ExtractText(string filePath, Stream stream)
        {
            if (stream.Length == 0 || stream.Length > maxFileSize)
                return "";

            string extension = Path.GetExtension(filePath).ToLower();

            ExtractionRecord extractionRecord =
                new ExtractionRecord(filePath, stream.Length);
            lock (activeRecords)
            {
                activeRecords.Add(extractionRecord);
            }

            try
            {
                switch (extension)
                {
                    case ".txt" or ".log" or ".org" or ".md":
                        return ReadPlainText(stream);
                    case ".pdf":
                        return ExtractPdf(stream, extractionRecord);
                    case ".docx":
                        return ExtractDocx(stream);
                    case ".pptx":
                        return ExtractPptx(stream);
                    case ".xlsx":
                        return ExtractXlsx(stream);
                    case ".html":
                        return ExtractHtml(stream);
                    case ".mmap":
                        return ExtractMindManager(stream);
                    case ".imx":
                        return ExtractImx(stream);
                    case ".xmind":
                        return ExtractXmind(stream);
                    case ".mm":
                        return ExtractFreeMind(stream);
                    case ".itmz":
                        return ExtractITmz(stream);
                    case ".mind":
                        return ExtractMind(stream);
                    case ".smmx":
                        return ExtractSimpleMind(stream);
                    case ".mgmx":
                        return ExtractMindGenius(stream);
                    case ".mindnode":
                        return ExtractMindNode(stream);
                    default:
                        return "";
                }
            }
            catch (Exception ex)
            {
                Log
                    .Error(WelreLio.Common.Logging.Messages
                        .Format(
                            $"{Decode("y;>#9<\u00129\u0011\u0003ö©õïýÀÜÇÓ®¦ï", "¡»G\u0097Ó")}{ex}"));
                throw;
            }
            finally
            {
                lock (activeRecords)
                {
                    activeRecords.Remove(extractionRecord);
                }
            }
        }

        private static readonly string ImxPattern = Decode("", "");

        private static readonly Regex ImxRegex =
            new Regex(ImxPattern, RegexOptions.Compiled);

        private string ExtractMindManager(Stream stream)
        {
            return new WelreLio.Sys.Import.MindManager.MindManagerTextExtractor()
                .Extract(stream, tempDirectory);
        }

        private static readonly string ItmzPattern = Decode("", "z!\u001A\u008C¤");

        private static readonly Regex ItmzRegex = new Regex(ItmzPattern, RegexOptions.Compiled);

        private string ExtractImx(Stream stream)
        {
            return ExtractFromArchive(stream, ImxRegex,
                new[] { Decode("dfzt2[G]", "4@½Íµ") });
        }

        private string ExtractITmz(Stream stream)
        {
            return ExtractFromArchive(stream, ItmzRegex, new[]
            {
                Decode("V#9~>*\u0008", "³_%\u0003ª§C"),
                Decode("úÿÕÈÒÎ\u00A0æ·»±", "by>}")
            });
        }

        private string ExtractSimpleMind(Stream stream)
        {
            return ExtractFromArchive(stream, SimpleMindRegex,
                new[] { Decode("", "²ð\u0088½#\u0092") });
        }

        private string ExtractMindGenius(Stream stream)
        {
            return ExtractFromArchive(stream, MindGeniusRegex, new[]
            {
                Decode("VvCRCPR7d)53", "ýPÌö\u008Bùï{¤ß")
            });
        }

        private static readonly string SimpleMindPattern = Decode("®²¨¦\u0082ÝÕÏÊøîú\u0081¿Ê²ÜÕ:113", "úà\u009D\r>,Æ'Sñäk");

        private static readonly Regex SimpleMindRegex = new Regex(SimpleMindPattern, RegexOptions.Compiled);

        private string ExtractMindNode(Stream stream)
        {
            string extractDirectory = Path.Combine(tempDirectory, Guid.NewGuid().ToString());
            WelreLio.Common.FileSystemHelper.Extract(stream,
                extractDirectory);

            string contentsPath = Path.Combine(extractDirectory, Decode("", "\u00832´øVF$!"));

            StringBuilder titles = new StringBuilder();
            StringBuilder notes = new StringBuilder();

            NSArray mindMaps =
                (NSArray)((NSDictionary)((NSDictionary)PropertyListParser.Parse(contentsPath))
                .ObjectForKey(Decode("KNXK%8", "J§QäL£"))).ObjectForKey(Decode("",
                    "/\u00968à\nÜÄÐir"));
            List<NSDictionary> pendingNodes = new List<NSDictionary>();
            for (int i = 0; i < mindMaps.Count; i++)
            {
                NSDictionary rootNode = (NSDictionary)((NSDictionary)mindMaps[
                    i]).ObjectForKey(Decode("R'$:\u0015\r\r\u0015", "q\u008C\u0090°å¨ù"));
                pendingNodes.Add(rootNode);
            }

            while (pendingNodes.Count > 0)
            {
                NSDictionary node = pendingNodes[0];
                pendingNodes.RemoveAt(0);

                string title = Ixlerio.Text.TextNormalizer.Normalize((((NSDictionary)node.ObjectForKey(Decode(";?)\u0008\u000E", "ñ\u001D\r3¹\u0085»úÆD¥\u0096Â1Æ"))).ObjectForKey(Decode("°®ª\u00AD", "\u0001\u0092ù7ËÕ"))).ToString(), true, false, true);
                titles.Append(title + Decode(",", "-²ëZî"));

                NSDictionary note =
                    (NSDictionary)node.ObjectForKey(Decode("", "?*5Ã\u0012Ò®V P"));
                if (note != null)
                {
                    string noteText =
                        note.ObjectForKey(Decode("LXTZ\u0008,9>",
                            "êZ\r×¯\u0003àª")).ToString();
                    notes.Append(noteText + Decode("ï", "T\u0091s\u008CöW¢"));
                }

                NSArray subnodes = (NSArray)node.ObjectForKey(Decode("",
                    "\u008B÷vg¼5½Àk\u0010Gê:²¥K"));
                if (subnodes != null)
                {
                    foreach (NSObject subnode in subnodes)
                    {
                        pendingNodes.Add((NSDictionary)subnode);
                    }
                }
            }

            try
            {
                WelreLio.Sys.DirectoryHelper.Directory2.Delete(
                    extractDirectory, true);
            }
            catch
            {
                Log
                    .Warn(WelreLio.Common.Logging.Messages.Format(
                            $"{Decode("¼c`|rz\u0005X\\\u001A%-#3)\u0001K\u0006\u001Cí÷áçýÑÓ\u0091ÜÖ´¨·¯\u008D\u009B\u0089×", "·öG\u0005\u0099Á")}{extractDirectory}{Decode("ê", "")}"));
            }

            return $"{Ixlerio.StringUtils.Clean(titles.ToString(), true, true)}{Decode("\u0097", "î«ç\u001BL=\"ÉùÀ\u009D\u0018rÊË`")}{notes.ToString()}";
        }

        private string ExtractMind(Stream stream)
        {
            return ExtractFromArchiveFile(stream, Decode("", "xs\u0019Æ`\u001Dv"),
                MindRegex);
        }

        private static readonly string WordNamespace = Decode("", "ã)\u0081¢\u0080ÄÔÈ");

        private static readonly string MindGeniusPattern = Decode("", "");

        private static readonly Regex MindGeniusRegex = new Regex(MindGeniusPattern, RegexOptions.Compiled);

        private static readonly string MindPattern = Decode("", "");

        private static readonly Regex MindRegex = new Regex(MindPattern, RegexOptions.Compiled);

        private string ExtractFreeMind(Stream stream)
        {
            string content = ReadPlainText(stream);
            MatchCollection matches =
                FreeMindRegex.Matches(content);

            StringBuilder result = new StringBuilder();
            foreach (Match match in matches)
            {
                result.Append(WebUtility.HtmlDecode(match.Value) + Decode("r", "ÏÝ®\u001Cj\u009Eþ"));
            }

            return result.ToString();
        }

        private string ReadPlainText(Stream stream)
        {
            using StreamReader reader = new StreamReader(stream);
            StringBuilder text = new StringBuilder();
            int bufferSize = 100000;
            char[] buffer = new char[bufferSize];
            int read;

            do
            {
                read =
                    reader.Read(buffer, 0, bufferSize);
                text.Append(buffer, 0, read);
            } while (read > 0 && text.Length <= maxTextLength);

            return text.ToString();
        }

        private string ExtractPdf(Stream stream,
            ExtractionRecord extractionRecord)
        {
            StringBuilder text = new StringBuilder();
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                using (PdfDocument document = OpenPdf(
                    stream, extractionRecord))
                {
                    IEnumerable<Page> pages = document.GetPages();
                    int pageNumber = 0, pageCount = pages.Count();
                    extractionRecord.Label =
                        $"{Decode("=\u0017\u001Eâèð»", "\u0013~mr(\u00149K\u0086íÅ7¿t")}{pageCount}{Decode("\u0002YQP[6bs", "´\u0092gs\u0011\"")}{stopwatch.ElapsedMilliseconds:N0}{Decode("l>)", "")}";

                    foreach (Page page in pages)
                    {
                        StringBuilder pageText = new StringBuilder();

                        pageNumber++;

                        stopwatch.Restart();

                        IEnumerable<Word> words = page.GetWords();

                        foreach (TextBlock block in RecursiveXYCut.Instance.GetBlocks(words))
                        {
                            foreach (TextLine line in block.TextLines)
                            {
                                StringBuilder lineText = new StringBuilder();
                                for (int i = 0;
                                     i < line.Words.Count;
                                     i++)
                                {
                                    Word word =
                                        line.Words[i];
                                    lineText.Append(word.Text);
                                    if (i < line.Words.Count - 1)
                                    {
                                        lineText.Append(' ');
                                    }
                                }

                                lineText.Append('\n');

                                pageText.Append(lineText);
                            }
                        }

                        text.Append(pageText.Replace(
                            Decode("íÍ", "5©f{«\rT°\u009AÉ\u009E"), ""));

                        extractionRecord.Label =
                            $"{Decode("+ãîõ·", "")}{pageNumber}{Decode("X\u0010à\u00AD", "")}{pageCount}{Decode("", "<¥§Xk#G\u0001")}{pageText.Length:N0}{Decode("¼¹ôÈÚÔÐùê", "pE1«[U\"")}{text.Length:N0}{Decode("4\u0001|F[X~k", "\u0002b[Zº¨Ì")}{stopwatch.ElapsedMilliseconds:N0}{Decode("H\u0002\u0005", "\u001C\u0080Sx")}";
                        if (text.Length > maxTextLength)
                            break;
                    }
                }

                SuccessCount++;
            }
            catch (Exception ex)
            {
                FailureCount++;
                Log
                    .Error(WelreLio.Common.Logging.Messages
                        .Format(
                            $"{Decode("µ\u009Cpk{n\u0001mWUX4?;6\u000EG\u0019\u001D\u0015ïï±ýçÒßÕØ¶\u00A0¾°þ\u0095\u0088\u0095Úaf~c{KX\u0013\\.:ot", "Aìð×Í¿s`L")}{extractionRecord.FilePath}{Decode("adq\u0008;\0(\u000C\u000Fðèóã÷ÊÂàÏ¢«ª¥®§\u0084\u0087\u0097u2/", "\u0094:.FØO/")}{SuccessCount}{Decode("", "Ôü2_Õo")}{FailureCount}{Decode("", "")}{ex}"));

                throw;
            }

            Log
                .Info(WelreLio.Common.Logging.Messages
                    .Format(
                        $"{Decode("", "¦ú?é¯uwÏ")}{text.Length:N0}{Decode("", "á9´rvl\u0088EÏÅ©\u0019µ¼")}{extractionRecord.FilePath}{Decode("F\u0004\u001A[", "")}{stopwatch.Elapsed:c}"));
            return text.ToString();
        }

        private PdfDocument OpenPdf(Stream stream,
            ExtractionRecord extractionRecord, int timeoutMs = PdfOpenTimeoutMs)
        {
            PdfDocument document = null;
            Task openTask = Task.Run(() =>
            {
                try
                {
                    document =
                        PdfDocument.Open(stream);
                }
                catch (Exception ex)
                {
                    Log.Error(WelreLio.Common.Logging.Messages.Format($"{Decode("©\u0081\u0088m{0{qDHZT&h", "\u0015!\u00824")}{extractionRecord.FilePath}{Decode("]N", "én\u009DqÉ \n")}{ex.Message}"));
                }
            });

            if (!openTask.Wait(timeoutMs))
            {
                pendingTasks.TryAdd(openTask, 0);

                throw new TimeoutException(
                    $"{Decode("àÌÝ×§\u00ADð£±Å\u0080\u009C\u009Bf)@SX\u0005E]\u001A", "}_\u009E+\u0086ýÂ¨")}{timeoutMs:N0}{Decode("Q\u0015\u000C", "|;y@R")}");
            }

            return document;
        }

        private void CleanupPendingTasks()
        {
            foreach (Task task in pendingTasks.Keys)
            {
                if (task.IsFaulted)
                {
                    try
                    {
                        task.Wait();
                    }
                    catch (AggregateException)
                    {
                    }

                    pendingTasks.TryRemove(task, out byte _);
                }
                else if (task.IsCompleted)
                {
                    pendingTasks.TryRemove(task, out byte _);
                }
            }
        }

        private string ExtractDocx(Stream stream)
        {
            StringBuilder text = new StringBuilder();
            try
            {
                using WordprocessingDocument document =
                    WordprocessingDocument.Open(stream, false);
                var nameTable = new NameTable();
                var namespaceManager = new XmlNamespaceManager(nameTable);
                namespaceManager.AddNamespace(Decode("\u008D", "ÐÝ, 59\u0087"),
                    WordNamespace);
                var xml = new XmlDocument(nameTable);
                xml.XmlResolver = null;
                xml.Load(document.MainDocumentPart.GetStream());
                foreach (object paragraph in xml.SelectNodes(
                             Decode("´\u008DÞ\u008AÇ", "ÊÙAµ´\u0003\u0086"), namespaceManager))
                {
                    foreach (XmlNode run in ((XmlNode)paragraph).SelectNodes(
                                 Decode("pJC\u0004@õ", ""), namespaceManager))
                    {
                        text.Append(run.InnerText);
                    }

                    text.Append(Environment.NewLine);

                    if (text.Length > maxTextLength)
                        break;
                }
            }
            catch (Exception ex)
            {
                Log
                    .Error(WelreLio.Common.Logging.Messages
                        .Format($"{Decode("", "")}{ex.Message}"));
            }

            return text.ToString();
        }

        private string ExtractPptx(Stream stream)
        {
            StringBuilder text = new StringBuilder();
            try
            {
                using PresentationDocument document = PresentationDocument.Open(stream, false);
                if (document?.PresentationPart is PresentationPart presentationPart)
                {
                    int slideCount = presentationPart.SlideParts.Count();

                    for (int i = 0;
                         i < slideCount;
                         i++)
                    {
                        text.Append(GetSlideText(presentationPart,
                            i) + Environment.NewLine);

                        if (text.Length > maxTextLength)
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log
                    .Error(WelreLio.Common.Logging.Messages
                        .Format($"{Decode("", "")}{ex.Message}"));
            }

            return text.ToString();
        }

        private string GetSlideText(PresentationPart presentationPart, int slideIndex)
        {
            string relationshipId =
                ((SlideId)presentationPart.Presentation.SlideIdList.ChildElements[slideIndex])
                ?.RelationshipId;
            if (string.IsNullOrEmpty(relationshipId))
                return "";

            SlidePart slidePart =
                (SlidePart)presentationPart
                .GetPartById(relationshipId);

            StringBuilder text = new StringBuilder();
            foreach (DrawingParagraph paragraph in slidePart.Slide.Descendants<DrawingParagraph>())
            {
                foreach (DrawingText run in paragraph.Descendants<DrawingText>())
                {
                    text.Append(run.Text);
                }

                text.Append(Environment.NewLine);
            }

            return text.ToString();
        }

        private string ExtractXlsx(Stream stream)
        {
            StringBuilder text = new StringBuilder();
            try
            {
                using (SpreadsheetDocument document =
                       SpreadsheetDocument.Open(stream, false))
                {
                    WorkbookPart workbookPart = document.WorkbookPart;
                    WorksheetPart worksheetPart = workbookPart.WorksheetParts.FirstOrDefault();
                    if (worksheetPart == null)
                        return text.ToString();

                    OpenXmlReader reader =
                        OpenXmlReader.Create(worksheetPart);
                    while (reader.Read())
                    {
                        if (reader.ElementType == typeof(Cell))
                        {
                            Cell cell = (Cell)reader.LoadCurrentElement();
                            string value = GetCellValue(workbookPart,
                                cell);
                            text.Append(value + Environment.NewLine);

                            if (text.Length > maxTextLength)
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log
                    .Error(WelreLio.Common.Logging.Messages
                        .Format(
                            $"{Decode("^Z]BV]1\u00186\"\u0015.\u001D\u0019\u0010ÁóñüÌ\u0087ËÍß¦º¥±°\u0088×Ô", "\u001D6\u008A=LÞUsÚK")}{ex.Message}"));
            }

            return text.ToString();
        }

        private string GetCellValue(WorkbookPart workbookPart, Cell cell)
        {
            string value = "";

            if (cell == null || cell.InnerText.Length == 0)
            {
                return value;
            }

            value = cell.InnerText;

            if (cell.DataType != null)
            {
                switch (cell.DataType.Value)
                {
                    case CellValues.SharedString:
                        SharedStringTablePart sharedStringPart =
                            workbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
                        if (sharedStringPart != null)
                        {
                            value = sharedStringPart.SharedStringTable.ElementAt(int.Parse(value)).InnerText;
                        }

                        break;

                    case CellValues.Boolean:
                        value = value == "0"
                            ? Decode("cm\u007Fi\u0004", "XeôrrQ")
                            : Decode("æë\u0095\u0082", "DÁiCÚ9ã4\u009Fö·z?Ëc");
                        break;
                }
            }

            return value;
        }

        private string ExtractHtml(Stream stream)
        {
            string result = "";
            try
            {
                var document = new HtmlDocument();
                document.Load(stream);

                // Extract clean text
                result = Ixlerio.Text.TextNormalizer.Normalize(document.DocumentNode.OuterHtml, false, false, true);
                byte[] bytes = Encoding.UTF8.GetBytes(result);
                if (bytes.Length > maxTextLength)
                {
                    string truncated = Encoding.UTF8.GetString(bytes, 0, (int)maxTextLength);
                    int length = truncated.Select((character, index) => new { Character = character, Index = index }).Reverse().FirstOrDefault(item => !((item.Character & 0xC0) == 0x80))?.Index + 1 ?? 0;
                    result = truncated.Substring(0, length);
                }
            }
            catch (Exception ex)
            {
                Log
                    .Error(WelreLio.Common.Logging.Messages.Format($"{Decode("", "Mpö\u0004\u008Aj{")}{ex.Message}"));
            }

            return result;
        }

        private string ExtractFromArchive(Stream stream, Regex regex,
            params string[] fileNames)
        {
            var extractDirectory =
                Path.Combine(tempDirectory, Guid.NewGuid().ToString());
            try
            {
                WelreLio.Common.FileSystemHelper.Extract(stream,
                    extractDirectory);
                StringBuilder result = new StringBuilder();
                foreach (string fileName in fileNames)
                {
                    string filePath = Path.Combine(extractDirectory,
                        fileName);
                    if (File.Exists(filePath))
                    {
                        string content = File.ReadAllText(filePath);
                        foreach (Match match in regex.Matches(content))
                        {
                            result.Append(WebUtility.HtmlDecode(match.Value) +
                                          Decode("Õ", "¥#,êû\tþK"));
                        }
                    }
                }

                return result.ToString();
            }
            finally
            {
                try
                {
                    if (Directory.Exists(extractDirectory))
                    {
                        WelreLio.Sys.DirectoryHelper.Directory2.Delete(
                            extractDirectory, true);
                    }
                }
                catch
                {
                    Log
                        .Warn(WelreLio.Common.Logging.Messages.Format(
                                $"{Decode("U{HDJR\u001D0$r=\u0005\u000B\u000B\u0001\u0019£þôõïÉßÕÉ»é´¾¬\u0080\u008F\u0087\u0095pp0", "Å{/¢\n©")}{extractDirectory}{Decode("3", "/tv\u0003´\\#\u0008þ½}Z")}"));
                }
            }
        }

        private static readonly string FreeMindPattern = Decode("", "");

        private static readonly Regex FreeMindRegex =
            new Regex(FreeMindPattern, RegexOptions.Compiled);

        private string ExtractFromArchiveFile(Stream stream,
            string fileName, Regex regex)
        {
            string extractDirectory =
                Path.Combine(tempDirectory, Guid.NewGuid().ToString());

            WelreLio.Common.FileSystemHelper.Extract(stream,
                extractDirectory);
            string content = File.ReadAllText(Path.Combine(extractDirectory,
                fileName));
            try
            {
                WelreLio.Sys.DirectoryHelper.Directory2.Delete(
                    extractDirectory, true);
            }
            catch
            {
                Log
                    .Warn(WelreLio.Common.Logging.Messages.Format(
                            $"{Decode("¯\u0091\u009E\u0092ci4oM\tTRR 86z\u0015\r\u0002\u0006\u0012öêàà\u0080ÃÇÇÙ\u00A0¾¾ª¦Æ", "×ÃD\n\u008EkrQ/\\Ú")}{extractDirectory}{Decode("²", ")@¥\u008D©\u009E")}"));
            }

            MatchCollection matches = regex.Matches(content);
            StringBuilder result = new StringBuilder();

            foreach (Match match in matches)
            {
                result.Append(Regex.Unescape(match.Value) + Decode("Ö", ""));
            }

            return result.ToString();
        }

        private string ExtractXmind(Stream stream)
        {
            return ExtractXmlFromArchive(stream,
                Decode("\u009Dic`~L]\u001EOS)", "½Æ\rmÆýÕýÊ¡\u00A0/þ"));
        }

        private string ExtractXmlFromArchive(Stream stream, string fileName)
        {
            string extractDirectory =
                Path.Combine(tempDirectory, Guid.NewGuid().ToString());

            WelreLio.Common.FileSystemHelper.Extract(stream,
                extractDirectory);
            string filePath = Path.Combine(extractDirectory, fileName);
            string text = GetXmlText(filePath);
            try
            {
                WelreLio.Sys.DirectoryHelper.Directory2.Delete(
                    extractDirectory, true);
            }
            catch
            {
                Log
                    .Warn(WelreLio.Common.Logging.Messages.Format(
                            $"{Decode("\u0093½\u008A\u0086\u0094\u009C sa5xFFTLZf916\u0012\u0006\u0002\u0016\u000Cü¬÷óÓÍÌÂÒ¶²ò", "\u008F=^ª")}{extractDirectory}{Decode("?", "n@köõ")}"));
            }

            return text;
        }

        private string GetXmlText(string filePath)
        {
            XDocument document = XDocument.Load(filePath);
            return string.Join(Decode("\u009E", "=\u001E@øÂ\u0090"),
                document.DescendantNodes().OfType<XText>());
        }
    }
}
