using System;
using System.Windows.Forms;
using System.Security.Cryptography;


namespace belroVel
{
	/// <summary>
	/// NULLDATE has the same value as DateTime.MinValue.
	/// </summary>
	public class Tools {
		//helpful for some datefunctions
		public static DateTime NULLDATE = new DateTime(0001,0001,0001);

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
				string vstr, vstr2, vstr3;
				string[] str_array1, str_array2, str_array3;
				string str, str2;
				string[] str_array4, str_array5;
				string str6,str7;
				
				vstr = "";
				
				if (pText.Length > 0) 
				{
					vstr2 = "";
					str_array1 = pText.Split((Char)(' '));

					//Loop through split text
					foreach (string str3 in str_array1) 
					{
						if (str3!="" ) 
						{
							str_array2 = str3.Split((Char)('-'));
							
							str6 = "";
							
							//Loop through seconds split text
							foreach (string str4 in str_array2) 
							{
								if (str4!="" ) 
								{
									str_array3 = str4.Split((Char)('\''));
									str7 ="";
									//Loop through third split text
									foreach (string str5 in str_array3) 
									{
										if (str5!="") 
										{
											vstr3 = str5.Substring(0,1).ToUpper().Trim() +	str5.Substring(1,str5.Length -1).ToLower().Trim();
											if (str7.Length == 0)
												str7 = vstr3;
											else
												str7 = str7 + "'" + vstr3 ;
										}

									}	//Loop through split text

									vstr3 = str7.Substring(0,1).ToUpper().Trim() +	str7.Substring(1,str7.Length-1).Trim();
									if (str6.Length == 0)
										str6 = vstr3;
									else
										str6 = str6 + "-" + vstr3 ;
								}
							}	//Loop through first split text

							vstr3 = str6.Substring(0,1).ToUpper().Trim() +	str6.Substring(1,str6.Length-1).Trim();
							if (vstr2.Length == 0)
								vstr2 += vstr3;
							else
								vstr2 = vstr2 + " " + vstr3 ;

						}
					}	//Loop through split text
					vstr = vstr2;
				}
			
				
				
				return vstr;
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
