/*
 * Generates random passwords from caller-supplied character sets, checks passwords for
 * character-class coverage and length, and saves and loads one password through ClassBlowfish.
 * GetRandomNumber draws from a shared cryptographic generator and feeds both GeneratePassword and
 * ShuffleString. The class-aware GeneratePassword takes one character from each enabled class,
 * fills the rest from the combined pool, shuffles the result and verifies it with
 * IsGeneratedPasswordCorrect. That check relies on the character-set CheckPassword. The list
 * builders call a generator repeatedly and reject duplicates. Saving and loading both convert text
 * with the base class charset, so the charset must match for a saved password to read back
 * correctly.
 */
namespace Timer
{
    public class ClassPasswordGenerator : ClassTable
    {
        public const int PASSGEN_PASSWORD_MINLENGTH = 8;
        /// <summary>
        /// This caps how many consecutive duplicate redraws a list builder makes for one slot
        /// before it stops and returns what it has.
        /// </summary>
        public const int PASSGEN_MAXGENERATIONTRIES = 10000;

        /// <summary>
        /// These are the default character classes used by the one-argument CheckPassword; the
        /// generators take their sets as arguments instead.
        /// </summary>
        public static string PASSGEN_PASSWORD_CHECK_UPPERCASE = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        public static string PASSGEN_PASSWORD_CHECK_LOWERCASE = "abcdefghijklmnopqrstuvwxyz";
        public static string PASSGEN_PASSWORD_CHECK_NUMBERS = "0123456789";
        public static string PASSGEN_PASSWORD_CHECK_SPECIAL = " !\"#$%&\'()*+,-./:;<>?@[\\]^_´{|}~";

        public static string PASSGEN_FILEPASSWORD = "CHANGE_ME_FILE_PASSWORD";
        public static string PASSGEN_FILEEXTENSION_KEY = ".apwk";

        /// <summary>
        /// One static generator is shared by every instance and backs all random draws in this
        /// class.
        /// </summary>
        private static readonly System.Security.Cryptography.RNGCryptoServiceProvider _oRandomGenerator = new System.Security.Cryptography.RNGCryptoServiceProvider();

        public ClassPasswordGenerator(string sCharset) : base(sCharset)
        {
        }

        /// <summary>
        /// Returns an integer in the range 0 to iMaxValue minus 1, with every value equally likely.
        /// </summary>
        private static int GetRandomNumber(int iMaxValue)
        {
            // A range of size one can only yield 0, and sizes of zero or less also yield 0, so
            // callers always get an index of at least 0.
            if (iMaxValue <= 1)
                return 0;
            byte[] cBuffer = new byte[4];
            uint uMaxValue = (uint)iMaxValue;
            // This is rejection sampling. uLimit is the largest multiple of uMaxValue that is at
            // most uint.MaxValue, so draws below it spread evenly over every remainder. For
            // example, with iMaxValue 10, uint.MaxValue % 10 is 5, so uLimit is 4294967290 and the
            // five values from there upward are redrawn.
            uint uLimit = uint.MaxValue - (uint.MaxValue % uMaxValue);
            uint uValue = 0;
            do
            {
                _oRandomGenerator.GetBytes(cBuffer);
                uValue = System.BitConverter.ToUInt32(cBuffer, 0);
            }
            while (uValue >= uLimit);
            return (int)(uValue % uMaxValue);
        }

        /// <summary>
        /// Returns the stored password, or "" when the file does not exist or decoding throws. An
        /// empty result therefore does not show which of these happened.
        /// </summary>
        public string LoadPasswordFile(string sFileName)
        {
            string sReturn = "";
            byte[] cFileData = new byte[0];
            System.Text.Encoding oCoding = System.Text.Encoding.GetEncoding(GetCharset());
            if (!System.IO.File.Exists(sFileName))
                return "";
            try
            {
                ClassBlowfish oBlowfish = new ClassBlowfish();
                oBlowfish.SetEncodingCharSet(GetCharset());

                // DecodeFileToStream fills cFileData through the ref parameter.
                oBlowfish.DecodeFileToStream(sFileName, ref cFileData, ClassPasswordGenerator.PASSGEN_FILEPASSWORD);
                sReturn = oCoding.GetString(cFileData);
                // This removes the terminator that SavePasswordFile appends. TrimEnd strips every
                // trailing NUL, not only one.
                sReturn = sReturn.TrimEnd('\0');
            }
            catch (System.Exception)
            {
                return "";
            }

            return sReturn;
        }

