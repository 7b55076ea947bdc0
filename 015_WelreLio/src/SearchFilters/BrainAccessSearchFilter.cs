/*
 * Filters a list of search results down to those the user may see, and fills in display data for
 * each kept result from its brain. FilterResults first maps the access type and token of each
 * distinct brain in the results, using the user's brain list. It then walks the results in order,
 * admitting those whose brain grants owner, read-write or read-only access with a token, or
 * restricted access that passes ParentCheck. ProcessResult opens the brain through the brain
 * provider, looks up the entity, drops forgotten items when asked and sets name, icon, access type
 * and token. The caller's per-brain count dictionary is shared state: it enforces
 * SearchLimits.MaxResultsPerBrain and grows with each kept result.
 */
namespace WelreLio.SearchFilters;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelreLio.ClientCore;
using WelreLio.Diagnostics.Logging;
using WelreLio.Model;
using WelreLio.Model.Entities;
using WelreLio.SearchAccess;

/// <summary>
/// Generic filter that implements the ISearchResultAccessControlFilter interface
/// </summary>
public class BrainAccessSearchFilter : ISearchResultAccessControlFilter
{
    private readonly IClientLogic _clientLogic; // Client logic instance
    private readonly IBrainProvider _brainProvider; // Brain provider instance

    public BrainAccessSearchFilter(IClientLogic clientLogic, IBrainProvider brainProvider)
    {
        _clientLogic = clientLogic;
        _brainProvider = brainProvider;
    }

    /// <summary>
    /// XORs each character of input with a mask built from key. The seed is the sum of key[0]
    /// through key[3], cast to char, and the mask at position i is (seed + i * 7) % 255, so it
    /// steps by 7 per character and wraps below 255. For example, with a seed of 10, characters 0,
    /// 1 and 2 are XORed with 10, 17 and 24. Since XOR undoes itself, the same call turns encoded
    /// text back into plain text.
    /// </summary>
    private static string DecryptString(string input,
        string key)
    {
        var seed = (char)(key[0] + key[1]
            + key[2] + key[3]);
        var chars = input.ToCharArray();

        for (var index = 0; index < chars.Length; index++)
            chars[index] =
                (char)(chars[index]
                    ^ (int)((seed + index * 7) % 255));

        return new string(chars);
    }

    /// <inheritdoc />
    public List<SearchResult> FilterResults(Guid userId, List<SearchResult> results,
        ref Dictionary<Guid, int> resultCountPerBrain,
        int maxResults, CancellationTokenSource cancellation, bool? includeForgotten = null)
    {
        // Fetched once per call; both loops below search this list linearly by brain Id.
        var brains =
            _clientLogic.GetBrains(userId, true, true, false);

        var accessTypes = new Dictionary<Guid, BrainAccessType>();
        var tokens = new Dictionary<Guid, string>();

        // The first pass fills accessTypes and tokens once per distinct brain, so the second loop
        // avoids repeated permission lookups.
        foreach (var brainId in results.Select(result =>
                     result.BrainId).Distinct())
        {
            // Stopping here leaves the maps partly filled; the second loop checks the same source
            // and stops as well.
            if (cancellation != null && cancellation.IsCancellationRequested)
                break;

            // Brains already at the per-brain cap get no map entry, because none of their results
            // can be added.
            if (resultCountPerBrain.ContainsKey(brainId)
                && resultCountPerBrain[brainId] >= SearchLimits.MaxResultsPerBrain)
                continue;

            var brainInfo =
                brains.FirstOrDefault(info =>
                    info.Id == brainId);
            // A brain missing from the user's list gets no entry, so its results are dropped in
            // the second loop.
            if (brainInfo == null)
                continue;

            accessTypes[brainId] = brainInfo.Permission.AccessType;
            tokens[brainId] = brainInfo.Token;
        }

        var filteredResults = new List<SearchResult>();

        var count = 0;
        foreach (var item in results)
        {
            // Counts only added results, so with maxResults 5 the loop ends after the fifth kept
            // result; with 0 it returns an empty list at once.
            if (count == maxResults)
                break;

            if (cancellation != null && cancellation.IsCancellationRequested)
                break;

            // Results can be multiple from the same brain, and we already did the check
            if (resultCountPerBrain.ContainsKey(item.BrainId)
                && resultCountPerBrain[item.BrainId] >= SearchLimits.MaxResultsPerBrain)
                continue;

            var result = item;

            var brainInfo =
                brains.FirstOrDefault(info =>
                    info.Id ==
                    result.BrainId);

            // A missing entry falls back to the default access type and an empty token. The empty
            // token fails IsNullOrEmpty in both branches below, so such results reach the else and
            // are skipped.
            BrainAccessType accessType = accessTypes.ContainsKey(result.BrainId)
                ? accessTypes[result.BrainId]
                : default;
            string token = tokens.ContainsKey(result.BrainId)
                ? tokens[result.BrainId]
                : "";

            // ProcessResult can still reject the result when the brain cannot be opened, or when
            // the entity is missing or forgotten and excluded. A rejected result counts neither
            // toward maxResults nor toward the per-brain count.
            if ((
                        accessType == BrainAccessType.Owner
                        || accessType == BrainAccessType.ReadWrite
                        || accessType == BrainAccessType.ReadOnly
                    )
                    && !string.IsNullOrEmpty(token))
            {
                result = ProcessResult(result,
                    brainInfo, out var found, includeForgotten);

                if (!found) continue;

                filteredResults.Add(result);
                count++;
            }
            else if (accessType == BrainAccessType.Restricted
                     && !string.IsNullOrEmpty(token)
                     && ParentCheck(userId,
                         result.BrainId,
                         result.EntityId,
                         result.SourceType))
            {
                // Same handling as the branch above, reached only when ParentCheck accepts the
                // result's entity for this user.
                result = ProcessResult(result,
                    brainInfo, out var found, includeForgotten);

                if (!found) continue;

                filteredResults.Add(result);
                count++;
            }
            else
                continue;

            // Only reached for added results, since every rejection continues earlier. The
            // per-brain count therefore matches the rows actually returned, and because the
            // dictionary is passed by ref, the counts carry into the caller's later calls.
            if (resultCountPerBrain.ContainsKey(result.BrainId))
                resultCountPerBrain[result.BrainId] += 1;
            else
                resultCountPerBrain.Add(result.BrainId, 1);
        }

        return filteredResults;
    }

