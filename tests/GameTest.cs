// The base of every test: a fresh start of the host per test (own PlayerPrefs file, the scripts' static state and the
// service stand-ins reset, seeded Random), the host's commands, and what the player sees or what is saved.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using GameHost;
using Leaderboard;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
	public abstract class GameTest : IDisposable
	{
		protected readonly List<string> Log = new List<string>();
		LeaderboardServer server;
		readonly string prefsFile = Path.Combine(Path.GetTempPath(), "playerprefs-" + Guid.NewGuid().ToString("N") + ".txt");

		protected GameTest()
		{
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;	// car records are written and read in it
			Host.Log = Log.Add;
			Restart();
		}

		/// <summary>The scripts' static fields as the app first starts (arrays copied), taken before any test runs a script.</summary>
		static readonly List<(FieldInfo field, object value)> statics = typeof(Game).Assembly.GetTypes()
			.Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Copy(f.GetValue(null)))).ToList();

		static object Copy(object value) { return value is Array a ? a.Clone() : value; }

		/// <summary>The app opens afresh on what PlayerPrefs hold: the scripts' static state and the services reset,
		/// then the host boots into the main menu.</summary>
		protected void Restart(int seed = 1)
		{
			foreach ((FieldInfo field, object value) in statics) field.SetValue(null, Copy(value));
			foreach (Type t in typeof(Host).Assembly.GetTypes())
				t.GetMethod("ResetForTest", BindingFlags.Static | BindingFlags.Public, Type.EmptyTypes)?.Invoke(null, null);
			Log.Clear();
			Program.Boot(seed);
		}

		/// <summary>Saves PlayerPrefs (key, value pairs: int or string), then opens the app afresh on them.</summary>
		protected void Start(params object[] prefs)
		{
			for (int i = 0; i < prefs.Length; i += 2)
				if (prefs[i + 1] is int n) PlayerPrefs.SetInt((string)prefs[i], n);
				else PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
			Restart();
		}

		/// <summary>Picks mission (0-14) of stage (0-1) on stage select (both stages open unless prefs say otherwise; a
		/// new player's Play goes straight to mission 0) and skips the intro with two taps: the mission runs.</summary>
		protected void Play(int stage, int mission, params object[] prefs)
		{
			Start(prefs.Contains("currentUnlockedMap") ? prefs : prefs.Concat(new object[] { "currentUnlockedMap", 2 }).ToArray());
			Run("click MainMenu/MenuScreenScript.BtnPlayGame");
			if (Application.loadedLevelName != "Gameplay")
				Run("click areaBoardHolder/" + (stage + 1) + "/AreaSelectionScreen.BtnSelectMission " + (stage + 1) + "/Scroll View/Content/" + (mission + 1));
			Run("wait 0.6", "tap", "tap");
		}

		/// <summary>A leaderboard server of this test's own holding the given scores on the board ("id:score" each, the id
		/// also the name), then a restart onto it.</summary>
		protected void StartWithBoard(int board, params string[] scores)
		{
			server = new LeaderboardServer(0);
			Environment.SetEnvironmentVariable("LEADERBOARD_URL", server.Url);
			using (var http = new HttpClient())
				foreach (string[] s in scores.Select(s => s.Split(':')))
					http.GetStringAsync(server.Url + "submit?board=" + board + "&id=" + s[0] + "&name=" + s[0] + "&score=" + s[1] + "&count=0").Wait();
			Restart();
		}

		/// <summary>Runs host command lines; a line the host cannot carry out (no such object, not active...) fails the test.</summary>
		protected void Run(params string[] lines)
		{
			foreach (string line in lines) {
				int from = Log.Count;
				Commands.Run(line);
				string error = Log.Skip(from).FirstOrDefault(l => l.StartsWith("error:"));
				Assert.True(error == null, line + ": " + error);
			}
		}

		protected static GameObject Find(string path)
		{
			GameObject go = Host.Find(path);
			Assert.True(go, "no object " + path);
			return go;
		}

		protected static string Text(string path) { return Find(path).GetComponent<Text>().text; }

		protected static bool Active(string path) { return Host.Find(path) && Host.Find(path).activeInHierarchy; }

		protected static object Pref(string key) { return Host.Prefs.FirstOrDefault(p => p.Key == key).Value; }

		protected bool Logged(string part) { return Log.Any(l => l.Contains(part)); }

		public void Dispose()
		{
			Host.Log = Console.WriteLine;
			Environment.SetEnvironmentVariable("LEADERBOARD_URL", null);
			server?.Dispose();
			File.Delete(prefsFile);
			Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
		}
	}
}
