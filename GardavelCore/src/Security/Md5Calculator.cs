/*
 * Hashes the UTF-8 bytes of the input with MD5 and returns 32 lowercase hex characters;
 * BitConverter gives dash-separated uppercase pairs, which are joined and lowercased.
 */
using System.Security.Cryptography;
using System.Text;

namespace Gardavel.Core.Security
{
    public class Md5Calculator
    { 
        public static string Generate(string input)
        { 
            using (MD5 md5 = MD5.Create())
            {
                byte[] hashBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                return System.BitConverter.ToString(hashBytes)
                    .Replace("-", "")
                    .ToLowerInvariant();
            }
        }
    }
}
