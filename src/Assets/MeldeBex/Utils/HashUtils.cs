using System.Security.Cryptography;
using System.Text;

namespace Assets.MeldeBex.Utils
{
    public static class HashUtils
    {
        /// <summary>
        /// MD5 of the text as lower-case hex, usable as a file name (e.g. the cache file of a URL).
        /// </summary>
        public static string HashString(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                StringBuilder builder = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    builder.Append(b.ToString("x2"));
                }
                return builder.ToString();
            }
        }
    }
}
