using System;
using System.Net.Http;
using Xunit;
using AIModel = WelreLio._x_xx__xx_____xxx___x__x.AIModel;
using OpenAiAssistant = WelreLio._xxxxxx___xxx____xx_x__x.OpenAiAssistant;
using TaskType = WelreLio._x_xx__xx_____xxx___x__x.TaskType;

namespace WelreLio.Tests
{
    public class CoreOpenAiAssistantTests
    {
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
