// Stand-in for the OpenAI client library (OpenAI.Extensions API): the JSON and server-sent-event handling of its HTTP calls.
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using OpenAI.ObjectModels.ResponseModels;

namespace OpenAI.Extensions
{
    public static class HttpClientExtensions
    {
        private const string DataPrefix = "data:";
        private const string DoneMarker = "[DONE]";

        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        };

        public static StringContent ToJsonContent<T>(T value)
        {
            return new StringContent(JsonSerializer.Serialize(value, JsonOptions), Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// Reads an answer body; a body that is not the expected JSON counts as a failed answer without an error.
        /// </summary>
        public static ChatCompletionCreateResponse ReadResponse(string body, bool httpSuccess)
        {
            ChatCompletionCreateResponse response;
            try
            {
                response = JsonSerializer.Deserialize<ChatCompletionCreateResponse>(body, JsonOptions) ?? new ChatCompletionCreateResponse { Failed = true };
            }
            catch (JsonException)
            {
                response = new ChatCompletionCreateResponse { Failed = true };
            }
            response.Failed |= !httpSuccess;
            return response;
        }

        /// <summary>
        /// The data of each event of a text/event-stream answer, until the stream ends or sends [DONE].
        /// </summary>
        public static async IAsyncEnumerable<string> ReadServerSentEvents(this HttpResponseMessage response, [EnumeratorCancellation] CancellationToken cancellationToken = default)
        {
            using Stream stream = await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
            using var reader = new StreamReader(stream, Encoding.UTF8);
            var data = new StringBuilder();
            string line;
            while ((line = await reader.ReadLineAsync(cancellationToken).ConfigureAwait(false)) != null)
            {
                if (line.Length == 0)
                {
                    if (data.Length > 0)
                    {
                        string eventData = data.ToString();
                        data.Clear();
                        if (eventData == DoneMarker)
                        {
                            yield break;
                        }
                        yield return eventData;
                    }
                    continue;
                }
                if (line.StartsWith(DataPrefix))
                {
                    if (data.Length > 0)
                    {
                        data.Append('\n');
                    }
                    data.Append(line.Substring(DataPrefix.Length).TrimStart(' '));
                }
            }
            if (data.Length > 0 && data.ToString() != DoneMarker)
            {
                yield return data.ToString();
            }
        }
    }
}
