/*
 * Static helpers. A rejection-sampling generator over a cryptographic random source produces the
 * letters and digits for generated wifi user names and passwords. Other helpers escape quotes for
 * SQL literals, capitalize words, compute day-boundary times and wrap RSA encryption and
 * decryption. The last group maps page enums to web addresses under one base address.
 */
using System;
using System.Windows.Forms;
using System.Text;

using System.Security.Cryptography;


namespace evmeRo {
    public class Tools {

        public Tools() {
        }

        #region global variables

        /// <summary>
        /// Public and not readonly, so any caller can reassign this shared value.
        /// </summary>
        public static DateTime NULLDATE = new DateTime(1900, 1, 1,12,0,0,0);

        public static Random random = new Random();

        private static readonly RNGCryptoServiceProvider secureRandom = new RNGCryptoServiceProvider();

        #endregion

        #region private methods
        /// <summary>
        /// Returns a uniform value in [min, max), with max exclusive, or min when the range is
        /// empty. Draws at or above limit are retried so the modulo is unbiased. For range 26,
        /// uint.MaxValue % 26 is 21, so limit is 4294967274 and the top 22 values are redrawn.
        /// </summary>
        private static int SecureNext(int min, int max) {
            if (max <= min) {
                return min;
            }
            uint range = (uint)(max - min);
            uint limit = uint.MaxValue - uint.MaxValue % range;
            byte[] buffer = new byte[4];
            uint value;
            do {
                secureRandom.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);
            return (int)(min + value % range);
        }

        private static int RandomNumber(int min, int max) {

            // Because max is exclusive, RandomNumber(10, 99) yields 10 to 98, always two digits.
            return SecureNext(min, max);

        }

        private static string RandomString(int size, bool lowerCase) {
            StringBuilder builder = new StringBuilder();
            char ch;
            for (int i = 0; i < size; i++) {
                // 65 is 'A', so offsets 0 to 25 give uppercase A to Z; lowerCase then lowers the
                // whole string.
                ch = Convert.ToChar(65 + SecureNext(0, 26));
                builder.Append(ch);
            }
            if (lowerCase)
                return builder.ToString().ToLower();
            return builder.ToString();


        }

        #endregion
        #region public methods

        /// <summary>
        /// Shape is two lowercase letters, dash, two-digit number, dash, two uppercase letters, for
        /// example "ab-42-CD".
        /// </summary>
        public static String GetWifiPassword() {
            StringBuilder builder = new StringBuilder();
            builder.Append(RandomString(2, true));
            builder.Append("-");
            builder.Append(RandomNumber(10, 99));
            builder.Append("-");
            builder.Append(RandomString(2, false));


            return builder.ToString();

        }

