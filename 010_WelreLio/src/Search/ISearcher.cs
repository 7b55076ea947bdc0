/*
 * Defines what a search back end must offer: start, stop and connection control, index upkeep for
 * brains, thoughts and attachments, query methods that return a DiscussionSearchResponse, and
 * model selection. A SearchService can be attached through SetSearchService. Each query method
 * takes a CancellationTokenSource. Four of the five query methods also take an onResults callback
 * that receives lists of NewsItem.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Search;
using WelreLio._xxx_____xx_x_x_xx__x;

namespace WelreLio.Search;
public interface ISearcher
{
	public bool IsAvailable { get; }
	public List<string> Diagnostics { get; }
	public void SetSearchService(SearchService searchService);
	public void Dispose();
	public Task<string> GetVersionAsync();
	public Task<bool> IsRunningAsync();
	public Task<bool> StartAsync();
	public Task<bool> StopAsync();
	public Task<double> GetProgressAsync();
	public Task<bool> ContainsBrainAsync(Guid brainId);
	public Task<bool> RemoveBrainAsync(Guid brainId);
	public Task<List<Guid>> FilterIndexedAsync(List<Guid> ids);
	public Task<bool> IsIndexedAsync(Guid id);
	/// <summary>
	/// The trailing options can be left out: flags defaults to default(SearchFlags), and
	/// retryOnInvalidTokenResponse defaults to null, which is a third state apart from true and
	/// false.
	/// </summary>
	public Task<DiscussionSearchResponse> SearchAsync(Bll bll, CancellationTokenSource cancellationSource, SearchFlags flags = default, bool? retryOnInvalidTokenResponse = default);
	public Task<DiscussionSearchResponse> SearchTextAsync(string query, int maxResults, Bll bll, Action<List<NewsItem>> onResults, CancellationTokenSource cancellationSource, SearchFlags flags = default, bool? retryOnInvalidTokenResponse = default);
	public Task<DiscussionSearchResponse> SearchInBrainAsync(string query, int maxResults, Guid brainId, List<Guid> thoughtIds, Action<List<NewsItem>> onResults, CancellationTokenSource cancellationSource, SearchFlags flags = default, bool? retryOnInvalidTokenResponse = default);
	/// <summary>
	/// Takes a topics filter instead of a free-text query. SearchService calls this method with
	/// null thought ids, a null callback and a null cancellation source, and does not await it, so
	/// implementations receive those nulls.
	/// </summary>
	public Task<DiscussionSearchResponse> SearchTopicsAsync(string topicsFilter, int maxResults, Guid brainId, List<Guid> thoughtIds, Action<List<NewsItem>> onResults, CancellationTokenSource cancellationSource, SearchFlags flags = default, bool? retryOnInvalidTokenResponse = default);
	public Task<DiscussionSearchResponse> SearchInThoughtsAsync(string query, int maxResults, Bll bll, List<Guid> thoughtIds, Action<List<NewsItem>> onResults, CancellationTokenSource cancellationSource, SearchFlags flags = default, bool? retryOnInvalidTokenResponse = default);
	public Task IndexAttachmentsAsync(Bll bll, IAttachmentSource attachmentSource, IEnumerable<Guid>? thoughtIds = null);
	public Task IndexAttachmentDataAsync(Bll bll, AttachmentData attachmentData, IAttachmentSource attachmentSource);
	public Task IndexVirtualAttachmentAsync(Bll bll, VirtualAttachmentAttData virtualAttachment, IAttachmentSource attachmentSource);
	public Task RemoveAttachmentAsync(Guid attachmentId);
	public Task RemoveThoughtAsync(Guid thoughtId);
	/// <summary>
	/// Reports progress through callbacks keyed by the brain's Guid. The progress and completion
	/// callbacks share the same signature.
	/// </summary>
	public Task ReindexBrainAsync(Bll bll, Guid brainId, Action<Guid> onStarted, Action<Guid, int, int, int> onProgress, Action<Guid, int, int, int> onCompleted, Action<Guid, string> onError, bool force = false);
	public Task DeleteIndexAsync(Guid brainId);
	public Task<string> GetIndexPathAsync();
	public string NormalizeQuery(string query);
	public List<string> Tokenize(string text);
	public Task UpdateAttachmentsAsync(Bll bll, List<IAttachmentSource> attachmentSources, List<AttachmentData> attachmentData, List<VirtualAttachmentAttData> virtualAttachments, List<Guid> removedIds);
	public Task<bool> OptimizeAsync();
	public Task<bool> ConnectAsync(string address = null, bool force = false);
	public Task<List<string>> GetModelsAsync(bool refresh = true);
	public Task<bool> SelectModelAsync(string modelName);
	/// <summary>
	/// Being static, this property is read on the interface type itself rather than through an
	/// instance.
	/// </summary>
	public static Regex TokenPattern { get; }
}
/// <summary>
/// Both setters are private, so the two lists are fixed once the constructor has stored the
/// references it was given.
/// </summary>
public class DiscussionSearchResponse
{
#pragma warning disable CS8618, DOC2201, DOC2302, DOC2401
	public List<NewsItem> Items { get; private set; }
	public List<string> MissingItemIds { get; private set; }
	public DiscussionSearchResponse(List<NewsItem> items, List<string> missingItemIds)
	{
		Items = items;
		MissingItemIds = missingItemIds;
	}
#pragma warning restore CS8618, DOC2201, DOC2302, DOC2401
}
