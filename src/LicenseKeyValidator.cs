/*
 * Checks a pasted license key and returns a result that carries either a message for the user or
 * the key to use. Validate first trims whitespace and stray quotes. It then accepts anything
 * LicenseV2Manager recognizes, rejects a bare email address, and otherwise requires exactly three
 * non-blank parts separated by dashes.
 */
using System;

namespace ExcelToTally
{
	public static class LicenseKeyValidator
	{
		public static LicenseKeyValidation Validate(string rawKey)
		{
			// Step 1: Check if empty
			if (string.IsNullOrWhiteSpace(rawKey))
			{
				return LicenseKeyValidation.Fail(
					"Please enter your License Key from the email you received.");
			}

			// Step 2: Trim the key
			string key = rawKey.Trim();

			// Also trim any quotes that might have been accidentally pasted
			key = key.Trim(new char[] { '"', '\'', ' ', '\t', '\r', '\n' });

			// Step 3: Accept V2 license keys
			if (LicenseV2Manager.IsLicenseKey(key))
			{
				// V2 keys come back uppercased, while keys that pass the three-part checks below
				// keep the casing they were typed in.
				return LicenseKeyValidation.Success(key.ToUpperInvariant());
			}

			// Step 4: Check if user entered only an email address
			if (IsOnlyEmailAddress(key))
			{
				return LicenseKeyValidation.Fail(
					"You have entered only an email address.\n\n" +
					"A License Key is MUCH longer than an email. It contains 3 parts separated by '-' (dashes) and starts with your UID (for example - 1001) ends with '=' character.\n\n" +
					"Please open your license key email and copy the COMPLETE License Key.");
			}

			// Step 5: Split by dash to count parts
			string[] parts = key.Split(new char[] { '-' });

			// Step 6: Check part count
			if (parts.Length < 3)
			{
				return LicenseKeyValidation.Fail(
					"Your License Key is INCOMPLETE.\n\n" +
					"A valid License Key has 3 parts separated by '-' (dashes).\n\n" +
					"Please open your License key email and copy the COMPLETE key, from the very beginning until the end (the key ends with '=' character).");
			}

			if (parts.Length > 3)
			{
				return LicenseKeyValidation.Fail(
					"Your License Key contains extra text.\n\n" +
					"Please copy ONLY the License Key from your email. Do not add any extra characters, spaces, or text before or after the key.");
			}

			// Step 7: Check each part is not empty
			if (String.IsNullOrWhiteSpace(parts[0]) || String.IsNullOrWhiteSpace(parts[1]) || String.IsNullOrWhiteSpace(parts[2]))
			{
				// Split keeps empty entries, so a key such as "1001--x=" passes the count checks
				// with three parts and is rejected here for its blank middle part.
				return LicenseKeyValidation.Fail(
					"Your License Key is missing one of its 3 required parts.\n\n" +
					"Please copy the COMPLETE key from your email.");
			}

			return LicenseKeyValidation.Success(key);
		}

		private static bool IsOnlyEmailAddress(string text)
		{
			return !text.Contains("-") && text.Contains("@") && text.Contains(".");
		}
	}

	/// <summary>
	/// Fail leaves NormalizedKey null and Success leaves ErrorMessage null; IsValid tells which of
	/// the two is set.
	/// </summary>
	public class LicenseKeyValidation
	{
		public bool IsValid { get; private set; }
		public string ErrorMessage { get; private set; }
		public string NormalizedKey { get; private set; }

		public static LicenseKeyValidation Fail(string message)
		{
			return new LicenseKeyValidation { IsValid = false, ErrorMessage = message };
		}

		public static LicenseKeyValidation Success(string normalizedKey)
		{
			return new LicenseKeyValidation { IsValid = true, NormalizedKey = normalizedKey };
		}
	}
}
