// Stand-in for the OpenAI client library (OpenAI.ObjectModels / OpenAI.Managers API): the settings of the client.
namespace OpenAI
{
    public class OpenAiOptions
    {
        public const string DefaultBaseDomain = "https://api.openai.com/";

        public string ApiKey { get; set; }

        /// <summary>
        /// Where requests go. When unset, the HttpClient's BaseAddress is used, and then DefaultBaseDomain.
        /// </summary>
        public string BaseDomain { get; set; }
    }
}
