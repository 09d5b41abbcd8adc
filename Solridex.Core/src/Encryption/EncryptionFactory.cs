using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Solridex.Encryption
{
    /// <summary>
    /// AES-256 in CBC mode with PKCS7 padding. The key is derived from the caller's password and
    /// salt (PBKDF2, SHA-256); the IV is the caller's. Callers keep their own key material.
    /// </summary>
    public static class EncryptionFactory
    {
        /// <summary>
        /// Files named with this extension are stored encrypted (the job store writes ".enc" for
        /// encrypted and ".job" for plain jobs); every other name is plain.
        /// </summary>
        public const string EncryptedExtension = ".enc";

        private const int KEY_SIZE_BYTES = 32;
        private const int SALT_SIZE_BYTES = 16;
        private const int KEY_DERIVATION_ITERATIONS = 10000;

        public static bool IsEncrypted(string path)
        {
            return string.Equals(Path.GetExtension(path), EncryptedExtension, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The same text always gives the same salt. Only a path's file name counts, so a file
        /// still decrypts after it has been moved (the job store moves jobs into its archive).
        /// </summary>
        public static byte[] GetSalt(string value)
        {
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(Path.GetFileName(value) ?? string.Empty));
            byte[] salt = new byte[SALT_SIZE_BYTES];
            Array.Copy(hash, salt, SALT_SIZE_BYTES);
            return salt;
        }

        /// <summary>
        /// Encrypts the input from its current position to its end into the output.
        /// </summary>
        public static async Task EncryptAsync(Stream input, Stream output, byte[] salt, byte[] password, byte[] iv)
        {
            using (Aes aes = CreateAes(salt, password, iv))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            using (var cryptoStream = new CryptoStream(output, encryptor, CryptoStreamMode.Write, true))
            {
                await input.CopyToAsync(cryptoStream);
                await cryptoStream.FlushFinalBlockAsync();
            }
        }

        /// <summary>
        /// Throws CryptographicException when the input was not encrypted with this salt,
        /// password and IV (the padding does not check out).
        /// </summary>
        public static async Task DecryptAsync(Stream input, Stream output, byte[] salt, byte[] password, byte[] iv)
        {
            using (Aes aes = CreateAes(salt, password, iv))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            using (var cryptoStream = new CryptoStream(input, decryptor, CryptoStreamMode.Read, true))
            {
                await cryptoStream.CopyToAsync(output);
            }
        }

        /// <summary>
        /// Gives the Base64 text of the cipher of the UTF-8 bytes, so it can be stored in XML.
        /// </summary>
        public static string Encrypt(string value, byte[] salt, byte[] password, byte[] iv)
        {
            using (Aes aes = CreateAes(salt, password, iv))
            {
                return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(value), aes.IV));
            }
        }

        public static string Decrypt(string value, byte[] salt, byte[] password, byte[] iv)
        {
            using (Aes aes = CreateAes(salt, password, iv))
            {
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(value), aes.IV));
            }
        }

        private static Aes CreateAes(byte[] salt, byte[] password, byte[] iv)
        {
            Aes aes = Aes.Create();
            aes.Key = Rfc2898DeriveBytes.Pbkdf2(password, salt, KEY_DERIVATION_ITERATIONS, HashAlgorithmName.SHA256, KEY_SIZE_BYTES);
            aes.IV = iv;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }
    }
}
