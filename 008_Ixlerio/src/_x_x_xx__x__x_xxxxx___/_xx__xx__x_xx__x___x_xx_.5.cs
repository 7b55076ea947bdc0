/*
 * Renders a range of document lines as an HTML string, one line at a time, in ExportHtml. Each
 * line is fetched, optionally substituted, and classified into a ParagraphBlockType with indent
 * and alignment values. It is then split into paru entries and character parts and emitted
 * character by character, with paru markup placed at matching positions. cIndent, prevDIndent, by
 * and curType carry state between lines, so wrappers open when a value changes and are all closed
 * after the last line. FindEnclosingParu and ParuToHtml serve that per-character loop: the first
 * finds the companion entry that one paru kind needs, the second turns a single paru into markup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HtmlAgilityPack;
using Ixlerio.__x__x__xx_xx_x____x__x;
using Ixlerio._x___x_x____x___x____x__;
using Ixlerio._x___x_x____x___x____x__._x__x_x__x_x_x_x_x_x_____x;
using Ixlerio._xxx__xx____xxx_x_x_x__._xx_xxx_xxxx_x_xxxxx_x;
using Ixlerio.______xxx___x___x_x___;
using Ixlerio._x_xx_x_xxx___x_x_x_______;
using Ixlerio._x___x_x____x___x____x__._x_____x_x___x___x__._xx_x_x_x_x__xx___x_x;
using Ixlerio._x___x_x____x___x____x__._xx__x_xxx_xxx_xxxx_xx;
using Ixlerio._xx__x___xx__x_x_x___._x_xxx__x___x__x___x_xx;
using System.Web;
using Ixlerio.__xx_____x___x_x___x._x__x___x__xx__x_xxx__;
using Ixlerio._______xx____x____xx_;
using CSMath = CSharpMath;
using CSharpMath.SkiaSharp;

namespace Ixlerio._x_x_xx__x__x_xxxxx___ {
    public partial class _xx__xx__x_xx__x___x_xx_ {

        /// <summary>
        /// Returns markup for lines fromLine through toLine inclusive. With withAnchors set, each
        /// emitted line carries an anchor built from its number and variable lines are left as they
        /// are. Without it, tokens in the output are swapped in a final Replace chain. highlight,
        /// when given, places markers at a line and column. replacements apply to every line except
        /// those for which __xx_x__x___x_x___xx_x reports true.
        /// </summary>
        public string ExportHtml(int fromLine, int toLine, bool withAnchors, __xxx_xxxxx_xxxx__xx_x_ highlight, Dictionary<string, string> replacements = null, bool hideVariables = false) {
            // Set when a highlight marker is written; if highlight is given but this stays false,
            // a message is passed on after the loop.
            var usedImage = false;
            // localMaap is built with this instance and disposed when the method returns,
            // including when FindEnclosingParu throws.
            using (var localMaap = new Ixlerio._x___x_x____x___x____x__._x__xx_x___x__x_xx____(null, this)) {
                var md = new StringBuilder();

                // bx holds the value from __x__xxx_____x__xxxx_xx_ for the current line and by the
                // one from the previous emitted line; a difference between them closes the old
                // wrapper and opens the new one.
                ParagraphBlockType? bx;
                ParagraphBlockType? by = null;
                var curType = ParagraphBlockType.Unknown;

                // cIndent counts levels opened from pIndent, prevDIndent counts levels opened from
                // dIndent; both are wound down to zero after the loop.
                var cIndent = 0;
                var prevDIndent = 0;
                var dIndent = 0;
                var pIndent = 0;
                var curAlignment = __xxxx____x_xxx____x.Unknown;
                var curCaption = false;
                // p is also advanced inside the loop when a localMaap element spans several lines.
                for (var p = fromLine; p <= toLine; p++) {
                    var line = __x__x_____x_x_xx___xxx(p);
                    // Lines that _x___x_x__xxx___xx_xxxx_ flags are changed only when anchors are
                    // off; with hideVariables they become null and are dropped as empty lines
                    // below.
                    if (!withAnchors && _x___x_x__xxx___xx_xxxx_(line)) {
                        if (hideVariables) {
                            line = null;
                        } else {
                            //It is a variable. Replace it with value
                            line = ___x_x_x_x_xxx__x_x_xx(line, p);

                            // The two placeholders set here are replaced again in the return
                            // statement under !withAnchors, which is the only case in which this
                            // branch runs.
                            line = line.Replace(____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_, _x_x_x__x____x__xx_xx_x_);
                            line = line.Replace(__x_x_xxx_xxxx_xx__x__x_("¦¿", "õ7(C»\u009C·ìÅ\u0015ã»¨8"), ___x_xx__x_x_x__xxxxxx__);
                        }                        
                    }
                    // Runs on every line, including a null from hideVariables; the check below
                    // treats a null result like an empty line.
                    line = _xxx___x___xxxxxxxx_x_x(line);
                    if (line == null || ____xxx_xx_____x_x_x_x__._x_x__x_xxx__x__xx__x_x_(line)) {
                        //An empty line
                        if (withAnchors) {
                            // Empty lines produce no markup except the anchor; for p = 12 that is
                            // the prefix, "12", then the suffix, so skipped lines still appear in
                            // the anchor sequence.
                            md.Append($"{_x__xx_xx__x__xxxxx__xxx}{p}{__x_xxxx_xx___xxx_x___x_}");
                        }
                        continue;
                    }
                    // When true the line is forced to Code and replacements are skipped, so its
                    // text is emitted as written apart from HTML encoding.
                    var isMlStart = __xx_x__x___x_x___xx_x(p);
                    if (!isMlStart && replacements != null) {
                        foreach (var pair in replacements) {
                            line = line.Replace(pair.Key, pair.Value);
                        }
                    }
                    var newCIndent = 0;
                    var newDIndent = 0;
                    var localElement = localMaap.__xxxx___x_xx_____x_x__x(p);
                    // The call fills curAlignment, pIndent, newCIndent and newDIndent; for a
                    // forced Code line curAlignment and pIndent keep their values from earlier
                    // lines and the other two stay 0.
                    ParagraphBlockType newType = isMlStart ? ParagraphBlockType.Code : ____xxx_xx_____x_x_x_x__._xxx__x_x__x__xxxx__x__(line, _x__xxx___x___xx____x_x_(p), out curAlignment, out pIndent, out newCIndent, out newDIndent, _x__x__x_x_x_xxx_x_x_xx);
                    // pars is the list of paru entries for the line; it drives the code count, the
                    // per-position emission and FindEnclosingParu.
                    var pars = ____xxx_xx_____x_x_x_x__._x_x__xxx___xx_xx__x___x(line, newType, pIndent, newCIndent, _xxx__xx___xxx___xx__x, true, true, -1);
                    if (localElement != null) {
                        curCaption = false;
                        // Only alignments other than Default get the wrapper, and curCaption
                        // records that it must be closed after the element.
                        if (curAlignment != __xxxx____x_xxx____x.Default) {
                            md.Append(__x_x_xxx_xxxx_xx__x__x_(@"<span style=""float:#five"">", "q\u001D\u0084º?æo") + ____xxx_xx_____x_x_x_x__.___x_xxx__x_x_xxxx_x__x(curAlignment) + __x_x_xxx_xxxx_xx__x__x_("@õàôãö\u009FÊÚÎì«\u00A0¸©\u0081\u0085\u0086Â&6", "\u0083gæ©Ö_u"));
                            curCaption = true;
                        }
                        _xxxx__x_x_xx_xx____xx(md, withAnchors, line, localElement, null);
                        if (curCaption) {
                            md.Append(__x_x_xxx_xxxx_xx__x__x_("</span>", "ÐèÑÌÏË\u0001ÛÆ)½"));
                        }
                        p = localElement.___xx__x_x_x_xxxxx_xxxx;
                        continue;
                    }
                    // Moves cIndent one level at a time toward pIndent, writing one text per
                    // level; cIndent 1 and pIndent 3 append two opening texts and leave cIndent at
                    // 3.
                    if (pIndent != cIndent) {
                        for (; pIndent < cIndent; cIndent--) {
                            md.Append(__x_x_xxx_xxxx_xx__x__x_("", "Û\u0086/!u\u0095") + ___x_x_xxx_xxxxxxxxx___);
                        }
                        for (; pIndent > cIndent; cIndent++) {
                            md.Append(__x_x_xxx_xxxx_xx__x__x_("¯øÍÇÌÝÌ±¤¦¼Þ", "'{3½«b\nÀYÄEû^\u0013#Sf") + ___x_x_xxx_xxxxxxxxx___);
                        }
                    }
                    // When bx is non-null the nested depth comes from newDIndent, which is then
                    // zeroed so the per-level loop further down writes nothing; otherwise dIndent
                    // is 0 and newDIndent levels are written inline instead.
                    bx = __x__xxx_____x__xxxx_xx_(newType);
                    if (bx != null) {
                        dIndent = newDIndent;
                        newDIndent = 0;
                    } else {
                        dIndent = 0;
                    }
                    // A change from null to a value, from a value to null, or between two values
                    // all trigger this; by is closed before bx is opened.
                    if (bx != by) {
                        if (by != null)
                            md.Append(__x_x_xxx_xxxx_xx__x__x_("]G", "") + _______xx_xxx_xxxx_x(by.Value, null) + __x_x_xxx_xxxx_xx__x__x_(":", "a\u008E9ÚP\u0017h¶¶¦Å\u001B") + ___x_x_xxx_xxxxxxxxx___);

                        if (bx != null)
                            md.Append(__x_x_xxx_xxxx_xx__x__x_("j", "") + _______xx_xxx_xxxx_x(bx.Value, line) + __x_x_xxx_xxxx_xx__x__x_("Ù", "\tÕÚ.öÌuI\u007F¯l") + ___x_x_xxx_xxxxxxxxx___);
                    }
                    // Nested levels are adjusted after the wrapper change, with by still holding
                    // the previous line's value, so closing texts use by and opening texts use bx
                    // with the current line.
                    if (dIndent != prevDIndent) {
                        for (; dIndent < prevDIndent; prevDIndent--) {
                            md.Append(__x_x_xxx_xxxx_xx__x__x_(">&", "\u0097Sw\u009F") + _______xx_xxx_xxxx_x(by.Value, null) + __x_x_xxx_xxxx_xx__x__x_("\u008B", "\u000CçÂþ") + ___x_x_xxx_xxxxxxxxx___);
                        }
                        for (; dIndent > prevDIndent; prevDIndent++) {
                            md.Append(__x_x_xxx_xxxx_xx__x__x_("Ô", "®\u000C\u0086§") + _______xx_xxx_xxxx_x(bx.Value, line) + __x_x_xxx_xxxx_xx__x__x_("\u008E", "") + ___x_x_xxx_xxxxxxxxx___);
                        }
                    }
                    by = bx;
                    prevDIndent = dIndent;
                    // Consecutive Code lines share one code wrapper: it opens on the first Code
                    // line and closes on the first line of another type, or after the loop.
                    if (curType != newType) {
                        if (newType==ParagraphBlockType.Code) {
                            md.Append(__x_x_xxx_xxxx_xx__x__x_("D\u001Bïû´øÎÈÃÄ\u0083ç¯¼¾\u0084Å\u008D\u009A\u0092fg1:RXJZQ'#7:\u000BZL\u0013\u001Dïùôº¡", ""));
                        }
                        if (curType == ParagraphBlockType.Code) {
                            md.Append(__x_x_xxx_xxxx_xx__x__x_("7=}IQ\u0010", "à[\u0091=®¤ßä["));
                        }
                    }
                    // Code lines do not use pars; the whole line is HTML-encoded at once, with the
                    // anchor, if any, placed before the closing text.
                    if (newType == ParagraphBlockType.Code) {
                        //Add everything, no parse
                        md.Append(__x_x_xxx_xxxx_xx__x__x_("Î\u009Dh~1", "") + HttpUtility.HtmlEncode(line));
                        if (withAnchors)
                            md.Append($"{_x__xx_xx__x__xxxxx__xxx}{p}{__x_xxxx_xx___xxx_x___x_}");
                        md.Append(__x_x_xxx_xxxx_xx__x__x_("Â)i}m\u001C", "v¦æú\u001C"));
                    } else {
                        // range is shared by every filter made for this line, so updating
                        // filter.lj at the end of each step carries the previous position into the
                        // next step.
                        var range = new ce();
                        // tag is used again to close the element after the characters; del, when
                        // given, is wrapped in helper text and otherwise becomes empty.
                        var tag = _xx__x___x_xx___x____xx(newType, out var del, out var focus);
                        del = (del != null) ? __x_x_xxx_xxxx_xx__x__x_("¾ÆÀÒÉ²õí", "\u00ADeU6`\u00A0") + del + __x_x_xxx_xxxx_xx__x__x_("\u0017", "}þvBBÙj") : "";
                        string image;
                        if ((focus == __x_x_xxx_xxxx_xx__x__x_("CA[Y", "âÈ\u000FÆ.xa")) ||
                            (focus == __x_x_xxx_xxxx_xx__x__x_("\u0005\u0017\u001Bé", @"\R\N\L\P5\B&\'\R\\\\w\~e")) &&
                            withAnchors) {
                            var e = (focus == __x_x_xxx_xxxx_xx__x__x_("5cg\u007FK\u000CPV ;<k\u007F", @"#\^]_")) ? __x_x_xxx_xxxx_xx__x__x_("¿\u00A0¬\u0085", "Ü\u0003&Ååk")
                                                        : __x_x_xxx_xxxx_xx__x__x_("%+=+:", "ïa`\u0091û\u000B3<ytp\n¶¾");
                            image = (focus != null) ? __x_x_xxx_xxxx_xx__x__x_(@"<img style=""height:65px; filter:drop-shadow(0px 0px 1px ), drop-shadow(0px 0px 1px )"" src=""#src""/>", "ç\u0099ª½¸]Ö\u000Bêª") + focus + __x_x_xxx_xxxx_xx__x__x_("\u0093\u0098Ð¨®¸²\u0081\u0082ÍÕ\u008DcyWsGJ[UQ=d", "\u009F\u009CÔ\u00A0ß¨¬>ì") + e + __x_x_xxx_xxxx_xx__x__x_("\u000B\u000B\u000E\u000B\u00116<24_", "") : "";
                        } else {
                            image = (focus != null) ? __x_x_xxx_xxxx_xx__x__x_("5cg\u007FK\u000CPV ;<k\u007F", "[ôõÂæ\u00ADá\u008BQE}ó|;y7") + focus + __x_x_xxx_xxxx_xx__x__x_(" +.+1V\\RT\u007F", "Ç'\u0082\u0090l\u000B7~") : "";
                        }


                        //Apply alignment
                        string imgLable;
                        // Only Center and Right add text to the opening tag; every other alignment
                        // adds nothing.
                        switch(curAlignment)
                        {
                            case __xxxx____x_xxx____x.Center:
                                imgLable = __x_x_xxx_xxxx_xx__x__x_("\u0007i", "~\"VÎÁà¹\u00A0ï¸");
                                break;
                            case __xxxx____x_xxx____x.Right:
                                imgLable = __x_x_xxx_xxxx_xx__x__x_("d\r\u0006\u007FDJ\u000C3,P\u0007p", "wc_\u0012\u0019\u0019\"~\u0014\"");
                                break;
                            default:
                                imgLable = "";
                                break;
                        }
                        md.Append(__x_x_xxx_xxxx_xx__x__x_("D", "\u0007¶\u00855\u001B§õã(q") + tag + imgLable + del + __x_x_xxx_xxxx_xx__x__x_("\u0013", ""));
                        if (image != null) {
                            md.Append(image);
                        }
                        // newDIndent can be nonzero here only when bx was null, because it is
                        // zeroed otherwise.
                        for(int insr = 0; insr< newDIndent; insr++)
                        {
                            md.Append(__x_x_xxx_xxxx_xx__x__x_("£ÕÝÕÕâª¼¶\u00AD\u0096ÑÑ\u008Eck2)\"\n_C[/v", ""));
                        }
                        // Counts flagged entries of kind __x_xx_xx__xxx___x_xx_xx; with two or
                        // more, the line gets an extra wrapper, closed after the characters
                        // through hasCodes.
                        var codeCount = 0;
                        foreach (var table in pars) {
                            if (table.__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx.__x_xx_xx__xxx___x_xx_xx && table.__xx_____xx_x_xxx__x) {
                                codeCount++;
                            }
                        }
                        var hasCodes = false;
                        if (codeCount > 1) {
                            md.Append(__x_x_xxx_xxxx_xx__x__x_("«íÕÍÝ\u009A²¼¶º¸ÙÉ\u0096\u0090rxcwd\u001E\u000BTU%?u40\n\r\u001FU\u0016òèùè\u0098\u0089ÖÛÛ½á¶´\u0085ÓÍÈ", "rET\u008BÚ)T\u000Cß¤"));
                            hasCodes = true;
                        }
                        //Parse newly:
                        var pars2 = _xx_xx___xx____xxxx_x_x(line, newType, pars);
                        var opened = false;
                        // Starting at -1 lets the first window include position 0; a part's window
                        // runs from the previous part's position, exclusive, to its own,
                        // inclusive.
                        range._xxxxxxxx_x______x_x_xx_ = -1;
                        var previousWasSpace = false;
                        // For each part, the paru entries chosen by filter.lk are written first,
                        // then any highlight markers, then the character itself.
                        for (var i=0;i<pars2.Count;i++)
                        {
                            var filter = new cf();
                            filter.lj = range;
                            var part = pars2[i];
                            filter.____xxx___xx________x__x = part._x_x_xxxxx_xxxxx__xx_x__;

                            // HR lines emit no characters or per-part markup; opened stays false,
                            // and the filler check below excludes HR.
                            if (newType == ParagraphBlockType.HR) break;
                            foreach (var anotherPart in pars.Where(filter.lk).ToList())
                            {
                                __x___x_x_xxxxxxxxx__? at = null;
                                // Only flagged entries of this kind get an opener, and ParuToHtml
                                // reads opener.Value for exactly those.
                                if (anotherPart.__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx.__xx__xxx_x_xxx_xx_xx && anotherPart.__xx_____xx_x_xxx__x)
                                {
                                    at = FindEnclosingParu(anotherPart, pars);
                                }
                                md.Append(ParuToHtml(anotherPart, at, p));
                                // An entry of this kind, flagged or not, counts as content, so no
                                // filler text is appended for the line.
                                if (anotherPart.__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx.__x_xx_xx__xxx___x_xx_xx)
                                {
                                    opened = true;
                                }
                            }

                            if (highlight != null)
                            {
                                // The marker goes before the character whose window holds the
                                // highlight column: with previous position 3 and current 5, column
                                // 4 or 5 is written here, while column 3 was handled one step
                                // earlier.
                                if (highlight._xxx__x_xx__xx______x_x.__x_x_xxx_x_xxxxx__x_xx == p
                                 && highlight._xxx__x_xx__xx______x_x.__x__x___xxx_x_____xxx_ > filter.lj._xxxxxxxx_x______x_x_xx_
                                 && highlight._xxx__x_xx__xx______x_x.__x__x___xxx_x_____xxx_ <= filter.____xxx___xx________x__x)
                                {
                                    md.Append(__x___xxxxxx____x_______);
                                    usedImage = true;
                                }
                                // The second marker is written only when _xxx__x_xx__x__x__x_ is
                                // set, using the same window test against the other position.
                                if (highlight._xxx__x_xx__x__x__x_ && highlight._x__x___x_xx____xx___x_.__x_x_xxx_x_xxxxx__x_xx == p
                                 && highlight._x__x___x_xx____xx___x_.__x__x___xxx_x_____xxx_ > filter.lj._xxxxxxxx_x______x_x_xx_
                                 && highlight._x__x___x_xx____xx___x_.__x__x___xxx_x_____xxx_ <= filter.____xxx___xx________x__x)
                                {
                                    md.Append(_xx_x_x_xx__x____xxxx);
                                    usedImage = true;
                                }
                            }
                            // Advances the shared range so the next part's window starts just
                            // after this position.
                            filter.lj._xxxxxxxx_x______x_x_xx_ = filter.____xxx___xx________x__x;

                            // A zero character stops output for the rest of the line; if it is the
                            // first part and no entry set opened, the line gets the filler text.
                            if (part._________xx_xx_x__xxxx__ == 0)
                            {
                                break;
                            }
                            // Spaces alternate between a literal space and helper text; the first
                            // part, the second-to-last part and a space after a literal space use
                            // the helper text. Example: three spaces mid-line give literal,
                            // helper, literal.
                            if (part._________xx_xx_x__xxxx__ == ' ')
                            {
                                if ((i==0 || i== pars2.Count - 2) || previousWasSpace)
                                {
                                    md.Append(__x_x_xxx_xxxx_xx__x__x_("S\u0012áùá£", "Û¦\u0016Üæ2¿"));
                                    previousWasSpace = false;
                                } else
                                {
                                    md.Append(' ');
                                    previousWasSpace = true;
                                }
                            }
                            else
                            {
                                // Positions that the check reports for kind
                                // __x__x__x_xx____x_xx___x are written raw; all other characters
                                // are HTML-encoded.
                                if (____xxx_xx_____x_x_x_x__._______x_xx_x_x__x____x(_xx_xxxxx_x__xxx_xxxxxx.__x__x__x_xx____x_xx___x, part._x_x_xxxxx_xxxxx__xx_x__, pars))
                                {
                                    md.Append(part._________xx_xx_x__xxxx__.ToString());
                                }
                                else
                                {
                                    md.Append(HttpUtility.HtmlEncode(part._________xx_xx_x__xxxx__.ToString()));
                                }
                                previousWasSpace = false;
                            }
                            opened = true;
                        }
                        if (hasCodes)
                        {
                            md.Append(__x_x_xxx_xxxx_xx__x__x_("KQöüòô\u009F", "ÊY5\u001Ev¹/!H"));
                        }
                        // Written when the line produced neither characters nor entries of the
                        // counted kind, except on HR lines.
                        if (!opened && newType != ParagraphBlockType.HR)
                        {
                            md.Append(__x_x_xxx_xxxx_xx__x__x_("\u0099ÎÁ\u0095ÿ", "x\u009C§è"));
                        }

                        // The anchor goes before the closing tag, so it sits inside the element.
                        if (withAnchors)
                            md.Append($"{_x__xx_xx__x__xxxxx__xxx}{p}{__x_xxxx_xx___xxx_x___x_}");
                        md.Append(__x_x_xxx_xxxx_xx__x__x_("âÊ", "2Ø-¦ìp\u009FX!\u0092") + tag + __x_x_xxx_xxxx_xx__x__x_("-", "\u0002E»\u0010\u000BxMTþk½J") + ___x_x_xxx_xxxxxxxxx___);
                    }
                    curType = newType;
                }

                // Closes what the last line left open, in this order: code wrapper, nested levels,
                // block wrapper, then indent levels.
                if (curType == ParagraphBlockType.Code) {
                    md.Append(__x_x_xxx_xxxx_xx__x__x_("7=}IQ\u0010", "à[\u0091=®¤ßä["));
                }
                for (; prevDIndent > 0; prevDIndent--) {
                    md.Append(__x_x_xxx_xxxx_xx__x__x_(">&", "\u0097Sw\u009F") + _______xx_xxx_xxxx_x(by.Value, null) + __x_x_xxx_xxxx_xx__x__x_("\u008B", "\u000CçÂþ") + ___x_x_xxx_xxxxxxxxx___);
                }
                if (by != null)
                    md.Append(__x_x_xxx_xxxx_xx__x__x_("]G", "") + _______xx_xxx_xxxx_x(by.Value, null) + __x_x_xxx_xxxx_xx__x__x_(":", "a\u008E9ÚP\u0017h¶¶¦Å\u001B") + ___x_x_xxx_xxxxxxxxx___);
                for (; cIndent > 0; cIndent--) {
                    md.Append(__x_x_xxx_xxxx_xx__x__x_("", "Û\u0086/!u\u0095") + ___x_x_xxx_xxxxxxxxx___);
                }

                // Reached when no emitted character window on a matching line covered a highlight
                // position, so no marker was written.
                if (highlight != null && !usedImage)
                {
                    _x_xx______xxx__xx_xxx_.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(__x_x_xxx_xxxx_xx__x__x_("Ëø\u0083ÇàÎÙ§", "îJ1\u000C\u008AN¾S²") + $"{highlight}"));
                }
                if (!withAnchors) {
                    // Order matters: the first token is rewritten by the first Replace and again
                    // by the third, so it ends as _x_x__xx_xx_xxxxx_xx__x_. The last two Replace
                    // calls turn the placeholders from the variable branch into helper text.
                    return md.ToString().Replace(_xxx_xx_xxxxx_xx_x_x__x_, _x_xx____x____xxxxxxx___).Replace(__xxxxx_xx___x_x_x__x_x, __xx_x_xx_x___x_x___x__x).Replace(_x_xx____x____xxxxxxx___, _x_x__xx_xx_xxxxx_xx__x_).Replace(_x_x_x__x____x__xx_xx_x_, __x_x_xxx_xxxx_xx__x__x_("»ìç³\u009D", "3h\u0014×µ")).Replace(___x_xx__x_x_x__xxxxxx__, __x_x_xxx_xxxx_xx__x__x_("$lVLZ\u001B!%1$-XN\u0007\u001Bãª±ª²×ÛÓ×þ", "ÙúÂ\u0080"));
                }
                return md.ToString();
            }
        }

        /// <summary>
        /// Finds, for a flagged entry of kind __xx__xxx_x_xxx_xx_xx, the unflagged entry of that
        /// kind that takes the depth below the target's. It then returns the nearest flagged
        /// _xxx___xxxxxxxxx__x entry before that match, and throws if either is missing. Example:
        /// [target+, K+, K-, K-] gives depths 1, 2, 1, 0; the fourth entry matches and the backward
        /// scan starts at index 2.
        /// </summary>
        private System.Nullable<__x___x_x_xxxxxxxxx__> FindEnclosingParu(__x___x_x_xxxxxxxxx__ target, List<__x___x_x_xxxxxxxxx__> parus) {
            System.Nullable<__x___x_x_xxxxxxxxx__> paru = null;
            var currentOpen = 0;
            var currentOpenIndex = -1;
            for (var i=0;i < parus.Count; i++)
            {
                var now = parus[i];
                if (now.__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx.__xx__xxx_x_xxx_xx_xx)
                {
                    if (now.__xx_____xx_x_xxx__x)
                    {
                        // Depth rises by one for each flagged entry and falls by one for each
                        // unflagged entry; the depth at the target is recorded when it is reached.
                        currentOpen += 1;
                        if (now.Equals(target)){
                            currentOpenIndex = currentOpen;
                        }
                    }
                    else
                    {
                        currentOpen -= 1;
                        // currentOpenIndex is -1 until the target is seen, so before then this
                        // matches only at depth -2 or lower.
                        if (currentOpen < currentOpenIndex)
                        {
                            paru = now;
                            break;
                        }
                    }
                }
            }
            if (paru == null)
            {
                throw new Exception(__x_x_xxx_xxxx_xx__x__x_("A MAAP paru cannot be removed at the current indec!", "\u001CÚ;³×a¨@-¼<"));
            }
            // IndexOf uses value equality on the struct, so the scan starts just before the first
            // entry equal to the match.
            for (var k=parus.IndexOf(paru.Value) - 1; k >= 0; k--)
            {
                if (parus[k].__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx._xxx___xxxxxxxxx__x && parus[k].__xx_____xx_x_xxx__x)
                {
                    return parus[k];
                }
            }
            throw new Exception(__x_x_xxx_xxxx_xx__x__x_("ÔÎ\u0088ÎÂÉ¶¢°¬\u0094\u0082\u009DÕ\u009Ahju9FH[[X", ""));
        }

        /// <summary>
        /// Maps one paru entry to markup by its kind, choosing between two helper texts on the
        /// __xx_____xx_x_xxx__x flag. Unlisted kinds, and unflagged entries of the two kinds that
        /// test for the flag, return an empty string. duration receives the line number p from
        /// ExportHtml.
        /// </summary>
        private string ParuToHtml(__x___x_x_xxxxxxxxx__ paru, System.Nullable<__x___x_x_xxxxxxxxx__> opener, int duration)
        {
            if (paru.__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx._xx___xx_x_xx__x_xxx__xx)
            {
                return !paru.__xx_____xx_x_xxx__x ? __x_x_xxx_xxxx_xx__x__x_("°¼ø\u009F", "ùTÝ`\u009A") : __x_x_xxx_xxxx_xx__x__x_("ñ¶å", "\u008A¿·Ëb\u0013ßNÖ");
            } else if (paru.__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx.______xxxxx___x_x_x_xx_)
            {
                return !paru.__xx_____xx_x_xxx__x ? __x_x_xxx_xxxx_xx__x__x_("%\u000FN\u0010", "") : __x_x_xxx_xxxx_xx__x__x_("ô¦è", "¸÷\u000B\rVz\u0014ÉÑ");
            } else if (paru.__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx.__xxxxxx_xxxx_____x_____)
            {
                return !paru.__xx_____xx_x_xxx__x ? __x_x_xxx_xxxx_xx__x__x_("\u0011\u001BN|", "") : __x_x_xxx_xxxx_xx__x__x_("\u0096Ä\u0086", "");
            } else if (paru.__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx.___xxx__x___xx__x__xxx__)
            {
                return !paru.__xx_____xx_x_xxx__x ? __x_x_xxx_xxxx_xx__x__x_("\u001C\u0008]\u000B", "k/ú\u008AÑ\u008D") : __x_x_xxx_xxxx_xx__x__x_("Ó\u0085Ã", "êBª\u0018\u0080êSj\rý½\u0007S");
            } else if (paru.__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx.__xx_x_xx__x_xx_xx__x)
            {
                return !paru.__xx_____xx_x_xxx__x ? __x_x_xxx_xxxx_xx__x__x_("*", "ÃwDÝª3L\u0019Þ¥") : __x_x_xxx_xxxx_xx__x__x_("</li></ul>", "FâÉçÊ\u0082j");
            } else if (paru.__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx._xxx_____x__xx_x__x____)
            {
                return !paru.__xx_____xx_x_xxx__x ? __x_x_xxx_xxxx_xx__x__x_("\u0004\u001058$e", "yÐã\nÙQ\u0083\u0095}") : __x_x_xxx_xxxx_xx__x__x_("</td></tr>", "");
            } else if (paru.__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx.____x__________xx___x_x_)
            {
                return !paru.__xx_____xx_x_xxx__x ? __x_x_xxx_xxxx_xx__x__x_("°¼éÔÊ\u0091", "¯\u000C!¯G&Ë9\u0085") : __x_x_xxx_xxxx_xx__x__x_("¿ùäú¡", "");
            } else if (paru.__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx._xx_xxx_x_x__x__xx___)
            {
                // The flagged form embeds the HTML-encoded _xxxxx_x___xxxxxx_xxx__ between two
                // helper texts.
                return !paru.__xx_____xx_x_xxx__x ? __x_x_xxx_xxxx_xx__x__x_("\u008A\u0092¥õ", "") : __x_x_xxx_xxxx_xx__x__x_("<a style='color:blue;' href='", "æL\u0087´2¾$") + HttpUtility.HtmlEncode(paru._xxxxx_x___xxxxxx_xxx__) + __x_x_xxx_xxxx_xx__x__x_("$3", "á\u0080\u0096\r");
            } else if (paru.__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx.__x_xx_xx__xxx___x_xx_xx && paru.__xx_____xx_x_xxx__x)
            {
                // Only the flagged form is handled here; its text field is HTML-encoded.
                return __x_x_xxx_xxxx_xx__x__x_("s?0\u0003K\u0001\u000Bãº¬", "\u0085%ö\u00AD_áâVÈ31õÀÅ") + HttpUtility.HtmlEncode(paru._x___xxx______x__xxxx_xx) + __x_x_xxx_xxxx_xx__x__x_("\u0090\u0096þ", "");
            } else if (paru.__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx._x__x__xxx_xxx_xx__x_xx_ && paru.__xx_____xx_x_xxx__x)
            {
                // The field has a helper text removed and is URL-encoded rather than HTML-encoded;
                // the result then includes duration, which holds the line number, and
                // __xxx_xxxxxxxxxx__x____.
                var anim = HttpUtility.UrlEncode(paru._x___xxx______x__xxxx_xx.Replace(__x_x_xxx_xxxx_xx__x__x_("¢·©\u008CÑÝÖ", "¢<±?«\u0081"), ""));
                return __x_x_xxx_xxxx_xx__x__x_("½áâñ½ÇÇÓÊ³úì¸½\u0097\u0082ÓØsumfyW\u0017\u0013\u0017M##0>\u0010D\u001D\u0016\ní£", "!ò85^") + anim + __x_x_xxx_xxxx_xx__x__x_("ÕÎ|)2vNDB\\_(ws=;\u000F\u00199\u001Aöá¸", "U\u0097Ï9Ì·d") + (duration).ToString() + __x_x_xxx_xxxx_xx__x__x_("Ú", "[`\u0016%\u0018Þ") + (paru.__xxx_xxxxxxxxxx__x____).ToString() + __x_x_xxx_xxxx_xx__x__x_("", "\u001BªD¦Í*\u008EÆë\u00ADM\u0017");
            } else if (paru.__x__xxxx__x__x__xxxx__ == _xx_xxxxx_x__xxx_xxxxxx.__xx__xxx_x_xxx_xx_xx)
            {
                // For flagged entries of this kind, opener comes from FindEnclosingParu in
                // ExportHtml.
                return !paru.__xx_____xx_x_xxx__x ? __x_x_xxx_xxxx_xx__x__x_("&\u000E[_WSz", "jñ\u0080=E&SA)") : __x_x_xxx_xxxx_xx__x__x_("ý»¿·³Ä", "ú®TÃ©\u0002¦") + HttpUtility.HtmlEncode(opener.Value._x___xxx______x__xxxx_xx) + __x_x_xxx_xxxx_xx__x__x_("\\", "");
            }
            return "";
        }
    }

}
