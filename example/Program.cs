using System;
using System.Linq;
using UnityEngine;
using Rooster;

// Starts the game's jobs on the engine stand-in and prints what each one shows.
public static class Program
{
	static void Print(string text) { Console.WriteLine(text); }

	static string Saved() { return "score " + GameSharePref.GetScore() + ", coins " + GameSharePref.GetCoin(); }

	public static void Main()
	{
		Print("== Saved progress (GameSharePref)");
		GameSharePref.ResetGame();
		GameSharePref.SaveScore(500);
		GameSharePref.SaveCoin(4);
		GameSharePref.SaveLife(-5);
		Print(Saved() + ", lives " + GameSharePref.GetLife() + ", stage " + GameSharePref.GetState() + ", first run " + GameSharePref.IsFirst());
		GameSharePref.SetFirst();
		GameSharePref.ResetGame();
		Print("after ResetGame: " + Saved() + ", lives " + GameSharePref.GetLife() + ", status " + GameSharePref.GetPlayerStatus() + ", first run " + GameSharePref.IsFirst());

		Print("== Timer (StringUtils)");
		Print(string.Join(", ", new[] { 0, 59, 65, 3599 }.Select(s => s + " s = " + StringUtils.ConvertSecondToTimer(s))));
	}
}
