using System;
using System.Net.Http;
using Microsoft.EntityFrameworkCore;
using WelreLio.AI;
using WelreLio.BrainOs.Processing;
using WelreLio.Core.Model;
using WelreLio.Core.Models;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreReadableFoldersTests
    {
        // The assistant picks the service's model name for the model chosen in its settings.
        [Fact]
        public void OpenAiTools_MapsEachModelToTheServiceModelName()
        {
            var tools = new OpenAiTools("key", new HttpClient());

            Assert.Equal(OpenAI.ObjectModels.Models.Gpt_4o, tools.GetModelName(AiDefinitions.AiModel.Gpt4o));
            Assert.Equal(OpenAI.ObjectModels.Models.Gpt_3_5_Turbo_16k, tools.GetModelName(AiDefinitions.AiModel.Gpt35Turbo16k));
            Assert.Throws<ArgumentOutOfRangeException>(() => tools.GetModelName((AiDefinitions.AiModel)99));
        }

        // The code assistant's other version drops the first line of a reply (all of it when it has one line only) and
        // picks the service's model name for its own model list.
        [Fact]
        public void OpenAIApi_RemovesTheFirstLineAndMapsItsModels()
        {
            var api = new OpenAIApi("key", new HttpClient());

            Assert.Equal("second\nthird", api.RemoveFirstLine("first\nsecond\nthird"));
            Assert.Equal(string.Empty, api.RemoveFirstLine("only"));
            Assert.Null(api.RemoveFirstLine(null));
            Assert.Equal(OpenAI.ObjectModels.Models.Gpt_4_turbo, api.GetModelName(BrainTypes.AiModel.Gpt4Turbo));
        }

        // A field instance's Guid columns (the shared Id and its own definition and source ids) are stored as text
        // only when the model is built with string Guids.
        [Fact]
        public void FieldInstanceEntity_StoresGuidsAsTextOnlyWithStringGuids()
        {
            var withStrings = new ModelBuilder();
            FieldInstanceEntity.Configure(true, withStrings);
            var entity = withStrings.Model.FindEntityType(typeof(FieldInstanceEntity));
            foreach (var column in new[] { "Id", "FieldDefinitionId", "SourceId" })
            {
                Assert.Equal(typeof(string), entity.FindProperty(column).GetProviderClrType());
            }

            var plain = new ModelBuilder();
            FieldInstanceEntity.Configure(false, plain);
            Assert.Null(plain.Model.FindEntityType(typeof(FieldInstanceEntity)).FindProperty("Id"));
        }

        // A process search copies only the fields it was given, in the order given, onto a process; the default search
        // is the only one that lists the status, even though a fresh criteria process starts with the default status.
        [Fact]
        public void ProcessSearch_AppliesOnlyItsFieldsAndKnowsTheDefaultSearch()
        {
            var sourceId = Guid.NewGuid();
            var target = new BrainProcessEntity { SourceId = Guid.NewGuid(), RecurrenceData = "weekly" };

            ProcessSearch.ProcessWithSource(sourceId, BrainProcessEntity.ProcessSourceType.None).ApplyTo(target);

            Assert.Equal(sourceId, target.SourceId);
            Assert.Equal("weekly", target.RecurrenceData);
            Assert.True(ProcessSearch.Default.IsDefault);
            Assert.False(new ProcessSearch().IsDefault);
            Assert.True(ProcessSearch.BrainProcessToCalendar(DateTime.Today, DateTime.Today.AddDays(1)).HasDateRange);
            Assert.False(ProcessSearch.ReminderProcesses.HasDateOrTime);
        }
    }
}
