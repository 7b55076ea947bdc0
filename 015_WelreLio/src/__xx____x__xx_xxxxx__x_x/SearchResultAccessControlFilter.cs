using WelreLio.__xxxx__xxx_x_x______x__;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class SearchResultAccessControlFilter : ISearchResultAccessControlFilter
    {
        private readonly IClientLogic _clientLogic;
        private readonly _xxx_____xxxx_xx____x_ _brainClientPool;

        public SearchResultAccessControlFilter(IClientLogic clientLogic, _xxx_____xxxx_xx____x_ brainClientPool)
        {
            _clientLogic = clientLogic;
            _brainClientPool = brainClientPool;
        }

        public List<_xxxxx__xx_x_x_xxxx_xx_> _x__x_xxx_xxxxx_xxx_x_x(Guid userId,
            List<_xxxxx__xx_x_x_xxxx_xx_> results,
            ref Dictionary<Guid, int> resultCountsByBrain,
            int maxResults, System.Threading.CancellationTokenSource cancellationTokenSource, bool? includeForgotten = null)
        {
            List<_x_x___xxx___x________> brains = _clientLogic._xxxx__xxx_xxxxx_x_xx_xx(userId, true, true, false);
            Dictionary<Guid, _x_x__x_x___x_x___x_xxx> accessByBrain = new Dictionary<Guid, _x_x__x_x___x_x___x_xxx>();
            Dictionary<Guid, string> keysByBrain = new Dictionary<Guid, string>();
            foreach (Guid brainId in results.Select(result => result.__x____xx_x__xx_xxxx___).Distinct())
            {
                if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
                    break;
                if (resultCountsByBrain.ContainsKey(brainId)
                    && resultCountsByBrain[brainId] >= _x____x_xxx_____x___x_._xxx______xxxx_xx__xx_)
                    continue;

                _x_x___xxx___x________ brainInfo = brains.FirstOrDefault(brain => brain.__xx____x___xxx_x_x__xx_ == brainId);
                if (brainInfo != null)
                {
                    accessByBrain[brainId] = brainInfo.___x__xxxxxxx_x_x___.___xxx_x__xx_________x_x;
                    keysByBrain[brainId] = brainInfo._xxxx_x____x__x___xx____;
                }
            }

            List<_xxxxx__xx_x_x_xxxx_xx_> filtered = new List<_xxxxx__xx_x_x_xxxx_xx_>();
            int added = 0;
            foreach (_xxxxx__xx_x_x_xxxx_xx_ result in results)
            {
                if (added == maxResults)
                    break;
                if (cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
                    break;
                if (resultCountsByBrain.ContainsKey(result.__x____xx_x__xx_xxxx___)
                    && resultCountsByBrain[result.__x____xx_x__xx_xxxx___] >=
                    _x____x_xxx_____x___x_._xxx______xxxx_xx__xx_)
                    continue;

                _xxxxx__xx_x_x_xxxx_xx_ current = result;
                _x_x___xxx___x________ currentBrain =
                    brains.FirstOrDefault(brain =>
                        brain.__xx____x___xxx_x_x__xx_ ==
                        current.__x____xx_x__xx_xxxx___);
                _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx access =
                    accessByBrain.ContainsKey(current.__x____xx_x__xx_xxxx___)
                        ? accessByBrain[current.__x____xx_x__xx_xxxx___]
                        : 0;
                string brainKey = keysByBrain.ContainsKey(current
                    .__x____xx_x__xx_xxxx___)
                    ? keysByBrain[current.__x____xx_x__xx_xxxx___]
                    : "";
                if (access is _xxxxx_xx____x__xx_x_x_
                        .___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx
                        .HIERARCHY_USER or _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx
                        .CALENDAR_THOUGHTS_ONLY or _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx
                        .OPERATOR
                    && !string.IsNullOrEmpty(brainKey))
                {
                    current = ResolveResult(current, currentBrain, out bool accepted, includeForgotten);
                    if (!accepted)
                        continue;
                    filtered.Add(current);
                    added++;
                }
                else if (access == _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_x__x_x___x_x___x_xxx
                             .CALENDAR
                         && !string.IsNullOrEmpty(brainKey)
                         && HasCalendarAccess(userId, current.__x____xx_x__xx_xxxx___,
                             current.__xx_xxx_____xx_____x_xx, current.__xx_x__x__xx_x__x___xxx))
                {
                    current = ResolveResult(current, currentBrain, out bool accepted, includeForgotten);
                    if (!accepted)
                        continue;
                    filtered.Add(current);
                    added++;
                }
                else
                    continue;

                if (resultCountsByBrain.ContainsKey(current.__x____xx_x__xx_xxxx___))
                    resultCountsByBrain[current.__x____xx_x__xx_xxxx___] += 1;
                else
                    resultCountsByBrain.Add(current.__x____xx_x__xx_xxxx___, 1);
            }

            return filtered;
        }

        private _xxxxx__xx_x_x_xxxx_xx_ ResolveResult(_xxxxx__xx_x_x_xxxx_xx_ result,
            _x_x___xxx___x________ brainInfo, out bool accepted, bool? includeForgotten = null)
        {
            __x_x___x___x__xx_xx_x client =
                _brainClientPool._x_x____x_xx_xx_x_____x_(brainInfo);
            if (client == null)
            {
                Logger._x__x_xx__x__xx_xx_xx___(
                    ____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                        Decode(
                            "ùÝÛ£¤ªö©\u008BË\u0095\u009Cu(Md|MEqV.3+-(C\u000C\u001E\n_",
                            "\u007F=\u000Bä/Â¨Ð")
                        + $"{result.__x____xx_x__xx_xxxx___}"
                        + Decode(
                            "Zöàæúø\u0084Ì×Í´®\u00A0²ü\u0086\u0092\u0085\u009Drioy<POPJ\\.m=5\u0004\u0006^",
                            ""), Array.Empty<object>()), 111);
                accepted = false;
                return result;
            }

            bool skipForgotten = !(includeForgotten ?? client.___x__xxx___xx____x_xxxx);
            try
            {
                if (result._xxxxx___x__x_xx_xxx_xx == _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.
                        _xx_x____xxxx__x__x_x.THOUGHT)
                {
                    _x_xx__x__x____x_x_x_x thought = client._xxx__xxxx_xxxx_x_x_x__(
                        result.__xx_xxx_____xx_____x_xx).Thought ?? throw new UnresolvedResultException(result);
                    if (skipForgotten)
                    {
                        DateTime? forgottenAt = thought.ForgottenDateTime;
                        if (forgottenAt != null)
                        {
                            accepted = false;
                            return result;
                        }
                    }

                    result.__x__xx_xxx_____x_______ = thought.NameForSearch;
                    result._x____x__x_x_x_x_x__xx_ = _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.
                        _x_xxxx_x___xxxxx_x__x_x.
                        THOUGHT;
                }
                else if (result._xxxxx___x__x_xx_xxx_xx == _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.
                             _xx_x____xxxx__x__x_x.LINK)
                {
                    _xxxxxx____x_x__x__xxxxx link =
                        client.__x__x____xxx_xx_x_x_xxx(result.__xx_xxx_____xx_____x_xx, true).Link ?? throw new UnresolvedResultException(result);
                    if (skipForgotten)
                    {
                        _x_xx__x__x____x_x_x_x thoughtA = client._xxx__xxxx_xxxx_x_x_x__(
                            link.ThoughtIdA).Thought;
                        if (thoughtA != null)
                        {
                            DateTime? forgottenA = thoughtA.ForgottenDateTime;
                            if (forgottenA != null)
                            {
                                accepted = false;
                                return result;
                            }
                        }

                        _x_xx__x__x____x_x_x_x thoughtB =
                            client._xxx__xxxx_xxxx_x_x_x__(link.ThoughtIdB)
                                .Thought;
                        if (thoughtB != null)
                        {
                            DateTime? forgottenB = thoughtB.ForgottenDateTime;
                            if (forgottenB != null)
                            {
                                accepted = false;
                                return result;
                            }
                        }
                    }

                    result.__x__xx_xxx_____x_______ = link.NameForSearch;
                    result._x____x__x_x_x_x_x__xx_ = _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.
                        _x_xxxx_x___xxxxx_x__x_x.
                        THOUGHT;
                }
                else if (result._xxxxx___x__x_xx_xxx_xx == _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.
                             _xx_x____xxxx__x__x_x.ATTACHMENT)
                {
                    _xx_x___x_______xxx__ attachment =
                        client._xx_xx_____x_xx_xx__x__x(
                            result.__x_xxx_xx__xxxx_x_xxxx_) ?? throw new UnresolvedResultException(result);

                    _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.IAttachmentSource source = null;
                    if (attachment.SourceType == _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__.
                            _x_x__x_xxxx___x_x__x__x.
                            HIERARCHY_USER)
                        source = client.__x__x____xxx_xx_x_x_xxx(
                            attachment.SourceId, false).Link;
                    else if (attachment.SourceType == _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.
                                 _xx_x___x_______xxx__.
                                 _x_x__x_xxxx___x_x__x__x.
                                 CALENDAR_THOUGHTS_ONLY)
                        source = client._xxx__xxxx_xxxx_x_x_x__(
                            attachment.SourceId).Thought;

                    if (source == null)
                        throw new UnresolvedResultException(result);

                    if (skipForgotten)
                    {
                        if (source is _x_xx__x__x____x_x_x_x
                                {
                                    ForgottenDateTime: { }
                                })
                        {
                            accepted = false;
                            return result;
                        }
                    }

                    result.__x__xx_xxx_____x_______ = source._x__x________x___x__x___;
                    result.__xxxx__x__xx__xx_____x_ = attachment.Name;
                    result._x____x__x_x_x_x_x__xx_ =
                        result.__xxxx__x__xx__xx_____x_ == Decode(
                            "åÝÍ¥´à¸¸",
                            "lë\u0082Ð") ? _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.
                            _x_xxxx_x___xxxxx_x__x_x.
                            ATTACHMENT_SOURCE_HT : _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.
                            _x_xxxx_x___xxxxx_x__x_x.
                            ATTACHMENT_SOURCE_T;
                }
                else if (result._xxxxx___x__x_xx_xxx_xx == _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.
                             _xx_x____xxxx__x__x_x.CALENDAR_EVENT)
                {
                    _x_x_x_xxxxx__x_xxx___x_ calendarEvent = client._x__x_____xx_xxxx_x__xx_(
                        result.__xx_xxx_____xx_____x_xx).CalendarEvent ?? throw new UnresolvedResultException(result);

                    _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.IAttachmentSource source = null;
                    if (calendarEvent.SourceId is { } sourceId)
                    {
                        if (calendarEvent.SourceType == _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.
                                _x_x_x_xxxxx__x_xxx___x_.
                                __x_x__x_xxx___x___x.
                                HIERARCHY_USER)
                            source = client.__x__x____xxx_xx_x_x_xxx(sourceId,
                                false).Link;
                        else if (calendarEvent.SourceType == _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.
                                     _x_x_x_xxxxx__x_xxx___x_.
                                     __x_x__x_xxx___x___x.
                                     CALENDAR_THOUGHTS_ONLY)
                            source = client._xxx__xxxx_xxxx_x_x_x__(sourceId).Thought;
                    }

                    if (skipForgotten)
                    {
                        if (calendarEvent.SourceId is not null)
                            if (source is _x_xx__x__x____x_x_x_x
                                    {
                                        ForgottenDateTime: { }
                                    })
                            {
                                accepted = false;
                                return result;
                            }
                    }

                    result.__x__xx_xxx_____x_______ = source?._x__x________x___x__x___;
                    result.__xxxx__x__xx__xx_____x_ = calendarEvent.NameForSearch;
                    result._x____x__x_x_x_x_x__xx_ =
                        _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___.
                        _x_xxxx_x___xxxxx_x__x_x.
                        _xx___xx_x_xxxxx_____x;
                }
                else
                {
                    throw new Exception(
                        Decode("½", "§u~Caf\u008Ae") +
                        $"{result._xxxxx___x__x_xx_xxx_xx}");
                }
            }
            catch (UnresolvedResultException)
            {
                Logger.___xx__xx__xx__xx_x_x___(
                    ____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                        Decode("xTKJ*9t=\u0010\u0006\u001DW\u0017ëèöâ\u0081ÌÀÓÎä¥½\u00ADÀ\u0082\u0096\u009C\u008Fp+{w\0COA]!+\"=\u007FKM\u0006\u001EëçôòæÌÂÔ\u009A¬©¶ö¿\u0081Ë\u009C\u009Cdljr3\u0004", "áÒ§Í\u008C")
                        + $"{result._x____x__x_x_x_x_x__xx_}"
                        + Decode("Ç¬Ï", ">à\u000C¼î\u0096þB\u009Aª")
                        + $"{result.__x____xx_x__xx_xxxx___}"
                        + Decode("\u0099\u0093ý", "låønw@")
                        + $"{result.__xx_xxx_____xx_____x_xx}"
                        + Decode("\u001E\u0004v", "Ã@.\u000Cðl&")
                        + $"{result.__x_xxx_xx__xxxx_x_xxxx_}", Array.Empty<object>()), 217);
                accepted = false;
                _brainClientPool._xx__x_x_xx_xx_x__xx_xxx(client);
                return result;
            }

            result._x_x__x__x_xxx_x__x_x = brainInfo.___x__xxxxxxx_x_x___.___xxx_x__xx_________x_x;
            result._____xxx__xxxxx__x___x_ = brainInfo._xxxx_x____x__x___xx____;
            accepted = true;
            _brainClientPool._xx__x_x_xx_xx_x__xx_xxx(client);
            return result;
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        private bool HasCalendarAccess(Guid userId, Guid brainId, Guid itemId,
            _xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x sourceType)
        {
            return false;
        }

        private static readonly ILogger Logger =
            ___x__xxxxxx_x_x_xx_xx.GetLogger(
                Decode(
                    "ÆñÅåÜÔÕ\u00ADä\u0082½¾\u0094\u008E\u009CÕGobskI]g^#;3?\u000C\0\u001F\u0006\u0016õÉìõø×ØñÖ®³¼º°¥\u0083\u009D\u008Ceu",
                    ""));

        private sealed class UnresolvedResultException : Exception
        {
            public _xxxxx__xx_x_x_xxxx_xx_ Result;

            public UnresolvedResultException(_xxxxx__xx_x_x_xxxx_xx_ result)
            {
                Result = result;
            }
        }
    }
}
