/*
 * Encrypts with one key and expects the !!MSI!! marker and no visible plain text; decrypting what
 * follows the seven-character marker restores the text with that key and gives an empty string
 * with another.
 */
using Xunit;

namespace CS_CommonAPI.Tests
{
    public class EncryptTests
    {
        [Fact]
        public void EncryptedTextDecryptsWithItsKeyOnly()
        {
            string Secret = "{\"Component\":\"LAN Manager\"}";

            string Crypto = C_Encrypt.EncryptBase64(Secret, "Key-1");

            Assert.StartsWith("!!MSI!!", Crypto);
            Assert.DoesNotContain("LAN", Crypto);
            Assert.Equal(Secret, C_Encrypt.DecryptBase64(Crypto.Remove(0, 7), "Key-1"));
            Assert.Equal("", C_Encrypt.DecryptBase64(Crypto.Remove(0, 7), "Key-2"));
        }
    }
}
