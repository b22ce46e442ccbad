/*
 * Computes a file's digest with the chosen algorithm and returns it as lowercase hex text. Every
 * failure comes back as "" and not as an exception.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Timer
{
    /* CLASS_HASH
     * Checksums of files, shown in the properties dialog.
     */

    public class ClassHash
    {
        public enum HASH_TYPE
        {
            HTP_MD5,
            HTP_SHA1,
            HTP_SHA2_256,
            HTP_SHA2_384,
            HTP_SHA2_512
        }

        // The file's digest as hex text, "" for an empty or missing file
        public string GetHashStringFromFile(string sFileName, HASH_TYPE eType)
        {
            try
            {
                // For a missing file, FileInfo.Length throws FileNotFoundException, which the
                // catch below turns into "".
                if (String.IsNullOrEmpty(sFileName) || new FileInfo(sFileName).Length == 0)
                {
                    return "";
                }
                // The using statements dispose of both the algorithm and the stream, even when
                // ComputeHash throws.
                using (HashAlgorithm tHash = CreateAlgorithm(eType))
                using (FileStream tStream = File.OpenRead(sFileName))
                {
                    byte[] baHash = tHash.ComputeHash(tStream);
                    StringBuilder sbHex = new StringBuilder(baHash.Length * 2);
                    foreach (byte b in baHash)
                    {
                        // Two characters per byte, so SHA-256 gives 64 characters and MD5 gives
                        // 32.
                        sbHex.Append(b.ToString("x2"));
                    }
                    return sbHex.ToString();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static HashAlgorithm CreateAlgorithm(HASH_TYPE eType)
        {
            switch (eType)
            {
                case HASH_TYPE.HTP_SHA1: return SHA1.Create();
                case HASH_TYPE.HTP_SHA2_256: return SHA256.Create();
                case HASH_TYPE.HTP_SHA2_384: return SHA384.Create();
                case HASH_TYPE.HTP_SHA2_512: return SHA512.Create();
                // The default case covers HTP_MD5 and any value outside the enum.
                default: return MD5.Create();
            }
        }
    }
}
