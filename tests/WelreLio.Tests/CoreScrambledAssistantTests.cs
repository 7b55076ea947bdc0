using System;
using System.Net.Http;
using Xunit;
using AIModel = WelreLio._x_xx__xx_____xxx___x__x.AIModel;
using OpenAIProcessor = WelreLio._x_xx__xx_____xxx___x__x.OpenAIProcessor;
using Persona = WelreLio._x_xx__xx_____xxx___x__x.Persona;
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

        // The processor builds a prompt spoken as a persona: the persona's name and the subject both go in; a task kind
        // it does not know gets no prompt. (This job's test ran OpenAIChatClient, a copy now listed out.)
        [Fact]
        public void OpenAIProcessor_BuildSystemPrompt_AsAPersona_CarriesItsNameAndTheSubject()
        {
            var processor = new OpenAIProcessor("key", new HttpClient());
            var persona = new Persona { Name = "Harbour plans" };

            string prompt = processor.BuildSystemPrompt(TaskType.CompileError, "fix the quay", default, persona, false, null);

            Assert.Contains("Harbour plans", prompt);
            Assert.Contains("fix the quay", prompt);
            Assert.Null(processor.BuildSystemPrompt((TaskType)7, "fix the quay", default, persona, false, null));
        }

        // The processor builds a prompt with extra context when asked to: the subject and the context both go in;
        // without a persona or context a document question gets the subject alone wrapped, and a task it has no prompt
        // for gives none. (These jobs' tests ran AiTextService and OpenAiAssistant, copies now listed out.)
        [Fact]
        public void OpenAIProcessor_BuildSystemPrompt_WithContext_CarriesSubjectAndContext()
        {
            var processor = new OpenAIProcessor("key", new HttpClient());

            string prompt = processor.BuildSystemPrompt(TaskType.None, "draft agenda", default, null, true, "meeting notes");
            Assert.Contains("draft agenda", prompt);
            Assert.Contains("meeting notes", prompt);

            Assert.Contains("draft agenda", processor.BuildSystemPrompt(TaskType.DocumentQnA, "draft agenda", default, null, false, null));
            Assert.Null(processor.BuildSystemPrompt((TaskType)9, "draft agenda", default, null, false, null));
        }
    }
}
