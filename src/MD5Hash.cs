/*
 * Returns the MD5 digest of a string as 32 uppercase hex characters, two per byte.
 */
using System.Security.Cryptography;
using System.Text;

namespace ExcelToTally
{
    public class MD5Hash
    {
        public static string GenerateHash(string input)
        {
            // Encoding.Default depends on the runtime and system code page, so the same text can
            // hash differently on machines that encode it differently.
            byte[] data = MD5.Create().ComputeHash(Encoding.Default.GetBytes(input));
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < data.Length; ++i)
                sb.Append(data[i].ToString("X2"));

            return sb.ToString();
        }
    }
}
