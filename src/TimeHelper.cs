public class TimeHelper
{
	/// <summary>
	/// The wall clock in whole seconds (Unix time).
	/// </summary>
	public static long TickSec()
	{
		return System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}
}