        /// <summary>
        /// Returns false for a null or empty password or on any exception; otherwise it returns
        /// whatever EncodeStreamToFile reports.
        /// </summary>
        public bool SavePasswordFile(string sFileName, string sPassword)
        {
            System.Text.Encoding oCoding = System.Text.Encoding.GetEncoding(GetCharset());
            byte[] stringBytes = null;
            bool bReturn = false;
            if (sPassword == null || sPassword.Length <= 0)
                return false;
            try
            {
                ClassBlowfish oBlowfish = new ClassBlowfish();
                oBlowfish.SetEncodingCharSet(GetCharset());
                // The NUL marks the end of the text, so LoadPasswordFile can strip trailing NUL
                // bytes after decoding.
                sPassword = sPassword + '\0';
                stringBytes = oCoding.GetBytes(sPassword);
                bReturn = oBlowfish.EncodeStreamToFile(stringBytes, sFileName, ClassPasswordGenerator.PASSGEN_FILEPASSWORD);
            }
            catch (System.Exception)
            {
                return false;
            }
            return bReturn;
        }

        /// <summary>
        /// Each of the iLength characters is drawn independently with replacement, so characters
        /// can repeat. An iLength of zero or less yields "".
        /// </summary>
        public string GeneratePassword(string sAllowedCharacters, int iLength)
        {
            string sReturn = "";
            int iRandomNumber = 0;

            if (sAllowedCharacters == "")
                return "";
            for (int i = 0; i < iLength; i++)
            {
                iRandomNumber = GetRandomNumber(sAllowedCharacters.Length);
                sReturn = sReturn + (sAllowedCharacters[iRandomNumber].ToString());
            }
            return sReturn;
        }

        /// <summary>
        /// Builds iAmount distinct passwords. An amount of zero or less becomes 1, and a length of
        /// zero or less becomes 8.
        /// </summary>
        public System.Collections.Generic.List<string> GeneratePasswordList(string sAllowedCharacters, int iLength, int iAmount)
        {
            System.Collections.Generic.List<string> oList = new System.Collections.Generic.List<string>();
            string sPassword = "";
            int iTries = 0;

            if (iAmount <= 0)
                iAmount = 1;
            if (iLength <= 0)
                iLength = ClassPasswordGenerator.PASSGEN_PASSWORD_MINLENGTH;

            while (oList.Count < iAmount)
            {
                sPassword = GeneratePassword(sAllowedCharacters, iLength);
                iTries = 0;
                // Redraws while the password is already in the list. After more than 10000 redraws
                // for one slot, the shorter list is returned. For example, allowed characters "ab"
                // with length 1 can only give "a" and "b", so asking for 3 passwords returns 2.
                while (oList.Contains(sPassword))
                {
                    sPassword = GeneratePassword(sAllowedCharacters, iLength);
                    iTries++;
                    if (iTries > ClassPasswordGenerator.PASSGEN_MAXGENERATIONTRIES)
                        return oList;
                }
                oList.Add(sPassword);
            }
            return oList;
        }

