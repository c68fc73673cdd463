// Stand-in for Reign's social share and screenshot (used by SocialDemo): nothing can be shared or captured here, so
// each share and capture is printed.
using UnityEngine;

namespace Reign
{
	public enum SocialShareDataTypes { AndroidText }

	public class SocialDesc { }

	public static class SocialManager
	{
		public static void Init(SocialDesc desc) { }

		public static void Share(byte[] data, string dataFilename, string text, string title, string desc, SocialShareDataTypes type)
		{
			Host.Log("[Reign] share \"" + title + "\" (" + (data == null ? "text only" : data.Length + " bytes of " + dataFilename) + "):" + text);
		}
	}

	public class ReignServices
	{
		public delegate void CaptureScreenShotCallbackMethod(byte[] data);

		/// <summary>No screen is drawn here, so the capture is empty.</summary>
		public static void CaptureScreenShot(CaptureScreenShotCallbackMethod callback)
		{
			Host.Log("[Reign] screenshot captured (no screen here: 0 bytes)");
			callback(new byte[0]);
		}
	}
}
