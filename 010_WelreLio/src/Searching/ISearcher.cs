/*
 * Contract for the search and indexing service. It covers readiness and warnings, the life of the
 * index (initialize, validate, optimize, size), per-brain indexing with started, progress,
 * completion and failure callbacks, and queries at several scopes that return a SearchResult. It
 * also covers attachment and batch indexing, removal by id, and health checks and logs.
 * SearcherStateStatus holds an ISearcher and calls SearchAcrossBrainsAsync on it when its failure
 * count trips a reset.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace WelreLio.Searching
{
    public interface ISearcher
    {
        bool IsReady { get; }
        List<string> Warnings { get; }
        /// <summary>
        /// Hands the searcher the status object that counts its failures; that object keeps its own
        /// reference back to this searcher.
        /// </summary>
        void SetStatus(SearcherStateStatus status);
        void Dispose();
        Task<string> GetVersionAsync();
        Task<bool> InitializeAsync();
        Task<bool> IsIndexValidAsync();
        Task<bool> OptimizeAsync();
        Task<double> GetIndexSizeAsync();
        Task<bool> IsBrainIndexedAsync(Guid brainId);
        Task<bool> DeleteBrainIndexAsync(Guid brainId);
        Task<List<Guid>> GetIndexedBrainsAsync(List<Guid> brainIds);
        Task<bool> IsIndexingAsync(Guid brainId);
        /// <summary>
        /// Every search overload defaults scope to SearchScope.All and leaves includeArchived null
        /// unless the caller sets it.
        /// </summary>
        Task<SearchResult> SearchAllAsync(WelreLio.Core.Brain brain, CancellationTokenSource cancellation, WelreLio.Core.Model.SearchScope scope = WelreLio.Core.Model.SearchScope.All, bool? includeArchived = null);
        /// <summary>
        /// Besides the returned SearchResult, hits may also be delivered as lists of SearchHit
        /// through onPartialResults.
        /// </summary>
        Task<SearchResult> SearchAsync(string query, int maxResults, WelreLio.Core.Brain brain, Action<List<WelreLio.Indexing.SearchHit>> onPartialResults, CancellationTokenSource cancellation, WelreLio.Core.Model.SearchScope scope = WelreLio.Core.Model.SearchScope.All, bool? includeArchived = null);
        /// <summary>
        /// Takes a brain id plus an item id list rather than a Brain object; SearcherStateStatus
        /// passes null for itemIds, the callback and the cancellation source.
        /// </summary>
        Task<SearchResult> SearchInBrainAsync(string query, int maxResults, Guid brainId, List<Guid> itemIds, Action<List<WelreLio.Indexing.SearchHit>> onPartialResults, CancellationTokenSource cancellation, WelreLio.Core.Model.SearchScope scope = WelreLio.Core.Model.SearchScope.All, bool? includeArchived = null);
        Task<SearchResult> SearchAcrossBrainsAsync(string query, int maxResults, Guid brainId, List<Guid> itemIds, Action<List<WelreLio.Indexing.SearchHit>> onPartialResults, CancellationTokenSource cancellation, WelreLio.Core.Model.SearchScope scope = WelreLio.Core.Model.SearchScope.All, bool? includeArchived = null);
        Task<SearchResult> SearchItemsAsync(string query, int maxResults, WelreLio.Core.Brain brain, List<Guid> itemIds, Action<List<WelreLio.Indexing.SearchHit>> onPartialResults, CancellationTokenSource cancellation, WelreLio.Core.Model.SearchScope scope = WelreLio.Core.Model.SearchScope.All, bool? includeArchived = null);
        static Regex TokenPattern { get; }
        /// <summary>
        /// itemIds is optional and defaults to null.
        /// </summary>
        Task IndexAttachmentAsync(WelreLio.Core.Brain brain, WelreLio.Core.Model.IAttachmentSource source, IEnumerable<Guid> itemIds = null);
        Task IndexFileAttachmentAsync(WelreLio.Core.Brain brain, WelreLio.Indexing.Sources.FileAttachment attachment, WelreLio.Core.Model.IAttachmentSource source);
        Task IndexWebAttachmentAsync(WelreLio.Core.Brain brain, WelreLio.Indexing.Sources.WebAttachment attachment, WelreLio.Core.Model.IAttachmentSource source);
        Task RemoveItemAsync(Guid itemId);
        Task RemoveAttachmentAsync(Guid attachmentId);
        /// <summary>
        /// Each callback receives the brain id; onFailed also gets a string. rebuild defaults to
        /// false.
        /// </summary>
        Task IndexBrainAsync(WelreLio.Core.Brain brain, Guid brainId, Action<Guid> onStarted, Action<Guid, int, int, int> onProgress, Action<Guid, int, int, int> onCompleted, Action<Guid, string> onFailed, bool rebuild = false);
        Task CancelIndexingAsync(Guid brainId);
        Task<string> GetStatusReportAsync();
        string NormalizeQuery(string query);
        List<string> Tokenize(string text);
        /// <summary>
        /// Takes added sources, file attachments, web attachments and removed ids together in one
        /// call.
        /// </summary>
        Task IndexBatchAsync(WelreLio.Core.Brain brain, List<WelreLio.Core.Model.IAttachmentSource> sources, List<WelreLio.Indexing.Sources.FileAttachment> fileAttachments, List<WelreLio.Indexing.Sources.WebAttachment> webAttachments, List<Guid> removedIds);
        Task<bool> IsAvailableAsync();
        /// <summary>
        /// Both the reason text and the force flag are optional.
        /// </summary>
        Task<bool> CheckHealthAsync(string reason = null, bool force = false);
        /// <summary>
        /// recentOnly defaults to true.
        /// </summary>
        Task<List<string>> GetLogAsync(bool recentOnly = true);
        Task<bool> TestQueryAsync(string query);
    }
}