        /// <summary>
        /// Guarantees at least one character from each enabled class. Returns "" when no class is
        /// enabled, when the enabled classes outnumber iLength, or when the final check fails.
        /// </summary>
        public string GeneratePassword(string sUpperCase, bool bUseUpperCase, string sLowerCase, bool bUseLowerCase, string sNumber, bool bUseNumber, string sSpecial, bool bUseSpecial, int iLength)
        {
            string sCharacterPool = "";
            string sReturn = "";
            string sStartCharacters = "";

            if (iLength <= 0)
                iLength = ClassPasswordGenerator.PASSGEN_PASSWORD_MINLENGTH;

            if (bUseUpperCase)
            {
                sCharacterPool = sCharacterPool + sUpperCase;
                // This guaranteed character comes from its own class alone, so the class is
                // represented whatever the pool draws add.
                sStartCharacters = sStartCharacters + GeneratePassword(sUpperCase, 1);
            }
            if (bUseLowerCase)
            {
                sCharacterPool = sCharacterPool + sLowerCase;
                sStartCharacters = sStartCharacters + GeneratePassword(sLowerCase, 1);
            }
            if (bUseNumber)
            {
                sCharacterPool = sCharacterPool + sNumber;
                sStartCharacters = sStartCharacters + GeneratePassword(sNumber, 1);
            }
            if (bUseSpecial)
            {
                sCharacterPool = sCharacterPool + sSpecial;
                sStartCharacters = sStartCharacters + GeneratePassword(sSpecial, 1);
            }
            // For example, all four classes with iLength 3 need 4 guaranteed characters, so the
            // method returns "".
            if (sStartCharacters.Length > iLength)
                return "";
            if (sCharacterPool == "")
                return "";
            // For example, with uppercase and numbers enabled and iLength 8, there are 2
            // guaranteed characters plus 6 drawn from the combined pool.
            sReturn = GeneratePassword(sCharacterPool, iLength - sStartCharacters.Length);
            // Shuffling moves the guaranteed characters out of their fixed class order at the
            // front.
            sReturn = ShuffleString(sStartCharacters + sReturn);
            if (!IsGeneratedPasswordCorrect(sReturn, sUpperCase, bUseUpperCase, sLowerCase, bUseLowerCase, sNumber, bUseNumber, sSpecial, bUseSpecial, iLength))
                return "";
            return sReturn;
        }

        /// <summary>
        /// This follows the same duplicate and retry rules as the other list builder. If these
        /// settings make the generator return "", the first "" is added and every redraw duplicates
        /// it. A request for more than one password then ends with a single empty entry after the
        /// retry limit.
        /// </summary>
        public System.Collections.Generic.List<string> GeneratePasswordList(string sUpperCase, bool bUseUpperCase, string sLowerCase, bool bUseLowerCase, string sNumber, bool bUseNumber, string sSpecial, bool bUseSpecial, int iLength, int iAmount)
        {
            System.Collections.Generic.List<string> oList = new System.Collections.Generic.List<string>();
            string sPassword = "";
            int iTries = 0;

            if (iAmount <= 0)
                iAmount = 1;
            if (iLength <= 0)
                iLength = ClassPasswordGenerator.PASSGEN_PASSWORD_MINLENGTH;

            while (oList.Count < iAmount)
            {
                sPassword = GeneratePassword(sUpperCase, bUseUpperCase, sLowerCase, bUseLowerCase, sNumber, bUseNumber, sSpecial, bUseSpecial, iLength);
                iTries = 0;
                while (oList.Contains(sPassword))
                {
                    sPassword = GeneratePassword(sUpperCase, bUseUpperCase, sLowerCase, bUseLowerCase, sNumber, bUseNumber, sSpecial, bUseSpecial, iLength);
                    iTries++;
                    if (iTries > ClassPasswordGenerator.PASSGEN_MAXGENERATIONTRIES)
                        return oList;
                }
                oList.Add(sPassword);
            }
            return oList;
        }

