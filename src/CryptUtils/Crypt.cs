/*
 * Encrypts and decrypts strings with TripleDES in ECB mode, keyed by the MD5 hash of the UTF-8
 * key, and passes ciphertext around as Base64. A value encrypted with one key decrypts only with
 * the same key string. An empty or null key returns null from both methods; Decrypt also returns
 * null for an empty value. A null value passed to Encrypt throws in GetBytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace CryptUtils
{
    public static class Crypt
    {
        public static string Encrypt(string value, string _key)
        {
            if (string.IsNullOrEmpty(_key)) return null;

            byte[] key = Encoding.UTF8.GetBytes(_key);
            byte[] value_ = Encoding.UTF8.GetBytes(value);

            var md5 = new MD5CryptoServiceProvider();
            var tripleDes = new TripleDESCryptoServiceProvider();

            // MD5 yields 16 bytes, which is a valid two-part TripleDES key length.
            tripleDes.Key = md5.ComputeHash(key);
            tripleDes.Mode = CipherMode.ECB;
            ICryptoTransform transform = tripleDes.CreateEncryptor();
            byte[] bytes = transform.TransformFinalBlock(value_, 0, value_.Length);

            tripleDes.Clear();

            return Convert.ToBase64String(bytes, 0, bytes.Length);
        }

        public static string Decrypt(string value, string _key)
        {
            if (string.IsNullOrEmpty(_key) || string.IsNullOrEmpty(value)) return null;

            byte[] key = Encoding.UTF8.GetBytes(_key);
            // Input that is not valid Base64 throws FormatException here.
            byte[] value_ = Convert.FromBase64String(value);

            var md5 = new MD5CryptoServiceProvider();
            var tripleDes = new TripleDESCryptoServiceProvider();

            tripleDes.Key = md5.ComputeHash(key);
            tripleDes.Mode = CipherMode.ECB;
            ICryptoTransform transform = tripleDes.CreateDecryptor();
            byte[] bytes = transform.TransformFinalBlock(value_, 0, value_.Length);

            tripleDes.Clear();

            return Encoding.UTF8.GetString(bytes);
        }
    }
}
