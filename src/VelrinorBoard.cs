using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client of the game's leaderboard server (main-menu object, kept across scenes). Board 0 is the endless
/// chase, board 1 the endless pursuit; scores are seconds survived and higher ranks first. Requests run as
/// coroutines, and the replies change the screen on the main thread.
/// </summary>
public class VelrinorBoard : MonoBehaviour
{
	public static VelrinorBoard instance;
	public static string PlayerName;
	public static string EmailId;
	public static string globalLeaderBoard1Rank = "-";
	public static string globalLeaderBoard2Rank = "-";

	/// <summary>Base address of the leaderboard server; set by whoever places this object.</summary>
	public string serverUrl;
	/// <summary>"rank/total" among today's scores on the board last answered for, empty until known.</summary>
	public string dailyRank = "";

	string playerId;
	int[] rank = new int[2], total = new int[2], pageStart = new int[2], rankChange = new int[2];
	LeaderboardScreen lastScreen;
	int lastBoard;

	void Awake ()
	{
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);

		// The server knows the player by an id made once on this device.
		playerId = PlayerPrefs.GetString ("LeaderboardPlayerId", "");
		if (playerId == "") {
			playerId = Guid.NewGuid ().ToString ("N");
			PlayerPrefs.SetString ("LeaderboardPlayerId", playerId);
			PlayerPrefs.Save ();
		}
		PlayerName = PlayerPrefs.GetString ("PlayerName", "Player " + playerId.Substring (0, 4));
		EmailId = PlayerPrefs.GetString ("EmailId", "");
	}

	void Start ()
	{
		// Asks both ranks once, for the endless mission buttons.
		if (instance == this) {
			SubmitScore (null, 0f, 0);
			SubmitScore (null, 0f, 1);
		}
	}

	/// <summary>Sends the score (the server keeps the best; 0 only asks) and shows the page around the player.</summary>
	public void SubmitScore (LeaderboardScreen screen, float score, int leaderboardIndex)
	{
		int count = screen != null ? screen.globalEntries.Length : 0;
		StartCoroutine (Request ("submit?board=" + leaderboardIndex + "&id=" + playerId + "&score=" + score.ToString (CultureInfo.InvariantCulture)
			+ "&count=" + count + "&name=" + Uri.EscapeDataString (PlayerName) + "&email=" + Uri.EscapeDataString (EmailId),
			screen, leaderboardIndex, true));
	}

	/// <summary>The next (or previous) page of as many rows as the screen holds.</summary>
	public void fetchNextScore (LeaderboardScreen screen, int leaderboardIndex, bool next)
	{
		int count = screen.globalEntries.Length;
		int start = pageStart [leaderboardIndex];
		if (next) {
			if (start + count <= total [leaderboardIndex])
				start += count;
		} else {
			start = Mathf.Max (1, start - count);
		}
		StartCoroutine (Request (PageQuery (leaderboardIndex, start, count), screen, leaderboardIndex, false));
	}

	public void updateNameEmailId (string name, string emailId)
	{
		PlayerName = name;
		EmailId = emailId;
		PlayerPrefs.SetString ("PlayerName", name);
		PlayerPrefs.SetString ("EmailId", emailId);
		PlayerPrefs.Save ();
		StartCoroutine (SendName ());
	}

	string PageQuery (int board, int start, int count)
	{
		return "page?board=" + board + "&id=" + playerId + "&start=" + start + "&count=" + count;
	}

	IEnumerator SendName ()
	{
		using (UnityWebRequest request = UnityWebRequest.Get (Address ("player?id=" + playerId
				+ "&name=" + Uri.EscapeDataString (PlayerName) + "&email=" + Uri.EscapeDataString (EmailId)))) {
			yield return request.SendWebRequest ();
			if (request.error != null) {
				Debug.Log ("Leaderboard: " + request.error);
				yield break;
			}
		}
		// Shows the new name on the page last shown.
		if (lastScreen != null)
			yield return Request (PageQuery (lastBoard, pageStart [lastBoard], lastScreen.globalEntries.Length), lastScreen, lastBoard, false);
	}

	IEnumerator Request (string query, LeaderboardScreen screen, int board, bool submitted)
	{
		using (UnityWebRequest request = UnityWebRequest.Get (Address (query))) {
			yield return request.SendWebRequest ();
			if (request.error != null)
				Debug.Log ("Leaderboard: " + request.error);
			else
				Show (request.downloadHandler.text, screen, board, submitted);
		}
	}

	string Address (string query)
	{
		return (serverUrl ?? "").TrimEnd ('/') + "/" + query;
	}

	/// <summary>Reads "rank total dailyRank dailyTotal start" and the rows "rank TAB name TAB score".</summary>
	void Show (string reply, LeaderboardScreen screen, int board, bool submitted)
	{
		string[] lines = reply.Split ('\n');
		string[] head = lines [0].Split (' ');
		int newRank = int.Parse (head [0]), daily = int.Parse (head [2]);
		total [board] = int.Parse (head [1]);
		pageStart [board] = int.Parse (head [4]);
		if (submitted)
			rankChange [board] = (rank [board] > 0 && newRank > 0) ? rank [board] - newRank : 0;
		rank [board] = newRank;

		string rankString = newRank > 0 ? newRank.ToString () : "-";
		if (board == 0)
			globalLeaderBoard1Rank = rankString;
		else
			globalLeaderBoard2Rank = rankString;
		if (daily > 0)
			dailyRank = daily + "/" + head [3];
		if (newRank == 1 && Game.achGlobalRankOneAchieved != 1) {
			Game.achGlobalRankOneAchieved = 1;
			Game.SaveGlobalRankOneAchievement ();
		}

		if (screen == null)
			return;
		lastScreen = screen;
		lastBoard = board;
		screen.UpdateRankText (rankString);
		screen.ResetUpdateRanksGlobal ();
		for (int i = 0; i < screen.globalEntries.Length; i++) {
			string[] row = i + 1 < lines.Length ? lines [i + 1].Split ('\t') : null;
			if (row == null || row.Length < 3) {
				screen.globalEntries [i].UpdateString ("", "", "");
				continue;
			}
			int rowRank = int.Parse (row [0]);
			screen.globalEntries [i].UpdateValue (rowRank, row [1], float.Parse (row [2], CultureInfo.InvariantCulture));
			if (rowRank == newRank)
				screen.globalEntries [i].UpdateRanks (rankChange [board]);
		}

		// The endless result on this screen shows the day's rank that the run's score has just been given.
		EndlessDialogueScreen endless = screen.GetComponentInChildren<EndlessDialogueScreen> ();
		if (submitted && endless != null)
			EndlessDialogueScreen.updatePercentage (endless.userMessageLabel);
	}
}
