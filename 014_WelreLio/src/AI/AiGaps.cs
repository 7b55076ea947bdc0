// Gap: the assistant's definitions that OpenAiTools names (AiDefinitions: the action, output language, thought type and
// model it builds prompts and picks the model name for), and the types its other version OpenAIApi imports statically
// (BrainTypes: the code language, prompt mode, project item and model), declared nowhere; only the members their lines read.
namespace WelreLio.AI
{
    public static class AiDefinitions
    {
        public enum AiActionType
        {
            Primary,
            Secondary,
            Tertiary,
        }

        public enum OutputLanguage
        {
            English,
        }

        public enum AiModel
        {
            Gpt35Turbo,
            Gpt35Turbo16k,
            Gpt35Turbo1106,
            Gpt4Turbo,
            Gpt4o,
        }

        /// <summary>The type of the thought a prompt is built for (its name goes into the prompt).</summary>
        public sealed class ThoughtType
        {
            public string Name { get; set; }
        }
    }

    public static class BrainTypes
    {
        public enum CodeLanguage
        {
            CSharp,
            VisualBasic,
            Sql,
        }

        public enum PromptMode
        {
        }

        public enum AiModel
        {
            Gpt35Turbo,
            Gpt35Turbo16k,
            Gpt35Turbo1106,
            Gpt4Turbo,
            Gpt4o,
        }

        /// <summary>The project item a prompt is built for (its name goes into the prompt).</summary>
        public sealed class ProjectItem
        {
            public string Name { get; set; }
        }
    }
}
