using System.Collections.Generic;
using WelreLio.Client.Plex.Interaction;
using WelreLio.Graphics;
using Xunit;

namespace WelreLio.Tests
{
    public class ClientPlexInteractionTests
    {
        private sealed class Recorder : PlexInteraction
        {
            public readonly List<string> Calls = new List<string>();
            public override void OnPokeStart(StageInputEvent sie) => Calls.Add("PokeStart");
            public override void OnPokeCur(StageInputEvent sie) => Calls.Add("PokeCur");
            public override void OnToggleStart(StageInputEvent sie) => Calls.Add("ToggleStart");
        }

        [Fact]
        public void SelectStartsAsPokeButGetsNoContinueAndSwitchToggles()
        {
            var interaction = new Recorder();

            interaction.OnStart(new StageInputEvent { Modality = Modality.Select });
            interaction.OnCur(new StageInputEvent { Modality = Modality.Select });
            interaction.OnStart(new StageInputEvent { Modality = Modality.Switch });
            interaction.OnStart(new StageInputEvent { Modality = Modality.Tap });

            Assert.Equal(new[] { "PokeStart", "ToggleStart" }, interaction.Calls);
        }
    }
}
