using System.Collections;

public class HashtableHelper
{
	/// <summary>
	/// Parses "key{value}key{value}" style text: each entry ends at entryEnd and its key ends at
	/// keyEnd. Text after the last entryEnd is ignored; empty text gives an empty table.
	/// </summary>
	public static Hashtable ParseStrToTable(string text, char entryEnd, char keyEnd)
	{
		Hashtable table = new Hashtable();
		string[] entries = text.Split(entryEnd);
		for (int i = 0; i < entries.Length - 1; i++)
		{
			int pos = entries[i].IndexOf(keyEnd);
			table[entries[i].Substring(0, pos).Trim()] = entries[i].Substring(pos + 1);
		}
		return table;
	}
}
