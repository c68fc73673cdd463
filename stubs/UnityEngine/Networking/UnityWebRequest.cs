// Stand-in for the Unity engine: UnityWebRequest (GET only), sent by System.Net.Http.HttpClient on a task; a
// coroutine yields SendWebRequest() and resumes on the main thread once the reply is in, no sooner than the next frame.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		static int inFlight;
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;

		/// <summary>For the host and tests: requests sent whose reply (or failure) has not come in yet.</summary>
		public static int InFlight { get { return Volatile.Read(ref inFlight); } }

		readonly string url;
		internal bool isDone { get { return done; } }
		/// <summary>Null on success; the failure or the HTTP status otherwise.</summary>
		public string error { get; private set; }
		public DownloadHandler downloadHandler { get; } = new DownloadHandler();

		UnityWebRequest(string url) { this.url = url; }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			Interlocked.Increment(ref inFlight);
			Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage reply = await client.GetAsync(url, cancel.Token))
					{
						downloadHandler.text = await reply.Content.ReadAsStringAsync();
						if (!reply.IsSuccessStatusCode) error = "HTTP/1.1 " + (int)reply.StatusCode + " " + reply.ReasonPhrase;
					}
				}
				catch (Exception e) { error = e.Message; }
				done = true;
				Interlocked.Decrement(ref inFlight);
			});
			return new UnityWebRequestAsyncOperation(this);
		}

		/// <summary>Aborts the request if it is still under way.</summary>
		public void Dispose() { if (!done) cancel.Cancel(); }
	}

	public class DownloadHandler
	{
		public string text { get; internal set; }
	}

	public class UnityWebRequestAsyncOperation : CustomYieldInstruction
	{
		readonly UnityWebRequest request;
		readonly int sentFrame = Engine.frame;
		internal UnityWebRequestAsyncOperation(UnityWebRequest request) { this.request = request; }
		public override bool keepWaiting { get { return !request.isDone || Engine.frame == sentFrame; } }
	}
}
