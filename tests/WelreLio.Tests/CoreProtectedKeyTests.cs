using System;
using WelreLio.Core;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreProtectedKeyTests
    {
        // A brain key is sealed with a password (ProtectedKey): the right password opens it,
        // a wrong one is refused before anything is decrypted.
        [Fact]
        public void ProtectedKey_OpensOnlyWithItsPassword()
        {
            ProtectedKey sealedKey = new ProtectedKey("brain key", "correct horse");

            byte[] key = sealedKey.GetKey("correct horse");

            Assert.Equal(32, key.Length);
            Assert.Equal(key, sealedKey.GetKey("correct horse"));
            Assert.False(sealedKey.VerifyPassword("wrong horse"));
            Assert.ThrowsAny<Exception>(() => sealedKey.GetKey("wrong horse"));
        }
    }
}
