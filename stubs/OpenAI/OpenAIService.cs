// Stand-in for the OpenAI client library (OpenAI.Managers API): a client that sends chat completion
// requests over HTTP to the address the options or the HttpClient name, whole or as server-sent events.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using OpenAI.Extensions;
using OpenAI.Interfaces;
using OpenAI.ObjectModels.RequestModels;
using OpenAI.ObjectModels.ResponseModels;

namespace OpenAI.Interfaces
{
    public interface IChatCompletionService
    {
        Task<ChatCompletionCreateResponse> CreateCompletion(ChatCompletionCreateRequest chatCompletionCreate, string modelId = null, CancellationToken cancellationToken = default);

        IAsyncEnumerable<ChatCompletionCreateResponse> CreateCompletionAsStream(ChatCompletionCreateRequest chatCompletionCreate, string modelId = null, bool justDataMode = true, CancellationToken cancellationToken = default);
    }
}

namespace OpenAI.Managers
{
    public class OpenAIService : IChatCompletionService
    {
        private const string ChatCompletionsPath = "v1/chat/completions";
        private readonly HttpClient _httpClient;
        private readonly Uri _chatCompletionsUri;
        private readonly string _apiKey;

        public OpenAIService(OpenAiOptions settings, HttpClient httpClient = null)
        {
            _httpClient = httpClient ?? new HttpClient();
            _apiKey = settings.ApiKey;
            string baseDomain = settings.BaseDomain ?? _httpClient.BaseAddress?.ToString() ?? OpenAiOptions.DefaultBaseDomain;
            _chatCompletionsUri = new Uri(new Uri(baseDomain.TrimEnd('/') + "/"), ChatCompletionsPath);
        }

        public IChatCompletionService ChatCompletion => this;

        public async Task<ChatCompletionCreateResponse> CreateCompletion(ChatCompletionCreateRequest chatCompletionCreate, string modelId = null, CancellationToken cancellationToken = default)
        {
            chatCompletionCreate.Model = modelId ?? chatCompletionCreate.Model;
            chatCompletionCreate.Stream = null;
            using HttpResponseMessage response = await _httpClient.SendAsync(CreateRequest(chatCompletionCreate), cancellationToken).ConfigureAwait(false);
            string body = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
            return HttpClientExtensions.ReadResponse(body, response.IsSuccessStatusCode);
        }

        public async IAsyncEnumerable<ChatCompletionCreateResponse> CreateCompletionAsStream(ChatCompletionCreateRequest chatCompletionCreate, string modelId = null, bool justDataMode = true, [EnumeratorCancellation] CancellationToken cancellationToken = default)
        {
            chatCompletionCreate.Model = modelId ?? chatCompletionCreate.Model;
            chatCompletionCreate.Stream = true;
            using HttpResponseMessage response = await _httpClient.SendAsync(CreateRequest(chatCompletionCreate), HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                yield return HttpClientExtensions.ReadResponse(await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false), false);
                yield break;
            }
            await foreach (string data in response.ReadServerSentEvents(cancellationToken).ConfigureAwait(false))
            {
                yield return HttpClientExtensions.ReadResponse(data, true);
            }
        }

        private HttpRequestMessage CreateRequest(ChatCompletionCreateRequest chatCompletionCreate)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, _chatCompletionsUri)
            {
                Content = HttpClientExtensions.ToJsonContent(chatCompletionCreate),
            };
            if (!string.IsNullOrEmpty(_apiKey))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _apiKey);
            }
            return request;
        }
    }
}
