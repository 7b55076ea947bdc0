using System;
using WelreLio.CaptureExtension.Models;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreCaptureExtensionSettingsTests
    {
        // The capture extension's UI settings start with their panels shown and OneNote off; stored as a record
        // and read back, the settings keep every value that was set.
        [Fact]
        public void UiSettings_StartWithPanelsShownAndSurviveTheRecord()
        {
            var defaults = new CaptureExtensionUISettingsRecord();
            Guid topicSet = Guid.NewGuid();
            var settings = new CaptureExtensionUISettings { TeamsControlEnabled = false, OneNoteUsageEnabled = true, UseOneNoteForAITopicName = "Topics", AITopicSetId = topicSet };

            CaptureExtensionUISettings back = new CaptureExtensionUISettingsRecord(settings).ToSettings();

            Assert.True(defaults.ClipInformationControlEnabled && defaults.ActionListControlEnabled && defaults.TeamsControlEnabled);
            Assert.False(defaults.OneNoteUsageEnabled);
            Assert.False(back.TeamsControlEnabled);
            Assert.True(back.OneNoteUsageEnabled);
            Assert.Equal("Topics", back.UseOneNoteForAITopicName);
            Assert.Equal(topicSet, back.AITopicSetId);
        }
    }
}
