using System;
using System.IO;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace Timer
{
    /* CLASS_BLOWFISH
     * Blowfish encryption (ECB, zero padded to 8-byte blocks, no header) of timer files,
     * password key files and stored passwords. The cipher itself is BouncyCastle's BlowfishEngine.
     */

    public class ClassBlowfish
    {
        private const int BLOWFISH_BLOCKSIZE = 8;
        private const int BLOWFISH_MINKEYSIZE = 4;
        private const int BLOWFISH_MAXKEYSIZE = 56;

        private string m_sCharset;

        public ClassBlowfish()
        {
            m_sCharset = "utf-8";
        }

        public void SetEncodingCharSet(string sCharset)
        {
            m_sCharset = sCharset;
        }

        public int GetOutputLength(int iLength)
        {
            return ((iLength + BLOWFISH_BLOCKSIZE - 1) / BLOWFISH_BLOCKSIZE) * BLOWFISH_BLOCKSIZE;
        }

        public bool EncodeStreamToFile(byte[] baData, string sFileName, string sKey)
        {
            try
            {
                File.WriteAllBytes(sFileName, Crypt(true, baData, sKey));
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        // A wrong key gives garbage, never an exception: the loaders try several keys in turn
        public bool DecodeFileToStream(string sFileName, ref byte[] baOutput, string sKey)
        {
            try
            {
                baOutput = Crypt(false, File.ReadAllBytes(sFileName), sKey);
            }
            catch (Exception)
            {
                baOutput = new byte[0];
                return false;
            }
            return true;
        }

        // Deterministic single-line text (hex) of the encrypted string
        public string EncodeString(string sKey, string sPlain)
        {
            byte[] baCrypted = Crypt(true, GetEncoding().GetBytes(sPlain), sKey);
            StringBuilder sbHex = new StringBuilder(baCrypted.Length * 2);
            foreach (byte b in baCrypted)
            {
                sbHex.Append(b.ToString("x2"));
            }
            return sbHex.ToString();
        }

        private Encoding GetEncoding()
        {
            if (String.IsNullOrEmpty(m_sCharset))
            {
                return Encoding.Default;
            }
            return Encoding.GetEncoding(m_sCharset);
        }

        private byte[] Crypt(bool bEncrypt, byte[] baInput, string sKey)
        {
            // The engine refuses keys under 4 bytes; the key schedule cycles the key, so a
            // repeated short key gives the same cipher. It refuses keys over 56 bytes too
            // (448 bits), so a longer key uses its first 56 bytes
            byte[] baKey = GetEncoding().GetBytes(sKey);
            if (baKey.Length == 0)
            {
                throw new ArgumentException("empty key");
            }
            int iKeyLength = baKey.Length;
            while (iKeyLength < BLOWFISH_MINKEYSIZE)
            {
                iKeyLength += baKey.Length;
            }
            byte[] baFullKey = new byte[Math.Min(iKeyLength, BLOWFISH_MAXKEYSIZE)];
            for (int i = 0; i < baFullKey.Length; i++)
            {
                baFullKey[i] = baKey[i % baKey.Length];
            }

            BlowfishEngine tEngine = new BlowfishEngine();
            tEngine.Init(bEncrypt, new KeyParameter(baFullKey));

            byte[] baOutput = new byte[GetOutputLength(baInput.Length)];
            Array.Copy(baInput, baOutput, baInput.Length);
            for (int i = 0; i < baOutput.Length; i += BLOWFISH_BLOCKSIZE)
            {
                tEngine.ProcessBlock(baOutput, i, baOutput, i);
            }
            return baOutput;
        }
    }
}
