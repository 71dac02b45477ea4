using System;
using System.Windows.Forms;
using System.Security.Cryptography;


namespace belroVel
{
	public class Tools {
		//helpful for some datefunctions
		public static DateTime NULLDATE = DateTime.MinValue;

		//constructor
		public Tools(){		}


		//SQL-String encoder
		public static string SQLEncode(string pText)
		{
			try{
				// Doubles each single quote, so it's becomes it''s; null input yields an empty
				// string through the catch.
				return  pText.Replace("'","''");
			}
			catch (Exception){
				return "";
			}
		}

		//CapitalizeEachWord
		public static string CapitalizeEachWord(string pText)
		{
			// Splits on spaces, then hyphens, then apostrophes, dropping empty pieces so runs of
			// spaces collapse to one; it's becomes It'S. Empty input returns empty, and on any
			// exception, including null input, the input comes back unchanged.
			try{
				string vResult, vSentence, vPiece;
				string[] vWords, vHyphenParts, vApostropheParts;
				string vHyphenated,vApostrophed;
				
				vResult = "";
				
				if (pText.Length > 0) 
				{
					vSentence = "";
					vWords = pText.Split(' ');

					//Loop through split text
					foreach (string vWord in vWords) 
					{
						if (vWord!="" ) 
						{
							vHyphenParts = vWord.Split('-');
							
							vHyphenated = "";
							
							//Loop through seconds split text
							foreach (string vHyphenPart in vHyphenParts) 
							{
								if (vHyphenPart!="" ) 
								{
									vApostropheParts = vHyphenPart.Split('\'');
									vApostrophed ="";
									//Loop through third split text
									foreach (string vApostrophePart in vApostropheParts) 
									{
										if (vApostrophePart!="") 
										{
											vPiece = vApostrophePart.Substring(0,1).ToUpper().Trim() +	vApostrophePart.Substring(1,vApostrophePart.Length -1).ToLower().Trim();
											if (vApostrophed.Length == 0)
												vApostrophed = vPiece;
											else
												vApostrophed = vApostrophed + "'" + vPiece ;
										}

									}	//Loop through split text

									vPiece = vApostrophed.Substring(0,1).ToUpper().Trim() +	vApostrophed.Substring(1,vApostrophed.Length-1).Trim();
									if (vHyphenated.Length == 0)
										vHyphenated = vPiece;
									else
										vHyphenated = vHyphenated + "-" + vPiece ;
								}
							}	//Loop through first split text

							vPiece = vHyphenated.Substring(0,1).ToUpper().Trim() +	vHyphenated.Substring(1,vHyphenated.Length-1).Trim();
							if (vSentence.Length == 0)
								vSentence += vPiece;
							else
								vSentence = vSentence + " " + vPiece ;

						}
					}	//Loop through split text
					vResult = vSentence;
				}
			
				
				
				return vResult;
			}
			catch (Exception){
				return pText;
			}
		}
		//find beginning of day 
		public static DateTime findDayStart(DateTime pDate)
		{
			DateTime vDate = pDate;

			vDate = vDate.AddHours(-vDate.Hour);
			vDate = vDate.AddMinutes(-vDate.Minute);
			// Clears seconds and smaller units as well, so 14:35:20.5 ends up as 00:00:00 of the
			// same day.
			vDate = vDate.AddTicks(-(vDate.Ticks % TimeSpan.TicksPerMinute));

			return vDate;
		}
		//find end of day
		public static DateTime findDayEnd(DateTime pDate)
		{
			DateTime vDate = findDayStart(pDate);
			// The result is 23:59:00, so times within the last minute of the day fall after it.
			vDate = vDate.AddHours(23);
			vDate = vDate.AddMinutes(59);
			return vDate;
		}
		#region encryption

		//RSA encoding
		public static byte[] RSAEncrypt(byte[] DataToEncrypt, RSAParameters RSAKeyInfo, bool DoOAEPPadding)
		{
			// Errors from ImportParameters or Encrypt, such as data too long for the key, reach
			// the caller unchanged.
			try
			{
				//Create a new instance of RSACryptoServiceProvider.
				RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
			
				//Import the RSA Key information. This only needs
				//toinclude the public key information.
				RSA.ImportParameters(RSAKeyInfo);

				//Encrypt the passed byte array and specify OAEP padding.
				//OAEP padding is only available on Microsoft Windows XP or
				//later. 
				return RSA.Encrypt(DataToEncrypt, DoOAEPPadding);
			}
			catch (CryptographicException)
			{
				throw;
			}
		}
		
		//RSA decoding
		public static byte[] RSADecrypt(byte[] DataToDecrypt, RSAParameters RSAKeyInfo, bool DoOAEPPadding)
		{
			try
			{
				//Create a new instance of RSACryptoServiceProvider.
				RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();

				//Import the RSA Key information. This needs
				//to include the private key information.
				RSA.ImportParameters(RSAKeyInfo);

				//Decrypt the passed byte array and specify OAEP padding.  
				//OAEP padding is only available on Microsoft Windows XP or
				//later. 
				return RSA.Decrypt(DataToDecrypt, DoOAEPPadding);
			}
			catch (CryptographicException)
			{
				throw;
			}
		}
		#endregion
    }
}
