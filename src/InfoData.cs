/// <summary>
/// One entry of the downloaded infodata.txt (a JSON array).
/// </summary>
public class InfoData
{
	public string os;
	public string appver;
	// 1: ads are shown
	public int dispad;
}