        /// <summary>
        /// Shape is the "png_" prefix, one lowercase letter, a two-digit number and one uppercase
        /// letter, for example "png_k57Q".
        /// </summary>
        public static String GetWifiUser() {

            StringBuilder builder = new StringBuilder();
            builder.Append("png_");
            builder.Append(RandomString(1, true));
            builder.Append(RandomNumber(10, 99));
            builder.Append(RandomString(1, false));

            return builder.ToString();
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a single-quoted SQL literal; null
        /// input throws inside the try and comes back as "".
        /// </summary>
        public static string SQLEncode(string pText) {
            try {
                return pText.Replace("'", "''");
            }
            catch (Exception) {
                return "";
            }
        }

        /// <summary>
        /// Splits on spaces, then hyphens, then apostrophes, and uppercases the first letter of
        /// each piece while lowering the rest. For example, "mary-jane o'neil" becomes "Mary-Jane
        /// O'Neil". Empty pieces are dropped, so repeated spaces collapse to one. A null input
        /// makes the catch return it unchanged.
        /// </summary>
        public static string CapitalizeEachWord(string pText) {
            try {
                string lTarget = "";
                if (pText.Length > 0) {
                    string lWord;
                    string lResult = "";

                    string[] lWordList = pText.Split(' ');
                    foreach (string tWord in lWordList) {
                        if (tWord != "") {
                            string[] lDashList = tWord.Split('-');
                            string lDashWord = "";
                            foreach (string tDashWord in lDashList) {
                                if (tDashWord != "") {

                                    string[] lSubDashList = tDashWord.Split('\'');
                                    string lSubDashWord = "";

                                    foreach (string tSubDashWord in lSubDashList) {
                                        if (tSubDashWord != "") {
                                            lWord = tSubDashWord.Substring(0, 1).ToUpper().Trim() + tSubDashWord.Substring(1, tSubDashWord.Length - 1).ToLower().Trim();

                                            if (lSubDashWord.Length == 0) {
                                                lSubDashWord = lWord;
                                            } else {
                                                lSubDashWord = lSubDashWord + "'" + lWord;
                                            }
                                        }
                                    }
                                    // If a hyphen piece held only apostrophes, lSubDashWord is
                                    // empty here and Substring throws, so the catch returns the
                                    // whole input unchanged.
                                    lWord = lSubDashWord.Substring(0, 1).ToUpper().Trim() + lSubDashWord.Substring(1, lSubDashWord.Length - 1).Trim();

                                    if (lDashWord.Length == 0) {
                                        lDashWord = lWord;
                                    } else {
                                        lDashWord = lDashWord + "-" + lWord;
                                    }


                                }
                            }

                            // A space-separated word made only of hyphens leaves lDashWord empty
                            // and likewise sends the original input back through the catch.
                            lWord = lDashWord.Substring(0, 1).ToUpper().Trim() + lDashWord.Substring(1, lDashWord.Length - 1).Trim();
                            if (lResult.Length == 0) {
                                lResult += lWord;
                            } else {
                                lResult = lResult + " " + lWord;
                            }
                        }
                    }
                    lTarget = lResult;
                }
                return lTarget;
            } catch (Exception) {
                return pText;
            }
        }


        /// <summary>
        /// create a dateTime by fetching only the date portion from the input parameter, replace time with 00:00:00
        /// </summary>
        /// <param name="pDate"></param>
        /// <returns></returns>
        public static DateTime findDayStart(DateTime pDate) {
            // Example 14:37:25.5: removing 14 hours, then 37 minutes, leaves 00:00:25.5. Since the
            // time is now under a minute, Ticks % TicksPerMinute is exactly the seconds part, and
            // subtracting it gives midnight with Kind kept.
            DateTime lDate = pDate;

            lDate = lDate.AddHours(-lDate.Hour);
            lDate = lDate.AddMinutes(-lDate.Minute);
            lDate = lDate.AddTicks(-(lDate.Ticks % TimeSpan.TicksPerMinute));
            return lDate;
        }


        /// <summary>
        /// create a dateTime by fetching only the date portion from the input parameter, replace time with 23:59:00
        /// </summary>
        /// <param name="pDate"></param>
        /// <returns></returns>
        public static DateTime findDayEnd(DateTime pDate) {
            // The result is 23:59:00, not 23:59:59, so times within the last minute of the day
            // fall after it.
            DateTime lDate = findDayStart(pDate);
            lDate = lDate.AddHours(23);
            lDate = lDate.AddMinutes(59);
            return lDate;
        }

        /// <summary>
        /// A new provider is built for each call and given the supplied key; only public key parts
        /// are needed. CryptographicException is rethrown unchanged, and the padding flag must
        /// match the one used to decrypt.
        /// </summary>
        public static byte[] RSAEncrypt(byte[] DataToEncrypt, RSAParameters RSAKeyInfo,
         bool DoOAEPPadding) {
            try {
                //Create a new instance of RSACryptoServiceProvider.
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();

                //Import the RSA Key information. This only needs
                //toinclude the public key information.
                RSA.ImportParameters(RSAKeyInfo);

                //Encrypt the passed byte array and specify OAEP padding.  
                return RSA.Encrypt(DataToEncrypt, DoOAEPPadding);
            }
            catch (CryptographicException) {
                throw;
            }

        }
        /// <summary>
        /// RSAKeyInfo must include the private key parts. DoOAEPPadding must match the value used
        /// at encryption, or Decrypt throws CryptographicException, which is rethrown as is.
        /// </summary>
        public static byte[] RSADecrypt(byte[] DataToDecrypt, RSAParameters RSAKeyInfo,
         bool DoOAEPPadding) {
            try {
                //Create a new instance of RSACryptoServiceProvider.
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();

                //Import the RSA Key information. This needs
                //to include the private key information.
                RSA.ImportParameters(RSAKeyInfo);

                //Decrypt the passed byte array and specify OAEP padding.  
                return RSA.Decrypt(DataToDecrypt, DoOAEPPadding);
            }
            catch (CryptographicException) {
                throw;
            }

        }
        #endregion
        /// <summary>
        /// The lowercase and CONTACT names share values with the first members, so for example help
        /// equals FAQ and takes the same switch branch in GetWebLink.
        /// </summary>
        public enum PAGETYPE { BUY, FAQ, DO_REGISTRATION, PRODUCT_INFO, PURCHASE_SMS,
            buy = BUY, help = FAQ, latest_information = DO_REGISTRATION, CONTACT = PURCHASE_SMS };
        public enum PAGELICENSTYPE { COMMERCIAL_SMALL, COMMERCIAL_LARGE, buy = COMMERCIAL_SMALL, buy_desc = COMMERCIAL_LARGE };

        /// <summary>
        /// Example: COMMERCIAL_SMALL with isRegistered false appends "banner-unregistered-small"; a
        /// value outside the two cases leaves the suffix empty and returns the base address alone.
        /// </summary>
        public static string GetWebLicensLink(PAGELICENSTYPE linkType, bool isRegistered) {

            String lTarget = "http://www.guest-portal.example/";
            string lTypeLink = "";

            switch (linkType) {
                case PAGELICENSTYPE.COMMERCIAL_SMALL:
                    lTypeLink = (!isRegistered ? "banner-unregistered-small" : "banner-free-small");
                    break;
                case PAGELICENSTYPE.COMMERCIAL_LARGE:
                    lTypeLink = (!isRegistered ? "banner-unregistered-large" : "banner-free-large");
                    break;
            }
            return lTarget + lTypeLink;

        }

        /// <summary>
        /// PRODUCT_INFO, and any value outside the cases, returns the base address itself; aliases
        /// resolve through shared values, so CONTACT gives "buy/sms".
        /// </summary>
        public static string GetWebLink(PAGETYPE linkType) {

            String lTarget = "http://www.guest-portal.example/";
            string lTypeLink = "";

            switch (linkType) {
                case PAGETYPE.BUY:
                    lTypeLink = "buy";
                    break;
                case PAGETYPE.FAQ:
                    lTypeLink = "faq";
                    break;
                case PAGETYPE.PRODUCT_INFO:
                    lTypeLink = "";
                    break;
                case PAGETYPE.DO_REGISTRATION:
                    lTypeLink = "register-trial-version";
                    break;
                case PAGETYPE.PURCHASE_SMS:
                    lTypeLink = "buy/sms";
                    break;
            }
            return lTarget + lTypeLink;

        }
    }


}
