using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using __xxx_xx_x____x_xxxx__x_ = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;

// ReSharper disable PossibleNullReferenceException
namespace WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xxxxxxx__x__xx_xxx_.____x_xx___xx___x_xxx_x
{
    internal sealed class _xx____x__xx__xxxxx__x_ : _x__x___xx__x__x_xx__xx_<__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx>
    {
        private static readonly ILogger Logger = __xxxx__xxx__xx____xxx_.GetLogger(Decode("", "y6#ï\u000Cî#Ï\u0097\u0085"));

        private readonly IDependencyResolver _dependencyResolver;
        private readonly _xxx_x__xx__xx_x_x__xxxx _service;

        public _xx____x__xx__xxxxx__x_(_xxx_x__xx__xx_x_x__xxxx service, IDependencyResolver dependencyResolver)
        {
            _dependencyResolver = dependencyResolver;
            _service = service;
        }

        public override void _x__x______x____x__x_(___x_xxx_______xxxx__xx context, __xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx link)
        {
            bool failed = false;
            bool changed = false;
            bool duplicated = false;
            if (link.Kind == __xxx_xx_x____x_xxxx__x_._x_____x_xx____x_xxxxx__.Normal)
            {
                // Impossible relation between two same thoughts.
                if (!failed && link.ThoughtIdA == link.ThoughtIdB)
                {
                    failed = true;
                    Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("¢\u009C\u0092o+", "Ñ19²vÜ§wt0") +
                        $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("", "úAó\u0010ùÞ") +
                        $"{link.Meaning}" + Decode("", ".$\u009Cø×î\u0008.") +
                        $"{link.ThoughtIdA}" +
                        Decode("&y{;K]CRR#bs\u0013\u0015H\u0018\u001F\u0011è«ðü\u0080ÃËÙÙ·¯µö", "")), 40);
                    context._xx_xxxx_xx_x_xx___x_x.___x_xx_xx_x_xx_xx(link.ThoughtIdA);
                }

                if (!failed)
                {
                    var ids = new HashSet<Guid> {link.ThoughtIdA, link.ThoughtIdB};
                    var thoughts = context.__x_xx_____xxxx___xxx_x.___xxxx_xxx_x_x____xx_(ids, true);

                    var exists =
                        thoughts.Any(t =>
                            ((__xxx_xx_x____x_xxxx__x_.EntityBase) t).Id == link.ThoughtIdA);
                    var existsReversed =
                        thoughts.Any(t =>
                            ((__xxx_xx_x____x_xxxx__x_.EntityBase) t).Id == link.ThoughtIdB);

                    if (thoughts.Count != 2 && link.Meaning != __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.System &&
                        link.Meaning != __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.HasEvent)
                    {
                        failed = true;
                        Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("\u0015\t\t\u0005U", "¥vÈtª\u001B\u00A0NÐs\u009Fm±t·") +
                            $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("", "&\u00A0þ÷¡Ø¢") +
                            $"{link.Meaning}" + Decode("", "") +
                            $"{link.ThoughtIdA}" + Decode("0rfL_GI{h", "ÞJ\u008DYà'ýY\u0098") +
                            $"{exists}" + Decode("É¹\u0095¼<-", "\u0018Ýr\u0081GpâàxÓÀï") +
                            $"{link.ThoughtIdB}" + Decode("", "<pÝvuò©") +
                            $"{existsReversed}"), 60);

