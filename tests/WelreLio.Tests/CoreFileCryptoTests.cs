using System.IO;
using System.Text;
using Xunit;
using FileCrypto = WelreLio._xxxx__x__xxx_xx_xx_x_x_.FileCrypto;

namespace WelreLio.Tests
{
    public class CoreFileCryptoTests
    {
        // A file is encrypted with a password and a hint (FileCrypto): the hint stays readable in its header, the
        // right password gives the content back block by block, a wrong one is refused.
        [Fact]
        public void EncryptedStream_OpensOnlyWithItsPassword()
        {
            byte[] content = Encoding.UTF8.GetBytes("Thoughts, links and a note that spans several blocks of the stream.");
            var encrypted = new MemoryStream();
            Assert.True(FileCrypto.EncryptStream(new MemoryStream(content), encrypted, "the usual one", "s3cret", 16));

            Assert.Equal("the usual one", FileCrypto.ReadHint(new MemoryStream(encrypted.ToArray())));

            var decrypted = new MemoryStream();
            Assert.Equal(FileCrypto.DecryptResult.Success, FileCrypto.DecryptStream(new MemoryStream(encrypted.ToArray()), decrypted, "s3cret"));
            Assert.Equal(content, decrypted.ToArray());

            Assert.Equal(FileCrypto.DecryptResult.InvalidPassword, FileCrypto.DecryptStream(new MemoryStream(encrypted.ToArray()), new MemoryStream(), "guess"));
        }
    }
}
