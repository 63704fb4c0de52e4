/*
 * Turns a password into a single base64 string and back again with a phrase. Rfc2898DeriveBytes
 * (PBKDF2 with HMAC-SHA1, 10000 rounds) derives a 256-bit AES key from the phrase and a random
 * 16-byte salt. The salt and IV are stored ahead of the cipher text so that DecryptPassword can
 * rebuild the same key. Both calls must use the same phrase.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace HTTPWebCallApplication
{
    // Encrypts the developer accounts' passwords with AES, keyed by a phrase: base64 of salt + IV + cipher text.
    public static class passwords
    {
        private const int SaltSize = 16;

        public static string EncryptPassword(string plainText, string phrase)
        {
            byte[] salt = new byte[SaltSize];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                // A fresh salt on every call means the same password encrypts to a different
                // string each time.
                rng.GetBytes(salt);
            }
            using (Aes aes = CreateAes(phrase, salt))
            using (MemoryStream output = new MemoryStream())
            {
                aes.GenerateIV();
                output.Write(salt, 0, salt.Length);
                output.Write(aes.IV, 0, aes.IV.Length);
                // The CryptoStream is disposed before output.ToArray, which makes it write the
                // final padded block; reading the array earlier would lose it.
                using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] plain = Encoding.UTF8.GetBytes(plainText);
                    crypto.Write(plain, 0, plain.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        // cipherText is a string, or the JSON value read from developer.json
        public static string DecryptPassword(object cipherText, string phrase)
        {
            // Input shorter than the salt and IV together, 32 bytes, makes the array copies below
            // throw.
            byte[] data = Convert.FromBase64String(cipherText.ToString());
            byte[] salt = new byte[SaltSize];
            Array.Copy(data, salt, SaltSize);
            using (Aes aes = CreateAes(phrase, salt))
            {
                // AES has a 128-bit block, so the IV is the 16 bytes after the salt and the cipher
                // text starts at offset 32.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, SaltSize, iv, 0, iv.Length);
                aes.IV = iv;
                int offset = SaltSize + iv.Length;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, offset, data.Length - offset));
                }
            }
        }

        private static Aes CreateAes(string phrase, byte[] salt)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(phrase, salt, 10000))
            {
                // A 32-byte key selects AES-256.
                aes.Key = key.GetBytes(32);
            }
            return aes;
        }
    }
}