                        if (link.Meaning == __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.TypeOf &
                            existsReversed)
                        {
                            var existingReversed = thoughts.Single(t =>
                                ((__xxx_xx_x____x_xxxx__x_.EntityBase) t).Id == link.ThoughtIdB);
                            if (existingReversed.TypeId == link.ThoughtIdA)
                            {
                                Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("", "«,P\u001FMË[½") + link.ThoughtIdA +
                                    Decode("]¬", "6ãº¨\u0001\u0012") + existingReversed.Name +
                                    Decode("", "}[]\u0088Ãì¹û\u00AD") + link.ThoughtIdA +
                                    Decode("GP>\nö¬àïÑÍÝÂÄ´®ò®\u0089\u008B\u0082Õ\u009Ea+a|T\u0007ZZ\u001C-?=4q", "¤§3ém")), 66);
                                existingReversed.TypeId = null;
                                context.__x_xx_____xxxx___xxx_x._xxx__xxx__x__xxxx_x__x_(existingReversed, true, false);
                                context._xx_xxxx_xx_x_xx___x_x.___x_xx_xx_x_xx_xx(((__xxx_xx_x____x_xxxx__x_.EntityBase) existingReversed).Id);
                                context._xx_xxxx_xx_x_xx___x_x._x__x__xxx___x__x_xx_xx();
                            }
                        }
                    }
                    else if (thoughts.Count == 2)
                    {
                        if ((link.Meaning == __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.TypeOf ||
                             link.Meaning == __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.InstanceOf) &
                            exists & existsReversed)
                        {
                            var existingReversed = thoughts.Single(t =>
                                ((__xxx_xx_x____x_xxxx__x_.EntityBase) t).Id == link.ThoughtIdB);
                            if (existingReversed.TypeId != link.ThoughtIdA)
                            {
                                failed = true;
                                Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("ó¯£¿û", "}ÅÄ·ñ") +
                                    $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("®âõ×Â\u0091ÕÚ§£½µ\u0085É", "") +
                                    $"{link.Meaning}" + Decode("", "") +
                                    $"{existingReversed.TypeId}" + Decode("p31\0\u001FS\u0014îü¯ûüÐÈÚ\u0099\u0089£\u008Fïü", "P(^y1Þ]\u009FÊ4") +
                                    $"{link.ThoughtIdA}"), 78);
                            }
                        }
                    }
                }

                if (!failed)
                {
                    var links = context.__x_xx_____xxxx___xxx_x._xxxxx_xx_xx___x_x_x__xx(link.ThoughtIdA, link.ThoughtIdB);
                    links.RemoveAll(l => context.__x_xx_____xxxx___xxx_x.__x__x_x___xx_xx___xxx<__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx>(
                        ((__xxx_xx_x____x_xxxx__x_.EntityBase) l).Id));
                    if (links.Count > 1)
                    {
                        var otherId = links.Select(l => ((__xxx_xx_x____x_xxxx__x_.EntityBase) l).Id).ToList()
                            .FirstOrDefault(id => id != ((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id);
                        Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("\u0002*\u000BK\u001D\u000B\u00A0êáçù\u0083ÆØÖÔµí±£\u008B\u009A\u0084×\u009Ccyc~GG\u0010CV*942\u0015)UV", "") +
                            $"{link.ThoughtIdA}" + Decode("V\u001Cêï²íÈÈÛÒÔ·\u0088ëø", "l8¶\u001Bf") +
                            $"{link.ThoughtIdB}" + Decode(",)\\~pN\u0016\u0013", "tyb±äï¶\u009FÖ") +
                            $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("«åðÌË\u008E×Ùã§´ª¸\u0083\u0089Ô\u0092m~~8sOC_\u0001b", "") +
                            $"{otherId}" + Decode("¯", "ÃÎ_\u008F\u001F")), 91);
                        var lookup = _dependencyResolver.__x_xxx___xxxx__x__x_xx<__x_xx_xx_x_xx_x_x_x_x_>();
                        lookup.__xxx_____x__x___x_x__(context._x_x_x_xxx_x_x__x_xxxx_, null, false);
                        _service._x_xxx___xxxxx_xxxx_x_(context._x_x___xxx_xxxxx___xx_,
                            ((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id, otherId, false,
                            id => lookup.__x_xx____xx__x_x__x___(id));
                        lookup._x__xxx___x__xx__x_xx___(false);
                        duplicated = true;
                    }
                }

                if (!failed && !duplicated)
                {
                    link = context.__x_xx_____xxxx___xxx_x._x__xxx____xxx_______xx<__xxx_xx_x____x_xxxx__x_._xx___xx___xx___x__x__xx>(
                        ((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id);

                    var ids = new HashSet<Guid> {link.ThoughtIdA, link.ThoughtIdB};
                    var thoughts = context.__x_xx_____xxxx___xxx_x.___xxxx_xxx_x_x____xx_(ids, true);
                    var relFirst = thoughts.FirstOrDefault(t =>
                        ((__xxx_xx_x____x_xxxx__x_.EntityBase) t).Id == link.ThoughtIdA);
                    var relReversed = thoughts.FirstOrDefault(t =>
                        ((__xxx_xx_x____x_xxxx__x_.EntityBase) t).Id == link.ThoughtIdB);

                    if (relFirst != null && relReversed != null)
                    {
                        if (link.Meaning == __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.TypeOf)
                        {
                            bool iaLeftAccounter = relFirst.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type;
                            bool iaRghtAccounter = relReversed.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type;

                            if ((link.Relation != __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.Parent &&
                                 link.Relation != __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.Child) ||
                                !iaLeftAccounter || !iaRghtAccounter)
                            {
                                if (iaLeftAccounter & iaRghtAccounter &&
                                    link.Relation == __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.Jump)
                                {
                                    link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.Normal;
                                    Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("àÚÔªè", "fà\u0089Û") +
                                        $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("L\u0004\u0013õà¯ûøÅÅÛ×§ç", "") +
                                        $"{link.Meaning}" + Decode("£ëÿü¿ÔÈØÚ¶\u00A0¿¹\u00AD\u008D\u0085\u0083Ú", "ÏP\u0093Ï\n\u000B£ÁÈ") +
                                        $"{link.Relation}" + Decode("", "\u0097æ÷\u009Fô")), 126);
                                }
                                else if (!(iaLeftAccounter & iaRghtAccounter))
                                {
                                    if (link.Relation == __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.Child)
                                    {
                                        if (!iaLeftAccounter)
                                        {
                                            link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.Normal;
                                            Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("_sOC\u000F", "") +
                                                $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("", "øHÖ±]_áå^KÔ") +
                                                $"{link.Meaning}" + Decode("", "") +
                                                $"{link.Relation}" + Decode("DO\u0015\u0012êå÷úÔÔ\u008EÚÒ¦ê¾ªÿ\u008B\u0082\u0086\u009E#~ywjAE@Hb=86*E\u0005\0Zïçû¶ü\u0084ÿËÉ¥éî\u0099µ\u008D\u0081Ñ\u0095ef`|rD\nFQS*m6>B\u001A\u0015\u0003^ñã³ÔÎÚÂ×Ñêë\u009B½¡ÝÎ", "\u001BéÆ\u009C\u000BõÓÚ¢") +
                                                $"{link.ThoughtIdA}" + Decode("¥åàºõÑßÓ\u0087ä", "}Ý\u001E\u000CêóÏÊ") +
                                                $"{iaLeftAccounter}" + Decode("=mIp\u0003`", "\u0014é¹ec") +
                                                $"{link.ThoughtIdB}" + Decode("", "") +
                                                $"{iaRghtAccounter}"), 132);
                                        }
                                        else if (!iaRghtAccounter)
                                        {
                                            link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.InstanceOf;
                                            Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("", "n°\u001F\u00A0èâgaK") +
                                                $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("", "") +
                                                $"{link.Meaning}" + Decode("\"h~s>WI_[5! 8.\u000C\u0002\u0002Y", "R0\u009Eàæïté") +
                                                $"{link.Relation}" + Decode("ÀÓ\u0099mg~r}Q_\u0013U/-o9/D\u0006\u001D\u000Bå§úýóÖÍÙÌÌæ¹¼º\u0096É\u0099\u0084Þhb`;C\tdNN bs\u0016\u0008\u0006\u0004V\u0010áêüðÎÀ\u008EÂÕ¯¦ñººÆ\u009E\u0091\u008F#~~8VH^@Z,*5\u00188KL:\u001EÀ²¯", "¡\u0007`ã'") +
                                                $"{link.ThoughtIdA}" + Decode("", "") +
                                                $"{iaLeftAccounter}" + Decode("ô\u0092\u0080«Ê×", "<V»\u0086QD\u009ED") +
                                                $"{link.ThoughtIdB}" + Decode("", "") +
                                                $"{iaRghtAccounter}"), 135);
                                        }
                                    }
                                    else if (link.Relation == __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.Parent)
                                    {
                                        if (!iaLeftAccounter)
                                        {
                                            link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.InstanceOf;
                                            Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("#\u001F\u0013ï«", "eVs@ÛT¿F\u0081") +
                                                $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("¤üûíÈ\u0087ÃÐÝ\u00AD£¿¿ÿ", "|?4\u0094á¼¾A\u0095;ï") +
                                                $"{link.Meaning}" + Decode("", "\u0004rÊû\u0086FcÙÏµ") +
                                                $"{link.Relation}" + Decode("/*rwqHHWO1i?9;E\u0003\u0001Zìçýó½ÐÃÝÌ§¯º¦ü\u0097\u0082\u0090\u008C n}5rL^\u0011Y\u001F\u00124$>LI<\u001E\u0010î¬þÿÀÆÆØÚä¼»µ\u008CÇ\u008C\u0090Üwnf9TH\u000E|R0>06<\u0003\"\u0012U¢ÀôÖ¤\u0085", "ZÐ_xÎÍ") +
                                                $"{link.ThoughtIdA}" + Decode("w7\u0016L'\u0003ñíµ¶", "ÔßOSA$eH") +
                                                $"{iaLeftAccounter}" + Decode("\u008EüÞ\u0081ðñ", "") +
                                                $"{link.ThoughtIdB}" + Decode("", "Æ\u009E¾É$à") +
                                                $"{iaRghtAccounter}"), 140);
                                        }
                                        else if (!iaRghtAccounter)
                                        {
                                            link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.Normal;
                                            Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("ØòÌÂ\u0090", "\u0087\u0017¸=xó}¸") +
                                                $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("\0PGATc'491\u000F\u0003\u0013[", "") +
                                                $"{link.Meaning}" + Decode("", "Ö¥í6ºào") +
                                                $"{link.Relation}" + Decode("\u00A0³ùÎÆÁÓÞ°¸ò¶\u008E\u0082Î\u009A\u008E$f}kE\u0007Z]S6-9,,F\u0019\u001C\u001Aö©ùä¾ËÃÇ\u009A\u00A0è\u009B¯\u00AD\u0081ÅÒµhfd6pAJ\\P. n\"5\u000F\u0006Q\u001A\u001A¦þñï\u0082Ýß\u0097ðª¾¾»\u008DÆÏ¿\u0099D63", "\u0014óºÉÇ¦æ1\\¬Bî") +
                                                $"{link.ThoughtIdA}" + Decode("\u0003CB\u0018k?=1aB", "T\u00AD[Å²Ôgc") +
                                                $"{iaLeftAccounter}" + Decode("\u0090þÜ\u0087öó", "U,\u0001.\u000Fò") +
                                                $"{link.ThoughtIdB}" + Decode("", "ôÁZ²m=àê±") +
                                                $"{iaRghtAccounter}"), 143);
                                        }
                                    }
                                    else if (link.Relation == __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.Jump)
                                    {
                                        link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.Normal;
                                        Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("oC_S\u001F", "ÌQ3Ñ©òX\u00AD") +
                                            $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("", "=ä6\u008AÞ~à7Sæ") +
                                            $"{link.Meaning}" + Decode("", ":§ÏwFY\u0094°ÅZt") +
                                            $"{link.Relation}" + Decode("¨«ñöÎÉËÖÈ°ê¾¶ºÆ\u0082\u0086Ûnec}?RE[N%!$$~\u0011\u0004\u0012\u000E¡áü¶óËß\u0092Øà\u0093·¥¹ÍÊ½\u0091nl.xyBDXVXf:=7\u000EI\u0012\u0012^öéçºÕÇ\u008FøÒ¶¦³µÎÇ§\u0091½>+", "NJ_\u008CQ\u007Fi|Ï<") +
                                            $"{link.ThoughtIdA}" + Decode("", "S²uRÙ.h÷)ñ\u0014\u0083") +
                                            $"{iaLeftAccounter}" + Decode("%EqX\u001B\u0008", "") +
                                            $"{link.ThoughtIdB}" + Decode("¯ÿî\u0084ÿËÉ¥ýî", "ÍNÖ\u009Cb\u0013") +
                                            $"{iaRghtAccounter}"), 147);
                                    }
                                }
                                else if (!iaLeftAccounter && !iaRghtAccounter)
                                {
                                    link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.Normal;
                                    Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("ÒÌÂØ\u009A", "") +
                                        $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("\"~ycv\u0005AV[/!!1}", "") +
                                        $"{link.Meaning}" + Decode("Ýdbw:SMCWI-$<*\u0008\u000E\u001EU", "E\u0089@î°") +
                                        $"{link.Relation}" + Decode("^YãèàûùÀÞÂ\u0098Ð¨¨ô´\u0090É\u009D\u0098\u008Cc-`sM\\W_J6l'2\0\u001CO\u001F\u000E¤åýí\u0080Æ\u008EáÅ³¯ÿø\u0093\u008F\u0083\u009FÛnopvvHJ\u0014L+%<w<\0L\0\u001Fõ¨ûù½êÄÀÔ¡«àõ\u0095\u0087«ËØ", "") +
                                        $"{link.ThoughtIdA}" + Decode("", "") +
                                        $"{iaLeftAccounter}" + Decode("{+\u000B2M^", "\u00A0'\u0011\u0082fÁ}ý") +
                                        $"{link.ThoughtIdB}" + Decode("", "") +
                                        $"{iaRghtAccounter}"), 152);
                                }

                                changed = true;
                            }
                        }
                        else if (link.Meaning == __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.SubTagOf)
                        {
                            bool oppLeftAccounter = relFirst.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag;
                            bool oppRghtAccounter = relReversed.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag;

                            if ((link.Relation != __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.Parent &&
                                 link.Relation != __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.Child) ||
                                !oppLeftAccounter || !oppRghtAccounter)
                            {
                                if (oppLeftAccounter & oppRghtAccounter &&
                                    link.Relation == __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.Jump)
                                {
                                    link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.Normal;
                                    Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("êÄÚÐâ", "óW/,R0ENO") +
                                        $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("D\u001C\u001B\rè§ãðýÍÃßß\u009F", "©í\u001B±\\M\u0006~mR.Ý\u009Eû") +
                                        $"{link.Meaning}" + Decode("K\u0013\u0017ä§üððÂÞØ×Ñµ¥½«Â", "Hó\u0010\u001F\rV") +
                                        $"{link.Relation}" + Decode("ñ»°\u0088\u0083\u0091\u0098wy1lhI\r`Z%:~w\u0012\u000C\u0002\u0018ZìíîøôÊÌ\u0092Î©«¢õ¾\u0086Ê\u0082\u009Dt'zz<mECU^*c", "")), 166);
                                }
                                else if (!(oppLeftAccounter & oppRghtAccounter))
                                {
                                    if (link.Relation == __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.Child)
                                    {
                                        if (!oppLeftAccounter)
                                        {
                                            link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.Normal;
                                            Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode(";\u0017ëç³", "\u0087\u009Cbð\"[±S") +
                                                $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("Ò\u008Eh|g6pAJ\\P. n", "]\u0019·Ä1FQ\u008F") +
                                                $"{link.Meaning}" + Decode("D\n\u001C\u001D\u00A0õëùý×ÃÞÖÌ®¤¤û", "7\u0098à³ºdâ") +
                                                $"{link.Relation}" + Decode("", "a`F¼läMÜ") +
                                                $"{link.ThoughtIdA}" + Decode("Â\u0080\u0083×ªgj.;", "") +
                                                $"{oppLeftAccounter}" + Decode("+[{b\u001D\u000E", "Fk\u0015DÝhFÑ'") +
                                                $"{link.ThoughtIdB}" + Decode("'gf<wKV\u0002\u001F", "GnP\u0001\u001BW") +
                                                $"{oppRghtAccounter}"), 172);
                                        }
                                        else if (!oppRghtAccounter)
                                        {
                                            link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.HasTag;
                                            Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("Ëçû÷\u0083", ":\u009Bûµð\u00113µ®") +
                                                $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("¢þùãö\u0085ÁÖÛ¯¡¡±ý", "") +
                                                $"{link.Meaning}" + Decode("", "§\\\u008D¡gØ\u0089") +
                                                $"{link.Relation}" + Decode("ìç\u00ADº²\u008D\u008F\u0092\u008Cs'a{y\u0003EC\u0018R)?1{\u0016\u0001\u001F\u0002\u0019íøàºÕÀÎÂ\u009D\u00AD¸ò·\u008F\u0093Î\u0094ÜPju7\0kG[Wc'491\u000F\u0003\u0013[õàüû¾ÇÉ\u0093É¤¼ï¢²Ä£\u0093\u008AUih8=mOs\u0003`", "3\u001B\u0011aIþU²\rö\u0090") +
                                                $"{link.ThoughtIdA}" + Decode("\u008DÝÈâ\u009D±°äÅ", "") +
                                                $"{oppLeftAccounter}" + Decode("j\u0018:\u001D\\M", "½~µXLZL\u009B\u001707e") +
                                                $"{link.ThoughtIdB}" + Decode("ý\u008D\u0098Ò\u00AD`o56", "\u0094u&\u00AD?¥\u00137") +
                                                $"{oppRghtAccounter}"), 175);
                                        }
                                    }
                                    else if (link.Relation == __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.Parent)
                                    {
                                        if (!oppLeftAccounter)
                                        {
                                            link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.HasTag;
                                            Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("Dfxv\u0004", "jA <Z") +
                                                $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("6jM_Z\u0019-\"/;5\r\rQ", "") +
                                                $"{link.Meaning}" + Decode("Á\u0089\u0081\u0092Ýwi\u007F{UA@XN,\"\"y", "") +
                                                $"{link.Relation}" + Decode("\u0012e/<4\u000F\r\u000C\u0002\u000E¤äüü\u0080ÈÜ\u0095Ñ¬¸´ø«\u008E\u0082\u0081\u009Ck~b8kNL@\u001B+:p91\u0011L\u0012ZÕéè¸½èÂÜÒàª«´²\u008A\u0084\u0096Øwnby<AO\u0011KZ2m 4B!\u0011\u0004*äë½ºèÌî\u008C\u009D", "\u008C\u008CÚJPþ") +
                                                $"{link.ThoughtIdA}" + Decode("w7\u0016L'\u001Bæ²¯", "DéÇa²¥8i®\u0097\u00876ñÒé") +
                                                $"{oppLeftAccounter}" + Decode("5UAh\u000B\u0018", "") +
                                                $"{link.ThoughtIdB}" + Decode("", "") +
                                                $"{oppRghtAccounter}"), 180);
                                        }
                                        else if (!oppRghtAccounter)
                                        {
                                            link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.Normal;
                                            Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("\u0084¦¸¶Ä", "öw\u0011I´)aL") +
                                                $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("%{znI\u0008BS\\*\"<>@", "f¡\u0019ãU") +
                                                $"{link.Meaning}" + Decode("", "þ»Ó\u001BE±Ó") +
                                                $"{link.Relation}" + Decode("\u0092å¯¼´\u008F\u008D\u008C\u0082\u008E%c}\u007F\u0001G]\u0016P+97y\u0014\u000F\u0001\0\u001Bëþâ¸ëÎÌÀ\u009B«ºð¹±\u0091Ì\u0092ÚVhw9>iE]Qa%*73\r\u0005\u0015Y÷îâù¼ÁÏ\u0091ËÚ²í\u00A0´Â§\u009F\u0085\u0093ga:;kMq\r\u001E", "·\tÆ7\u009C") +
                                                $"{link.ThoughtIdA}" + Decode("¶ô×\u008BæØ§ýî", "") +
                                                $"{oppLeftAccounter}" + Decode("#CsZ%\u0006", "=\u000CUdåá@\u0098óñ\rà") +
                                                $"{link.ThoughtIdB}" + Decode("w7\u0016L'\u001Bæ²¯", "") +
                                                $"{oppRghtAccounter}"), 183);
                                        }
                                    }
                                    else if (link.Relation == __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.Jump)
                                    {
                                        link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.Normal;
                                        Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("\u000E ><~", "") +
                                            $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("á¿¦¢µÄ\u0086\u0097\u0098oaaq=", "°](\u008B\u0090[tK") +
                                            $"{link.Meaning}" + Decode(")qyz\u0005^VV <&93\u0017\u0003\u001B\t\u00A0", "Þ@\u0016Ó") +
                                            $"{link.Relation}" + Decode("³\u0086ÎÛÕ¬¬³£\u00ADÅ\u0083\u009D\u009F\"fb7sJ^V\u001A5  #:\u000C\u001F\u0001Yôïïá¼ÊÙ\u0091ÖÐ²íµû¶\u0088\u0097ÙÞJdzp\u0002DUVP,\"4z\u0016\u0001\u0003\u001A]æî²êÅÓ\u008EÁÓã\u0084¾ª²\u0087\u0081ÚÛJnP\"?", ":S±`Ï@ý\u0017") +
                                            $"{link.ThoughtIdA}" + Decode("[ëú°ÃÿÂ\u0096\u0093", "\u0006ÑË×y-³~M\u0016ieCµ") +
                                            $"{oppLeftAccounter}" + Decode(")Yu\\\u001F\u000C", "¡6¹wO\u0011£Ó") +
                                            $"{link.ThoughtIdB}" + Decode("f$'{6\u0008\u0017M^", "©8¸«v²ÐqL") +
                                            $"{oppRghtAccounter}"), 187);
                                    }
                                }
                                else if (!oppLeftAccounter && !oppRghtAccounter)
                                {
                                    link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.Normal;
                                    Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("ôÖ¨¦ô", "½Ðð9\u00A0kþ+\u001C") +
                                        $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("", "Qø\u0006à8°\u0012z?") +
                                        $"{link.Meaning}" + Decode("_çãð»ÐÌÜÖÊ¬£½©\u0089\u0081\u009FÖ", "") +
                                        $"{link.Relation}" + Decode("\u009A\u009D§¤¼·\u0085\u0084\u009A\u0086Ükew9OU\u000EXS1/q,7\t\u0018\u0013\u0013öú°ãöÄØ\u0093Ó²è¡¹©Ä\u008AÒ\u00AD`o!6QMEY\u0019-\"/;5\r\rQ\u000F\u0016êá´ùÇ\u0089ÃÒÊå¸¼ú¯\u0087\u009D\u009B\u009Ci\"3SEi\u0015\u0016", "j8ÌG&F") +
                                        $"{link.ThoughtIdA}" + Decode("2pS\u0007zT[yj", "") +
                                        $"{oppLeftAccounter}" + Decode("x\u0016\u0004/N[", "Ñ \u001EH_Øþ·") +
                                        $"{link.ThoughtIdB}" + Decode("9IT\u000Ea]$pq", "") +
                                        $"{oppRghtAccounter}"), 192);
                                }

                                changed = true;
                            }
                        }
                        else if (link.Meaning == __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.HasTag)
                        {
                            bool conLeftAccounter = relFirst.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag;
                            bool conRghtAccounter = relReversed.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag;

                            if (relFirst.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type &&
                                relReversed.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag &&
                                link.Relation == __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.Child)
                            {
                                Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("ÂüòÈ\u008A", "") +
                                    $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("K\u0005\u0010ôï®øùÂÄØÖØæ", "ÅD°°Ø") +
                                    $"{link.Meaning}" + Decode("Á\u0089\u0081\u0092Ýwi\u007F{UA@XN,\"\"y", "zöB.èQ½ç\u0002-8") +
                                    $"{link.Relation}" + Decode("@S\u0019îæáóþÐØ\u0092Øà", "½ªH»ç") +
                                    $"{relFirst.Kind}" + Decode("K&\u0011ïòéýè\u0083ÞÞ\u0098Þæ", "") +
                                    $"{relReversed.Kind}" + Decode("", "ù¼.æzSD") +
                                    $"{link.ThoughtIdA}" + Decode("m=(B=\u0011\u0010D¥", "\u007FÚÉ)a") +
                                    $"{conLeftAccounter}" + Decode("P>\u001CÇ¶³", "") +
                                    $"{link.ThoughtIdB}" + Decode("c#\"x\u000B\u0007\nN[", "¨\u0087}\u0095á§") +
                                    $"{conRghtAccounter}"), 205);
                                throw new Exception(Decode("", "") +
                                    $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) relFirst).Id}" +
                                    Decode("\"2pS\u0007O\u0015h::4x>\u0008\tT/êæåðöÑ\u008Cñ\u009Aé", "") +
                                    $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) relReversed).Id}" +
                                    Decode("{y\t\u0014N\u0014\\×ëö", "\u0086µí(.µPBU"));
                            }

                            if (link.Relation == __xxx_xx_x____x_xxxx__x_._xx_xxx_xx______xx___xx.Jump)
                            {
                                Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("", "XE¯\u0018\u0002±87ßä\"") +
                                    $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode(",dsU@\u000F[X%%;7\u0007G", "úlÚÉ×ýMáÍ\u001Cª") +
                                    $"{link.Meaning}" + Decode("", "") +
                                    $"{link.Relation}" + Decode("", "{\u0081¹\u00AD6V0£*s") +
                                    $"{relFirst.Kind}" + Decode("", "C\u00086àUPN\u0010Ä±ì¹\u0099") +
                                    $"{relReversed.Kind}" + Decode("\u0088ûÞÒ±¬º\u00ADÀ\u0090\u0087\u0081\u0094$j2SUJ^\u0015P*$:v\u007F*\u0004\u001A\u0010¢äõöðÌÂÔ\u009A¶¡£ºý\u0086\u008EÒ\u008Ad|/br\u0004e]K-&\"{|*\u000E0B_", "%\n\u0082öº~\u000Fê") +
                                    $"{link.ThoughtIdA}" + Decode("", ":®Ñ\u001A\u0089\u00A0") +
                                    $"{conLeftAccounter}" + Decode("Ä¢\u0090»;(", "") +
                                    $"{link.ThoughtIdB}" + Decode("¸öÕ\u008DàÚ¥óð", "1f\u0013íë8º") +
                                    $"{conRghtAccounter}"), 210);
                                link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.Normal;

                                changed = true;
                            }
                            else if (relFirst.Kind != __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag)
                            {
                                if (relFirst.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Normal)
                                {
                                    Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("XrLB\u0010", "\u0007Ë\\äUp\u0004l") +
                                        $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("", "\u0089©$\u0089ø") +
                                        $"{link.Meaning}" + Decode("", "jæ¥6;") +
                                        $"{link.Relation}" + Decode("´¿ÅÂÚÕ§ª¤¤þ\u0084Ì½\u0095pdq{>qD\\O& ;v<\u0017K\"\u0018òâàá¼×Å\u0091Ù\u009F", "v\u00961ZÞåÖ") +
                                        $"{relReversed.Kind}" + Decode("\u0008{^R1,:-@\u0006\u001DU?ëãýü±\u0086áÝÕ©é½²¿\u008B\u0085\u009D\u009D\"~y{r\u0005NV\u001A2-;v)\u000BK<\u0016òêïù²\u0083ãÕù\u0085æ", "\u009B%\u000B\\\u001B\u0083Ó/¶:)½\u0017") +
                                        $"{link.ThoughtIdA}" + Decode("D\u0002\u0001YÔæé¯¼", "`Fþ¾$J¯Z\u009A") +
                                        $"{conLeftAccounter}" + Decode("ZÈêÍ¬½", "!1ßHd\u009Dºn\u009F\u0090ÆH¿") +
                                        $"{link.ThoughtIdB}" + Decode("\u0082ÀÃ\u0097ê¤«éú", "ú±\u000FæÃ\u0086") +
                                        $"{conRghtAccounter}"), 218);
                                    link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.Normal;
                                }
                                else if (relFirst.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type)
                                {
                                    if (relReversed.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Normal)
                                    {
                                        Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("Æøöô\u0086", "ãi\u009C\u00A0üy") +
                                            $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("K\u0005\u0010ôï®øùÂÄØÖØæ", "®°ç$\u0008pet~¡\u0017äôü") +
                                            $"{link.Meaning}" + Decode("^äâ÷ºÓÍÃ×É\u00AD¤¼ª\u0088\u008E\u009EÕ", "Xí»|ö\u008B-\"O4") +
                                            $"{link.Relation}" + Decode(",'mzrMORLLf,t\u000F\u001B\u0019\u0015W*íãæýÉÜ\u008F×Îä\u009B³«\u0085\u0089\u009AÕ\u0088k+s9nH\\X]/j\u000500\u0013\n\u001C\u000F¢èã·ÝÍÅßÞïè\u0083¿³\u008FË\u009F\u009C`ffxz\u0004\\[U,g,0|\u0010\u000F\u0005X\u000Bé\u00ADÝõÑÝÑÙÝ\u00A0\u0083µôÁ¡\u008B·Ç%", "") +
                                            $"{link.ThoughtIdA}" + Decode("\u0018V5m\0:\u0005SP", "") +
                                            $"{conLeftAccounter}" + Decode("I9\u0015<¿¬", "i«N\u0006\u0092xRÙü") +
                                            $"{link.ThoughtIdB}" + Decode("q1,F9\u0015\u001C¸©", "") +
                                            $"{conRghtAccounter}"), 223);
                                        link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.InstanceOf;
                                        relReversed.TypeId = ((__xxx_xx_x____x_xxxx__x_.EntityBase) relFirst).Id;
                                    }
                                    else if (relReversed.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Type)
                                    {
                                        Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("A}uI\t", "=Ø.Èy\u000CLà¿¦") +
                                            $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("", "×¸ó$þãë½\u008EÍhñ") +
                                            $"{link.Meaning}" + Decode("", "\næy\u001B\u0003·æ®") +
                                            $"{link.Relation}" + Decode("DO\u0015\u0012êå÷úÔÔ\u008EÔ\u009C\u0097³¡½ÿ²\u0085\u009B\u008Edbe8~U\rdZ0,>#~\u0011\u0003S\u001B¡Üöæø\u0084ÿÚÖµ\u00A0¦¡ü\u0082\u0099Ñ»hnbq2\u0003fXVTf 1:\u000C\0\u001E\u0010^òåÿö\u0081ÊÊ\u0096Î¡¿ò\u00AD\u008FÇº\u008C\u008CaDt7\0nJt\u0006c", "") +
                                            $"{link.ThoughtIdA}" + Decode("õµ\u0090Ê¥\u0099g=.", "_\u000BØ\u0092>") +
                                            $"{conLeftAccounter}" + Decode("å\u0085±\u0098ÛÈ", "³\r\u000Cø\u0017x!FN¬\u0094<²öÚÛ§") +
                                            $"{link.ThoughtIdB}" + Decode("!a|6IEL\u0008\u0019", "Ýü?æýUZ7\u0096Ì") +
                                            $"{conRghtAccounter}"), 228);
                                        link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.TypeOf;
                                        relReversed.TypeId = ((__xxx_xx_x____x_xxxx__x_.EntityBase) relFirst).Id;
                                    }
                                }

                                changed = true;
                            }
                            else if (relReversed.Kind == __xxx_xx_x____x_xxxx__x_._xx_x_xx_x_xxx__x______x.Tag)
                            {
                                Logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("ZtJ@\u0012", "") +
                                    $"{((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id}" + Decode("J\u0006\u0011\u000Bî\u00ADùþÃÇÙÙÙå", "C<Ñ\u0019È\u0010£ó9") +
                                    $"{link.Meaning}" + Decode("", "±´»\u0091\u0082 Ãl°") +
                                    $"{link.Relation}" + Decode("jm74\u000C\u0007\u0015\u0014\nö¬òºõÉÈ\u0096é¬¤§¾\u0088\u0093Î\u0094\u008F$[skEIZ\u0015H,j0x\u000B\u0007\nT/êæåðöÑ\u008CÒÉá\u008B§¿±\u0080ÅÒµhfd6pAJ\\P. n\"5\u000F\u0006Q\u001A\u001A¦þñï\u0082Ýß\u0097í°®\u0087»\u0086§\u0089ØÝLhR \u0001", ",!°Hóñ#\u0010»") +
                                    $"{link.ThoughtIdA}" + Decode("\"`c7JDK\t\u001A", "fÝ7\u0086\u0016") +
                                    $"{conLeftAccounter}" + Decode("YÉåÌ¯¼", "7¤m0\u0084") +
                                    $"{link.ThoughtIdB}" + Decode("", "") +
                                    $"{conRghtAccounter}"), 239);
                                link.Meaning = __xxx_xx_x____x_xxxx__x_.__xxx__x______xxx_x_.SubTagOf;

                                changed = true;
                            }
                        }
                    }
                }
            }

            if (failed)
            {
                context.__x_xx_____xxxx___xxx_x.__x__x_____x_x___x_xxx_(link);

                var change = __xxx_xx_x____x_xxxx__x_.__x_xxx__xxx_x_x___._x___x___x_xxx_x_x__x__((__xxx_xx_x____x_xxxx__x_._x__x__x_x__x_x___x____) link);
                context.__x_xx_____xxxx___xxx_x.__xx__xxx_x_x_x_x_x___(change);

                context._x__xx__xxx_x_xx_xx_xx_.Add(_xxxxx__xxxxxxx_xx____xx.GetText(
                    Decode("\u0094¶ª\u0084¥\u009D\u008Egnb~j\\\u0002\u007FS/#\u001971\r\u000F\u001B\rùÃëæÿÑÃÁÌÖ©£", "(hµ\u008Aüb<ji¾¹Oª.bÆ"), 0, false));
                return;
            }

            if (changed)
            {
                context.__x_xx_____xxxx___xxx_x._xxx__xxx__x__xxxx_x__x_(link, true, false);
                context._xx_xxxx_xx_x_xx___x_x._xx_x____xx____x_xx_xx(((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id);
                context._xx_xxxx_xx_x_xx___x_x._x__x__xxx___x__x_xx_xx();
                context._xx_xxxx_xx_x_xx___x_x.___xx__xx_x_x___x_x_xx();
                context._xx_xxxx_xx_x_xx___x_x.___x_xx_xx_x_xx_xx(link.ThoughtIdA, link.ThoughtIdB);
                context._x__xx__xxx_x_xx_xx_xx_.Add(_xxxxx__xxxxxxx_xx____xx.GetText(
                    Decode("ÕùëÇäÚÏ§®¢¾ª\u009CÂ¿\u0093lb]r\u007FKE]]\u0017)#?9\r\u001F\u000B=åôíçõÓÞØ×Ñ", "'-æV²\u009FÐ^\u0094"), 0, false));
                return;
            }

            if (duplicated)
            {
                context.__x_xx_____xxxx___xxx_x.__x__x_____x_x___x_xxx_(link);

                var change = __xxx_xx_x____x_xxxx__x_.__x_xxx__xxx_x_x___._x___x___x_xxx_x_x__x__((__xxx_xx_x____x_xxxx__x_._x__x__x_x__x_x___x____) link);
                context.__x_xx_____xxxx___xxx_x.__xx__xxx_x_x_x_x_x___(change);
                context._xx_xxxx_xx_x_xx___x_x.__x_________xx_x_xx__xx(
                    ((__xxx_xx_x____x_xxxx__x_.EntityBase) link).Id);

                context._x__xx__xxx_x_xx_xx_xx_.Add(_xxxxx__xxxxxxx_xx____xx.GetText(
                    Decode("Npl~oC@^%;9#'K \u001A\u0014êÅêäúÁï×Ê£µ§¥¨\u008A\u0085\u009F", ""), 0, false));
            }
        }

        private static string Decode(string text, string salt)
        {
            char key = (char) (salt[0] + salt[1] + salt[2] + salt[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
