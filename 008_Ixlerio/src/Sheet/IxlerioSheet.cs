/*
 * Routes a list of sheet boxes through one of several conversion paths and provides string helpers
 * that rewrite segments of text. processConvert attaches the boxes to the selected item, then
 * queues work on the organizer, inserts a locked math form, builds a LaTeX-derived entry on a
 * background task, or falls back to the box service. Bits and Sharp both collect TextPatch edits
 * while walking segments and apply them in one pass afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CSharpMath;
using CSharpMath.SkiaSharp;
using Ixlerio.Models;
using Ixlerio.Utility;
using WelreLio;
using WelreLio.Logging;
using WelreLio.Utility;
using HtmlAgilityPack;
using ReverseMarkdown;
using SkiaSharp;


namespace Ixlerio.Sheet
{

    public partial class IxlerioSheet : IIxlerioSheet, IDisposable
    {
        private static string Decode(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        public void processConvert(List<IxlerioSheetBox>? Boxs)
        {


            // Takes the first box list returned and, from its items, the one marked selected; jj
            // is null when no item is selected.
            var jj = _xx______x__x_x__x_x_x.boxService.getIxlerioSheetBoxs(___x_x__x__x__x_____x___, false, false, false).First()
                .items.FirstOrDefault(x => x.isSelected);

            _xx______x__x_x__x_x_x.boxService.attachIxlerioSheetBox(Boxs, jj);
            // When this flag is set, processing is deferred to the organizer queue and the method
            // returns before the fallback at the end.
            if (_xx______x__x_x__x_x_x.chuIxlerioSheetBox)
            {
                queueOrganizerAction(default, (organizer, value) =>
                {

                    organizer.boxService.processIxlerioSheetBox(Boxs, organizer.selectedChakka);
                });


                return;

            }
            else
            {
                // Boxs[0] is read without a count check, so a null or empty list throws here; both
                // following branches also require exactly one box.
                string cc = Boxs[0].getTextX(false, false);

                string header, footer;
                bool xx;


                // First branch: the selected chakka is math, the box text is LaTeX and its math
                // form is locked.
                if (Settings.IsPengRenFormat && _xx______x__x_x__x_x_x.selectedChakka.isMath && IxlerioCode.IsLatex(cc)
                    && _xx______x__x_x__x_x_x.isLockMathForm(_xx______x__x_x__x_x_x.selectedChakka.mathForm, _xx______x__x_x__x_x_x.selectedChakka.formLock)
                    && Boxs.Count == 1)
                {
                    header = Settings.LockModToString(_xx______x__x_x__x_x_x.selectedChakka.mathForm, _xx______x__x_x__x_x_x.selectedChakka.formLock, false);
                    footer = cc;


                    // Joins header, cd.Key6783k and the LaTeX text between two strings produced by
                    // Decode, then passes the result on as a single string.
                    var y = Decode("\u00AD", ",t\u008AËÏ$»") + header + cd.Key6783k + footer + Decode("$", "È\u000B®\u008A}ê\u000F6d0é£");
                    _xx______x__x_x__x_x_x.processIxlerioSheetBox(y, out xx);


                    return;
                }
                // Second branch: the selection is not math, the text is LaTeX and a LaTeX path is
                // configured.
                if (Settings.IsPengRenFormat && !_xx______x__x_x__x_x_x.selectedChakka.isMath && IxlerioCode.IsLatex(cc)
                    && AppConfig.HasLaTeXPath && Boxs.Count == 1)
                {
                    // Captures the selected chakka before the task starts, so its id and title are
                    // read from the selection current at this call.
                    var y_p = _xx______x__x_x__x_x_x.selectedChakka;
                    // The math text is inserted immediately; the richer entry is composed later on
                    // the background task.
                    insertMathText(cc, out xx, out _);

                    Task.Run(() =>
                    {
                        try
                        {

                            var doc = SnippingToolLaTeX.getDocX(cc, 1000);
                            if (!string.IsNullOrEmpty(doc))
                            {
                                doc = HtmlToMd(doc);
                                string nc_, mc = Decode("o", "\u0013o\u0003®F-x") + doc + Decode("Û¥", "ÉQ\u0081é¼\u0012") + cc + Decode("Æ", "þL8l\u000C~¨\u0019");



                                // mc already holds doc plus the LaTeX source; only when GetPNG
                                // returns an image and p equals one of the two key concatenations
                                // is mc rebuilt to include markdown made from that image.
                                var md = SnippingToolLaTeX.GetPNG(cc, out var p);

                                if (md != null && (p == cd.Key354f + cd.Key8541j + f.Key46g || p == cd.Key3673j + cd.Key7291j + f.Key346g))
                                {
                                    nc_ = IxlerioCode.getMarkdown(md);
                                    mc = Decode("\u0094÷\u0086", "") + doc + Decode("\u0091û", "Ãå\u00A0\u0082Çæ") + nc_ + Decode("H5G", "\u008Al82æåÇ") + cc + Decode("\u008E", "éÁ\u0092iÕJ;èË\u000BS");
                                }
                                addProcessIxlerioSheetBox(y_p.mathForm.id, y_p.mathForm.title, cc, mc);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Nothing awaits this task, so exceptions are logged here instead of
                            // propagating.
                            _x__x_xxx_xxx____xxx__.Error(LogHelper.Format(cd.Key6684k + string.Format("{0}", ex)), 6844);

                        }
                    });

                    return;

                }


            }


            // Reached only when neither LaTeX branch applied and the organizer flag was off.
            _xx______x__x_x__x_x_x.boxService.processIxlerioSheetBox(Boxs, _xx______x__x_x__x_x_x.selectedChakka);

        }


        /// <summary>
        /// For each segment (offset d, text s) the three converters are tried in order, stopping at
        /// the first success; if all fail, s is cut at one marker and e taken from the last
        /// occurrence of another. header then builds the replacement, and only segments it changes
        /// are patched.
        /// </summary>
        string Bits(string b, IxlerioRenderOptions options)
        {
            List<TextPatch> t = new List<TextPatch>();

            b.Bits((d, s) =>
            {
                string e;

                bool k = IxlerioCode.SnippingToolMarkdown(s, out e);
                if (!k)
                {
                    k = IxlerioCode.isLaTeXMk(s, out e);
                }

                if (!k)
                {
                    k = IxlerioCode.snippingToolSvg(s, 1000, out e);
                }
                if (!k)
                {

                    var m = s.IndexOf(Decode("b", "\n#&íà0\u0014"));
                    if (m != -1)
                    {
                        s = s.Remove(m);
                    }
                    m = s.LastIndexOf(Decode("ö", "ez¢VP|\u008D\u0003Í;¾ÌIú"));
                    if (m != -1)
                    {
                        e = s.Substring(m);

                    }
                }
                string ee;
                string ss = header(s, options, k, e, out ee, OnHeaderResolved);
                if (ss != s)
                {
                    // The patch length uses s after any trimming above.
                    t.Add(new TextPatch(d, s.Length, ss));

                }

                return;
            });

            // Patches are applied after the walk, so b is not altered while Bits is still
            // enumerating it.
            b = TextPatch.Fix(b, t);

            return b;
        }
        string Sharp(string aa)
        {
            List<TextPatch> t = new List<TextPatch>();

            aa.Sharps((d, s) =>
            {
                // Each segment reported by Sharps is replaced with an empty string, removing it.
                t.Add(new TextPatch(d, s.Length, ""));

            });

            aa = TextPatch.Fix(aa, t);

            return aa;
        }

        /// <summary>
        /// Example: "[abc](abc)" has length 10, so xx=3 and zz=6; brackets sit at 0, 4, 5 and 9,
        /// both substrings are "abc", and "abc" is returned. Odd lengths, lengths up to 8 or
        /// unequal halves return the text unchanged.
        /// </summary>
        string UnwrapSelfLink(string text)
        {
            if (text.Length > 8 && text.Length % 2 == 0)
            {
                int xx = (text.Length) / 2 - 2;
                int yy = 1;
                int zz = (text.Length / 2) + 1;
                if (text[yy - 1] == '[' && text[zz - 1] == '('
                && text[yy + xx] == ']' && text[zz + xx] == ')')
                {
                    var nn = text.Substring(yy, xx);
                    var mm = text.Substring(zz, xx);
                    if (nn == mm)
                    {
                        return nn;
                    }


                }

            }


            return text;
        }
    }
}
