/*
 * Checks a password against four separate rules, letting a screen show each rule's state.
 * FormatIsValid requires all of them.
 */
using System.Linq;

namespace ZentaNo.Helpers
{
	public static class PasswordValidator
	{
		public class PasswordValidationResult
		{
			public bool HasOneLetter { get; set; }
			public bool HasOneCapitalLetter { get; set; }
			public bool HasOneNumber { get; set; }
			public bool HasEightCharacters { get; set; }
		}

		public static PasswordValidationResult GetValidationResult(string password)
		{
			// A null password is checked as an empty one, so every flag comes out false instead of
			// throwing.
			password = password ?? string.Empty;
			return new PasswordValidationResult
			{
				HasOneLetter = password.Any(char.IsLetter),
				HasOneCapitalLetter = password.Any(char.IsUpper),
				HasOneNumber = password.Any(char.IsDigit),
				HasEightCharacters = password.Length >= 8
			};
		}

		public static bool FormatIsValid(string password)
		{
			var result = GetValidationResult(password);
			// For example, "Password1" passes every rule, while "password1" fails only on the
			// capital letter.
			return result.HasOneLetter && result.HasOneCapitalLetter && result.HasOneNumber && result.HasEightCharacters;
		}
	}
}
