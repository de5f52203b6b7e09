/*
 * Tests for the EncryptDecrypt helpers: a TripleDES round trip, an AES round trip whose key comes
 * from a passed string, AES handling of empty input and query-string spaces, and the Base64 and
 * hex conversions. Each cipher test also decrypts the output again with the framework's own
 * classes. That pins the exact key derivation, mode and padding, so a change to any of them makes
 * these tests fail.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Jalsano.Framework;
using Xunit;

namespace Jalsano.TDS.Tests
{
    public class EncryptDecryptTests
    {
        [Fact]
        public void TripleDesIsKeyedByTheMd5OfTheSecurityKeySetting()
        {
            string cipher = EncryptDecrypt.Encrypt("ABCDE1234F secret", true);

            Assert.NotEqual("ABCDE1234F secret", cipher);
            Assert.Equal("ABCDE1234F secret", EncryptDecrypt.Decrypt(cipher, true));
            // Anyone holding the SecurityKey setting (App.config: TestSecurityKey) can read it.
            using (var md5 = MD5.Create())
            using (var tdes = new TripleDESCryptoServiceProvider { Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 })
            {
                // The MD5 digest is 16 bytes, a valid TripleDES key length. ECB and PKCS7, set
                // above, must match what Encrypt uses, or this decryption fails or gives other
                // text.
                tdes.Key = md5.ComputeHash(Encoding.UTF8.GetBytes("TestSecurityKey"));
                byte[] c = Convert.FromBase64String(cipher);
                Assert.Equal("ABCDE1234F secret", Encoding.UTF8.GetString(tdes.CreateDecryptor().TransformFinalBlock(c, 0, c.Length)));
            }
        }

        [Fact]
        public void AesRoundTripsUnderItsKeyOnly()
        {
            string cipher = EncryptDecrypt.EncryptAes("Form16 password", "k1");

            Assert.NotEqual("Form16 password", cipher);
            Assert.Equal("Form16 password", EncryptDecrypt.DecryptAes(cipher, "k1"));
            // The test expects DecryptAes with a wrong key to return something other than the
            // plain text, not to throw.
            Assert.NotEqual("Form16 password", EncryptDecrypt.DecryptAes(cipher, "k2"));
            // Key = SHA-256 of the key text, IV = its first 16 bytes.
            using (var aes = Aes.Create())
            {
                byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("k1"));
                aes.Key = hash;
                // Array.Resize allocates a new 16-byte array holding the first 16 digest bytes,
                // the AES block size an IV needs. The key assigned just before is not shortened,
                // so it keeps all 32 bytes.
                Array.Resize(ref hash, 16);
                aes.IV = hash;
                byte[] c = Convert.FromBase64String(cipher);
                Assert.Equal("Form16 password", Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(c, 0, c.Length)));
            }
        }

        [Fact]
        public void AesGivesNullForEmptyTextAndReadsSpacesAsPlus()
        {
            Assert.Null(EncryptDecrypt.EncryptAes(string.Empty, "k1"));
            Assert.Null(EncryptDecrypt.DecryptAes(null, "k1"));
            // A cipher passed through a query string arrives with '+' turned into ' '.
            string plain = "x", cipher = EncryptDecrypt.EncryptAes(plain, "k1");
            // The key and IV are fixed, so each input always encrypts to the same cipher. The loop
            // tries "x0", "x1" and so on until a cipher contains '+', and plain keeps the input
            // that produced it.
            for (int i = 0; !cipher.Contains("+"); i++)
                cipher = EncryptDecrypt.EncryptAes(plain = "x" + i, "k1");
            Assert.Equal(plain, EncryptDecrypt.DecryptAes(cipher.Replace('+', ' '), "k1"));
        }

        [Fact]
        public void Base64AndHexRoundTrip()
        {
            // The input has a non-ASCII character, so the expected value pins which text encoding
            // base64Encode uses.
            Assert.Equal("VERTIOKCuQ==", EncryptDecrypt.base64Encode("TDS ₹"));
            Assert.Equal("TDS ₹", EncryptDecrypt.base64Decode("VERTIOKCuQ=="));
            // Each character becomes four hex digits, so two characters give eight.
            Assert.Equal("4100E900", EncryptDecrypt.ConvertStringToHex("Aé"));
            Assert.Equal("Aé", EncryptDecrypt.ConvertHexToString("4100E900"));
        }
    }
}
