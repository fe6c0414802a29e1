using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Common.Encryption
{
    /// <summary>
    /// AES with a fixed key and IV stored in the code, wrapped in the data protection of the
    /// current Windows user, so a stored token reads back only for that user on that machine.
    /// </summary>
    public static class Encryption
    {

        /// <summary>
        /// UTF-8 bytes are used as-is: Key must be 16, 24 or 32 ASCII characters and IV exactly 16,
        /// or setting them throws.
        /// </summary>
        private const string Key = "AES_KEY_PLACEHOLDER_32_CHARS_XXX";
        private const string IV = "IV_PLACEHOLDER16";

        public static byte[] EncryptAES(string plainText)
        {
            // Empty text throws as well, so an empty token can never be stored.
            if (string.IsNullOrEmpty(plainText))
                throw new ArgumentNullException(nameof(plainText));

            byte[] encrypted;

            using (var aesAlg = new AesCryptoServiceProvider())
            {
                aesAlg.Key = Encoding.UTF8.GetBytes(Key);
                aesAlg.IV = Encoding.UTF8.GetBytes(IV);

                var encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                        using (var sw = new StreamWriter(cs))
                            sw.Write(plainText);

                    // Read only after the writers are disposed, which flushes the final padded
                    // block into the stream.
                    encrypted = ms.ToArray();
                }
            }

            return ProtectedData.Protect(encrypted, null, DataProtectionScope.CurrentUser);
        }


        /// <summary>
        /// Returns an empty string when the data does not decrypt, e.g. wrong length or bad
        /// padding, and logs a warning instead of throwing. Null or empty input still throws.
        /// </summary>
        public static string DecryptAES(byte[] cipherText)
        {
            if ((cipherText == null) || (cipherText.Length<= 0))
                throw new ArgumentNullException(nameof(cipherText));

            string result = string.Empty;
            try
            {
                try
                {
                    cipherText = ProtectedData.Unprotect(cipherText, null, DataProtectionScope.CurrentUser);
                }
                catch (CryptographicException)
                {
                    // Stored before tokens were protected for the user: plain AES bytes, which the
                    // next sign-in stores again in the protected form.
                }

                using (var aesAlg = new AesCryptoServiceProvider())
                {
                    aesAlg.Key = Encoding.UTF8.GetBytes(Key);
                    aesAlg.IV = Encoding.UTF8.GetBytes(IV);

                    var decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                    using (var msDecrypt = new MemoryStream(cipherText))
                    {
                        using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                        {
                            using (var srDecrypt = new StreamReader(csDecrypt))
                            {
                                result = srDecrypt.ReadToEnd();
                            }
                        }
                    }
                }
            }
            catch
            {
                Logger.LogWarning("Failed to decrypt refresh token");
            }
            return result;
        }
    }
}
