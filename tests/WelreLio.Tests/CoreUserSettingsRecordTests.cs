using System;
using Newtonsoft.Json;
using WelreLio.Core.Settings;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreUserSettingsRecordTests
    {
        // A saved settings file without the brains-list keys still loads into empty collections (the record's
        // constructor sets them), and the favourite brains stored under "FavoriteBrainsIdsList" come back on the
        // user's settings; the language stays English when the file names none.
        [Fact]
        public void SavedSettingsWithoutCollectionKeys_LoadEmptyCollectionsAndTheFavourites()
        {
            Guid favourite = Guid.NewGuid();
            string json = "{\"CaptureExtensionUiSettings\":{},\"EnableSpellcheck\":true,\"FavoriteBrainsIdsList\":[\"" + favourite + "\"]}";

            UserSettings settings = JsonConvert.DeserializeObject<UserSettingsRecord>(json).ToUserSettings();

            Assert.True(settings.EnableSpellcheck);
            Assert.Equal(favourite, Assert.Single(settings.FavoriteBrainsIds));
            Assert.Empty(settings.BrainsLastAccessed);
            Assert.Equal(WelreLio.Core.Enums.Language.English, settings.LanguageSelection);
            Assert.True(settings.AutoDetectLanguage);
        }

        // A saved settings file without the capture-extension key still loads, with the default capture settings,
        // and saves again.
        [Fact]
        public void SavedSettingsWithoutCaptureSettings_LoadWithDefaultCaptureSettings()
        {
            UserSettings settings = JsonConvert.DeserializeObject<UserSettingsRecord>("{\"EnableSpellcheck\":true}").ToUserSettings();

            Assert.True(settings.EnableSpellcheck);
            Assert.NotNull(settings.CaptureExtensionUiSettings);
            Assert.NotNull(new UserSettingsRecord(settings).CaptureExtensionUiSettings);
        }
    }
}
