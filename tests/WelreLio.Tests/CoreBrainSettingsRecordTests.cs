using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Graphics;
using Xunit;

namespace WelreLio.Tests
{
    // A brain's settings written to its setting records (one record a key, its id made from the brain and the key) and
    // read back from them; a record is only touched when its value changes.
    public class CoreBrainSettingsRecordTests
    {
        [Fact]
        public void Settings_SavedToRecords_AreReadBack()
        {
            var brainId = Guid.NewGuid();
            var home = Guid.NewGuid();
            var thumbnailDate = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            var settings = new BrainSettings
            {
                PlexFontName = "Serif Book",
                BrainName = "Projects",
                HomeThoughtId = home,
                ThumbnailDate = thumbnailDate,
                Visibility = BrainVisibility.Public,
            };
            settings.Colors.LinkNormal = ArgbColor.FromArgb(255, 10, 20, 30);
            var records = new List<BrainSetting>();

            BrainSettings.SaveToSettings(records, settings, brainId);
            var read = BrainSettings.FromSettings(records, brainId);

            Assert.Contains(records, record => record.Id == BrainSetting.GetSettingId(brainId, BrainSettingKey.BrainName) && record.Value == "Projects");
            Assert.Equal("Serif Book", read.PlexFontName);
            Assert.Equal("Projects", read.BrainName);
            Assert.Equal(home, read.HomeThoughtId);
            Assert.Equal(thumbnailDate, read.ThumbnailDate);
            Assert.Equal(BrainVisibility.Public, read.Visibility);
            Assert.Equal(ArgbColor.FromArgb(255, 10, 20, 30), read.Colors.LinkNormal);
            // Another brain's records are not read.
            Assert.NotEqual("Projects", BrainSettings.FromSettings(records, Guid.NewGuid()).BrainName);
        }

        [Fact]
        public void SavingAgain_TouchesOnlyTheChangedRecord()
        {
            var brainId = Guid.NewGuid();
            var settings = new BrainSettings { BrainName = "One", PlexFontName = "Sans" };
            var records = new List<BrainSetting>();
            BrainSettings.SaveToSettings(records, settings, brainId);
            int count = records.Count;
            var sent = Guid.NewGuid();
            foreach (var record in records)
                record.SyncSentId = sent;

            settings.BrainName = "Two";
            BrainSettings.SaveToSettings(records, settings, brainId);

            Assert.Equal(count, records.Count);
            var nameRecord = records.Single(record => record.Id == BrainSetting.GetSettingId(brainId, BrainSettingKey.BrainName));
            Assert.Equal("Two", nameRecord.Value);
            Assert.Null(nameRecord.SyncSentId);
            Assert.Equal(sent, records.Single(record => record.Id == BrainSetting.GetSettingId(brainId, BrainSettingKey.Plex_Font_Name)).SyncSentId);
        }
    }
}
