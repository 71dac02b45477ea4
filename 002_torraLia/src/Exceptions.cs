using System;

namespace torraLia
{
	/// <summary>
	/// A database failure; the message carries the provider's text.
	/// </summary>
	public class DatabaseException : Exception
	{
		public DatabaseException(string pString)
			: base(pString)
		{
		}
	}

	/// <summary>
	/// A licence key that is not accepted.
	/// </summary>
	public class LicenseKeyException : Exception
	{
		public LicenseKeyException(string pString)
			: base(pString)
		{
		}
	}
}