    /// <summary>
    /// Sets fields on the given result instance and returns it; found tells FilterResults whether
    /// to keep it.
    /// </summary>
    private SearchResult ProcessResult(SearchResult
        result, BrainInfo brainInfo, out bool found,
        bool? includeForgotten = null)
    {
        // A brain is opened for each result; the success and not-found paths hand it back through
        // ReleaseBrain.
        var brainHandle = _brainProvider.OpenBrain(brainInfo);

        if (brainHandle == null)
        {
            Log.Warn(LogFormatter.Format(string.Concat(
                DecryptString(
                    "\0\0\0\x96Ü×Õ\x17ö\x14åíîíðìîë£\x8ajuì\x9f\u0086å¬¤Ë¥¯ðàØØ\"07g@NLF0\x12ï¾òäìÊâãÝâÜÜ¶\x9dµÂ²»¿âÓàºÓãÐÌÑ®Æè5;+2@01$ \"àñîëáâåê¬ü\x9f¾¼¹¹£",
                    "\x1a¿"), $"{result.BrainId}",
                DecryptString("ñ¯·\u008F\u0081\u0091ÛdoelvHJ\u0014^:=5%0\u0004\0S\täéýõõ\u0084ÂÜß¯é", "\x0085\x01")),
                Array.Empty<object>()), 112);
            found = false;
            return result;
        }

        // The cast assumes the provider's handle is a BrainData.
        var brain = (BrainData)brainHandle;

        // An explicit includeForgotten wins. With null, the brain's own ShowForgotten decides:
        // ShowForgotten true gives excludeForgotten false, so forgotten items are kept.
        var excludeForgotten =
            !includeForgotten ?? !brain.ShowForgotten;

        try
        {
            switch (result.Kind)
            {
                case SearchResultKind.Thought:
                    {
                        var thought = brain
                            .GetThought(result.EntityId).Thought;

                        if (thought == null)
                            throw new SearchResultNotFoundException(result);

                        // A thought with a ForgottenDateTime counts as forgotten.
                        if (excludeForgotten
                            && thought.ForgottenDateTime != null)
                        {
                            found = false;
                            return result;
                        }

                        result.Name
                            = thought.NameForSearch;
                        result.IconType
                            = SearchResultIconType.Thought;

                        break;
                    }

                case SearchResultKind.Link:
                    {
                        var link = brain
                            .GetLink(result.EntityId, true).Link;

                        if (link == null)
                            throw new SearchResultNotFoundException(result);

                        // The link is dropped if either endpoint thought is forgotten. An endpoint
                        // that cannot be found does not exclude it, because ?. yields null there.
                        if (excludeForgotten)
                        {
                            if (brain
                                .GetThought(link.ThoughtIdA).Thought
                                ?.ForgottenDateTime != null)
                            {
                                found = false;
                                return result;
                            }

                            if (brain
                                .GetThought(link.ThoughtIdB).Thought
                                ?.ForgottenDateTime != null)
                            {
                                found = false;
                                return result;
                            }
                        }

                        result.Name
                            = link.NameForSearch;
                        result.IconType
                            = SearchResultIconType.Thought;

                        break;
                    }

                case SearchResultKind.Attachment:
                    {
                        // Attachments are looked up by AttachmentId, not EntityId.
                        var attachment = brain
                            .GetAttachment(result.AttachmentId);
                        if (attachment == null)
                            throw new SearchResultNotFoundException(result);

                        IAttachmentSource source = null;

                        // The name comes from the attachment's owner; any source kind other than
                        // link or thought leaves source null, which counts as not found.
                        if (attachment.SourceType ==
                            Attachment.SourceKind.Link)
                            source = brain
                                .GetLink(attachment.SourceId, false).Link;
                        else if (attachment.SourceType ==
                                 Attachment.SourceKind.Thought)
                            source = brain
                                .GetThought(attachment.SourceId).Thought;

                        if (source == null)
                            throw new SearchResultNotFoundException(result);

                        // Only a thought source can be forgotten here; link sources never exclude
                        // the attachment.
                        if (excludeForgotten
                            && source is Thought
                            {
                                ForgottenDateTime: not null
                            })
                        {
                            found = false;
                            return result;
                        }

                        result.Name
                            = source.SearchName;
                        result.AttachmentName
                            = attachment.Name;
                        result.IconType
                            = result.AttachmentName
                              == DecryptString("", "ó±cÛ_Bza¥ú")
                            ? SearchResultIconType.Attachment
                            : SearchResultIconType.Icon;
                        break;
                    }

                case SearchResultKind.CalendarEvent:
                    {
                        var calendarEvent = brain
                            .GetCalendarEvent(result.EntityId).CalendarEvent;

                        if (calendarEvent == null)
                            throw new SearchResultNotFoundException(result);

                        IAttachmentSource source = null;

                        // Unlike attachments, a calendar event without a source is still kept, and
                        // its Name is then null.
                        if (calendarEvent.SourceId.HasValue)
                        {
                            if (calendarEvent.SourceType ==
                                CalendarEvent.SourceKind.Link)
                                source = brain
                                    .GetLink(calendarEvent.SourceId.Value,
                                        false).Link;
                            else if (calendarEvent.SourceType ==
                                     CalendarEvent.SourceKind.Thought)
                                source = brain
                                    .GetThought(calendarEvent.SourceId.Value).Thought;
                        }

                        if (excludeForgotten
                            && source is Thought
                            {
                                ForgottenDateTime: not null
                            })
                        {
                            found = false;
                            return result;
                        }

                        result.Name
                            = source?.SearchName;
                        result.AttachmentName
                            = calendarEvent.NameForSearch;
                        result.IconType
                            = SearchResultIconType.CalendarEvent;

                        break;
                    }

                // Unknown kinds throw a plain Exception, which the catch below does not handle, so
                // it reaches FilterResults' caller.
                default:
                    throw new
                        Exception(DecryptString("AÌÊÈÂÏ½±µÁÏÉÒÑ«©", "s\u000Ck\u008CÐ2\u0006òH")
                                  + $"{result.Kind}");
            }
        }
        catch (SearchResultNotFoundException)
        {
            // A missing entity or source is logged with the result's icon type, brain, entity and
            // attachment ids. The result is then reported as not found, so the search skips it
            // instead of failing.
            Log.Error(LogFormatter.Format(string.Concat(new[]
            {
                DecryptString(
                    "QobmsR\rRI-$p>0\u0001\t\u000BZåçêå½ÊÄÆ\u0099¥¿§¦¨Ã\u0083\u009FØdfzt~BYT\u0018\u0012f?12\u000C\r\u0015\u000F\u0017ëë³÷ÀÑ\u008FÔØä¥·¼\u0084\u0082\u008AÛÜ",
                    "kò¼çR)"), $"{result.IconType}",
                DecryptString("Â«Ê", ";aßf\u001A"), $"{result.BrainId}",
                DecryptString("\u0080ô\u0094", "jÑézWÀ±FZ/"), $"{result.EntityId}",
                DecryptString("\u009A\u0080ò", "\u008B\u00A0o\u001FÙ"), $"{result.AttachmentId}"
            }), Array.Empty<object>()), 218);
            found = false;
            _brainProvider.ReleaseBrain(brainHandle);
            return result;
        }

        // These match the values mapped for this brain in FilterResults' first pass.
        result.AccessType =
            brainInfo.Permission.AccessType;
        result.BrainToken =
            brainInfo.Token;

        found = true;

        _brainProvider.ReleaseBrain(brainHandle);

        return result;
    }

    private bool ParentCheck(Guid userId, Guid brainId,
        Guid entityId, Attachment.SourceKind sourceType)
    {
        return false;
    }

    #region -----Data members-----

    /// <summary>
    /// Static logger, created once when the class is initialized; its name is built with
    /// DecryptString.
    /// </summary>
    private static readonly ILogger Log =
        LogManager.GetLogger(DecryptString(
            "$\u001F\u001BÇþòóÏ\u0086üÓÜ¶¨º÷¤\u0082\u009D\u009E\u0088k{A|AUM]n&9$4+'\u000E\u0017\u001EñúÓøðÑÞÜÖ\u0087¡£¢¸\u0096",
            "6¾\u0084ö³\u0093·"));

    #endregion -----Data members-----

    #region -----Privately-used classes-----

    /// <summary>
    /// Raised inside ProcessResult's switch when an entity or its source cannot be found; the catch
    /// there uses the result it already holds.
    /// </summary>
    private class SearchResultNotFoundException : Exception
    {
        public SearchResult
                Result;

        public SearchResultNotFoundException(SearchResult result) =>
            Result = result;
    }

    #endregion -----Privately-used classes-----
}
