using System;
using System.Text;

public class StringHelper
{
	/// <summary>
	/// UTF-8 text to Base64.
	/// </summary>
	public static string ToBase64(string text)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
	}

	/// <summary>
	/// Base64 back to UTF-8 text.
	/// </summary>
	public static string FromBase64(string text)
	{
		return Encoding.UTF8.GetString(Convert.FromBase64String(text));
	}
}
