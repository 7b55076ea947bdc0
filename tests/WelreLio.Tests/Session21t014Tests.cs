using System.Collections.Generic;
using WelreLio.Core;
using WelreLio._x_xxx__xx_xxx___;
using Xunit;

namespace WelreLio.Tests
{
    public class Session21t014Tests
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
    }
}