        /// <summary>
        /// The length must equal iLength exactly. An enabled class whose set is empty is skipped
        /// rather than counted as a failure.
        /// </summary>
        public bool IsGeneratedPasswordCorrect(string sPassword, string sUpperCase, bool bUseUpperCase, string sLowerCase, bool bUseLowerCase, string sNumber, bool bUseNumber, string sSpecial, bool bUseSpecial, int iLength)
        {

            if (sPassword == null || sPassword == "" || sPassword.Length != iLength)
                return false;
            if (bUseUpperCase && sUpperCase != "")
            {
                if (!CheckPassword(sPassword, sUpperCase))
                    return false;
            }
            if (bUseLowerCase && sLowerCase != "")
            {
                if (!CheckPassword(sPassword, sLowerCase))
                    return false;
            }
            if (bUseNumber && sNumber != "")
            {
                if (!CheckPassword(sPassword, sNumber))
                    return false;
            }
            if (bUseSpecial && sSpecial != "")
            {
                if (!CheckPassword(sPassword, sSpecial))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true as soon as the password contains any character of the set. An empty set
        /// always gives false.
        /// </summary>
        public bool CheckPassword(string sPassword, string sAllowedCharacters)
        {
            int i = 0;

            for (i = 0; i < sAllowedCharacters.Length; i++)
            {
                if (sPassword.IndexOf(sAllowedCharacters[i]) != -1)
                    return true;
            }
            return false;
        }

        public enum PasswordCheck
        {
            None,
            UppercaseMissing,
            LowercaseMissing,
            NumbersMissing,
            SpecialMissing,
            TooShort,
            Secure,
        }

        /// <summary>
        /// Checks against the default sets and the minimum length of 8, listing every missing item.
        /// Secure is added only when nothing is missing. For example, "abc12345" yields
        /// UppercaseMissing and SpecialMissing.
        /// </summary>
        public System.Collections.Generic.List<PasswordCheck> CheckPassword(string sPassword)
        {
            System.Collections.Generic.List<PasswordCheck> oCheckList = new System.Collections.Generic.List<PasswordCheck>();
            if (!CheckPassword(sPassword, ClassPasswordGenerator.PASSGEN_PASSWORD_CHECK_UPPERCASE))
                oCheckList.Add(PasswordCheck.UppercaseMissing);
            if (!CheckPassword(sPassword, ClassPasswordGenerator.PASSGEN_PASSWORD_CHECK_LOWERCASE))
                oCheckList.Add(PasswordCheck.LowercaseMissing);
            if (!CheckPassword(sPassword, ClassPasswordGenerator.PASSGEN_PASSWORD_CHECK_NUMBERS))
                oCheckList.Add(PasswordCheck.NumbersMissing);
            if (!CheckPassword(sPassword, ClassPasswordGenerator.PASSGEN_PASSWORD_CHECK_SPECIAL))
                oCheckList.Add(PasswordCheck.SpecialMissing);
            if (sPassword == null || sPassword == "" || sPassword.Length < ClassPasswordGenerator.PASSGEN_PASSWORD_MINLENGTH)
                oCheckList.Add(PasswordCheck.TooShort);

            if (oCheckList.Count == 0)
                oCheckList.Add(PasswordCheck.Secure);

            return oCheckList;
        }

        /// <summary>
        /// Works like the default check but uses the caller's sets and minimum length. An empty set
        /// always reports its class as missing, because the set check returns false for it.
        /// </summary>
        public System.Collections.Generic.List<PasswordCheck> CheckPassword(string sPassword, string sUpperCase, string sLowerCase, string sNumber, string sSpecial, int iMinLength)
        {
            System.Collections.Generic.List<PasswordCheck> oCheckList = new System.Collections.Generic.List<PasswordCheck>();
            if (!CheckPassword(sPassword, sUpperCase))
                oCheckList.Add(PasswordCheck.UppercaseMissing);
            if (!CheckPassword(sPassword, sLowerCase))
                oCheckList.Add(PasswordCheck.LowercaseMissing);
            if (!CheckPassword(sPassword, sNumber))
                oCheckList.Add(PasswordCheck.NumbersMissing);
            if (!CheckPassword(sPassword, sSpecial))
                oCheckList.Add(PasswordCheck.SpecialMissing);
            if (sPassword == null || sPassword == "" || sPassword.Length < iMinLength)
                oCheckList.Add(PasswordCheck.TooShort);
            if (oCheckList.Count == 0)
                oCheckList.Add(PasswordCheck.Secure);
            return oCheckList;
        }

        /// <summary>
        /// A Fisher–Yates shuffle: walking from the end, it swaps each position with a random index
        /// at or before it. For example, with "abc", index 2 swaps with a random index from 0 to 2,
        /// then index 1 swaps with 0 or 1.
        /// </summary>
        public string ShuffleString(string sValue)
        {
            string sShuffledString = "";
            if (sValue == "")
                return sShuffledString;
            char[] oStringLetters = sValue.ToCharArray();
            int iStringLength = oStringLetters.Length;
            while (iStringLength > 1)
            {
                iStringLength--;
                int iRandomNumber = GetRandomNumber(iStringLength + 1);
                char cCharHolder = oStringLetters[iRandomNumber];
                oStringLetters[iRandomNumber] = oStringLetters[iStringLength];
                oStringLetters[iStringLength] = cCharHolder;
            }
            return new string(oStringLetters);
        }
    }
}
