// The tests' harness: each test plays the game through the start program (GamePlayer) on a fresh
// engine, with its own data folder and the game's statics as they were at the start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	// The static fields of the game's classes and the plug-in stand-ins, as their initializers set them.
	static readonly Dictionary<FieldInfo, object> statics = new[] { typeof(Main).Assembly, typeof(iTween).Assembly }
		.SelectMany(a => a.GetTypes()).Where(t => t.Namespace != "UnityEngine" && !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
		.ToDictionary(f => f, f => f.GetValue(null));

	protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "ghost-room-tests", Guid.NewGuid().ToString("N"));

	protected Play()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataDir);
		foreach (KeyValuePair<FieldInfo, object> s in statics)
		{
			// Collections that started empty start empty again.
			object v = s.Value;
			if (v is IEnumerable e && !(v is string) && !(v is Array) && !e.GetEnumerator().MoveNext()) v = Activator.CreateInstance(v.GetType());
			s.Key.SetValue(null, v);
		}
		GamePlayer.Setup();
	}

	public void Dispose()
	{
		if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
	}

	protected static UserData.Record Data => UserData.instance.data;

	/// <summary>Saves a record past the tutorial (level 1, ghosts 1 and 2 met, next ghost in 10 min), shaped by edit, and opens the room.</summary>
	protected static void Room(Action<UserData.Record> edit = null)
	{
		UserData.Record d = new UserData.Record {
			tutoProgress = 999, level = 1, debutGhostIds = new List<int> { 1, 2 }, ghostCount = new int[35],
			BGMOn = true, SEOn = true, VIBEOn = true, lastStartupDate = DateTime.Now.ToString("yyyy/MM/dd"),
			nextGhostCommingTime = TimeHelper.TickSec() + 600 };
		if (edit != null) edit(d);
		UserData.instance.data = d;
		UserData.Save();
		Host.LoadScene("Main");
		Run(0.1f);
	}

	/// <summary>Game time passes in frames of 1/30 s.</summary>
	protected static void Run(float seconds) => GamePlayer.Step(seconds, 1f / 30f);

	/// <summary>Typed commands, as the start program plays them.</summary>
	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) GamePlayer.Command(line);
	}

	protected static GameObject Obj(string name) => GamePlayer.Find(name);

	protected static string Text(string name) => Obj(name).GetComponent<UILabel>().text;

	protected static T[] All<T>(string tag) where T : Component => GameObject.FindGameObjectsWithTag(tag).Select(g => g.GetComponent<T>()).ToArray();
}
