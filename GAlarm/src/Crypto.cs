/*
 * Encrypts and decrypts short ASCII strings with Triple DES and Base64, deriving the key from a
 * seed string through MD5SUM. Both directions build the same 24-byte key, ECB mode and zero
 * padding, so a string produced by encrypt3des reads back through decrypt3des with the same seed.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace GAlarm
{
  public class Crypto
  {
    public static string encrypt3des(string input, string key_seed)
    {
      // The MD5 hex digest is 32 lowercase characters; the first 24, as ASCII bytes, give the
      // 24-byte key that TripleDES takes.
      string key = (MD5SUM(System.Text.Encoding.ASCII.GetBytes(key_seed))).Substring(0, 24);
      // Leading and trailing whitespace is dropped before encryption and does not come back on
      // decryption.
      input = input.Trim();
      System.Text.ASCIIEncoding ASCIIenc = new System.Text.ASCIIEncoding();
      TripleDES tdes = TripleDES.Create();
      tdes.Padding = PaddingMode.Zeros;
      tdes.Mode = CipherMode.ECB;
      tdes.Key = ASCIIenc.GetBytes(key);
      tdes.GenerateIV();
      System.IO.MemoryStream stream = new System.IO.MemoryStream();
      CryptoStream encStream = new CryptoStream(stream, tdes.CreateEncryptor(), CryptoStreamMode.Write);
      encStream.Write(ASCIIenc.GetBytes(input), 0, ASCIIenc.GetByteCount(input));
      encStream.FlushFinalBlock();
      byte[] encrypted = stream.ToArray();
      stream.Close();
      encStream.Close();
      return Convert.ToBase64String(encrypted, 0, encrypted.GetLength(0)).Trim();
    }

    public static string decrypt3des(string input, string key_seed)
    {
      // An empty string returns an empty result before any Base64 decoding.
      if (input.Length < 1)
        return "";
      string key = (MD5SUM(System.Text.Encoding.ASCII.GetBytes(key_seed))).Substring(0, 24);
      System.Text.ASCIIEncoding ASCIIenc = new System.Text.ASCIIEncoding();
      TripleDES tdes = TripleDES.Create();
      tdes.Padding = PaddingMode.Zeros;
      tdes.Mode = CipherMode.ECB;
      tdes.Key = ASCIIenc.GetBytes(key);
      byte[] encrypted = Convert.FromBase64String(input);
      System.IO.MemoryStream stream = new System.IO.MemoryStream(encrypted, 0, encrypted.Length);
      ICryptoTransform decryptor = tdes.CreateDecryptor();
      CryptoStream decStream = new CryptoStream(stream, decryptor, CryptoStreamMode.Read);
      System.IO.StreamReader sr = new System.IO.StreamReader(decStream);
      // Zero padding fills the last 8-byte block with NUL bytes; removing every NUL strips that
      // padding, along with any NUL the plaintext held.
      return sr.ReadToEnd().Replace("\0", "");
    }

    public static string MD5SUM(byte[] FileOrText)
    {
      return BitConverter.ToString(new MD5CryptoServiceProvider().ComputeHash(FileOrText)).Replace("-", "").ToLower();
    }
  }
}
