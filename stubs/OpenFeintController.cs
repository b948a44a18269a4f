// Stand-in for the game-service client (leaderboard, achievements, dashboard): each call prints one
// line with what it was given and is kept in a list; nothing is sent and nothing is answered.
using System.Collections.Generic;
using UnityEngine;

public static class OpenFeintController
{
	public static readonly List<string> calls = new List<string>();

	static void Call(string line)
	{
		calls.Add(line);
		Host.Print("OpenFeint: " + line);
	}

	public static void Initialize() => Call("Initialize");
	public static void SubmitHighScore(int score, string displayText) => Call($"SubmitHighScore {score} \"{displayText}\"");
	public static void UnlockAchievement(string id) => Call("UnlockAchievement " + id);
	public static void OpenDashboard() => Call("OpenDashboard");
}
