using CoreFx.System.Drawing;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using SkiaSharp;
using WelreLio.Drawing.SkiaSharp;
using WelreLio.Drawing;
using WelreLio.Graphics;
using WelreLio.Search;
using Xunit;

namespace WelreLio.Tests
{
    public class DataSearchDrawingTests
    {
        [Fact]
        public void ConvertedColourAndRectangleDrawWhereTheProgramPlacesThem()
        {
            // An opaque colour packs to a negative ARGB int; the rectangle is given by size, and
            // SKRect wants edges.
            var color = ArgbColor.FromArgb(255, 200, 30, 40);
            var bounds = new RectangleF(4, 6, 10, 5);
            Assert.True(color.ToArgb() < 0);

            using (var surface = SKSurface.Create(new SKImageInfo(32, 32, SKColorType.Rgba8888, SKAlphaType.Premul)))
            using (var paint = new SKPaint { Color = color.ToSKColor(), IsAntialias = false })
            using (var bitmap = new SKBitmap(32, 32, SKColorType.Rgba8888, SKAlphaType.Premul))
            {
                surface.Canvas.Clear(SKColors.Transparent);
                surface.Canvas.DrawRect(bounds.ToSKRect(), paint);
                surface.ReadPixels(bitmap.Info, bitmap.GetPixels(), bitmap.RowBytes, 0, 0);

                Assert.Equal(new SKColor(200, 30, 40, 255), bitmap.GetPixel(4, 6));
                Assert.Equal(new SKColor(200, 30, 40, 255), bitmap.GetPixel(13, 10));
                Assert.Equal(0, bitmap.GetPixel(14, 10).Alpha);
                Assert.Equal(0, bitmap.GetPixel(13, 11).Alpha);
            }
        }

        [Fact]
        public void IndexedTextIsFoundByStemAndUnaccentedForm_TagsWithoutTheirCommas()
        {
            // Notes go through the English analyzer (stemming, stop words, accent folding); tags
            // through the whitespace analyzer that drops commas.
            using (var directory = new RAMDirectory())
            {
                using (var writer = new IndexWriter(directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, new EnglishTextAnalyzer())))
                {
                    var document = new Document();
                    document.Add(new TextField("note", "Planning the Café meetings", Field.Store.YES));
                    document.Add(new TextField("tags", "Work, Urgent", Field.Store.YES));
                    writer.AddDocument(document, new Lucene.Net.Analysis.Miscellaneous.PerFieldAnalyzerWrapper(
                        new EnglishTextAnalyzer(),
                        new System.Collections.Generic.Dictionary<string, Lucene.Net.Analysis.Analyzer> { { "tags", new WhitespaceCommaAnalyzer() } }));
                    writer.AddDocument(new Document { new TextField("note", "Unrelated text", Field.Store.YES) });
                }

                using (var reader = DirectoryReader.Open(directory))
                {
                    var searcher = new IndexSearcher(reader);
                    var notes = new QueryParser(LuceneVersion.LUCENE_48, "note", new EnglishTextAnalyzer());
                    Assert.Equal(1, searcher.Search(notes.Parse("cafe meeting"), 10).TotalHits);
                    Assert.Equal(1, searcher.Search(notes.Parse("planned"), 10).TotalHits);
                    Assert.Equal(0, searcher.Search(notes.Parse("the"), 10).TotalHits);
                    Assert.Equal(1, searcher.Search(new TermQuery(new Term("tags", "work")), 10).TotalHits);
                    Assert.Equal(0, searcher.Search(new TermQuery(new Term("tags", "work,")), 10).TotalHits);
                }
            }
        }
    }
}
