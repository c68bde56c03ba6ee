/*
 * Hashes a string with MD5 after prefixing a fixed salt and returns the digest as lowercase hex.
 * Null or empty input returns null without hashing.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Com.Talvivia.Util
{
    public class Md5Utils
    {
        private const String SaltString = "SALT_PLACEHOLDER";

        public static string CreateMd5HashFromString(string stringToHash)
        {
            if (String.IsNullOrEmpty(stringToHash))
                return null;

            stringToHash = SaltString + stringToHash;
            //creates hashed password
            MD5 md5Hasher = MD5.Create();
            // Encoding.ASCII turns any non-ASCII character into '?', so such inputs can hash
            // alike.
            byte[] stringBytes = System.Text.Encoding.ASCII.GetBytes(stringToHash);
            byte[] data = md5Hasher.ComputeHash(stringBytes);
            StringBuilder sBuilder = new StringBuilder();

            for (int i = 0; i < data.Length; i++)
            {
                int val = 0xff & data[i];
                // "X" writes no leading zero, so 0x0A becomes "a" and 0xFF "ff". The result holds
                // 16 to 32 characters.
                sBuilder.Append(val.ToString("X"));
            }

            return sBuilder.ToString().ToLower();
        }
    }
}
