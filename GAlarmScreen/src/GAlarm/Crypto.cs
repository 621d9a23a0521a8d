/*
 * Encrypts and decrypts ASCII strings with TripleDES in ECB mode with zero padding, passing
 * ciphertext around as Base64. Both methods derive the same 24-byte key from a seed string through
 * MD5SUM, so a value only decrypts with the seed it was encrypted with.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace GAlarm {
    public class Crypto {
        public static string encrypt3des(string input, string key_seed) {
            // The MD5 hex string has 32 characters; its first 24, as ASCII bytes, give the 24-byte
            // key TripleDES accepts.
            string key = MD5SUM(Encoding.ASCII.GetBytes(key_seed)).Substring(0, 24);
            // Leading and trailing whitespace is dropped here, so it does not survive a round
            // trip.
            input = input.Trim();
            ASCIIEncoding ascii_encoding = new ASCIIEncoding();
            TripleDES cipher = TripleDES.Create();
            cipher.Padding = PaddingMode.Zeros;
            cipher.Mode = CipherMode.ECB;
            cipher.Key = ascii_encoding.GetBytes(key);
            cipher.GenerateIV();
            MemoryStream memory_stream = new MemoryStream();
            CryptoStream encrypt_stream = new CryptoStream(memory_stream, cipher.CreateEncryptor(), CryptoStreamMode.Write);
            encrypt_stream.Write(ascii_encoding.GetBytes(input), 0, ascii_encoding.GetByteCount(input));
            // Zero padding fills the last block to a multiple of 8 bytes; a 5-byte input becomes 8
            // bytes, or 12 Base64 characters.
            encrypt_stream.FlushFinalBlock();
            byte[] output = memory_stream.ToArray();
            memory_stream.Close();
            encrypt_stream.Close();
            return Convert.ToBase64String(output, 0, output.GetLength(0)).Trim();
        }

        public static string decrypt3des(string input, string key_seed) {
            // Empty input returns an empty string before any Base64 decoding.
            if (input.Length < 1) { return ""; }
            string key = MD5SUM(Encoding.ASCII.GetBytes(key_seed)).Substring(0, 24);
            ASCIIEncoding ascii_encoding = new ASCIIEncoding();
            TripleDES cipher = TripleDES.Create();
            cipher.Padding = PaddingMode.Zeros;
            cipher.Mode = CipherMode.ECB;
            cipher.Key = ascii_encoding.GetBytes(key);
            byte[] encrypted = Convert.FromBase64String(input);
            MemoryStream memory_stream = new MemoryStream(encrypted, 0, encrypted.Length);
            ICryptoTransform decryptor = cipher.CreateDecryptor();
            CryptoStream decrypt_stream = new CryptoStream(memory_stream, decryptor, CryptoStreamMode.Read);
            StreamReader stream_reader = new StreamReader(decrypt_stream);
            // Strips the zero padding, and with it any NUL characters that were in the original
            // text.
            return stream_reader.ReadToEnd().Replace("\0", "");
        }

        private static string MD5SUM(byte[] FileOrText) {
            MD5CryptoServiceProvider oMD5 = new MD5CryptoServiceProvider();
            // BitConverter yields pairs like "AB-CD"; removing dashes and lowering case gives 32
            // lowercase hex digits.
            return BitConverter.ToString(oMD5.ComputeHash(FileOrText)).Replace("-", "").ToLower();
        }
    }
}
