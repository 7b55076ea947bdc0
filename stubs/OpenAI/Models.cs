// Stand-in for the OpenAI client library (OpenAI.ObjectModels API): model names and message roles as the API spells them.
namespace OpenAI.ObjectModels
{
    public static class Models
    {
        public const string Gpt_3_5_Turbo = "gpt-3.5-turbo";
        public const string Gpt_3_5_Turbo_16k = "gpt-3.5-turbo-16k";
        public const string Gpt_3_5_Turbo_1106 = "gpt-3.5-turbo-1106";
        public const string Gpt_4_turbo = "gpt-4-turbo";
        public const string Gpt_4o = "gpt-4o";
    }

    public static class StaticValues
    {
        public static class ChatMessageRoles
        {
            public const string System = "system";
            public const string User = "user";
        }
    }
}
