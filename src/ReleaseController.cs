public class ReleaseController
{
	// true only for the Kindle build
	public static bool Kindle = false;
}
