using System;
using System.Net.Http;
using Xunit;
using AIModel = WelreLio._x_xx__xx_____xxx___x__x.AIModel;
using AiChatService = WelreLio._xx_xx_x___xxx_x_xx__.AiChatService;
using AiTextService = WelreLio._x__xx_xxx___x_xxxxx__xx.AiTextService;
using OpenAIChatClient = WelreLio._x_x___xxx_xx___xxx__x_.OpenAIChatClient;
using OpenAIProcessor = WelreLio._x_xx__xx_____xxx___x__x.OpenAIProcessor;
using OpenAiAssistant = WelreLio._xxxxxx___xxx____xx_x__x.OpenAiAssistant;
using TaskType = WelreLio._x_xx__xx_____xxx___x__x.TaskType;

namespace WelreLio.Tests
{
    public class CoreScrambledAssistantTests
    {
        // The assistant's processor names the service model for each model it offers and refuses one it does not know.
        [Fact]
        public void OpenAIProcessor_GetModelName_MapsEachModel_AndRejectsUnknown()
        {
            var processor = new OpenAIProcessor("key", new HttpClient());

            Assert.Equal(OpenAI.ObjectModels.Models.Gpt_4o, processor.GetModelName(AIModel.Gpt4o));
            Assert.Equal(OpenAI.ObjectModels.Models.Gpt_3_5_Turbo_1106, processor.GetModelName(AIModel.Gpt35Turbo1106));
            Assert.Throws<ArgumentOutOfRangeException>(() => processor.GetModelName((AIModel)99));
        }

        // A reply's code is cleaned up: one leading tab comes off each line, and the first line (the fence) is dropped;
        // a reply of a single line leaves nothing.
        [Fact]
        public void OpenAIProcessor_CleansReplyCode_TabsAndFirstLine()
        {
            var processor = new OpenAIProcessor("key", new HttpClient());

            Assert.Equal("a\n\tb\nc\n", processor.RemoveTabIndent("\ta\n\t\tb\nc"));
            Assert.Equal("x = 1\n", processor.RemoveFirstLine("```csharp\nx = 1\n"));
            Assert.Equal(string.Empty, processor.RemoveFirstLine("```"));
        }

        // The chat service (the processor's other version) names its models through the same model list: each one its
        // service model, the ones it does not know refused.
        [Fact]
        public void AiChatService_GetModelName_UsesTheSameModelList()
        {
            var service = new AiChatService("key", new HttpClient());

            Assert.Equal(OpenAI.ObjectModels.Models.Gpt_4_turbo, service.GetModelName(AIModel.Gpt4Turbo));
            Assert.Equal(OpenAI.ObjectModels.Models.Gpt_3_5_Turbo_16k, service.GetModelName(AIModel.Gpt35Turbo16k));
            Assert.Throws<ArgumentOutOfRangeException>(() => service.GetModelName((AIModel)42));
        }

        // The chat client builds a prompt about a thought: the thought's name and the text both go in; a task kind it
        // does not know gets no prompt.
        [Fact]
        public void OpenAIChatClient_BuildUserPrompt_ForAThought_CarriesItsNameAndTheText()
        {
            var client = new OpenAIChatClient("key", new HttpClient());
            var thought = new WelreLio.Core.Model.Thought { Name = "Harbour plans" };

            string prompt = client.BuildUserPrompt(TaskType.CompileError, "fix the quay", default, thought, false, null);

            Assert.Contains("Harbour plans", prompt);
            Assert.Contains("fix the quay", prompt);
            Assert.Null(client.BuildUserPrompt((TaskType)7, "fix the quay", default, thought, false, null));
        }

        // The text service (a fourth version) builds a prompt from a text and extra material when asked to: both go
        // in; without a thought or extra material a document question gets the text alone wrapped.
        [Fact]
        public void AiTextService_BuildPrompt_WithExtraMaterial_CarriesTextAndExtra()
        {
            var service = new AiTextService("key", new HttpClient());

            string prompt = service.BuildPrompt(TaskType.None, "draft agenda", default, null, true, "meeting notes");
            Assert.Contains("draft agenda", prompt);
            Assert.Contains("meeting notes", prompt);

            Assert.Contains("draft agenda", service.BuildPrompt(TaskType.DocumentQnA, "draft agenda", default, null, false, null));
            Assert.Null(service.BuildPrompt((TaskType)9, "draft agenda", default, null, false, null));
        }

        // The assistant (another version of OpenAIProcessor) names the service model for each model it offers and
        // refuses one it does not know; a prompt for a document question without target or context wraps the text,
        // and a task it has no prompt for gives none.
        [Fact]
        public void OpenAiAssistant_PicksTheModelAndBuildsThePromptPerTask()
        {
            var assistant = new OpenAiAssistant("key", new HttpClient());

            Assert.Equal(OpenAI.ObjectModels.Models.Gpt_4_turbo, assistant.GetModelId(AIModel.Gpt4Turbo));
            Assert.Throws<ArgumentOutOfRangeException>(() => assistant.GetModelId((AIModel)42));
            Assert.Contains("the text", assistant.BuildPrompt(TaskType.DocumentQnA, "the text", 0, null, false, null));
            Assert.Null(assistant.BuildPrompt((TaskType)7, "the text", 0, null, false, null));
        }
    }
}
