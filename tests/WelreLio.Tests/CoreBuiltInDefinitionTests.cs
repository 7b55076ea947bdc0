using System;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio.Core.Models;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreBuiltInDefinitionTests
    {
        // A built-in property definition of a brain is made the same each time: its id follows from the brain's id and
        // the definition's name (another brain gets another id), its dates are the fixed creation date, its type Integer.
        [Fact]
        public void StandardDefinition_IsTheSameForOneBrain_AndDiffersBetweenBrains()
        {
            Guid brain = Guid.NewGuid();
            PropertyDefinition first = StandardWaves.Create(brain, StandardWaves.WaveKind.Primary);
            PropertyDefinition again = StandardWaves.Create(brain, StandardWaves.WaveKind.Primary);
            PropertyDefinition other = StandardWaves.Create(Guid.NewGuid(), StandardWaves.WaveKind.Primary);

            Assert.Equal(first.Id, again.Id);
            Assert.Equal(first.Name, again.Name);
            Assert.Equal(brain, first.BrainId);
            Assert.NotEqual(first.Id, other.Id);
            Assert.Equal(StandardWaves.GetId(brain, StandardWaves.WaveKind.Primary), first.Id);
            Assert.Equal(new DateTime(2018, 10, 29, 0, 0, 0, DateTimeKind.Utc), first.CreationDateTime);
            Assert.Equal(first.CreationDateTime, first.ModificationDateTime);
            Assert.Equal(PropertyDataType.Integer, first.DataType);
        }
    }
}
