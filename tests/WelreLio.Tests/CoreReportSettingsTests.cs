using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreReportSettingsTests
    {
        // A saved report is written under its data contract's names (the attachment filter as "AttachmentFilterType")
        // and read back whole, as the reports panel saves and loads it.
        [Fact]
        public void ReportSettings_RoundTripUnderContractNames()
        {
            var tag = Guid.NewGuid();
            var settings = new ReportSettings("Weekly")
            {
                WithTags = new List<Guid> { tag },
                StartTime = new DateTime(2026, 1, 5, 0, 0, 0, DateTimeKind.Utc),
                AttachmentsQueryTextEntry = "invoice",
            };

            var json = JsonConvert.SerializeObject(settings);
            var keys = JObject.Parse(json);
            Assert.NotNull(keys["AttachmentFilterType"]);
            Assert.Null(keys["AttachmentFilter"]);

            var read = JsonConvert.DeserializeObject<ReportSettings>(json);
            Assert.Equal("Weekly", read.Name);
            Assert.Equal(tag, Assert.Single(read.WithTags));
            Assert.Equal(settings.StartTime, read.StartTime);
            Assert.Equal("invoice", read.AttachmentsQueryTextEntry);
        }
    }
}
