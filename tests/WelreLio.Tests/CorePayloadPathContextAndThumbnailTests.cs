using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio.Shared.Access.Updaters;
using Xunit;

namespace WelreLio.Tests
{
    public class CorePayloadPathContextAndThumbnailTests
    {
        // PayloadEncoder wraps a JSON payload in the two halves of its hash: an encoded value decodes to itself, and a
        // changed hash is refused. (The payload's JSON is 15 bytes, so its base64 needs no padding restored.)
        [Fact]
        public void PayloadEncoder_RoundTripsAndRefusesAChangedHash()
        {
            var value = new Dictionary<string, string> { ["Name"] = "abcd" };
            string encoded = PayloadEncoder.Encode(value);

            Assert.True(PayloadEncoder.TryDecode<Dictionary<string, string>>(encoded, out var decoded));
            Assert.Equal("abcd", decoded!["Name"]);

            string tampered = (encoded[0] == '0' ? '1' : '0') + encoded[1..];
            Assert.False(PayloadEncoder.TryDecode<Dictionary<string, string>>(tampered, out _));
        }

        // A file name cut to a length keeps its extension when asked, and a name made single-line is trimmed.
        [Fact]
        public void SourceTypePathCleaner_CutsNamesKeepingTheExtension()
        {
            Assert.Equal("averyl.pdf", SourceTypePathCleaner.GetCleanFileNameWithOptionalExtension("averylongname.pdf", 10, true));
            Assert.Equal("averylongn", SourceTypePathCleaner.GetCleanFileNameWithOptionalExtension("averylongname.pdf", 10, false));
            Assert.Equal("a b", SourceTypePathCleaner.Forwards(" a\tb\n"));
            Assert.Equal(1024, SourceTypePathCleaner.Forwards(new string('x', 2000)).Length);
        }

        // A brain's relevant data context is kept as one line: what Serialize writes, the parsing constructor reads
        // back field by field.
        [Fact]
        public void BrainsRelevantDataContext_SerializedLine_ParsesBackToTheSameContext()
        {
            var context = new BrainsRelevantDataContext((DataStorageFormat)2, "/brains/contents", 7, true, false, 5, "/brains/buffers");

            var back = new BrainsRelevantDataContext(context.Serialize());

            Assert.Equal((DataStorageFormat)2, back.StorageFormat);
            Assert.Equal("/brains/contents", back.ContentsPath);
            Assert.Equal(7, back.DataFileVersion);
            Assert.True(back.StorageFormatChanging);
            Assert.False(back.StorageFormatChanged);
            Assert.Equal(5, back.PreviousDataFileVersion);
            Assert.Equal("/brains/buffers", back.BuffersPath);
        }
    

        // A stored thumbnail (ThumbImage1024, built once as the scoped entry _x_xx__xxxx_xx_x___x__xx) answers a lookup
        // by its own kind's ids: a download image needs both its download and its version, a file preview its file, and
        // a lookup for another kind is refused.
        [Fact]
        public void ThumbImage1024_MatchesOnlyTheIdsOfItsKind()
        {
            Guid download = Guid.NewGuid(), version = Guid.NewGuid(), file = Guid.NewGuid();
            var downloadImage = _x_xx__xxxx_xx_x___x__xx._x__xxx_xx_xx__x__xx____("d.png", download, version, _x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_._x__xxxxx_x_x_x___, default);
            var preview = _x_xx__xxxx_xx_x___x__xx._xx_xx__x_x_x_x_xxxx_x__("p.png", file, _x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_._xx__xxxx__xx__x_x__xxxx, default);

            Assert.True(downloadImage.HasAccess(version, null, download, null));
            Assert.False(downloadImage.HasAccess(Guid.NewGuid(), null, download, null));
            Assert.False(downloadImage.HasAccess(version, null, download, ___x__xxx_xxx___xx__xxxx.__x______x_x__x___xxxxxx));
            Assert.True(preview.HasAccess(Guid.Empty, file, null, ___x__xxx_xxx___xx__xxxx._xx_x___x__x__x___x___x_));
            Assert.False(preview.HasAccess(Guid.Empty, Guid.NewGuid(), null, null));
        }
    }
}
