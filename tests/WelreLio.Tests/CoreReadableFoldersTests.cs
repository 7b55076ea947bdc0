using System;
using System.Net.Http;
using Microsoft.EntityFrameworkCore;
using WelreLio.AI;
using WelreLio.BrainOs.Processing;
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
    }
}
