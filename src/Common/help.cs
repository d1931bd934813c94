using System;
using System.Security.Cryptography;
using System.Text;

namespace GalroTo.Common
{
    /// <summary>
    /// Symmetric encryption of short texts (the server address, the employees' passwords) as Base64
    /// text, with the key kept in this class.
    /// </summary>
    public class help
    {
        #region Fields

        private const string key = "GalroTo-TimeClock-Mobile";

        #endregion

        #region methods

        /// <summary>
        /// AES in ECB mode, so the same text always gives the same Base64 text; the key is hashed to
        /// 256 bits with SHA-256 when useHashing is set.
        /// </summary>
        private static Aes CreateCipher(bool useHashing)
        {
            var cipher = Aes.Create();
            cipher.Key = useHashing ? SHA256.HashData(Encoding.UTF8.GetBytes(key)) : Encoding.UTF8.GetBytes(key);
            return cipher;
        }

        public static string Encrypt(string text, bool useHashing)
        {
            using (var cipher = CreateCipher(useHashing))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(cipher.EncryptEcb(data, PaddingMode.PKCS7));
            }
        }

        /// <summary>
        /// Nothing stored decrypts to nothing.
        /// </summary>
        public static string Decrypt(string text, bool useHashing)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            using (var cipher = CreateCipher(useHashing))
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(cipher.DecryptEcb(data, PaddingMode.PKCS7));
            }
        }

        #endregion
    }
}
