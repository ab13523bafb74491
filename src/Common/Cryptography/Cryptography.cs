/*
 * Encrypts strings to Base64 text with TripleDES and decrypts them back, through one lazily
 * created shared instance. Each call builds a fresh cipher from the same fixed key string, whose
 * UTF-16 bytes are hashed with MD5 into a 16-byte TripleDES key. A string encrypted here decrypts
 * only with that same key. Null or empty input returns an empty string in both directions.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace AudioCuesheetEditor.Common.Cryptography
{
    public class Cryptography
    {
        private static readonly string CONST_STR_KEY = "ENCRYPTION_KEY_PLACEHOLDER";
        private static Cryptography instance = null;

        private Cryptography()
        {

        }

        public static Cryptography getInstance()
        {
            // The first call creates the instance, and later calls return that same object.
            if (instance == null)
                instance = new Cryptography();

            return instance;
        }
            
        public string EncryptMessage(string text)
        {
            if (String.IsNullOrEmpty(text))
                return "";

            TripleDES des = CreateDes(CONST_STR_KEY);
            ICryptoTransform ct = des.CreateEncryptor();

            // Encoding.Unicode is UTF-16, so DecryptMessage must decode with the same encoding to
            // get the original text back.
            byte[] input = Encoding.Unicode.GetBytes(text);

            return Convert.ToBase64String(ct.TransformFinalBlock(input, 0, input.Length));
        }

        public string DecryptMessage(string text)
        {
            if (String.IsNullOrEmpty(text))
                return "";

            // Input that is not valid Base64 throws a FormatException here, before any decryption.
            byte[] input = Convert.FromBase64String(text);

            TripleDES des = CreateDes(CONST_STR_KEY);
            ICryptoTransform ct = des.CreateDecryptor();

            byte[] output = ct.TransformFinalBlock(input, 0, input.Length);

            return Encoding.Unicode.GetString(output);
        }

        private TripleDES CreateDes(string key)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            TripleDES des = new TripleDESCryptoServiceProvider();
            des.Key = md5.ComputeHash(Encoding.Unicode.GetBytes(key));
            // TripleDES uses a 64-bit block, so the IV is 64 / 8 = 8 bytes.
            des.IV = new byte[des.BlockSize / 8];
            return des;
        }
    }
}
