// Stand-in for the game's own leaderboard server: a small HTTP service on this machine's loopback address that
// keeps, per board, each player's best score and today's best, the players' names and e-mails, and answers ranks,
// totals and pages of rows. Higher scores rank first (the endless boards score seconds survived); equal scores
// keep the order in which they were reached.
//
// Every request is a GET; replies are UTF-8 plain text.
//   /player?id=&name=&email=                        sets the player's name and e-mail; answers "ok"
//   /submit?board=&id=&score=&count=[&name=&email=]  keeps the score if it beats the player's best (a score of 0
//                                                   only asks), answers the page of count rows around the player
//   /page?board=&id=&start=&count=                  answers count rows from position start (1 = top)
// /submit and /page answer a first line "rank total dailyRank dailyTotal start" (rank 0: the player has no score
// on the board; dailyRank 0: none today), then one line per row: "rank<TAB>name<TAB>score".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Leaderboard
{
	public class LeaderboardServer : IDisposable
	{
		class Player { public string Name = "", Email = ""; }
		class Score { public string Id; public float Value; public long Order; }

		readonly TcpListener listener;
		readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
		readonly Dictionary<int, List<Score>> best = new Dictionary<int, List<Score>>();
		readonly Dictionary<int, List<Score>> today = new Dictionary<int, List<Score>>();
		DateTime day = DateTime.Today;
		long order;

		/// <summary>The base address, e.g. http://127.0.0.1:5123/ (ends with '/').</summary>
		public string Url { get; }

		/// <summary>Starts serving at once on the loopback address; port 0 takes a free port.</summary>
		public LeaderboardServer(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Url = "http://" + IPAddress.Loopback + ":" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
			Task.Run(Accept);
		}

		public void Dispose() { listener.Stop(); }

		async Task Accept()
		{
			while (true)
			{
				TcpClient client;
				try { client = await listener.AcceptTcpClientAsync(); }
				catch (Exception) { return; }	// stopped
				_ = Task.Run(() => Serve(client));
			}
		}

		void Serve(TcpClient client)
		{
			try
			{
				using (client)
				using (NetworkStream stream = client.GetStream())
				{
					StreamReader reader = new StreamReader(stream, Encoding.UTF8);
					string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
					while (!string.IsNullOrEmpty(reader.ReadLine())) { }	// headers; a GET has no body
					string status = "200 OK", body;
					try { body = Answer(requestLine[1]); }
					catch (Exception e) { status = "400 Bad Request"; body = e.Message; }
					byte[] bytes = Encoding.UTF8.GetBytes(body);
					string head = "HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
						+ bytes.Length + "\r\nConnection: close\r\n\r\n";
					stream.Write(Encoding.ASCII.GetBytes(head));
					stream.Write(bytes);
				}
			}
			catch (IOException) { }	// the client went away
		}

		string Answer(string target)
		{
			int q = target.IndexOf('?');
			string path = q < 0 ? target : target.Substring(0, q);
			Dictionary<string, string> args = new Dictionary<string, string>();
			if (q >= 0)
			{
				foreach (string pair in target.Substring(q + 1).Split('&', StringSplitOptions.RemoveEmptyEntries))
				{
					int eq = pair.IndexOf('=');
					string key = eq < 0 ? pair : pair.Substring(0, eq), value = eq < 0 ? "" : pair.Substring(eq + 1);
					args[Uri.UnescapeDataString(key)] = Uri.UnescapeDataString(value.Replace('+', ' '));
				}
			}
			lock (players)
			{
				if (day != DateTime.Today) { today.Clear(); day = DateTime.Today; }
				string id = args["id"];
				Player player;
				if (!players.TryGetValue(id, out player)) players[id] = player = new Player();
				string text;
				if (args.TryGetValue("name", out text)) player.Name = Clean(text);
				if (args.TryGetValue("email", out text)) player.Email = Clean(text);
				if (path == "/player") return "ok";

				int board = int.Parse(args["board"], CultureInfo.InvariantCulture);
				int count = int.Parse(args["count"], CultureInfo.InvariantCulture);
				List<Score> all = Board(best, board), daily = Board(today, board);
				if (path == "/submit")
				{
					float score = float.Parse(args["score"], CultureInfo.InvariantCulture);
					if (score > 0) { Keep(all, id, score); Keep(daily, id, score); }
				}
				else if (path != "/page") throw new ArgumentException("unknown request " + path);

				int rank = all.FindIndex(s => s.Id == id) + 1;
				int start = path == "/submit" ? (rank > 0 ? rank - count / 2 : 1)
					: int.Parse(args["start"], CultureInfo.InvariantCulture);
				start = path == "/submit" ? Math.Min(start, all.Count - count + 1) : Math.Min(start, all.Count);
				start = Math.Max(1, start);

				StringBuilder reply = new StringBuilder();
				reply.Append(rank).Append(' ').Append(all.Count).Append(' ')
					.Append(daily.FindIndex(s => s.Id == id) + 1).Append(' ').Append(daily.Count).Append(' ').Append(start);
				for (int i = start - 1; i < all.Count && i < start - 1 + count; i++)
				{
					reply.Append('\n').Append(i + 1).Append('\t').Append(players[all[i].Id].Name).Append('\t')
						.Append(all[i].Value.ToString(CultureInfo.InvariantCulture));
				}
				return reply.ToString();
			}
		}

		static List<Score> Board(Dictionary<int, List<Score>> boards, int board)
		{
			List<Score> list;
			if (!boards.TryGetValue(board, out list)) boards[board] = list = new List<Score>();
			return list;
		}

		/// <summary>Keeps the better of the player's score and the new one, and the list in rank order.</summary>
		void Keep(List<Score> list, string id, float value)
		{
			Score score = list.Find(s => s.Id == id);
			if (score == null) list.Add(new Score { Id = id, Value = value, Order = ++order });
			else if (value > score.Value) { score.Value = value; score.Order = ++order; }
			else return;
			list.Sort((a, b) => a.Value != b.Value ? b.Value.CompareTo(a.Value) : a.Order.CompareTo(b.Order));
		}

		static string Clean(string text) { return text.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' '); }
	}
}
