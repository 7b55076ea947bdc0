// Gap: the task, response mode, model and persona that OpenAIProcessor builds its prompts for and picks the model
// name by, declared nowhere; in its namespace, with only the members its lines read.
namespace WelreLio._x_xx__xx_____xxx___x__x
{
    public enum TaskType
    {
        None,
        CompileError,
        DocumentQnA,
    }

    public enum ResponseMode
    {
        Reasoning,
    }

    public enum AIModel
    {
        Gpt35Turbo,
        Gpt35Turbo16k,
        Gpt35Turbo1106,
        Gpt4Turbo,
        Gpt4o,
    }

    /// <summary>The persona a prompt speaks as (its name goes into the prompt).</summary>
    public sealed class Persona
    {
        public string Name { get; set; }
    }
}
