using System;
using System.Globalization;
using System.Linq;

namespace ZentaNo.Helpers
{
	/// <summary>
	/// Checks a South African ID number: 13 digits, a birth date (YYMMDD) up front and a Luhn check digit at the end.
	/// </summary>
	public static class SAIDValidator
	{
		public static bool IsValid(string idNumber)
		{
			if (string.IsNullOrWhiteSpace(idNumber))
				return false;

			idNumber = idNumber.Trim();
			if (idNumber.Length != 13 || !idNumber.All(char.IsDigit))
				return false;

			DateTime birthDate;
			if (!DateTime.TryParseExact(idNumber.Substring(0, 6), "yyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birthDate))
				return false;

			int sum = 0;
			for (int i = 0; i < 13; i++)
			{
				int digit = idNumber[12 - i] - '0';
				if (i % 2 == 1)
				{
					digit *= 2;
					if (digit > 9)
						digit -= 9;
				}
				sum += digit;
			}
			return sum % 10 == 0;
		}
	}
}
