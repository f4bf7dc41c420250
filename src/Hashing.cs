using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Derives the user's licence key and the activation code that belongs to it.
/// </summary>
public static class Hashing
{
	private const string CodeCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

	/// <summary>
	/// Runs the formula value = (value * 48271 + 12345) mod (2^31 - 1) the given number of times.
	/// </summary>
	public static long SimpleFormulaRun(long value, int rounds)
	{
		for (int i = 0; i < rounds; i++)
		{
			value = (value * 48271L + 12345L) % 2147483647L;
		}
		return value;
	}

	/// <summary>
	/// The key that the user quotes when buying: the number in hexadecimal, eight digits.
	/// </summary>
	public static string ToKeyString(long number)
	{
		return number.ToString("X8");
	}

	/// <summary>
	/// The activation code for a licence key: 25 characters of A-Z and 0-9 taken from the
	/// HMAC-SHA256 of the key text under the program's secret.
	/// </summary>
	public static string MyEncrypt(string text, string key)
	{
		byte[] hash;
		using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
		{
			hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(text));
		}
		StringBuilder code = new StringBuilder(25);
		for (int i = 0; i < 25; i++)
		{
			code.Append(CodeCharacters[hash[i] % CodeCharacters.Length]);
		}
		return code.ToString();
	}
}
