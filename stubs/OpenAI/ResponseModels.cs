// Stand-in for the OpenAI client library (OpenAI.ObjectModels API): chat completion answers and errors as the API sends them in JSON.
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OpenAI.ObjectModels.SharedModels;

namespace OpenAI.ObjectModels.ResponseModels
{
    public class ErrorResponse
    {
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }
    }

    public class ChatCompletionCreateResponse
    {
        [JsonPropertyName("choices")]
        public List<ChatChoiceResponse> Choices { get; set; } = new List<ChatChoiceResponse>();

        [JsonPropertyName("error")]
        public ErrorResponse Error { get; set; }

        /// <summary>The HTTP answer was a success and carried no error.</summary>
        [JsonIgnore]
        public bool Successful => Error == null && !Failed;

        [JsonIgnore]
        internal bool Failed { get; set; }
    }
}

namespace OpenAI.ObjectModels.SharedModels
{
    public class ChatChoiceResponse
    {
        /// <summary>The whole answer (non-streamed requests).</summary>
        [JsonPropertyName("message")]
        public RequestModels.ChatMessage Message { get; set; }

        /// <summary>The next piece of the answer (streamed requests).</summary>
        [JsonPropertyName("delta")]
        public RequestModels.ChatMessage Delta { get; set; }
    }
}
