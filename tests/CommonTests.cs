/*
 * Covers shared helpers: phone formatting, mapping service response keys to user text, AES
 * encryption of the stored refresh token, level filtering in the file logger, and the multipart
 * metadata sent with feedback. The logger test changes a static level that other code shares, so
 * it restores the old level in a finally block.
 */
using Common;
using Common.Enums;
using Common.Models;
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using TextResources;
using Xunit;

namespace Tests
{
    public class CommonTests
    {
        [Fact]
        public void FormatPhone_FormatsInternationalAndFallsBackWhenUnparsable()
        {
            // Ten digits with no country code get country code 1, a space and dashes.
            Assert.Equal("+1 415-555-0100", Tools.FormatPhone("(415) 555-0100"));
            // The leading 00 is read as the international prefix, so 44 becomes the country code
            // and the rest is grouped.
            Assert.Equal("+44 20 7946 0000", Tools.FormatPhone("00442079460000"));
            // 999 is no country code: the split fallback is used.
            Assert.Equal("+9 991 234567", Tools.FormatPhone("9991234567"));
        }

        [Fact]
        public void VmmsResponseKeyToText_MapsKnownKeysAndFallsBackToGenericError()
        {
            // Only the start of the message is matched, so the rest of its wording can change
            // without breaking the test.
            Assert.StartsWith("Your subscription is suspended", VmmsResponseKeyToText.GetText("user.subscription.suspended"));
            // An unknown key gives the generic message rather than the key itself or an exception.
            Assert.Equal("Something went wrong. Please try again later.", VmmsResponseKeyToText.GetText("no.such.key"));
        }

        [Fact]
        public void RefreshTokenEncryption_RoundTripsAndGivesEmptyForBadData()
        {
            byte[] cipher = Common.Encryption.Encryption.EncryptAES("refresh-token-value");
            Assert.NotEqual("refresh-token-value", System.Text.Encoding.UTF8.GetString(cipher));
            Assert.Equal("refresh-token-value", Common.Encryption.Encryption.DecryptAES(cipher));
            // Three bytes are less than one AES block, so decryption cannot succeed, and
            // DecryptAES returns empty instead of throwing.
            Assert.Equal(string.Empty, Common.Encryption.Encryption.DecryptAES(new byte[] { 1, 2, 3 }));
            // Empty plaintext throws ArgumentNullException instead of producing an empty cipher.
            Assert.Throws<ArgumentNullException>(() => Common.Encryption.Encryption.EncryptAES(""));

            // The key and IV in the assembly alone do not read a stored token, yet a token stored
            // with them alone, as earlier versions did, still reads.
            string Constant(string name) => (string)typeof(Common.Encryption.Encryption).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // The key and IV are the UTF-8 bytes of those strings. The Key and IV setters reject
            // lengths that AES does not accept.
            using (var aes = new AesCryptoServiceProvider { Key = Encoding.UTF8.GetBytes(Constant("Key")), IV = Encoding.UTF8.GetBytes(Constant("IV")) })
            {
                byte[] read = null;
                try
                {
                    // With these alone, decryption either fails on padding, which leaves read
                    // null, or yields other bytes; both pass the check below.
                    read = aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length);
                }
                catch (CryptographicException)
                {
                }
                Assert.False(read != null && Encoding.UTF8.GetString(read) == "refresh-token-value");
                byte[] plain = Encoding.UTF8.GetBytes("refresh-token-value");
                // Data encrypted with only the assembly's key and IV must still decrypt, so
                // DecryptAES has to accept both forms.
                Assert.Equal("refresh-token-value", Common.Encryption.Encryption.DecryptAES(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length)));
            }
        }

        [Fact]
        public void Logger_WritesOnlyEntriesAtOrBelowItsLevel()
        {
            // Kept so the finally block can put back the level that the rest of the process uses.
            int level = Logger.LoggerLevel;
            // A unique mark keeps this run's entries apart from older lines in the same log file.
            string mark = Guid.NewGuid().ToString("N");
            try
            {
                // At LEVEL_LOW the error must be written while the info and warning are dropped;
                // the warning logged at LEVEL_MED must be written.
                Logger.LoggerLevel = Logger.LEVEL_LOW;
                Logger.LogInfo("info " + mark);
                Logger.LogWarning("warning " + mark);
                Logger.LogError(new Exception("error " + mark));
                Logger.LoggerLevel = Logger.LEVEL_MED;
                Logger.LogWarning("warning2 " + mark);
            }
            finally
            {
                Logger.LoggerLevel = level;
            }
            // Waits until the last entry shows up in the file, since writes may land later, and
            // then checks the whole text.
            string text = TestUtil.WaitForFile(Logger.LogFilePathAndName, "warning2 " + mark);
            Assert.Contains("ERROR - System.Exception: error " + mark, text);
            Assert.DoesNotContain("info " + mark, text);
            Assert.DoesNotContain("warning " + mark, text);
        }

        [Fact]
        public void FeedbackMetadata_PairsCarryNoUserWhenLoggedOut()
        {
            // With no user data the metadata is built logged out.
            var loggedOut = new FeedbackMetadata(null, "Outlook", NetworkType.Production, null);
            string anonymous = loggedOut.GetMetadataPairs();
            Assert.False(loggedOut.isLoggedIn);
            Assert.DoesNotContain("accountId", anonymous);
            // Each field is a multipart part: its name attribute, a blank line, the value and a
            // CRLF.
            Assert.Contains("name=\"application\"\r\n\r\nOutlook\r\n", anonymous);
            Assert.Contains("name=\"id\"\r\n\r\nbug\r\n", anonymous);
            // The body ends with the closing boundary line.
            Assert.EndsWith("------WebKitFormBoundary7MA4YWxkTrZu0gW\r\n", anonymous);
        }
    }
}
