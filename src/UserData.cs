using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's save record and the level tables. The record is kept in PlayerPrefs as JSON.
/// </summary>
public class UserData
{
	private const string KEY = "UserData";

	public static UserData instance = new UserData();

	public Record data = new Record();

	/// <summary>
	/// The saved record. A record without ghostCount is treated as a new game by Main.Awake.
	/// </summary>
	public class Record
	{
		public int tutoProgress;
		public int fire;
		public int level;
		public int inRoomGhostCount;
		// TimeHelper seconds
		public long nextGhostCommingTime;
		public long lastInRoomTime;
		public bool hamaya01;
		public bool hamaya02;
		public bool hamaya03;
		public bool fuda01;
		public bool fuda02;
		public bool fuda03;
		public bool doubleOfuda;
		public bool BGMOn;
		public bool SEOn;
		public bool VIBEOn;
		public bool appReview;
		public bool appReviewOfuda;
		public bool debutGhostFlg;
		public int hamayaSCount;
		public int fudaSCount;
		public int purchaseFire1;
		public int purchaseFire2;
		public int purchaseFire3;
		public List<int> debutGhostIds;
		// Exorcisms per ghost, indexed by ghost id - 1 (35 long).
		public int[] ghostCount;
		// yyyy/MM/dd
		public string lastStartupDate;
	}

	/// <summary>
	/// Fire each level costs, indexed by level 1 to 35 (index 0 is the starting level). It rises
	/// with level. needLevelUpPoint reads the same table.
	/// </summary>
	public int[] levelTable = {
		0,
		100, 200, 300, 400, 500, 600, 700, 800, 900, 1000,
		1100, 1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900, 2000,
		2100, 2200, 2300, 2400, 2500, 2600, 2700, 2800, 2900, 3000,
		3100, 3200, 3300, 3400, 3500
	};

	/// <summary>
	/// How many of Mayoke.goodsNames (6) can appear, by level 0 to 35. It rises with level: a new
	/// kind joins at 9, 15, 21, 27 and 33, the levels after 3 whose LevelUp window shows slot 03.
	/// </summary>
	public int[] mayokeGoodsLevel = {
		1, 1, 1, 1, 1, 1, 1, 1, 1,
		2, 2, 2, 2, 2, 2,
		3, 3, 3, 3, 3, 3,
		4, 4, 4, 4, 4, 4,
		5, 5, 5, 5, 5, 5,
		6, 6, 6
	};

	/// <summary>
	/// Ghosts the room holds, by level 0 to 35. It rises with level: one more at 2, 6, 11, 17, 24
	/// and 30, the levels whose LevelUp window shows slot 02.
	/// </summary>
	private int[] maxGhostTable = {
		1, 1,
		2, 2, 2, 2,
		3, 3, 3, 3, 3,
		4, 4, 4, 4, 4, 4,
		5, 5, 5, 5, 5, 5, 5,
		6, 6, 6, 6, 6, 6,
		7, 7, 7, 7, 7, 7
	};

	/// <summary>
	/// Reads the saved record. A missing save gives a fresh record; an unreadable one throws and
	/// leaves a fresh record too.
	/// </summary>
	public static void Load()
	{
		instance.data = new Record();
		instance.data = LitJson.JsonMapper.ToObject<Record>(PlayerPrefs.GetString(KEY, "{}"));
	}

	public static void Save()
	{
		PlayerPrefs.SetString(KEY, LitJson.JsonMapper.ToJson(instance.data));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// True once anything has been bought: a fire pack or the twice-fire talisman.
	/// </summary>
	public static bool purchaseHistory()
	{
		Record d = instance.data;
		return d.purchaseFire1 > 0 || d.purchaseFire2 > 0 || d.purchaseFire3 > 0 || d.doubleOfuda;
	}

	public int getMaxGhost()
	{
		return maxGhostTable[data.level];
	}

	/// <summary>
	/// Fire needed to reach level from level - 1.
	/// </summary>
	public int needLevelUpPoint(int level)
	{
		return levelTable[level];
	}
}
