// Starts the game at its first scene and plays the lines typed on standard input, running frames in
// real time at the game's frame rate between them; `wait S` lets S seconds pass in real time.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		GamePlayer.Boot();
		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();

		Stopwatch clock = Stopwatch.StartNew();
		double next = 0, waitLeft = 0;
		while (true)
		{
			if (waitLeft <= 0)
			{
				string line;
				while (lines.TryTake(out line))
				{
					string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
					float s;
					if (a.Length == 2 && a[0] == "wait" && float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out s))
					{
						waitLeft = s;
						break;
					}
					if (!GamePlayer.Command(line)) return;
				}
				if (waitLeft <= 0 && lines.IsCompleted) return;
			}
			float dt = GamePlayer.Dt;
			Host.Frame(dt);
			waitLeft -= dt;
			next += dt;
			double ahead = next - clock.Elapsed.TotalSeconds;
			if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
			else if (ahead < -1) next = clock.Elapsed.TotalSeconds;
		}
	}
}
