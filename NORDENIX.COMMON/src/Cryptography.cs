using System;
using System.Security.Cryptography;
using System.Text;

namespace NORDENIX.COMMON
{
    /// <summary>
    /// Symmetric encryption of short texts (the user password, the connection string). The same
    /// input always gives the same output, so stored passwords can be compared in encrypted form.
    /// </summary>
    public class Cryptography
    {
        private static readonly byte[] _salt = Encoding.ASCII.GetBytes("NORDENIX.COMMON.Cryptography");

        private static SymmetricAlgorithm CreateAlgorithm()
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes("NORDENIX", _salt, 1000))
            {
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
            }
            return aes;
        }

        public string Encrypt(string plainText)
        {
            using (SymmetricAlgorithm algorithm = CreateAlgorithm())
            using (ICryptoTransform transform = algorithm.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(plainText ?? "");
                return Convert.ToBase64String(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public string Decrypt(string cipherText)
        {
            using (SymmetricAlgorithm algorithm = CreateAlgorithm())
            using (ICryptoTransform transform = algorithm.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
