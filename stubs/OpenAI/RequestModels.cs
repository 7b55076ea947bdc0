// Stand-in for the OpenAI client library (OpenAI.ObjectModels API): a chat completion request as the API takes it in JSON.
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OpenAI.ObjectModels;

namespace OpenAI.ObjectModels.RequestModels
{
    public class ChatMessage
    {
        public ChatMessage(string role, string content)
        {
            Role = role;
            Content = content;
        }

        [JsonPropertyName("role")]
        public string Role { get; set; }

        [JsonPropertyName("content")]
        public string Content { get; set; }

        public static ChatMessage FromSystem(string content)
        {
            return new ChatMessage(StaticValues.ChatMessageRoles.System, content);
        }

        public static ChatMessage FromUser(string content)
        {
            return new ChatMessage(StaticValues.ChatMessageRoles.User, content);
        }
    }

    public class ChatCompletionCreateRequest
    {
        [JsonPropertyName("model")]
        public string Model { get; set; }

        [JsonPropertyName("messages")]
        public IList<ChatMessage> Messages { get; set; }

        [JsonPropertyName("temperature")]
        public float? Temperature { get; set; }

        [JsonPropertyName("stream")]
        public bool? Stream { get; set; }
    }
}
